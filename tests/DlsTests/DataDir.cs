using System;
using System.IO;

namespace DlsTests
{
    // The program keeps calrorex.db and calrorex_data.h5 in its working folder: the tests run in a fresh one
    public static class DataDir
    {
        static DataDir()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dls-tests-" + Guid.NewGuid().ToString("N"))).FullName;
            Environment.CurrentDirectory = dir;
            AppDomain.CurrentDomain.DomainUnload += (s, e) => Directory.Delete(dir, true);
            CALROREX.DatabaseHelper.InitializeDatabase();
        }

        // A name not used before in this run
        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
    }
}
