/*
 * Tests build a project through the menus, program switches through the Switch Programming tab or
 * by direct SQL, and check the text files the System File tab and a station's menu save. Generate
 * sets the save dialog's answer before it clicks, then returns the saved lines after the first
 * one. The download tests start SerialTests' RAU device, which keeps each station's received part
 * as a file in the test folder, and compare those files with the generated one. Sql and the device
 * class are reached by reflection into the other test classes' private members, and the device is
 * disposed in finally even when an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CALROREX;
using Xunit;

// The system file of the project or of one station; its download to the stations through the RAU stand-in
public class SystemFileTests
{
   static TreeNode Select(frmMenuPpal f, TreeNode n)
   {
      // Nodes of tvHard sit on the second tab of tabControl1, so the matching tab is shown first;
      // DoEvents then lets the selection handlers run.
      Ui.Get<TabControl>(f, "tabControl1").SelectedIndex = n.TreeView == Ui.Get<TreeView>(f, "tvHard") ? 1 : 0;
      n.TreeView.SelectedNode = n;
      Application.DoEvents();
      return n;
   }

   static TreeNode Room(frmMenuPpal f) { return Ui.Get<TreeView>(f, "tvProject").Nodes[0].Nodes[0].Nodes[0]; }

   static void AddLoad(frmMenuPpal f, string name)
   {
      // Adds the load through the room's menu, filling the properties dialog with the name and 100
      // W.
      StructureTests.Menu<frmLoadProp>(f, Room(f), "mnuRm_AddLoad", d => { d.ld_NameText = name; d.ld_PowerText = "100"; });
   }

   // Made through the menus: floor, room, stations 1 and 2 (PS02, switches 1 and 2), a PD804 on boxes 1 and 2, loads L1 to L4
   // assigned from the circuits' menu to outputs 1, 6, 8 and 2
   static frmMenuPpal Build(out string dir)
   {
      dir = Ui.Folder();
      frmMenuPpal f = ProjectTests.NewProject(dir, "Sf");
      TreeView tv = Ui.Get<TreeView>(f, "tvProject"), hard = Ui.Get<TreeView>(f, "tvHard"), loads = Ui.Get<TreeView>(f, "tvLoads");
      Select(f, tv.Nodes[0]);
      Ui.Click(f, "mnuPr_AddFloor");
      Select(f, tv.Nodes[0].Nodes[0]);
      Ui.Click(f, "mnuFl_AddRoom");
      // Two stations in the room; the overview comment says each is a PS02 with switches 1 and 2,
      // giving switch ids 1 to 4.
      StructureTests.Menu<frmStationProperties>(f, Room(f), "mnu_caPs02");
      StructureTests.Menu<frmStationProperties>(f, Room(f), "mnu_caPs02");
      // One PD804 under the hardware root; its outputs become circuit nodes under its first child.
      StructureTests.Menu<frmPowerPackProperties>(f, hard.Nodes[0], "mnu_Add_PD804");
      // L1 goes to output 1, L2 to 6, L3 to 8, L4 to 2. Outputs 5 to 8 are written as box 2, so L2
      // later reads 02.2 and L4 reads 01.2.
      int[] outputs = { 1, 6, 8, 2 };
      for (int i = 1; i <= 4; i++) {
         AddLoad(f, "L" + i);
         // Outputs are numbered from 1 and node indexes from 0, hence the minus one.
         Select(f, hard.Nodes[0].Nodes[0].Nodes[outputs[i - 1] - 1]);
         // Each new load is the only unassigned one, so it always sits at this fixed position.
         loads.SelectedNode = loads.Nodes[0].Nodes[0].Nodes[0];   // the only unassigned load
         Ui.Click(f, "mnuOut_AssignLoad");
      }
      return f;
   }

   static void Sql(string path, params string[] sql)
   {
      // Reuses SwitchProgrammingTests.Sql through reflection, since that method is private.
      typeof(SwitchProgrammingTests).GetMethod("Sql", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { path, sql });
   }

   /// <summary>
   /// Station i, counted from 0, under project, floor and room.
   /// </summary>
   static TreeNode Station(frmMenuPpal f, int i) { return Ui.Get<TreeView>(f, "tvProject").Nodes[0].Nodes[0].Nodes[0].Nodes[i]; }

   // Programs the switch through the Switch Programming tab: function, loads dropped from the picker, Update
   static void Program(frmMenuPpal f, TreeNode sw, int function, params int[] loads)
   {
      Select(f, sw);
      Ui.Get<TabControl>(f, "tbcActions").SelectedIndex = 2;
      Ui.Get<ComboBox>(f, "cbx_sp_Function").SelectedIndex = function;
      foreach (int id in loads)
         Ui.Call(f, "DropLoad", id);
      Ui.Get<Button>(f, "cmd_sp_Update").PerformClick();
   }

   // Generates with the System File tab's button (station null) or the station's menu, saving as 'file'; the file's lines after the comment
   static string[] Generate(frmMenuPpal f, string file, TreeNode station = null)
   {
      // Set up before the click, since the save dialog is modal.
      Ui.AnswerFileDialog(Ui.Get<SaveFileDialog>(f, "saveFile"), file);
      if (station == null) {
         Ui.Get<TabControl>(f, "tbcActions").SelectedIndex = 3;
         Ui.Get<Button>(f, "cmdGenerateSystemFile").PerformClick();
      }
      else {
         Select(f, station);
         Ui.Click(f, "mnuSt_GenerateThisStation");
      }
      // Drops the first line. Null means nothing was saved, for example when generating was
      // declined.
      return File.Exists(file) ? File.ReadAllLines(file).Skip(1).ToArray() : null;
   }

   /// <summary>
   /// A function 6 switch with default values; RATE 9 carries "-" as its unit, and the load list is
   /// appended.
   /// </summary>
   const string Toggle = "FN 6 INS 1 DMT 0 GL 0 XL 0 FLAG 3 RATE 9 - PST 254 XTN 100 LOADS ";

   [Fact]
   public void GenerateForTheProjectAndForOneStation()
   {
      frmMenuPpal f = Build(out string dir);
      // Station 1's first switch as a Preset with L1; the rate and preset below need a second
      // Update to be stored.
      Program(f, Station(f, 0).Nodes[0], 5, 1);
      Ui.Get<RadioButton>(f, "opt_sp_Rate_Min").Checked = true;
      Ui.Get<NumericUpDown>(f, "updn_sp_Rate").Value = 30;
      Ui.Get<NumericUpDown>(f, "updn_sp_Preset").Value = 12;
      Ui.Get<Button>(f, "cmd_sp_Update").PerformClick();
      // Station 2's second switch as a toggle with L4, on output 2, hence 01.2.
      Program(f, Station(f, 1).Nodes[1], 6, 4);

      string file = Path.Combine(dir, "Sf.txt");
      // Each station gets a header line; the four-digit counter starts again at 0000 for every
      // station, and SWITCH carries the switch's number within its station.
      Assert.Equal(new[] {
         "STATION 001 ADDRESS 01",
         "0000 SWITCH 01 FN 5 INS 0 DMT 0 GL 0 XL 0 FLAG 3 RATE 30 M PST 12 XTN 100 LOADS 01.1",
         "STATION 002 ADDRESS 02",
         "0000 SWITCH 02 " + Toggle + "01.2" }, Generate(f, file));
      Assert.Equal("System File saved in " + file, Ui.Get<StatusBarPanel>(f, "statusBarPanel").Text);
      // Generating from one station's menu writes only that station's lines.
      Assert.Equal(new[] { "STATION 002 ADDRESS 02", "0000 SWITCH 02 " + Toggle + "01.2" }, Generate(f, Path.Combine(dir, "St2.txt"), Station(f, 1)));
      f.Close();
   }

   // Loads without a circuit: the project counts every load, one station only the loads its switches drive
   [Fact]
   public void UnassignedLoadsAreWarnedBeforeGenerating()
   {
      frmMenuPpal f = Build(out string dir);
      AddLoad(f, "L5");
      // Switch 3 is station 2's first switch; L5, id 5, has no circuit.
      Sql(f.ProjectPath, "UPDATE Switch SET [Function] = 6 WHERE idSwitch = 3", "INSERT INTO SwitchLoad (idLoad, idSwitch) VALUES (5, 3)");
      // "No" declines, so no file is written.
      Ui.AnswerMessageBox("No");
      Ui.Get<TabControl>(f, "tbcActions").SelectedIndex = 3;
      Ui.Get<Button>(f, "cmdGenerateSystemFile").PerformClick();
      Assert.Contains("1 load(s) not assigned to a circuit cannot be controlled", Ui.Said);
      Assert.Empty(Directory.GetFiles(dir, "*.txt"));
      // Station 1 drives none of the loads without a circuit, so it generates directly; its
      // switches are unprogrammed, so only the header remains.
      Assert.Equal(new[] { "STATION 001 ADDRESS 01" }, Generate(f, Path.Combine(dir, "St1.txt"), Station(f, 0)));
      Ui.AnswerMessageBox("Yes");
      // L5 has no output, so its switch lists "-" for LOADS.
      Assert.Equal(new[] { "STATION 002 ADDRESS 02", "0000 SWITCH 01 " + Toggle + "-" }, Generate(f, Path.Combine(dir, "St2.txt"), Station(f, 1)));
      f.Close();
   }

   // A global switch writes the loads it excludes; two loads make a group after the switches; PD804 outputs 5-8 are box 2's 1-4
   [Fact]
   public void ExcludedLoadsGroupsAndTheSecondBox()
   {
      frmMenuPpal f = Build(out string dir);
      Sql(f.ProjectPath, "UPDATE Switch SET [Function] = 4, GL = True, XL = True WHERE idSwitch = 1", "INSERT INTO ExcludedLoads (idLoad, idSwitch) VALUES (2, 1)",
         "UPDATE Switch SET [Function] = 6, Flag = 1 WHERE idSwitch = 2", "INSERT INTO SwitchLoad (idLoad, idSwitch) VALUES (1, 2), (3, 2)");
      Assert.Equal(new[] {
         "STATION 001 ADDRESS 01",
         "0000 SWITCH 01 FN 4 INS 1 DMT 0 GL 1 XL 1 FLAG 3 RATE 9 - PST 254 XTN 100 EXCL 02.2",
         "0001 SWITCH 02 FN 6 INS 1 DMT 0 GL 0 XL 0 FLAG 1 RATE 9 - PST 254 XTN 100 LOADS G01",
         "0002 GROUP 01 01.1 02.4" }, Generate(f, Path.Combine(dir, "St1.txt"), Station(f, 0)));
      f.Close();
   }

   // The serial tests' RAU stand-in, named by port COM5, keeping each station's part in the folder
   static IDisposable Rau(string dir)
   {
      // The device is found by the serial tests' nested type name and started with a command line
      // that names the folder for received parts.
      return (IDisposable)Activator.CreateInstance(typeof(SerialTests).GetNestedType("Device", BindingFlags.NonPublic), "RAU --received " + dir);
   }

   static void Press(frmMenuPpal f, string button, bool password = false)
   {
      // The password dialog's OK is set up before the click that opens it.
      if (password)
         Ui.Answer(d => d is frmPassword, d => Ui.Press(d, "OK"));
      Ui.Get<Button>(f, button).PerformClick();
   }

   /// <summary>
   /// Each row as station number, checked state and status text.
   /// </summary>
   static string[] States(ListView lv) { return lv.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.Checked + " " + i.SubItems[1].Text).ToArray(); }

   [Fact]
   public void DownloadTheCheckedStations()
   {
      frmMenuPpal f = Build(out string dir);
      IDisposable rau = Rau(dir);
      try {
         // Function 3 on every switch; loads 1 and 2 sit on station 1's switches, load 4 on
         // station 2's first one.
         Sql(f.ProjectPath, "UPDATE Switch SET [Function] = 3", "INSERT INTO SwitchLoad (idLoad, idSwitch) VALUES (1, 1), (2, 2), (4, 3)");
         string[] file = Generate(f, Path.Combine(dir, "Sf.txt"));
         ListView lv = Ui.Get<ListView>(f, "lvDownload");
         // Before any download both rows are unchecked with an empty status.
         Assert.Equal(new[] { "001 False ", "002 False " }, States(lv));
         Press(f, "cmdAll");
         Press(f, "cmdDownLoad", true);
         Assert.Equal(new[] { "001 True Sent", "002 True Sent" }, States(lv));
         // The progress bar counts stations sent: 2.
         Assert.Equal(2, Ui.Get<ProgressBar>(f, "progressBarDownload").Value);
         // Station 1's header and its two switch lines go to 001.txt; the rest goes to 002.txt.
         Assert.Equal(file.Take(3), File.ReadAllLines(Path.Combine(dir, "001.txt")));
         Assert.Equal(file.Skip(3), File.ReadAllLines(Path.Combine(dir, "002.txt")));
         f.Close();
      }
      finally {
         rau.Dispose();
      }
   }

   // No generated file, no station checked, no port: a message; a station not in the file and a wrong password: their errors
   [Fact]
   public void DownloadRefusalsAndErrors()
   {
      frmMenuPpal f = Build(out string dir);
      IDisposable rau = Rau(dir);
      try {
         Ui.Get<TabControl>(f, "tbcActions").SelectedIndex = 3;
         Ui.AnswerMessageBox("OK");
         // Refused because nothing has been generated in this session yet.
         Press(f, "cmdDownLoad");
         Assert.Contains("Generate the System File first", Ui.Said);
         // Only station 1 is generated, so station 2 is missing from the file.
         Generate(f, Path.Combine(dir, "St1.txt"), Station(f, 0));
         Ui.Get<TabControl>(f, "tbcActions").SelectedIndex = 3;
         Ui.AnswerMessageBox("OK");
         Press(f, "cmdDownLoad");
         Assert.Contains("Check the stations", Ui.Said);
         // All then Clear leaves every row unchecked before station 2 is checked alone.
         Press(f, "cmdAll");
         Press(f, "cmdClear");
         ListView lv = Ui.Get<ListView>(f, "lvDownload");
         lv.Items[1].Checked = true;
         // An empty port name is refused before any transfer starts.
         frmMenuPpal.PortNumber = "";
         Ui.AnswerMessageBox("OK");
         Press(f, "cmdDownLoad");
         Assert.Contains("Choose the COM port", Ui.Said);

         frmMenuPpal.PortNumber = "COM5";
         Press(f, "cmdDownLoad", true);
         // Station 2 is marked with its own error, and station 1 stays unchecked and untouched.
         Assert.Equal(new[] { "001 False ", "002 True Not in the System File" }, States(lv));
         // A changed stored password makes the exchange fail at step 2.
         Sql(f.ProjectPath, "UPDATE pass SET pass = 'WRONG'");
         Ui.AnswerMessageBox("OK");
         Press(f, "cmdDownLoad", true);
         Assert.Contains("Incorrect Response in Step 2", Ui.Said);
         f.Close();
      }
      finally {
         rau.Dispose();
      }
   }
}
