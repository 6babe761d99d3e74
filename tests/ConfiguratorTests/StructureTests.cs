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
      return typeof(ProjectTests).GetMethod("Scalar", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { f.ProjectPath, sql });
   }

   static string Rows(frmMenuPpal f, string columns, string from)
   {
      return Convert.ToString(Db(f, "SELECT group_concat(x, ' ') FROM (SELECT " + columns + " AS x FROM " + from + ")"));
   }

   static TreeNode Select(frmMenuPpal f, TreeNode n)
   {
      Ui.Get<TabControl>(f, "tabControl1").SelectedIndex = (n.TreeView == Tree(f)) ? 0 : 1;
      n.TreeView.SelectedNode = n;
      Application.DoEvents();
      return n;
   }

   // Clicks the menu item on the node, answering its dialog: 'fill' sets the fields, then the button is pressed
   static void Menu<T>(frmMenuPpal f, TreeNode n, string item, Action<T> fill = null, string button = "Add") where T : Form
   {
      Select(f, n);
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
      room = Tree(f).Nodes[0].Nodes[0].Nodes[0];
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

   static readonly string[] Stations = { "mnu_PSC08", "mnu_saFCP02", "menuItem5", "mnu_saFCP06", "mnu_saFCP08", "mnu_caPs01", "mnu_caPs02",
      "mnu_caPs03", "mnu_caPs04", "mnu_caPs05", "mnuPSC16_FCP10", "mnuPSC16_FCP12", "mnuPSC16_FCP14", "mnuPSC16_FCP16", "mnu_DCI16" };

   [Fact]
   public void AddAStationOfEachTypeWithItsSwitches()
   {
      TreeNode room;
      frmMenuPpal f = Build(out room);
      foreach (string item in Stations)
         Menu<frmStationProperties>(f, room, item);
      Assert.Equal("PSC-08//8 PSC-08/FCP02/2 PSC-08/FCP04/4 PSC-08/FCP06/6 PSC-08/FCP08/8 PSC-08/PS01/1 PSC-08/PS02/2 PSC-08/PS03/3 " +
         "PSC-08/PS04/4 PSC-08/PS05/5 PSC-16/FCP10/10 PSC-16/FCP12/12 PSC-16/FCP14/14 PSC-16/FCP16/16 DCI16//16",
         Rows(f, "PartNumber || '/' || FacePlatePN || '/' || MaxInputs", "Station ORDER BY StationNumber"));
      Assert.Equal("1 2 3 4 5 6 7 8 9 10 11 12 13 14 15", Rows(f, "StationNumber", "Station ORDER BY idStation"));
      // one unassigned switch per input, named Sw<station>:<switch>, each with its Rate row
      Assert.Equal("8 2 4 6 8 1 2 3 4 5 10 12 14 16 16", Rows(f, "COUNT(*)", "Switch GROUP BY idStation ORDER BY idStation"));
      Assert.Equal(0L, Db(f, "SELECT COUNT(*) FROM Switch JOIN Station USING (idStation) WHERE Switch.Name <> 'Sw' || StationNumber || ':' || [Number] OR Function <> 0"));
      Assert.Equal(111L, Db(f, "SELECT COUNT(*) FROM Switch JOIN Rate USING (idSwitch) WHERE Sec"));
      Assert.Equal("Sw15:16", room.Nodes[14].LastNode.Text);
      f.Close();
   }

   [Fact]
   public void AStationNumberInUseGetsTheNextFree()
   {
      TreeNode room;
      frmMenuPpal f = Build(out room);
      Menu<frmStationProperties>(f, room, "mnu_caPs02");
      Ui.AnswerMessageBox("OK");
      Menu<frmStationProperties>(f, room, "mnu_caPs01", d => d.st_Number = 1);
      Assert.Contains("already used", Ui.Said);
      Assert.Equal("1 2", Rows(f, "StationNumber", "Station"));
      Assert.Equal("Sw2:1", room.LastNode.Nodes[0].Text);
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
         frmLoadProp ld = (frmLoadProp)d;
         foreach (string[] entry in new[] { new[] { " ", "100" }, new[] { "Lamp", "lots" }, new[] { "Lamp", "100" } }) {
            ld.ld_NameText = entry[0]; ld.ld_PowerText = entry[1]; ld.ld_TypeText = "Incandescent";
            Ui.AnswerMessageBox("OK");
            Ui.Press(d, "Add");
            Application.DoEvents();
            said += Ui.Said + "|";
         }
      });
      Ui.Click(f, "mnuRm_AddLoad");
      Assert.Contains("blank", said);
      Assert.Contains("number", said);
      Assert.Equal("Lamp 100 Incandescent 0", Rows(f, "Name || ' ' || Power || ' ' || Type || ' ' || Assigned", "Load"));
      Assert.Equal("Lamp", room.LastNode.Text);
      f.Close();
   }

   static readonly string[] PowerPacks = { "mnu_Add_PD404", "mnu_Add_PD408", "mnu_Add_PD804", "mnu_Add_PD216", "mnu_Add_DC04" };

   [Fact]
   public void AddEachPowerPackWithItsCircuitsInConsecutiveBoxes()
   {
      TreeNode room;
      frmMenuPpal f = Build(out room);
      foreach (string item in PowerPacks)
         Menu<frmPowerPackProperties>(f, HardRoot(f), item);
      Assert.Equal("PD404:1-0 PD408:2-0 PD804:3-4 PD216:5-0 DCO-4:6-0", Rows(f, "PartNumber || ':' || Box1 || '-' || Box2", "PowerPack ORDER BY idPowerPack"));
      Assert.Equal("1234 1234 12345678 14 1234", Rows(f, "group_concat(OutputNum, '')", "Outp GROUP BY idPowerPack ORDER BY idPowerPack"));
      Assert.Equal(5, HardRoot(f).Nodes.Count);
      Assert.Equal("Circuit :4", HardRoot(f).Nodes[3].LastNode.Text);
      f.Close();
   }

   [Fact]
   public void ABoxNumberInUseIsRefused()
   {
      TreeNode room;
      frmMenuPpal f = Build(out room);
      Menu<frmPowerPackProperties>(f, HardRoot(f), "mnu_Add_PD804");
      Ui.AnswerMessageBox("OK");
      Menu<frmPowerPackProperties>(f, HardRoot(f), "mnu_Add_PD404", d => d.pp_Box1 = 1);
      Assert.Contains("already used", Ui.Said);
      Assert.Equal(1L, Db(f, "SELECT COUNT(*) FROM PowerPack"));
      f.Close();
   }
}
