/*
 * Drives the main form's assignment of loads to circuits through its own handlers and menu items,
 * then checks both the project file and the trees. Site writes each project's rows straight into a
 * new project's SQLite file before Ui.Start opens it, so the ids the tests rely on come from a
 * fresh project's empty tables. Drop imitates a drag onto a tvHard node, Assigned reads the links
 * back as one string, and Trees checks the image indexes each state shows. Several tests start the
 * form again to see that the state was saved.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using CALROREX;
using Xunit;

// Loads on circuits: drag from Unassigned Loads, the circuit's menu, unassign; the relations list
public class AssignTests
{
   /// <summary>
   /// Opens its own connection for each call, apart from the form's, and returns the first column
   /// of the first row; Site's whole semicolon-separated batch goes through a single call.
   /// </summary>
   static object Db(string path, string sql)
   {
      using (SqliteConnection cn = new SqliteConnection("Data Source=" + path)) {
         cn.Open();
         return new SqliteCommand(sql, cn).ExecuteScalar();
      }
   }

   // A project with Floor 1 \ Room 1 holding Lamp 400 W, Heater 900 W and Oven 1800 W, and the power packs given
   static string Site(params string[] packs)
   {
      string dir = Ui.Folder();
      ProjectTests.NewProject(dir, "Site").Close();
      string path = Path.Combine(dir, "Site.calrorex"), sql = "INSERT INTO Floor (Name, ProjectName) VALUES ('Floor 1', 'Site');" +
         "INSERT INTO Room (idFloor, Name) VALUES (1, 'Room 1');" +
         "INSERT INTO Load (idRoom, Name, Power, Type, Dimmable, Assigned, CRNumber) VALUES " +
         "(1, 'Lamp', 400, 'Incandescent', 1, 0, ''), (1, 'Heater', 900, 'Incandescent', 1, 0, ''), (1, 'Oven', 1800, 'Fluorescent', 0, 0, '');";
      // Packs are inserted in the order given, so pack p gets idPowerPack p + 1 as well as Box1 p
      // + 1. A PD216 gets two outputs and every other type four, named 'Circuit :n' with OutputNum
      // n. Site("PD404", "PD216") gives pack 1 with outputs 1 to 4 and pack 2 with outputs 1 and
      // 2; the loads are Lamp 1, Heater 2 and Oven 3.
      for (int p = 0; p < packs.Length; p++) {
         sql += "INSERT INTO PowerPack (ProjectName, Name, Box1, Box2, S2_S1_1, S2_S1_2, Ubication, PartNumber) VALUES " +
            "('Site', '" + packs[p] + "', " + (p + 1) + ", 0, '', '', '', '" + packs[p] + "');";
         for (int o = 1; o <= (packs[p] == "PD216" ? 2 : 4); o++)
            sql += "INSERT INTO Outp (idPowerPack, Name, CRNumber, OutputNum, BreakerNum, BreakerPhase, Comments, Assigned) VALUES " +
               "(" + (p + 1) + ", 'Circuit :" + o + "', '', " + o + ", 1, 'A', '', 0);";
      }
      Db(path, sql);
      return path;
   }

   static T Get<T>(frmMenuPpal f, string name) { return Ui.Get<T>(f, name); }

   static TreeNode Find(TreeNodeCollection nodes, string text)
   {
      foreach (TreeNode n in nodes) {
         TreeNode found = n.Text == text ? n : Find(n.Nodes, text);
         if (found != null) return found;
      }
      return null;
   }

   static TreeNode Circuit(frmMenuPpal f, int pack, int output) { return Get<TreeView>(f, "tvHard").Nodes[0].Nodes[pack].Nodes[output]; }

   static TreeNode Select(frmMenuPpal f, TreeNode n)
   {
      // Shows the tab holding the node's tree first (1 for tvHard, 0 otherwise); DoEvents then
      // lets the selection handlers run before the caller reads the form.
      Get<TabControl>(f, "tabControl1").SelectedIndex = (n.TreeView == Get<TreeView>(f, "tvHard")) ? 1 : 0;
      n.TreeView.SelectedNode = n;
      Application.DoEvents();
      return n;
   }

   // The load picked in Unassigned Loads and dropped where the circuit is on the screen
   static void Drop(frmMenuPpal f, string load, TreeNode circuit)
   {
      TreeView loads = Get<TreeView>(f, "tvLoads");
      loads.SelectedNode = Find(loads.Nodes, load);
      Get<TabControl>(f, "tabControl1").SelectedIndex = 1;
      // EnsureVisible and DoEvents run first so that Bounds is the node's laid-out place; the drop
      // point is 4 pixels into the node and halfway down it, in screen coordinates as a real drag
      // event carries.
      circuit.EnsureVisible();
      Application.DoEvents();
      Point p = circuit.TreeView.PointToScreen(new Point(circuit.Bounds.X + 4, circuit.Bounds.Y + circuit.Bounds.Height / 2));
      // The drag data is the picked load node's Tag and key state 1 is the left mouse button; the
      // same event goes to DragOver and then DragDrop, the order a real drop raises them.
      DragEventArgs e = new DragEventArgs(new DataObject(loads.SelectedNode.Tag), 1, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.None);
      Ui.Call(f, "tvHard_DragOver", circuit.TreeView, e);
      Ui.Call(f, "tvHard_DragDrop", circuit.TreeView, e);
   }

   static string Assigned(string path)
   {
      // Lists 'Load@idPowerPack:OutputNum' for each LoadOutput link whose load and output are both
      // marked Assigned, sorted and space-joined, then '|' and the count of assigned loads plus
      // assigned outputs. Lamp on pack 1 output 1 gives 'Lamp@1:1|2'; with no links group_concat
      // yields NULL, Convert.ToString makes it an empty string, and the result is '|0'.
      return Convert.ToString(Db(path, "SELECT group_concat(x, ' ') FROM (SELECT Load.Name || '@' || Outp.idPowerPack || ':' || OutputNum AS x " +
         "FROM (Load JOIN LoadOutput USING (idLoad)) JOIN Outp USING (idOutput) WHERE Load.Assigned AND Outp.Assigned ORDER BY x)")) + "|" +
         Db(path, "SELECT (SELECT COUNT(*) FROM Load WHERE Assigned) + (SELECT COUNT(*) FROM Outp WHERE Assigned)");
   }

   static void Trees(frmMenuPpal f, TreeNode circuit, string load, bool assigned)
   {
      // An assigned circuit shows image 8 and a free one 7; the load shows 9 in tvProject when
      // assigned and 6 when not, and it is in tvLoads only while unassigned.
      Assert.Equal(assigned ? 8 : 7, circuit.ImageIndex);
      Assert.Equal(assigned ? 9 : 6, Find(Get<TreeView>(f, "tvProject").Nodes, load).ImageIndex);
      TreeNode unassigned = Find(Get<TreeView>(f, "tvLoads").Nodes, load);
      Assert.Equal(assigned, unassigned == null);
      if (!assigned) Assert.Equal(6, unassigned.ImageIndex);
   }

   [Fact]
   public void DropALoadOnACircuit()
   {
      string path = Site("PD404");
      frmMenuPpal f = Ui.Start(path);
      Drop(f, "Lamp", Circuit(f, 0, 0));
      Assert.Equal("Lamp@1:1|2", Assigned(path));
      Trees(f, Circuit(f, 0, 0), "Lamp", true);
      f.Close();
      f = Ui.Start(path);
      Trees(f, Circuit(f, 0, 0), "Lamp", true);
      Trees(f, Circuit(f, 0, 1), "Heater", false);
      f.Close();
   }

   [Fact]
   public void CircuitMenuAssignsAndUnassigns()
   {
      string path = Site("PD408");
      frmMenuPpal f = Ui.Start(path);
      TreeNode ct = Select(f, Circuit(f, 0, 1));
      // The popup handler is what sets the items' Enabled, so it is called again after each change
      // before they are read.
      Ui.Call(f, "contextMenuOutp_Popup", f, EventArgs.Empty);
      Assert.True(Get<MenuItem>(f, "mnuOut_AssignLoad").Enabled);
      Assert.False(Get<MenuItem>(f, "mnu_UnassignLoad").Enabled);
      Get<TreeView>(f, "tvLoads").SelectedNode = Find(Get<TreeView>(f, "tvLoads").Nodes, "Heater");
      Ui.Click(f, "mnuOut_AssignLoad");
      Assert.Equal("Heater@1:2|2", Assigned(path));
      Trees(f, ct, "Heater", true);
      Ui.Call(f, "contextMenuOutp_Popup", f, EventArgs.Empty);
      Assert.False(Get<MenuItem>(f, "mnuOut_AssignLoad").Enabled);
      Assert.True(Get<MenuItem>(f, "mnu_UnassignLoad").Enabled);

      Ui.Click(f, "mnu_UnassignLoad");
      Assert.Equal("|0", Assigned(path));
      Trees(f, ct, "Heater", false);
      Ui.AnswerMessageBox("OK");
      Ui.Click(f, "mnuOut_AssignLoad");                      // no load picked in Unassigned Loads
      Assert.Contains("Select a Load in Unassigned Loads", Ui.Said);
      Assert.Equal(1, Get<TabControl>(f, "tbcActions").SelectedIndex);
      Assert.Equal("|0", Assigned(path));
      f.Close();
      f = Ui.Start(path);
      Trees(f, Circuit(f, 0, 1), "Heater", false);
      f.Close();
   }

   [Fact]
   public void RelationsListAndItsDoubleClick()
   {
      string path = Site("PD216");
      frmMenuPpal f = Ui.Start(path);
      Drop(f, "Oven", Circuit(f, 0, 1));
      ListView lv = Get<ListView>(f, "lvRelations");
      Select(f, Circuit(f, 0, 0));
      Assert.Equal(0, lv.Items.Count);                       // a free circuit: nothing related
      Select(f, Circuit(f, 0, 1));
      Assert.Equal("Floor 1 \\ Room 1 \\ Oven (1800W) - Fluorescent", lv.Items[0].Text);
      lv.Items[0].Selected = true;
      // Double-clicking a relation jumps to its other side: the load in tvProject on tab 0, after
      // which the list shows the circuit instead.
      Ui.Call(f, "lvRelations_DoubleClick", lv, EventArgs.Empty);
      Assert.Equal("Oven", Get<TreeView>(f, "tvProject").SelectedNode.Text);
      Assert.Equal(0, Get<TabControl>(f, "tabControl1").SelectedIndex);
      Assert.Equal("PD216 (PD216) \\ Circuit :2 - Output 2", lv.Items[0].Text);
      lv.Items[0].Selected = true;
      Ui.Call(f, "lvRelations_DoubleClick", lv, EventArgs.Empty);
      Assert.Same(Circuit(f, 0, 1), Get<TreeView>(f, "tvHard").SelectedNode);   // already selected there
      Assert.Equal("Floor 1 \\ Room 1 \\ Oven (1800W) - Fluorescent", lv.Items[0].Text);

      Select(f, Find(Get<TreeView>(f, "tvProject").Nodes, "Lamp"));   // unassigned: nothing related
      Assert.Equal(0, lv.Items.Count);

      // The answer presses Add in the frmStationProperties dialog that comes up when mnu_PSC08
      // adds a station to Room 1; the SwitchLoad row then ties Lamp (idLoad 1) to that station's
      // first switch, idSwitch 1, written while the form stays open.
      Ui.Answer(d => d is frmStationProperties, d => Ui.Press(d, "Add"));   // a switch's loads
      Select(f, Find(Get<TreeView>(f, "tvProject").Nodes, "Room 1"));
      Ui.Click(f, "mnu_PSC08");
      Db(path, "INSERT INTO SwitchLoad (idLoad, idSwitch) VALUES (1, 1)");
      Select(f, Find(Get<TreeView>(f, "tvProject").Nodes, "Sw1:1"));
      lv.Items[0].Selected = true;
      Ui.Call(f, "lvRelations_DoubleClick", lv, EventArgs.Empty);
      Assert.Equal("Lamp", Get<TreeView>(f, "tvProject").SelectedNode.Text);
      f.Close();
   }

   [Fact]
   public void PowerAboveThePowerPackTypesLimitIsRefused()
   {
      // Pack ids follow the order given: PD404 1, PD408 2, DCO-4 3, PD216 4. Heater's 900 W is
      // refused on the PD404 (limit 500 W) and Oven's 1800 W on the PD408 and DCO-4 (1000 W);
      // Heater on the DCO-4 and Oven on the PD216 go through, making two loads and two outputs.
      string path = Site("PD404", "PD408", "DCO-4", "PD216");
      frmMenuPpal f = Ui.Start(path);
      Ui.AnswerMessageBox("OK");
      Drop(f, "Heater", Circuit(f, 0, 0));
      Assert.Contains("(500 W) of PD404", Ui.Said);
      Ui.AnswerMessageBox("OK");
      Drop(f, "Oven", Circuit(f, 1, 0));
      Assert.Contains("(1000 W) of PD408", Ui.Said);
      Ui.AnswerMessageBox("OK");
      Drop(f, "Oven", Circuit(f, 2, 0));
      Assert.Contains("(1000 W) of DCO-4", Ui.Said);
      Assert.Equal("|0", Assigned(path));
      Drop(f, "Heater", Circuit(f, 2, 0));
      Drop(f, "Oven", Circuit(f, 3, 0));
      Assert.Equal("Heater@3:1 Oven@4:1|4", Assigned(path));
      f.Close();
   }

   [Fact]
   public void AnAssignedCircuitAsksBeforeItTakesAnotherLoad()
   {
      string path = Site("PD408");
      frmMenuPpal f = Ui.Start(path);
      Drop(f, "Lamp", Circuit(f, 0, 0));
      // 'No' keeps Lamp on the circuit; 'Yes' replaces it, so the count stays 2 (one load, one
      // output) while Lamp goes back to image 6 and to tvLoads.
      Ui.AnswerMessageBox("No");
      Drop(f, "Heater", Circuit(f, 0, 0));
      Assert.Contains("assigned to a Load", Ui.Said);
      Assert.Equal("Lamp@1:1|2", Assigned(path));
      Ui.AnswerMessageBox("Yes");
      Drop(f, "Heater", Circuit(f, 0, 0));
      Assert.Equal("Heater@1:1|2", Assigned(path));
      Trees(f, Circuit(f, 0, 0), "Heater", true);
      Assert.Equal(6, Find(Get<TreeView>(f, "tvProject").Nodes, "Lamp").ImageIndex);
      Assert.NotNull(Find(Get<TreeView>(f, "tvLoads").Nodes, "Lamp"));
      f.Close();
   }

   [Fact]
   public void RemovingAPowerPackOrARoomFreesWhatItHeld()
   {
      string path = Site("PD404", "PD408");
      frmMenuPpal f = Ui.Start(path);
      Drop(f, "Lamp", Circuit(f, 0, 0));
      Drop(f, "Heater", Circuit(f, 1, 0));
      Select(f, Get<TreeView>(f, "tvHard").Nodes[0].Nodes[0]);
      Ui.AnswerMessageBox("OK");
      Ui.Click(f, "mnuPp_Remove");
      Assert.Equal("Heater@2:1|2", Assigned(path));
      Assert.Equal(6, Find(Get<TreeView>(f, "tvProject").Nodes, "Lamp").ImageIndex);
      Assert.NotNull(Find(Get<TreeView>(f, "tvLoads").Nodes, "Lamp"));

      Select(f, Find(Get<TreeView>(f, "tvProject").Nodes, "Room 1"));
      Ui.AnswerMessageBox("OK");
      // After the room goes, nothing is assigned and tvLoads holds no nodes; the PD408 is now the
      // only pack, at index 0, so Circuit(f, 0, 0) is its freed first output.
      Ui.Click(f, "mnuRm_Remove");
      Assert.Equal("|0", Assigned(path));
      Assert.Equal(7, Circuit(f, 0, 0).ImageIndex);
      Assert.Equal(0, Get<TreeView>(f, "tvLoads").Nodes.Count);
      f.Close();
   }
}
