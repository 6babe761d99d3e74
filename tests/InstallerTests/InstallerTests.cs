/*
 * Writes a shell script under the redistributable's file name beside the test binaries and makes
 * it executable. It then calls the installer's non-public static Main through reflection and waits
 * for the script to create a marker file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

public class InstallerTests
{
   [Fact]
   public void MainStartsTheRedistributableBesideIt()
   {
      string dir = AppDomain.CurrentDomain.BaseDirectory;
      string marker = Path.Combine(dir, "started.txt");
      File.Delete(marker);
      string msi = Path.Combine(dir, "CRRedist2008_x64.msi");
      File.WriteAllText(msi, "#!/bin/sh\necho started > '" + marker + "'\n");
      System.Diagnostics.Process.Start("chmod", "+x \"" + msi + "\"").WaitForExit();
      Type program = Assembly.Load("InstallCrystlRprt64Bits").GetType("InstallCrystlRprt64Bits.Program");
      program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
      // This polls up to 50 times at 100 ms, about 5 seconds, because the started process may
      // finish after Main returns.
      for (int i = 0; i < 50 && !File.Exists(marker); i++) Thread.Sleep(100);
      Assert.True(File.Exists(marker));
   }
}
