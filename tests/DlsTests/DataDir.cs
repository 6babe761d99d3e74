using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace DlsTests
{
    // The program keeps calrorex.db and calrorex_data.h5 in its working folder: the tests run in a fresh one
    public static class DataDir
    {
        static DataDir()
        {
            // Runs on the first use of DataDir; each test calls Unique before DatabaseHelper, so
            // the working folder is changed first.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dls-tests-" + Guid.NewGuid().ToString("N"))).FullName;
            Environment.CurrentDirectory = dir;
            // The folder goes when the test domain unloads.
            AppDomain.CurrentDomain.DomainUnload += (s, e) => Directory.Delete(dir, true);
            CALROREX.DatabaseHelper.InitializeDatabase();
        }

        // A name not used before in this run
        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        // How many of this process's open files are the file given (the links in Linux's /proc/self/fd)
        public static int OpenHandles(string file)
        {
            var target = new byte[4096];
            // Each entry is a link to an absolute path; readlink writes no terminating null, so
            // only n bytes are read.
            return Directory.GetFiles("/proc/self/fd").Count(fd => {
                int n = readlink(fd, target, target.Length);
                return n > 0 && Encoding.UTF8.GetString(target, 0, n) == Path.GetFullPath(file);
            });
        }

        [DllImport("libc")]
        private static extern int readlink(string path, byte[] buffer, int size);
    }
}
