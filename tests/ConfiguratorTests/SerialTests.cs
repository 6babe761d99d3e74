/*
 * Drives the Diagnostics menu against a Python process on a pseudo-terminal. It checks the choice
 * of port, the Commands window's password handshake, load switching, flashing, button capture, and
 * the modem terminal. Device starts the script, takes its first output line as the terminal's path
 * and registers it as COM5 through Port; later lines collect in Received as what the program sent.
 * Project writes a project file directly with SQLite from the program's schema and opens it.
 * Commands registers answers for the password dialog and the Commands window before clicking the
 * menu item that opens them.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CALROREX;
using Xunit;

// The Diagnostics menu against the RAU stand-in on a pseudo-terminal: COM port, Commands window, modem communication
public class SerialTests
{
   // A process on a pseudo-terminal (the RAU stand-in, or one that never answers) named by the port COM5
   sealed class Device : IDisposable
   {
      /// <summary>
      /// The timeout process that runs python; Dispose kills it by this id.
      /// </summary>
      Process p;
      /// <summary>
      /// Filled from the output-reading thread, so it is read under its lock, as in Got.
      /// </summary>
      public List<string> Received = new List<string>();

      public Device(string args)
      {
         // Walks up from the test binaries' folder until the folder holding stubs/RAU/rau.py is
         // found.
         string dir = AppDomain.CurrentDomain.BaseDirectory;
         while (!File.Exists(Path.Combine(dir, "stubs/RAU/rau.py"))) dir = Path.GetDirectoryName(dir);
         // timeout ends python after 60 s even if Dispose is never reached. Only the word RAU is
         // replaced by the script path, so arguments without it, such as a -c program, run python
         // directly.
         p = Process.Start(new ProcessStartInfo("timeout", "60 python3 " + args.Replace("RAU", Path.Combine(dir, "stubs/RAU/rau.py"))) {
            UseShellExecute = false, RedirectStandardOutput = true });
         string path = null;
         // The first line is the terminal's path. Each later non-null line is stored without its
         // first two characters, and the final null that marks the end of output is ignored.
         p.OutputDataReceived += (s, e) => { lock (Received) if (path == null) path = e.Data; else if (e.Data != null) Received.Add(e.Data.Substring(2)); };
         p.BeginOutputReadLine();
         // Waits at most 100 x 50 ms = 5 s for the path; if none arrives, Port is given null.
         for (int i = 0; i < 100 && path == null; i++) System.Threading.Thread.Sleep(50);
         Port("COM5", path);
      }

      public bool Got(string line) { lock (Received) return Received.Contains(line); }

      /// <summary>
      /// Kills the timeout process by id and waits for kill to finish.
      /// </summary>
      public void Dispose() { Process.Start("kill", p.Id.ToString()).WaitForExit(); }
   }

   // Names the device of a port in the program's configuration as Mono keeps it, and chooses the port
   static void Port(string port, string device)
   {
      // ConfigurationManager's private configSystem field holds the loaded configuration, and its
      // AppSettings are edited in memory. The program then finds the terminal's path under the
      // port's key without any file being written.
      const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
      object system = Type.GetType("System.Configuration.ConfigurationManager, System.Configuration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
         .GetField("configSystem", All).GetValue(null);
      object config = system.GetType().GetProperty("Configuration", All).GetValue(system, null);
      object app = config.GetType().GetProperty("AppSettings").GetValue(config, null);
      object settings = app.GetType().GetProperty("Settings").GetValue(app, null);
      // Removing first leaves the key with only the new device, even when Port is called again for
      // the same port.
      settings.GetType().GetMethod("Remove", new[] { typeof(string) }).Invoke(settings, new object[] { port });
      settings.GetType().GetMethod("Add", new[] { typeof(string), typeof(string) }).Invoke(settings, new object[] { port, device });
      // Sets the program's chosen port directly, as OK in the COM Port dialog does.
      frmMenuPpal.PortNumber = port;
   }

   // A project (made from the schema beside the program) whose room holds station 3 (switches 1 and 2) and two loads on a PD804 of boxes 3 and 4: Spots on
   // output 2, Wall on output 6; opened in the main window
   static frmMenuPpal Project()
   {
      string path = Path.Combine(Ui.Folder(), "Hall.calrorex");
      string schema = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(frmMenuPpal).Assembly.Location), "Project.sql"));
      using (SqliteConnection cn = new SqliteConnection("Data Source=" + path)) {
         cn.Open();
         // The regex turns 'COUNTER PRIMARY KEY' and 'COUNTER CONSTRAINT name PRIMARY KEY' into
         // INTEGER keys that SQLite numbers itself; $1 keeps the constraint. The data statements
         // below are appended after the schema's pieces, so the tables exist first. Each table
         // starts empty, so the rows get ids 1 and 2 as the links use them. Wall is on output 6 of
         // a PD804 whose boxes are 3 and 4.
         foreach (string sql in new List<string>(Regex.Replace(schema, @"COUNTER( CONSTRAINT \w+)? PRIMARY KEY", "INTEGER$1 PRIMARY KEY").Split(';')) {
            "INSERT INTO Project (ProjectName, Properties) VALUES ('Hall', '')",
            "INSERT INTO Floor (Name, ProjectName) VALUES ('Ground', 'Hall')",
            "INSERT INTO Room (idFloor, Name) VALUES (1, 'Lobby')",
            "INSERT INTO Station (idRoom, Name, StationNumber, PartNumber, FacePlatePN) VALUES (1, 'NS3', 3, 'PSC-08', '')",
            "INSERT INTO Switch (idStation, Name, [Number]) VALUES (1, 'SW3:1', 1), (1, 'SW3:2', 2)",
            "INSERT INTO Load (idRoom, Name, Power, Dimmable, Assigned) VALUES (1, 'Spots', 500, 1, 1), (1, 'Wall', 500, 1, 1)",
            "INSERT INTO PowerPack (ProjectName, Name, Box1, Box2, PartNumber) VALUES ('Hall', 'PP1', 3, 4, 'PD804')",
            "INSERT INTO Outp (idPowerPack, Name, OutputNum, Assigned) VALUES (1, 'C2', 2, 1), (1, 'C6', 6, 1)",
            "INSERT INTO LoadOutput (idLoad, idOutput) VALUES (1, 1), (2, 2)" })
            if (sql.Trim().Length > 0) new SqliteCommand(sql, cn).ExecuteNonQuery();
      }
      return Ui.Start(path);
   }

   static void Until(Func<bool> done, int ms = 10000)
   {
      // Pumps the message loop every 20 ms until done is true or ms pass. It returns quietly on
      // timeout, so callers check the outcome themselves.
      for (DateTime end = DateTime.Now.AddMilliseconds(ms); !done() && DateTime.Now < end; System.Threading.Thread.Sleep(20))
         Application.DoEvents();
   }

   static TreeNode Find(TreeNodeCollection nodes, string text)
   {
      foreach (TreeNode n in nodes) {
         // Depth first: a node is checked before its children, so the first match in tree order is
         // returned, or null when none matches.
         TreeNode found = n.Text == text ? n : Find(n.Nodes, text);
         if (found != null) return found;
      }
      return null;
   }

   // Opens Diagnostics > Commands, answers the password (with the one given, if any) and, once the tree is filled, runs 'work'
   static void Commands(frmMenuPpal f, string password, Action<frmComands> work)
   {
      Ui.Answer(d => d is frmPassword, d => {
         // With a null password the dialog's text is left as it is shown.
         if (password != null) Ui.Get<TextBox>(d, "txtPassword").Text = password;
         Ui.Press(d, "OK");
      });
      if (work != null)
         Ui.Answer(d => d is frmComands && Ui.Get<TreeView>(d, "tvCommands").Nodes.Count > 0, d => {
            try { work((frmComands)d); } finally { if (d.Visible) d.Close(); }
         });
      Ui.Click(f, "mnuCommands");
   }

   static void Select(frmComands c, string node)
   {
      TreeView tv = Ui.Get<TreeView>(c, "tvCommands");
      tv.SelectedNode = Find(tv.Nodes, node);
   }

   static string Level(frmComands c)
   {
      // Asks for the selected node's level and returns the three-digit answer, 100 after On and
      // 000 after Off.
      Ui.Call(c, "cmdReqLevel_Click", null, EventArgs.Empty);
      return Ui.Get<TextBox>(c, "txtReqLevel").Text;
   }

   [Fact]
   public void ComPortIsChosenShownAndEnablesTheDiagnosticsWithAProject()
   {
      frmMenuPpal f = Ui.Start();
      // OK with COM3 stores the port, clears PortCancel and shows the port in the status bar. The
      // later Cancel with COM6 keeps COM3 and sets PortCancel.
      Ui.Answer(d => d is frmComPort, d => { Ui.Get<ComboBox>(d, "cboPort").SelectedItem = "COM3"; Ui.Press(d, "OK"); });
      Ui.Click(f, "mnu_COMPort");
      Assert.Equal("COM3", frmMenuPpal.PortNumber);
      Assert.False(frmMenuPpal.PortCancel);
      Assert.Equal("COM3", Ui.Get<StatusBarPanel>(f, "statusBarPanel1").Text);

      Ui.Answer(d => d is frmComPort, d => { Ui.Get<ComboBox>(d, "cboPort").SelectedItem = "COM6"; Ui.Press(d, "Cancel"); });
      Ui.Click(f, "mnu_COMPort");
      Assert.Equal("COM3", frmMenuPpal.PortNumber);
      Assert.True(frmMenuPpal.PortCancel);

      // The Popup handler is called directly since it sets the items' Enabled state: off with no
      // project open, on once one is.
      Ui.Call(f, "mnuDiagnostics_Popup", null, EventArgs.Empty);
      Assert.False(Ui.Get<MenuItem>(f, "mnuCommands").Enabled);
      Assert.False(Ui.Get<MenuItem>(f, "mnuModemComunication").Enabled);
      f.Close();
      f = Project();
      Ui.Call(f, "mnuDiagnostics_Popup", null, EventArgs.Empty);
      Assert.True(Ui.Get<MenuItem>(f, "mnuCommands").Enabled);
      Assert.True(Ui.Get<MenuItem>(f, "mnuModemComunication").Enabled);
      f.Close();
   }

   [Fact]
   public void CommandsSwitchALoadOnAndOffFlashItAndCaptureAButton()
   {
      // The script needs the password SECRET and reports button 3:2 during capture, which is
      // switch SW3:2 of station 3 in the project.
      using (Device rau = new Device("RAU --password SECRET --button 3:2")) {
         frmMenuPpal f = Project();
         string on = "", off = "", captured = "";
         bool flashed = false, flashing = false;
         Commands(f, "SECRET", c => {
            Select(c, "Spots");
            Ui.Call(c, "cmdOn_Click", null, EventArgs.Empty);
            on = Level(c);
            Ui.Call(c, "cmdOFF_Click", null, EventArgs.Empty);
            off = Level(c);

            Ui.Call(c, "cmdFlash_Click", null, EventArgs.Empty);
            // Waits up to 5 s for more than eight lines before stopping the flash. flashing holds
            // only if the On line for box 03 output 2 was received exactly twice.
            Until(() => rau.Received.Count > 8, 5000);
            Ui.Call(c, "cmdFlash_Click", null, EventArgs.Empty);
            flashing = rau.Received.FindAll(l => l == "*GRPS@03.2*LVON*RUNC").Count == 2;

            TreeView tv = Ui.Get<TreeView>(c, "tvCommands");
            // A timer polls every 50 ms while capture runs. Once the selected node shows image 15,
            // or after 8 s, it records that node's text and ends the capture. It is started before
            // cmdCapture_Click, so its ticks run from the message loop during capture.
            Timer end = new Timer { Interval = 50, Enabled = true };
            DateTime limit = DateTime.Now.AddSeconds(8);
            end.Tick += delegate {
               flashed |= tv.SelectedNode.SelectedImageIndex == 15;
               if (flashed || DateTime.Now > limit) { end.Dispose(); captured = tv.SelectedNode.Text; Ui.Call(c, "cmdEndCapture_Click", null, EventArgs.Empty); }
            };
            Ui.Call(c, "cmdCapture_Click", null, EventArgs.Empty);
            Ui.Call(c, "cmdExit_Click", null, EventArgs.Empty);
         });
         Assert.Equal("SECRET", Ui.Get<string>(f, "SitePassword"));
         // The first six lines received: an empty line, the password, 1 and 10, then the On and
         // level-request lines for box 03 output 2.
         Assert.Equal(new[] { "", "SECRET", "1", "10", "*GRPS@03.2*LVON*RUNC", "*GRPS@03.2*LVRQ*RUNC" }, rau.Received.GetRange(0, 6));
         Assert.Equal("100", on);
         Assert.Equal("000", off);
         Assert.True(flashing);
         Assert.Equal("SW3:2", captured);
         Assert.True(flashed);
         Assert.True(rau.Got("*CAPB*RUNC") && rau.Got("*CAPE*RUNC") && rau.Got("*MENU"));
         f.Close();
      }
   }

   [Fact]
   public void AWrongPasswordOrNoAnswerStopsAtItsStep()
   {
      // Started with a password but with none typed, the handshake fails at step 2 and the stored
      // site password stays PASSWORD.
      using (new Device("RAU --password SECRET")) {
         frmMenuPpal f = Project();
         Ui.AnswerMessageBox("OK");
         Commands(f, null, null);
         Assert.Contains("Incorrect Response in Step 2", Ui.Said);
         Assert.Equal("PASSWORD", Ui.Get<string>(f, "SitePassword"));
         f.Close();
      }
      // A raw pseudo-terminal that prints its path and never answers, so the handshake fails at
      // step 1.
      using (new Device("-c \"import os,tty,time; m,s=os.openpty(); tty.setraw(s); print(os.ttyname(s), flush=True); time.sleep(60)\"")) {
         frmMenuPpal f = Project();
         Ui.AnswerMessageBox("OK");
         Commands(f, null, null);
         Assert.Contains("Incorrect Response in Step 1", Ui.Said);
         f.Close();
      }
   }

   [Fact]
   public void CommandsAddressTheBoxInTwoDigitsAndAPD804sOutputs5To8OnItsSecondBoxAndACaptureEndsWithNoNodeSelected()
   {
      using (Device rau = new Device("RAU")) {
         frmMenuPpal f = Project();
         string spots = "";
         Exception endCapture = null;
         Commands(f, null, c => {
            // After 1.5 s the timer ends the capture, which started with no node selected; any
            // exception is kept so it can be checked as null.
            Timer end = new Timer { Interval = 1500, Enabled = true };  // a capture with no node selected, past a press of a button not in the project
            end.Tick += delegate {
               end.Dispose();
               try { Ui.Call(c, "cmdEndCapture_Click", null, EventArgs.Empty); } catch (Exception e) { endCapture = e; }
            };
            Ui.Get<TreeView>(c, "tvCommands").SelectedNode = null;
            Ui.Call(c, "cmdCapture_Click", null, EventArgs.Empty);
            Select(c, "Wall");
            Ui.Call(c, "cmdOn_Click", null, EventArgs.Empty);
            Select(c, "Spots");
            spots = Level(c);
            Ui.Call(c, "cmdExit_Click", null, EventArgs.Empty);
         });
         Assert.Null(endCapture);
         Assert.True(rau.Got("*CAPE*RUNC"));
         // Wall is on PD804 output 6, and outputs 5 to 8 sit on the second box, 4, so 6 becomes
         // 04.2. Spots on output 2 stays on box 03. Both box numbers are written with two digits.
         Assert.True(rau.Got("*GRPS@04.2*LVON*RUNC"));
         Assert.True(rau.Got("*GRPS@03.2*LVRQ*RUNC"));
         // Only Wall was switched on, so Spots still reads 000.
         Assert.Equal("000", spots);
         f.Close();
      }
   }

   [Fact]
   public void ModemTerminalSendsALineAndShowsTheAnswer()
   {
      using (Device rau = new Device("RAU")) {
         frmMenuPpal f = Project();
         string screen = "";
         Ui.Answer(d => d is frmModem, d => {
            TextBox line = Ui.Get<TextBox>(d, "txtLine");
            line.Text = "ATDT5551234";
            // Enter sends the line, then an empty line follows. The screen is read once it shows
            // HIT [ENTER], or after 3 s.
            Ui.Call(d, "txtLine_KeyDown", line, new KeyEventArgs(Keys.Enter));
            line.Text = "";
            Ui.Call(d, "txtLine_KeyDown", line, new KeyEventArgs(Keys.Enter));
            Until(() => Ui.Get<TextBox>(d, "txtScreen").Text.Contains("HIT [ENTER]"), 3000);
            screen = Ui.Get<TextBox>(d, "txtScreen").Text;
            d.Close();
         });
         Ui.Click(f, "mnuModemComunication");
         Assert.StartsWith("ATDT5551234\r\n", screen);
         Assert.Contains("\r\nCONNECT 9600\r\n", screen);
         Assert.Contains("REMOTE ACCESS UNIT READY.\r\n", screen);
         // The device received exactly the dialed line and the empty line.
         Assert.Equal(new[] { "ATDT5551234", "" }, rau.Received);

         // COM7 names a device that does not exist, so opening the modem window fails with a
         // message.
         Port("COM7", "/nonexistent/tty");
         Ui.AnswerMessageBox("OK");
         Ui.Click(f, "mnuModemComunication");
         Assert.Contains("Can't open communication port.", Ui.Said);
         f.Close();
      }
   }
}
