/*
 * Copies and pastes project tree nodes by calling the form's copy, paste and popup handlers, then
 * reads the SQLite file through its own connection to check the new rows. Project builds one floor
 * whose ids follow from a new project's empty tables: rooms 1 and 2, loads L1 to L3 as 1 to 3,
 * station 1, switches 1 and 2. The expected strings show what pasting does: loads come back
 * unassigned but keep CRNumber, stations take the next free number, switches are renamed after
 * their station, and links to copied loads move to the copies while the others stay.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CALROREX;
using Mono.Data.Sqlite;
using Xunit;

// Copy and paste of floors, rooms, stations and switches, through the context menus' handlers
public class CopyPasteTests
{
   // Floor F1 with rooms R1 (loads L1 assigned, L2; station ST1 number 1) and R2 (load L3). ST1's switch Sw1:1 is a preset
   // on L1 and L3 (rate 30 in minutes), Sw1:2 a global ON excluding L2
   static string Project()
   {
      string dir = Ui.Folder();
      ProjectTests.NewProject(dir, "Cp").Close();
      string path = Path.Combine(dir, "Cp.calrorex");
      // Insert order fixes the ids the tests expect: Sw1:1 (id 1) drives L1 and L3, Sw1:2 (id 2)
      // excludes L2, and each switch has one Rate row.
      Query(path, "INSERT INTO Floor (Name, ProjectName) VALUES ('F1', 'Cp')",
         "INSERT INTO Room (idFloor, Name) VALUES (1, 'R1')", "INSERT INTO Room (idFloor, Name) VALUES (1, 'R2')",
         "INSERT INTO Load (idRoom, Name, Power, Type, Dimmable, Assigned, CRNumber) VALUES (1, 'L1', 100, 'Incandescent', True, True, 'C1')",
         "INSERT INTO Load (idRoom, Name, Power, Type, Dimmable, Assigned, CRNumber) VALUES (1, 'L2', 200, 'Fluorescent', False, False, '')",
         "INSERT INTO Load (idRoom, Name, Power, Type, Dimmable, Assigned, CRNumber) VALUES (2, 'L3', 300, 'Incandescent', True, False, '')",
         "INSERT INTO Station (idRoom, Name, Ubication, StationNumber, PartNumber, S2_S1, MaxInputs, FieldLabel, PlateColor, ButtonColor, FacePlatePN) " +
         "VALUES (1, 'ST1', 'R1', 1, 'PSC-08', '01', 2, 'Lobby', 'White', 'Ivory', 'FCP02')",
         "INSERT INTO Switch (idStation, Name, [Number], [Function], INS, DMT, GL, XL, Flag, Rate, PSTNumber, XTNLevel) " +
         "VALUES (1, 'Sw1:1', 1, 5, False, False, False, False, 1, 30, 12, 100)",
         "INSERT INTO Switch (idStation, Name, [Number], [Function], INS, DMT, GL, XL, Flag, Rate, PSTNumber, XTNLevel) " +
         "VALUES (1, 'Sw1:2', 2, 3, True, False, True, True, 3, 9, 254, 80)",
         "INSERT INTO Rate (idSwitch, Sec) VALUES (1, False)", "INSERT INTO Rate (idSwitch, Sec) VALUES (2, True)",
         "INSERT INTO SwitchLoad (idLoad, idSwitch) VALUES (1, 1)", "INSERT INTO SwitchLoad (idLoad, idSwitch) VALUES (3, 1)",
         "INSERT INTO ExcludedLoads (idLoad, idSwitch) VALUES (2, 2)");
      return path;
   }

   // Runs the statements; returns the values of the rows the last one selects, joined by spaces
   static string Query(string path, params string[] sql)
   {
      // Every statement runs through ExecuteReader, so inserts add nothing; all rows and columns
      // go into one space-joined string through Convert.ToString, which writes booleans as True or
      // False. An empty text column still adds its separator, hence the double space after L2's
      // False False and the trailing space after L3 in the expected load strings.
      using (SqliteConnection cn = new SqliteConnection("Data Source=" + path)) {
         cn.Open();
         string s = "";
         foreach (string q in sql)
            using (SqliteDataReader r = new SqliteCommand(q, cn).ExecuteReader())
               while (r.Read())
                  for (int i = 0; i < r.FieldCount; i++)
                     s += (s.Length > 0 ? " " : "") + Convert.ToString(r.GetValue(i));
         return s;
      }
   }

   static TreeView Tree(frmMenuPpal f) { return Ui.Get<TreeView>(f, "tvProject"); }

   // Selects the node at the path of indexes from the project node, as a click on it
   static TreeNode Select(frmMenuPpal f, params int[] path)
   {
      // With no indexes the project root itself is selected; DoEvents lets the selection handlers
      // run as a click would.
      TreeNode n = Tree(f).Nodes[0];
      foreach (int i in path)
         n = n.Nodes[i];
      Tree(f).SelectedNode = n;
      Application.DoEvents();
      return n;
   }

   // Opens the menu of the selected node's kind; says whether its item is enabled
   static bool Enabled(frmMenuPpal f, string popup, string item)
   {
      // The popup handler sets the item's Enabled, so it has to run before the item is read.
      Ui.Call(f, popup, f, EventArgs.Empty);
      return Ui.Get<MenuItem>(f, item).Enabled;
   }

   const string Sw = "SELECT Name, [Number], [Function], INS, DMT, GL, XL, Flag, Rate, PSTNumber, XTNLevel FROM Switch";
   const string Ld = "SELECT idLoad, idRoom, Name, Power, Type, Dimmable, Assigned, CRNumber FROM Load";

   [Fact]
   public void PasteAFloorWithItsRoomsLoadsAndStationsAndReopen()
   {
      string path = Project();
      frmMenuPpal f = Ui.Start(path);
      Select(f, 0);
      Ui.Click(f, "mnuCopyFloor");
      Select(f);
      Assert.True(Enabled(f, "contextMenuProject_Popup", "mnuPasteFloor"));
      Ui.Click(f, "mnuPasteFloor");
      Assert.Equal("F1", Tree(f).SelectedNode.Text);
      Assert.Equal(2, Tree(f).Nodes[0].Nodes.Count);
      f.Close();

      Assert.Equal("2 F1 Cp", Query(path, "SELECT idFloor, Name, ProjectName FROM Floor WHERE idFloor > 1"));
      Assert.Equal("3 R1 4 R2", Query(path, "SELECT idRoom, Name FROM Room WHERE idFloor = 2"));
      // The copies of L1 to L3 get ids 4 to 6 in the new rooms 3 and 4; L1's copy is no longer
      // assigned but keeps CRNumber C1.
      Assert.Equal("4 3 L1 100 Incandescent True False C1 5 3 L2 200 Fluorescent False False  6 4 L3 300 Incandescent True False ",
         Query(path, Ld + " WHERE idLoad > 3"));
      // The pasted station takes StationNumber 2 with S2_S1 '02', and its switches are named Sw2:n
      // with every setting kept.
      Assert.Equal("2 3 ST1 R1 2 PSC-08 02 2 Lobby White Ivory FCP02", Query(path, "SELECT * FROM Station WHERE idStation = 2"));
      Assert.Equal("Sw2:1 1 5 False False False False 1 30 12 100 Sw2:2 2 3 True False True True 3 9 254 80",
         Query(path, Sw + " WHERE idStation = 2"));
      Assert.Equal("3 False 4 True", Query(path, "SELECT idSwitch, Sec FROM Rate WHERE idSwitch > 2"));
      // Switches 3 and 4 are the pasted Sw2:1 and Sw2:2; their links point at the copies (L1 to 4,
      // L3 to 6, excluded L2 to 5), not at the originals.
      Assert.Equal("4 6", Query(path, "SELECT idLoad FROM SwitchLoad WHERE idSwitch = 3 ORDER BY idLoad"));   // copies of L1, L3
      Assert.Equal("5", Query(path, "SELECT idLoad FROM ExcludedLoads WHERE idSwitch = 4"));

      f = Ui.Start(path);
      TreeNode copy = Tree(f).Nodes[0].Nodes[1];
      Assert.Equal("R1 R2", copy.Nodes[0].Text + " " + copy.Nodes[1].Text);
      // Under a room the station node comes before the loads.
      Assert.Equal("ST1 L1 L2", copy.Nodes[0].Nodes[0].Text + " " + copy.Nodes[0].Nodes[1].Text + " " + copy.Nodes[0].Nodes[2].Text);
      Assert.Equal("Sw2:1", copy.Nodes[0].Nodes[0].Nodes[0].Text);
      f.Close();
   }

   [Fact]
   public void PasteARoomKeepsSwitchesOnLoadsOutsideIt()
   {
      string path = Project();
      frmMenuPpal f = Ui.Start(path);
      Select(f, 0, 0);
      Ui.Click(f, "mnuCopyRoom");
      Select(f, 0);
      Assert.True(Enabled(f, "contextFloor_Opening", "mnuPasteRoom"));
      Ui.Click(f, "mnuPasteRoom");
      TreeNode room = Tree(f).SelectedNode;
      Assert.Equal("R1", room.Text);
      Assert.Equal(3, room.Parent.Nodes.Count);
      Assert.Equal("ST1 L1 L2", room.Nodes[0].Text + " " + room.Nodes[1].Text + " " + room.Nodes[2].Text);
      f.Close();

      Assert.Equal("3 1 R1", Query(path, "SELECT idRoom, idFloor, Name FROM Room WHERE idRoom = 3"));
      Assert.Equal("4 3 L1 100 Incandescent True False C1 5 3 L2 200 Fluorescent False False ", Query(path, Ld + " WHERE idLoad > 3"));
      Assert.Equal("3 2", Query(path, "SELECT idRoom, StationNumber FROM Station WHERE idStation = 2"));
      // Only R1 was copied: L1's link moves to its copy 4, while L3, which stays in R2, is kept as
      // idLoad 3.
      Assert.Equal("3 4", Query(path, "SELECT idLoad FROM SwitchLoad WHERE idSwitch = 3 ORDER BY idLoad"));   // L3 itself, L1's copy
      Assert.Equal("5", Query(path, "SELECT idLoad FROM ExcludedLoads WHERE idSwitch = 4"));
   }

   [Fact]
   public void PastedStationsGetFreeNumbersAndKeepTheirProgramming()
   {
      string path = Project();
      frmMenuPpal f = Ui.Start(path);
      Select(f, 0, 0, 0);
      Ui.Click(f, "mnuCopyStation");
      Select(f, 0, 1);
      Assert.True(Enabled(f, "contextRoom_Opening", "mnuPasteStation"));
      Ui.Click(f, "mnuPasteStation");
      Select(f, 0, 1);
      Ui.Click(f, "mnuPasteStation");
      TreeNode st = Tree(f).SelectedNode;
      Assert.Equal("ST1", st.Text);
      Assert.Equal("Sw3:1 Sw3:2", st.Nodes[0].Text + " " + st.Nodes[1].Text);
      f.Close();

      // Two pastes into R2 give stations 2 and 3, numbered 2 and 3; copying a station alone copies
      // no loads, so its switches still point at L1, L3 and L2 and the Load table keeps three
      // rows.
      Assert.Equal("2 2 02 2 3 03", Query(path, "SELECT idRoom, StationNumber, S2_S1 FROM Station WHERE idStation > 1"));
      Assert.Equal("Sw2:1 1 5 False False False False 1 30 12 100 Sw2:2 2 3 True False True True 3 9 254 80",
         Query(path, Sw + " WHERE idStation = 2"));
      Assert.Equal("1 3", Query(path, "SELECT idLoad FROM SwitchLoad WHERE idSwitch = 3 ORDER BY idLoad"));
      Assert.Equal("2", Query(path, "SELECT idLoad FROM ExcludedLoads WHERE idSwitch = 4"));
      Assert.Equal("3", Query(path, "SELECT COUNT(*) FROM Load"));
   }

   [Fact]
   public void PasteASwitchsProgrammingOntoAnother()
   {
      string path = Project();
      frmMenuPpal f = Ui.Start(path);
      Select(f, 0, 0, 0, 0);
      Ui.Click(f, "mnuCopySwitch");
      Select(f, 0, 0, 0, 1);
      Assert.True(Enabled(f, "contextMenuSwitch_Popup", "mnuPasteSwitch"));
      Ui.Click(f, "mnuPasteSwitch");
      // The switch panel shows the pasted programming at once: function index 5 and both loads.
      Assert.Equal(5, Ui.Get<ComboBox>(f, "cbx_sp_Function").SelectedIndex);
      Assert.Equal(2, Ui.Get<ListView>(f, "lv_sp_Loads").Items.Count);
      f.Close();

      // Sw1:2 keeps its Name and Number but takes every other setting of Sw1:1, its Rate's Sec and
      // its loads 1 and 3, and loses its exclusion of L2.
      Assert.Equal("Sw1:2 2 5 False False False False 1 30 12 100", Query(path, Sw + " WHERE idSwitch = 2"));
      Assert.Equal("False", Query(path, "SELECT Sec FROM Rate WHERE idSwitch = 2"));
      Assert.Equal("1 3", Query(path, "SELECT idLoad FROM SwitchLoad WHERE idSwitch = 2 ORDER BY idLoad"));
      Assert.Equal("", Query(path, "SELECT idLoad FROM ExcludedLoads WHERE idSwitch = 2"));
   }

   [Fact]
   public void PasteIsOfferedOnlyForACopiedNodeStillThere()
   {
      frmMenuPpal f = Ui.Start(Project());
      Select(f);
      Assert.False(Enabled(f, "contextMenuProject_Popup", "mnuPasteFloor"));
      Select(f, 0);
      Assert.False(Enabled(f, "contextFloor_Opening", "mnuPasteRoom"));
      Select(f, 0, 1);
      Assert.False(Enabled(f, "contextRoom_Opening", "mnuPasteStation"));
      Select(f, 0, 0, 0, 0);
      Assert.False(Enabled(f, "contextMenuSwitch_Popup", "mnuPasteSwitch"));

      // Sw1:1 is still selected from the check above; its station is then copied and removed, so
      // both copies name nodes that are gone, paste is refused and the CopySwitch field is null.
      Ui.Click(f, "mnuCopySwitch");
      Select(f, 0, 0, 0);
      Ui.Click(f, "mnuCopyStation");
      Ui.AnswerMessageBox("OK");
      Ui.Click(f, "mnuSt_Remove");
      Select(f, 0, 1);
      Assert.False(Enabled(f, "contextRoom_Opening", "mnuPasteStation"));
      Assert.Null(Ui.Get<object>(f, "CopySwitch"));
      f.Close();
   }
}
