/*
 * Builds projects through the main form's tree menus and property dialogs, then checks both the
 * tree nodes and the rows in the project's database. Menu selects a node, switching to the tab of
 * the tree that holds it, registers an answer for the expected dialog type, and clicks the item.
 * Build, then Furnished, chain these into a floor and room and then a load, a station and a power
 * pack. Database checks run SQL on the project file through ProjectTests.Scalar, found by
 * reflection; Rows folds one expression over a query into one space-separated string. ReportTests
 * reuses Build and Menu.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CALROREX;
using Xunit;

// Building a project: floors, rooms, stations, loads, power packs; rename, remove, properties, details
public class StructureTests
{
   static TreeView Tree(frmMenuPpal f, string tv = "tvProject") { return Ui.Get<TreeView>(f, tv); }

   static object Db(frmMenuPpal f, string sql)
   {
      // Scalar is non-public in ProjectTests, so it is found by reflection and run on the open
      // project's file.
      return typeof(ProjectTests).GetMethod("Scalar", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { f.ProjectPath, sql });
   }

   static string Rows(frmMenuPpal f, string columns, string from)
   {
      // group_concat joins the values with spaces. An empty set gives NULL, which Convert.ToString
      // turns into empty text.
      return Convert.ToString(Db(f, "SELECT group_concat(x, ' ') FROM (SELECT " + columns + " AS x FROM " + from + ")"));
   }

   static void Select(frmMenuPpal f, TreeNode n)
   {
      // Tab 0 shows the project tree and tab 1 the hardware tree. The tab is switched first so the
      // node's tree is showing, and DoEvents lets the selection handlers run before a menu click.
      Ui.Get<TabControl>(f, "tabControl1").SelectedIndex = (n.TreeView == Tree(f)) ? 0 : 1;
      n.TreeView.SelectedNode = n;
      Application.DoEvents();
   }

   // Clicks the menu item on the node, answering its dialog: 'fill' sets the fields, then the button is pressed
   internal static void Menu<T>(frmMenuPpal f, TreeNode n, string item, Action<T> fill = null, string button = "Add") where T : Form
   {
      Select(f, n);
      // The answer is registered before the click that opens the dialog; fill runs before the
      // button, which defaults to Add.
      Ui.Answer(d => d is T, d => { if (fill != null) fill((T)d); Ui.Press(d, button); });
      Ui.Click(f, item);
   }

   static void Load(frmMenuPpal f, TreeNode room, string name, string power)
   {
      Menu<frmLoadProp>(f, room, "mnuRm_AddLoad", d => { d.ld_NameText = name; d.ld_PowerText = power; });
   }

   // A new project with a floor and a room, made through the menus; the room is selected
   static frmMenuPpal Build(out TreeNode room)
   {
      frmMenuPpal f = ProjectTests.NewProject(Ui.Folder(), "Site");
      Select(f, Tree(f).Nodes[0]);
      Ui.Click(f, "mnuPr_AddFloor");
      Select(f, Tree(f).Nodes[0].Nodes[0]);
      Ui.Click(f, "mnuFl_AddRoom");
      // The room is the first child of the first floor of the project node.
      room = Tree(f).Nodes[0].Nodes[0].Nodes[0];
      return f;
   }

   // Build's project with a load L, a station PS02 and a PD804
   static frmMenuPpal Furnished(out TreeNode room)
   {
      frmMenuPpal f = Build(out room);
      Load(f, room, "L", "60");
      Menu<frmStationProperties>(f, room, "mnu_caPs02");
      Menu<frmPowerPackProperties>(f, HardRoot(f), "mnu_Add_PD804");
      return f;
   }

   static TreeNode HardRoot(frmMenuPpal f) { return Tree(f, "tvHard").Nodes[0]; }

   [Fact]
   public void AddFloorAndRoom()
   {
      TreeNode room;
      frmMenuPpal f = Build(out room);
      Assert.Equal("Floor 1/Room 1", room.FullPath.Substring("Site/".Length));
      Assert.Equal("Site Floor 1 Room 1", Rows(f, "ProjectName || ' ' || Floor.Name || ' ' || Room.Name", "Floor JOIN Room USING (idFloor)"));
      f.Close();
   }

   /// <summary>
   /// Menu items in the order they are added; the Rows assertion below lists what each one creates,
   /// in the same order.
   /// </summary>
   static readonly string[] Stations = { "mnu_PSC08", "mnu_saFCP02", "menuItem5", "mnu_saFCP06", "mnu_saFCP08", "mnu_caPs01", "mnu_caPs02",
      "mnu_caPs03", "mnu_caPs04", "mnu_caPs05", "mnuPSC16_FCP10", "mnuPSC16_FCP12", "mnuPSC16_FCP14", "mnuPSC16_FCP16", "mnu_DCI16" };

   [Fact]
   public void AddAStationOfEachTypeWithItsSwitches()
   {
      TreeNode room;
      frmMenuPpal f = Build(out room);
      foreach (string item in Stations)
         Menu<frmStationProperties>(f, room, item);
      // Each item gives a part number, face plate and input count. For example menuItem5 gives
      // PSC-08 with FCP04 and 4 inputs, and mnu_DCI16 gives DCI16 with no plate and 16.
      Assert.Equal("PSC-08//8 PSC-08/FCP02/2 PSC-08/FCP04/4 PSC-08/FCP06/6 PSC-08/FCP08/8 PSC-08/PS01/1 PSC-08/PS02/2 PSC-08/PS03/3 " +
         "PSC-08/PS04/4 PSC-08/PS05/5 PSC-16/FCP10/10 PSC-16/FCP12/12 PSC-16/FCP14/14 PSC-16/FCP16/16 DCI16//16",
         Rows(f, "PartNumber || '/' || FacePlatePN || '/' || MaxInputs", "Station ORDER BY StationNumber"));
      // Station numbers follow the order of creation, 1 to 15.
      Assert.Equal(string.Join(" ", Enumerable.Range(1, 15)), Rows(f, "StationNumber", "Station ORDER BY idStation"));
      // one unassigned switch per input, named Sw<station>:<switch>, each with its Rate row
      Assert.Equal("8 2 4 6 8 1 2 3 4 5 10 12 14 16 16", Rows(f, "COUNT(*)", "Switch GROUP BY idStation ORDER BY idStation"));
      Assert.Equal(0L, Db(f, "SELECT COUNT(*) FROM Switch JOIN Station USING (idStation) WHERE Switch.Name <> 'Sw' || StationNumber || ':' || [Number] OR Function <> 0"));
      // 8+2+4+6+8+1+2+3+4+5+10+12+14+16+16 = 111 switches, each with one Rate row whose Sec is
      // true.
      Assert.Equal(111L, Db(f, "SELECT COUNT(*) FROM Switch JOIN Rate USING (idSwitch) WHERE Sec"));
      Assert.Equal("Sw15:16", room.Nodes[14].LastNode.Text);
      f.Close();
   }

   [Fact]
   public void AddLoadAndItsDialogRefusesABlankNameAndAPowerThatIsNotANumber()
   {
      TreeNode room;
      frmMenuPpal f = Build(out room);
      Select(f, room);
      string said = "";
      Ui.Answer(d => d is frmLoadProp, d => {
         // Each entry is name/power: a blank name, a power that is not a number, then a valid one.
         // Only the third is saved, still unassigned, and each refusal's message box is answered.
         foreach (string entry in new[] { " /100", "Lamp/lots", "Lamp/100" }) {
            frmLoadProp ld = (frmLoadProp)d;
            ld.ld_NameText = entry.Split('/')[0]; ld.ld_PowerText = entry.Split('/')[1]; ld.ld_TypeText = "Incandescent";
            Ui.AnswerMessageBox("OK");
            Ui.Press(d, "Add");
            said += Ui.Said;
         }
      });
      Ui.Click(f, "mnuRm_AddLoad");
      Assert.Contains("blank", said);
      Assert.Contains("number", said);
      Assert.Equal("Lamp 100 Incandescent 0", Rows(f, "Name || ' ' || Power || ' ' || Type || ' ' || Assigned", "Load"));
      Assert.Equal("Lamp", room.LastNode.Text);
      f.Close();
   }

   [Fact]
   public void AddEachPowerPackWithItsCircuitsInConsecutiveBoxes()
   {
      TreeNode room;
      frmMenuPpal f = Build(out room);
      foreach (string pp in "PD404 PD408 PD804 PD216 DC04".Split())
         Menu<frmPowerPackProperties>(f, HardRoot(f), "mnu_Add_" + pp);
      // Boxes are given in turn, so the PD804 takes both 3 and 4 and the next pack starts at 5.
      // Single-box packs keep Box2 at 0.
      Assert.Equal("PD404:1-0 PD408:2-0 PD804:3-4 PD216:5-0 DCO-4:6-0", Rows(f, "PartNumber || ':' || Box1 || '-' || Box2", "PowerPack ORDER BY idPowerPack"));
      Assert.Equal("1234 1234 12345678 14 1234", Rows(f, "group_concat(OutputNum, '')", "Outp GROUP BY idPowerPack ORDER BY idPowerPack"));
      Assert.Equal("Circuit :4", HardRoot(f).Nodes[3].LastNode.Text);
      f.Close();
   }

   [Fact]
   public void AStationNumberInUseIsReplacedByTheNextFreeAndABoxNumberInUseRefused()
   {
      TreeNode room;
      frmMenuPpal f = Build(out room);
      Menu<frmStationProperties>(f, room, "mnu_caPs02");
      Ui.AnswerMessageBox("OK");
      // Number 1 is taken, so after the message the station gets the next free number, 2, and its
      // switches are named Sw2:k.
      Menu<frmStationProperties>(f, room, "mnu_caPs01", d => d.st_Number = 1);
      Assert.Contains("already used", Ui.Said);
      Assert.Equal("1 2", Rows(f, "StationNumber", "Station"));
      Assert.Equal("Sw2:1", room.LastNode.Nodes[0].Text);
      Menu<frmPowerPackProperties>(f, HardRoot(f), "mnu_Add_PD804");
      Ui.AnswerMessageBox("OK");
      // Box 1 is taken by the PD804 (boxes 1 and 2), so the PD404 is refused and only one power
      // pack remains.
      Menu<frmPowerPackProperties>(f, HardRoot(f), "mnu_Add_PD404", d => d.pp_Box1 = 1);
      Assert.Contains("already used", Ui.Said);
      Assert.Equal(1L, Db(f, "SELECT COUNT(*) FROM PowerPack"));
      f.Close();
   }

   /// <summary>
   /// Matches by prefix, since station nodes show their face plate followed by more text.
   /// </summary>
   static TreeNode Child(TreeNode p, string text) { return p.Nodes.Cast<TreeNode>().First(n => n.Text.StartsWith(text)); }

   static void Rename(frmMenuPpal f, TreeNode n, string label)
   {
      Select(f, n);
      Ui.Call(f, "mnu_Rename_Click", f, EventArgs.Empty);
      // Starts the edit through the menu, then hands the new label to the after-edit handler, as
      // ending an edit in the tree would.
      Ui.Call(f, "tv_AfterLabelEdit", n.TreeView, new NodeLabelEditEventArgs(n, label));
   }

   [Fact]
   public void RemoveEachKindByMenuAndDeleteKeyFreeingCircuitsAndLoads()
   {
      TreeNode room;
      frmMenuPpal f = Build(out room);
      Load(f, room, "A", "100");
      Load(f, room, "B", "100");
      Menu<frmStationProperties>(f, room, "mnu_caPs01");
      Menu<frmPowerPackProperties>(f, HardRoot(f), "mnu_Add_PD404");
      // Links A to output 1 and B to output 2, then marks both loads and outputs 1 and 2 as
      // assigned.
      Db(f, "INSERT INTO LoadOutput SELECT idLoad, idOutput FROM Load, Outp WHERE Load.Name = 'A' AND OutputNum = 1 OR Load.Name = 'B' AND OutputNum = 2; " +
         "UPDATE Load SET Assigned = 1; UPDATE Outp SET Assigned = 1 WHERE OutputNum < 3");
      Action<TreeNode, string> remove = (n, item) => {
         Select(f, n);
         Ui.AnswerMessageBox("OK");
         // A null menu item means the Delete key is pressed on the node's tree.
         if (item == null) Ui.Call(f, "tv_KeyDown", n.TreeView, new KeyEventArgs(Keys.Delete)); else Ui.Click(f, item);
      };
      remove(Child(room, "A"), "mnuLd_Remove");
      Assert.Equal("B", Rows(f, "Name", "Load"));
      // Removing A frees only output 1; output 2 stays assigned to B.
      Assert.Equal("0 1 0 0", Rows(f, "Assigned", "Outp ORDER BY OutputNum"));
      remove(HardRoot(f).Nodes[0], null);
      // Removing the power pack deletes all its outputs and leaves B unassigned, hence 0 0 0.
      Assert.Equal("0 0 0", Rows(f, "(SELECT COUNT(*) FROM PowerPack) || ' ' || (SELECT COUNT(*) FROM Outp) || ' ' || Assigned", "Load"));
      remove(Child(room, "PS01"), "mnuSt_Remove");
      // Removing a station also removes its switches and their Rate rows.
      Assert.Equal(0L, Db(f, "SELECT (SELECT COUNT(*) FROM Station) + (SELECT COUNT(*) FROM Switch) + (SELECT COUNT(*) FROM Rate)"));
      TreeNode floor = room.Parent;
      remove(room, null);
      // Removing the room also removes its loads.
      Assert.Equal(0L, Db(f, "SELECT (SELECT COUNT(*) FROM Room) + (SELECT COUNT(*) FROM Load)"));
      remove(floor, "mnuFl_Remove");
      Assert.Equal(0L, Db(f, "SELECT COUNT(*) FROM Floor"));
      f.Close();
   }

   [Fact]
   public void RenameEachKindOfNode()
   {
      TreeNode room;
      frmMenuPpal f = Furnished(out room);
      TreeNode station = Child(room, "PS02"), pp = HardRoot(f).Nodes[0];
      Rename(f, pp.Nodes[0], "Hall");
      Rename(f, pp, "Panel");
      Rename(f, station.Nodes[0], "Up");
      Rename(f, station, "Door");
      Rename(f, Child(room, "L"), "Spot");
      Rename(f, room, "Lobby");
      Rename(f, room.Parent, "Ground");
      // The WHERE applies only to the last SELECT, so just output 1 is listed. The station's
      // second switch keeps its name Sw1:2.
      Assert.Equal("Ground Lobby Door Up Sw1:2 Spot Panel Hall", Rows(f, "Name", "(" + string.Join(" UNION ALL ",
         "Floor Room Station Switch Load PowerPack Outp".Split().Select(t => "SELECT Name FROM " + t)) + " WHERE OutputNum = 1)"));
      f.Close();
   }

   [Fact]
   public void ALabelWithAnInvalidCharacterOrBlankIsRefused()
   {
      TreeNode room;
      frmMenuPpal f = Build(out room);
      foreach (string label in new[] { "A@", "A.", "A,", "A!", "" }) {
         Ui.AnswerMessageBox("OK");
         Rename(f, room, label);
         Assert.Contains(label.Length == 0 ? "blank" : "invalid characters", Ui.Said);
      }
      Assert.Equal("Room 1", Rows(f, "Name", "Room"));
      f.Close();
   }

   [Fact]
   public void PropertiesOfStationLoadPowerPackAndCircuit()
   {
      TreeNode room;
      frmMenuPpal f = Furnished(out room);
      Menu<frmStationProperties>(f, Child(room, "PS02"), "mnuSt_Properties", d => { d.st_Number = 7; d.st_FieldLabel = "Entry"; }, "Update");
      Menu<frmLoadProp>(f, Child(room, "L"), "mnuLd_Properties", d => { d.ld_PowerText = "250"; d.ld_DimmableChecked = true; }, "Update");
      // Yes accepts the warning about box 5 not being the consecutive one, and Box2 then becomes
      // 6.
      Ui.AnswerMessageBox("Yes");
      Menu<frmPowerPackProperties>(f, HardRoot(f).Nodes[0], "mnuPp_Properties", d => { d.pp_Ubication = "Basement"; d.pp_Box1 = 5; }, "Update");
      Assert.Contains("not the consecutive", Ui.Said);
      Menu<frmCircuitProperties>(f, HardRoot(f).Nodes[0].Nodes[0], "mnuOut_Properties", d => { d.cp_BreakerNum = 3; d.cp_BreakerPhase = "B"; d.cp_Comment = "Hall"; }, "Update");
      // The new number 7 also sets S2_S1 to 07 and renames the switches to Sw7:k, both in the
      // database and in the tree.
      Assert.Equal("7 07 Entry", Rows(f, "StationNumber || ' ' || S2_S1 || ' ' || FieldLabel", "Station"));
      Assert.Equal("Sw7:1 Sw7:2", Rows(f, "Name", "Switch"));
      Assert.Equal("Sw7:2", Child(room, "PS02").LastNode.Text);
      Assert.Equal("L 250 1", Rows(f, "Name || ' ' || Power || ' ' || Dimmable", "Load"));
      Assert.Equal("Basement 5 6", Rows(f, "Ubication || ' ' || Box1 || ' ' || Box2", "PowerPack"));
      Assert.Equal("3 B Hall", Rows(f, "BreakerNum || ' ' || BreakerPhase || ' ' || Comments", "Outp WHERE OutputNum = 1"));
      f.Close();
   }

   [Fact]
   public void DetailsAndDevicePictureOfTheReopenedProject()
   {
      TreeNode room;
      frmMenuPpal f = Build(out room);
      Menu<frmStationProperties>(f, room, "menuItem5");
      Menu<frmPowerPackProperties>(f, HardRoot(f), "mnu_Add_PD404");
      Menu<frmPowerPackProperties>(f, HardRoot(f), "mnu_Add_DC04");
      f.Close();
      // Reopens the saved file, so the trees and details below are rebuilt from the database.
      f = Ui.Start(f.ProjectPath);
      PictureBox picture = Ui.Get<PictureBox>(f, "pictureBox1");
      Select(f, Tree(f).Nodes[0].Nodes[0].Nodes[0].Nodes[0]);
      // details is a lazy query, read again at each use, so the later check sees the items shown
      // for whatever node is selected then.
      var details = Ui.Get<ListView>(f, "lvProp").Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text);
      Assert.Equal("Name=FCP04:(01) Ubication=Room 1 StationNumber=1 PartNumber=PSC-08 S2_S1=01 MaxInputs=4", string.Join(" ", details.Take(6)));
      Assert.NotNull(picture.Image);
      Select(f, HardRoot(f).Nodes[1]);
      // The DC04 pack shows no picture; selecting the PD404 again brings one back.
      Assert.Null(picture.Image);
      Select(f, HardRoot(f).Nodes[0]);
      Assert.NotNull(picture.Image);
      Assert.Contains("PartNumber=PD404", details);
      f.Close();
   }
}
