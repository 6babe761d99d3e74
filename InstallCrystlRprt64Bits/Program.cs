/*
 * Starts the installer package stored in the program's own folder, but only when running as a
 * 64-bit process.
 */
using System;

namespace InstallCrystlRprt64Bits
{
    class Program
    {
        static void Main(string[] args)
        {

            // IntPtr.Size is 8 only in a 64-bit process.
            if (IntPtr.Size == 8)
            {
                string path = AppDomain.CurrentDomain.BaseDirectory;
                System.Diagnostics.Process.Start(path + "\\CRRedist2008_x64.msi");

            }

        }
    }
}
