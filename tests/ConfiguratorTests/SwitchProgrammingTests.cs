/*
 * Tests drive the main window against a SQLite project file, then read stored rows back to check
 * what the Switch Programming tab wrote. Project builds the file: ProjectTests.NewProject creates
 * it, and raw SQL inserts a floor, a room, a station, one switch with its Rate row, and n loads.
 * Open starts the window on that file, selects the switch node and opens the tab from the switch's
 * menu. Pick opens the load picker on first use and keeps it in the static frmMenuPpal.ld; the
 * first test shows that closing the window clears it again. Row joins column values into one
 * space-separated string, so booleans read True or False.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CALROREX;
using Mono.Data.Sqlite;
using Xunit;

// The Switch Programming tab, filled from the selected switch, updated and cleared; the load picker frmLoads
public class SwitchProgrammingTests
{
   // A project with floor F1, room R1, station ST1 with switch PS1:1 (unassigned) and loads L1..Ln
   static string Project(int loads)
   {
      // Each test gets its own new folder, so the fixed project name "Sw" never meets a file from
      // another test.
      string dir = Ui.Folder();
      // Only the file this creates is used here; the returned window is closed before the raw
      // inserts that follow.
      ProjectTests.NewProject(dir, "Sw").Close();
      string path = Path.Combine(dir, "Sw.calrorex");
      // In a fresh file every id starts at 1: the room points at floor 1, the station at room 1,
      // the switch at station 1 and the Rate row at switch 1. The switch starts at Function 0,
      // Flag 3, Rate 9, PST 254 and XTN 100, which ClearProgramUnassignsTheSwitch expects back.
      Sql(path, "INSERT INTO Floor (Name, ProjectName) VALUES ('F1', 'Sw')",
         "INSERT INTO Room (idFloor, Name) VALUES (1, 'R1')",
         "INSERT INTO Station (idRoom, Name, Ubication, StationNumber, PartNumber, S2_S1, MaxInputs, FieldLabel, PlateColor, ButtonColor, FacePlatePN) " +
         "VALUES (1, 'ST1', '', 1, 'PSC-08', '01', 8, '', '', '', '')",
         "INSERT INTO Switch (idStation, Name, [Number], [Function], INS, DMT, GL, XL, Flag, Rate, PSTNumber, XTNLevel) " +
         "VALUES (1, 'PS1:1', 1, 0, True, False, False, False, 3, 9, 254, 100)",
         "INSERT INTO Rate (idSwitch, Sec) VALUES (1, True)");
      // Loads get ids 1 to n in insert order, and picker row i is later stored as idLoad i + 1;
      // the SwitchLoad and ExcludedLoads checks rely on this.
      for (int i = 1; i <= loads; i++)
         Sql(path, "INSERT INTO Load (idRoom, Name, Power, Type, Dimmable, Assigned, CRNumber) VALUES (1, 'L" + i + "', 100, 'Incandescent', True, False, '')");
      return path;
   }

   /// <summary>
   /// Each call opens its own connection and runs the statements in order with no transaction, so a
   /// failing statement leaves the earlier ones applied.
   /// </summary>
   static void Sql(string path, params string[] sql)
   {
      using (SqliteConnection cn = new SqliteConnection("Data Source=" + path)) {
         cn.Open();
         foreach (string s in sql)
            new SqliteCommand(s, cn).ExecuteNonQuery();
      }
   }

   /// <summary>
   /// Joins every column of every row with single spaces and does not mark where a row ends: two
   /// one-column rows give "1 3", and no rows give "".
   /// </summary>
   static string Row(string path, string sql)
   {
      using (SqliteConnection cn = new SqliteConnection("Data Source=" + path)) {
         cn.Open();
         SqliteDataReader r = new SqliteCommand(sql, cn).ExecuteReader();
         string s = "";
         while (r.Read())
            for (int i = 0; i < r.FieldCount; i++)
               s += (s.Length > 0 ? " " : "") + Convert.ToString(r.GetValue(i));
         r.Close();
         return s;
      }
   }

   // Opens the project, selects the switch and its Switch Programming (menu of the switch)
   static frmMenuPpal Open(string path)
   {
      frmMenuPpal f = Ui.Start(path);
      TreeView tv = Ui.Get<TreeView>(f, "tvProject");
      // Root, then floor F1, room R1, station ST1, switch PS1:1; this is the only switch Project
      // inserts.
      tv.SelectedNode = tv.Nodes[0].Nodes[0].Nodes[0].Nodes[0].Nodes[0];
      // The node must be selected first, because the menu item works on the selected switch.
      Ui.Click(f, "mnuSw_SwitchProgramming");
      return f;
   }

   /// <summary>
   /// The combo index is also the stored Function value: index 5 is later read back as "5".
   /// </summary>
   static void Function(frmMenuPpal f, int i) { Ui.Get<ComboBox>(f, "cbx_sp_Function").SelectedIndex = i; }

   // Adds loads from the picker: the first with its Add button, the others with a double click (same handler)
   static void Pick(frmMenuPpal f, params int[] items)
   {
      // Only the first call opens the picker, by invoking the tab's add handler directly; later
      // calls reuse the open picker.
      if (frmMenuPpal.ld == null)
         Ui.Call(f, "cmd_sp_AddLoad_Click", f, EventArgs.Empty);
      ListView lv = Ui.Get<ListView>(frmMenuPpal.ld, "lvLoads");
      foreach (int i in items) {
         lv.Items[i].Selected = true;
         // The check compares values, so a later item equal to the first one would also go through
         // the Add button.
         if (i == items[0]) Ui.Press(frmMenuPpal.ld, "Add");
         else Ui.Call(frmMenuPpal.ld, "cmdAdd_Click", lv, EventArgs.Empty);
      }
   }

   static void Update(frmMenuPpal f) { Ui.Get<Button>(f, "cmd_sp_Update").PerformClick(); }

   /// <summary>
   /// Column order here fixes the order of values in every expected switch string.
   /// </summary>
   const string Sw = "SELECT [Function], INS, DMT, GL, XL, Flag, Rate, PSTNumber, XTNLevel FROM Switch";

   [Fact]
   public void ProgramAPresetWithThePickerAndReopen()
   {
      string path = Project(3);
      frmMenuPpal f = Open(path);
      // Opening from the switch's menu brings the actions tab to index 2, Switch Programming.
      Assert.Equal(2, Ui.Get<TabControl>(f, "tbcActions").SelectedIndex);
      Assert.Equal("F1 \\ R1 \\ ST1 \\ PS1:1  (1)", Ui.Get<Label>(f, "lbl_sp_SwitchPath").Text);
      Function(f, 5);
      Ui.Get<RadioButton>(f, "opt_sp_Rate_Min").Checked = true;
      Ui.Get<NumericUpDown>(f, "updn_sp_Rate").Value = 30;
      Ui.Get<NumericUpDown>(f, "updn_sp_Preset").Value = 12;
      // Picker rows 0 and 2 are L1 and L3, stored as idLoad 1 and 3 below.
      Pick(f, 0, 2);
      Assert.NotNull(frmMenuPpal.ld);
      Assert.True(Ui.Get<Button>(f, "cmd_sp_Update").Enabled);
      Update(f);
      // A successful update disables the button until the next change.
      Assert.False(Ui.Get<Button>(f, "cmd_sp_Update").Enabled);
      f.Close();
      Assert.Null(frmMenuPpal.ld);
      // Function 5 stores the preset 12 in PSTNumber and the rate 30; two loads give Flag 1.
      Assert.Equal("5 False False False False 1 30 12 100", Row(path, Sw));
      // Minutes were chosen, so the preset turns Sec from True to False.
      Assert.Equal("False", Row(path, "SELECT Sec FROM Rate"));
      Assert.Equal("1 3", Row(path, "SELECT idLoad FROM SwitchLoad ORDER BY idLoad"));

      f = Open(path);
      Assert.Equal(5, Ui.Get<ComboBox>(f, "cbx_sp_Function").SelectedIndex);
      Assert.True(Ui.Get<RadioButton>(f, "opt_sp_Rate_Min").Checked);
      Assert.Equal(30, Ui.Get<NumericUpDown>(f, "updn_sp_Rate").Value);
      Assert.True(Ui.Get<CheckBox>(f, "chk_sp_SoftSwitch").Checked);
      ListView lv = Ui.Get<ListView>(f, "lv_sp_Loads");
      // Each list item reads floor \ room \ load, then power and type.
      Assert.Equal("F1 \\ R1 \\ L1 (100W) - Incandescent", lv.Items[0].Text);
      Assert.Equal(2, lv.Items.Count);
      Assert.False(Ui.Get<Button>(f, "cmd_sp_Update").Enabled);

      // Selecting the floor node instead of a switch empties the list and disables the controls.
      TreeView tv = Ui.Get<TreeView>(f, "tvProject");         // another node: cleared and disabled
      tv.SelectedNode = tv.Nodes[0].Nodes[0];
      Assert.Equal(0, lv.Items.Count);
      Assert.False(Ui.Get<ComboBox>(f, "cbx_sp_Function").Enabled);
      f.Close();
   }

   [Fact]
   public void ClearProgramUnassignsTheSwitch()
   {
      string path = Project(2);
      // Makes the switch a programmed toggle first: function 6, flag 1, driving load 2.
      Sql(path, "UPDATE Switch SET [Function] = 6, Flag = 1", "INSERT INTO SwitchLoad (idLoad, idSwitch) VALUES (2, 1)");
      frmMenuPpal f = Open(path);
      Assert.Equal(1, Ui.Get<ListView>(f, "lv_sp_Loads").Items.Count);
      Ui.Click(f, "mnuSw_ClearProgram");
      Assert.Equal(0, Ui.Get<ListView>(f, "lv_sp_Loads").Items.Count);
      f.Close();
      // Clearing restores the row to Project's starting values: Function 0, INS True, Flag 3.
      Assert.Equal("0 True False False False 3", Row(path, "SELECT [Function], INS, DMT, GL, XL, Flag FROM Switch"));
      Assert.Equal("", Row(path, "SELECT idLoad FROM SwitchLoad"));
   }

   // Flag 3 for one load (or unassigned), else 1; XL only for a global switch with loads, which go to ExcludedLoads
   [Theory]
   [InlineData(6, false, 1, "6 True False False False 3", "2", "")]
   [InlineData(6, false, 2, "6 True False False False 1", "1 2", "")]
   [InlineData(4, true, 2, "4 True False True True 1", "", "1 2")]
   [InlineData(4, true, 0, "4 True False True False 1", "", "")]
   [InlineData(1, false, 2, "1 True True False False 1", "1 2", "")]
   public void FlagAndExcludedLoads(int function, bool global, int loads, string sw, string switchLoads, string excluded)
   {
      // The first case picks only L2: Flag stays 3 and SwitchLoad holds "2". The global case with
      // two loads sets GL and XL and moves both loads to ExcludedLoads, leaving SwitchLoad empty.
      string path = Project(2);
      // This excluded row exists before every case; the expected values show it kept only when a
      // global switch has loads, and removed otherwise.
      Sql(path, "INSERT INTO ExcludedLoads (idLoad, idSwitch) VALUES (1, 1)");
      frmMenuPpal f = Open(path);
      Function(f, function);
      Ui.Get<CheckBox>(f, "chk_sp_Global").Checked = global;
      // Picker rows map to loads: 1 is L2, 0 and 1 are L1 and L2. With no rows given, Pick still
      // opens the picker but adds nothing.
      Pick(f, loads == 1 ? new[] { 1 } : loads == 2 ? new[] { 0, 1 } : new int[0]);
      Update(f);
      f.Close();
      Assert.Equal(sw, Row(path, "SELECT [Function], INS, DMT, GL, XL, Flag FROM Switch"));
      Assert.Equal(switchLoads, Row(path, "SELECT idLoad FROM SwitchLoad ORDER BY idLoad"));
      Assert.Equal(excluded, Row(path, "SELECT idLoad FROM ExcludedLoads ORDER BY idLoad"));
   }

   // Seconds 2-59 and minutes 1-60 for a Preset, 1-10 otherwise; only a Preset writes the Rate table
   [Fact]
   public void RateLimitsAndTheRateTable()
   {
      string path = Project(1);
      frmMenuPpal f = Open(path);
      NumericUpDown rate = Ui.Get<NumericUpDown>(f, "updn_sp_Rate");
      Function(f, 5);
      // A Preset counted in seconds allows 2 to 59.
      Assert.Equal("2 59", rate.Minimum + " " + rate.Maximum);
      Ui.Get<RadioButton>(f, "opt_sp_Rate_Min").Checked = true;
      Assert.Equal("1 60", rate.Minimum + " " + rate.Maximum);
      rate.Value = 60;
      Ui.Get<RadioButton>(f, "opt_sp_Rate_Sec").Checked = true;
      // Going back to seconds pulls 60 down to the new maximum, 59.
      Assert.Equal(59, rate.Value);
      Ui.Get<RadioButton>(f, "opt_sp_Rate_Min").Checked = true;
      // Function 1 is not a Preset: the range becomes 1 to 10, so the value 60 ends at 10, as the
      // stored Rate shows.
      Function(f, 1);
      Assert.Equal("1 10", rate.Minimum + " " + rate.Maximum);
      Assert.False(Ui.Get<RadioButton>(f, "opt_sp_Rate_Min").Enabled);
      Update(f);
      f.Close();
      // Sec keeps the True that Project inserted, since a non-Preset function does not write the
      // Rate table.
      Assert.Equal("True", Row(path, "SELECT Sec FROM Rate"));
      Assert.Equal("10", Row(path, "SELECT Rate FROM Switch"));
   }

   [Fact]
   public void ALoadAlreadyInTheListIsRefusedAndNoMoreThan24()
   {
      // 25 loads, one more than the list accepts.
      string path = Project(25);
      frmMenuPpal f = Open(path);
      Function(f, 6);
      Pick(f, 0);
      // The answer is set up before the pick, because the message box is modal and would block the
      // test.
      Ui.AnswerMessageBox("OK");
      // Picks the same row 0 again, so the load is already in the list.
      Pick(f, 0);
      Assert.Contains("The load is assigned to selected switch", Ui.Said);
      Assert.Equal(1, Ui.Get<ListView>(f, "lv_sp_Loads").Items.Count);
      // Rows 1 to 24 bring the total tried to 25; the last one is refused, leaving 24.
      for (int i = 1; i < 25; i++)
         Pick(f, i);
      Assert.Equal(24, Ui.Get<ListView>(f, "lv_sp_Loads").Items.Count);
      Assert.Contains("24 Loads", Ui.Get<StatusBarPanel>(f, "statusBarPanel").Text);
      f.Close();
   }

   [Fact]
   public void LeavingTheTabAsksToUpdate()
   {
      string path = Project(1);
      frmMenuPpal f = Open(path);
      TabControl tabs = Ui.Get<TabControl>(f, "tbcActions");
      Function(f, 3);
      // "No" discards the change, so coming back shows function index 0 again.
      Ui.AnswerMessageBox("No");
      tabs.SelectedIndex = 0;
      Assert.Contains("Update changes", Ui.Said);
      tabs.SelectedIndex = 2;
      Assert.Equal(0, Ui.Get<ComboBox>(f, "cbx_sp_Function").SelectedIndex);
      Function(f, 3);
      // "Yes" saves on leaving the tab, so function 3 is stored.
      Ui.AnswerMessageBox("Yes");
      tabs.SelectedIndex = 1;
      f.Close();
      Assert.Equal("3", Row(path, "SELECT [Function] FROM Switch"));
   }
}
