using System;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CALROREX
{
	// Selecting nodes and adding floors, rooms, stations and power packs
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		// The tree gets the context menu of the selected node's kind
		private void tv_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (SkipAfterSelect || e.Node == null)   // Mono raises it without a node after the selected one is removed
				return;
			// The node's image index tells its kind. Images not listed keep the previous context
			// menu and WhereIam.
			switch (e.Node.ImageIndex) {
				case (int)TreeImageEnum.Pr:
					// The project node gets the hardware menu only in the hardware tree.
					tvact.ContextMenu = (tvact == tvHard) ? contextMenuProjHardware : contextMenuProject;
					WhereIam = (int)WhereIAm.Project;
					break;
				case (int)TreeImageEnum.Fl:
					tvact.ContextMenu = contextMenuFloor;
					WhereIam = (int)WhereIAm.Floor;
					break;
				case (int)TreeImageEnum.Rm:
					tvact.ContextMenu = contextMenuRoom;
					WhereIam = (int)WhereIAm.Room;
					break;
				case (int)TreeImageEnum.Ns:
					tvact.ContextMenu = contextMenuStation;
					WhereIam = (int)WhereIAm.Station;
					break;
				case (int)TreeImageEnum.Sw:
					tvact.ContextMenu = contextMenuSwitch;
					WhereIam = (int)WhereIAm.Switch;
					break;
				case (int)TreeImageEnum.PC4:
					tvact.ContextMenu = contextMenuPowerPack;
					WhereIam = (int)WhereIAm.PowerPack;
					break;
				case (int)TreeImageEnum.Ld:
				case (int)TreeImageEnum.LdInStationTree:
					tvact.ContextMenu = contextMenuLoad;
					WhereIam = (int)WhereIAm.Load;
					break;
				case (int)TreeImageEnum.AddedPc:
				case (int)TreeImageEnum.OutpAsig:
					tvact.ContextMenu = contextMenuOutp;
					WhereIam = (int)WhereIAm.Outp;
					break;
			}
			ShowRelations(e.Node);
			// An empty file name means the node has no picture.
			string picture = ImageFileName[((myTn)e.Node).PictureIndex];
			// The old image is disposed only after it is replaced. Image.FromFile keeps its file
			// open until the image is disposed.
			Image old = pictureBox1.Image;
			pictureBox1.Image = (picture.Length == 0) ? null : Image.FromFile(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images"), picture));
			if (old != null) old.Dispose();
			ShowDetails();
			ShowSwitchProgramming(e.Node);
		}

		// A click selects the node under the mouse; on no node the tree's own menu is shown
		private void tv_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			TreeNode node = tvact.GetNodeAt(e.X, e.Y);
			if (node == null)
				tvact.ContextMenu = contextMenuTreeView;
			else if (tvact.SelectedNode == node)
				tv_AfterSelect(sender, new TreeViewEventArgs(node));
			else
				tvact.SelectedNode = node;
		}

		// Add Floor (project menu), Add Room (floor menu), a station type of the room menu or a power pack of the hardware menu
		private void AddElement(MenuItem item)
		{
			// Each name uses the current counter, which then advances. For example, "Floor 3"
			// leaves FloorNum at 4.
			if (item == mnuPr_AddFloor)
				AddFloorOrRoom(daFloor, "Floor " + FloorNum++, (int)TreeImageEnum.Fl);
			else if (item == mnuFl_AddRoom)
				AddFloorOrRoom(daRoom, "Room " + RoomNum++, (int)TreeImageEnum.Rm);
			else if (item.Parent == mnu_AddPPack) {
				// The order of this array must match the order of the power pack menu's items.
				string type = new string[] { "PD404", "PD408", "PD804", "PD216", "", "DCO-4" }[item.Index];
				Add_PowerPack(type, PictureOf(type));
			}
			else if (item.Parent == mnu_sa)     // SA: a PSC-08 with face plate FCP02, FCP04, FCP06 or FCP08
				AddStation("PSC-08", "FCP0" + (2 * item.Index + 2));
			else if (item.Parent == mnu_ca)     // CA: a PSC-08 with face plate PS01 ... PS05
				AddStation("PSC-08", "PS0" + (item.Index + 1));
			else if (item.Parent == mnu_PSC16)  // a PSC-16 with face plate FCP10, FCP12, FCP14 or FCP16
				AddStation("PSC-16", "FCP" + (2 * item.Index + 10));
			else
				AddStation(item == mnu_DCI16 ? "DCI16" : "PSC-08", "");
		}

		// A floor of the selected project or a room of the selected floor, with its default name
		private void AddFloorOrRoom(OleDbDataAdapter da, string name, int image)
		{
			try {
				// A floor's parent is the project, found by the node's text. A room's parent is
				// the floor, found by the id in its Tag.
				object parent = (image == (int)TreeImageEnum.Fl) ? tvact.SelectedNode.Text : tvact.SelectedNode.Tag;
				da.InsertCommand.Parameters["Name"].Value = name;
				da.InsertCommand.Parameters[(image == (int)TreeImageEnum.Fl) ? "ProjectName" : "idFloor"].Value = parent;
				da.InsertCommand.ExecuteNonQuery();
				// Re-reads the parent's rows to find the id of the row just inserted.
				da.SelectCommand.Parameters[0].Value = parent;
				// AddNode selects the new node, which raises AfterSelect for it.
				AddNode(new myTn(name, 0, image, image), IdOf(da.SelectCommand, name));
				SbarR("New " + name + " was added Ok");
			}
			catch (System.Exception ex) {
				ShowError("Error adding " + name, ex);
			}
		}

		// A station of the selected room through its properties dialog, with its switches: as many as its inputs, the
		// last two digits of its face plate (or of its part number when it has none), unassigned, each with its Rate row
		private void AddStation(string partNumber, string facePlate)
		{
			try {
				string type = (facePlate.Length > 0) ? facePlate : partNumber;
				// The last two characters give the input count: FCP06 → 6, PS03 → 3, PSC-08 → 8,
				// DCI16 → 16. A type not ending in two digits throws, and the catch below handles
				// it.
				int inputs = Convert.ToInt32(type.Substring(type.Length - 2));
				SbarR("Adding a New Station to Room " + tvact.SelectedNode.Text);
				// Runs before the dialog so it can propose the next station number.
				GetConsecutiveStationNum();
				frmStationProperties dlgStation = new frmStationProperties();
				dlgStation.Text = "Add new Station to " + tvact.SelectedNode.Text;
				dlgStation.st_PpalButtonText = "&Add";
				dlgStation.st_Name        = type + ":(" + GetS2_S1(StationNum_Consecutive) + ")";
				dlgStation.st_Ubication   = tvact.SelectedNode.Text;
				dlgStation.st_Number      = StationNum_Consecutive;
				dlgStation.st_PartNumber  = partNumber;
				dlgStation.st_FacePlatePN = facePlate;
				dlgStation.st_MaxInputs   = inputs.ToString();
				dlgStation.ShowDialog();
				// Read after the dialog closes. A cancel writes nothing.
				if (stCancel) {
					SbarR("Ready");
					return;
				}
				// The number is settled before the insert because S2_S1 is derived from it.
				CheckStationConsecutive(ref stStationNumber, true);

				daStation.InsertCommand.Parameters["idRoom"].Value        = tvact.SelectedNode.Tag;
				daStation.InsertCommand.Parameters["Name"].Value          = stName;
				daStation.InsertCommand.Parameters["Ubication"].Value     = stUbication;
				daStation.InsertCommand.Parameters["StationNumber"].Value = stStationNumber;
				daStation.InsertCommand.Parameters["PartNumber"].Value    = partNumber;
				daStation.InsertCommand.Parameters["S2_S1"].Value         = GetS2_S1(stStationNumber);
				daStation.InsertCommand.Parameters["MaxInputs"].Value     = inputs;
				daStation.InsertCommand.Parameters["FieldLabel"].Value    = stFieldLabel;
				daStation.InsertCommand.Parameters["PlateColor"].Value    = stPlateColor;
				daStation.InsertCommand.Parameters["ButtonColor"].Value   = stButtonColor;
				daStation.InsertCommand.Parameters["FacePlatePN"].Value   = facePlate;
				daStation.InsertCommand.ExecuteNonQuery();
				daStation.SelectCommand.Parameters[0].Value = tvact.SelectedNode.Tag;
				// From here the selected node is the new station, not the room.
				myTn station = AddNode(new myTn(stName, PictureOf(type), (int)TreeImageEnum.Ns, (int)SelNodeImageEnum.Ns, stStationNumber),
					IdOf(daStation.SelectCommand, stName));

				// the switch programming tab's defaults: unassigned, rate 9 in seconds, preset 254, extended level 100
				for (int i = 1; i <= inputs; i++) {
					// One row per input, numbered from 1 and named like "Sw12:3" for station 12,
					// input 3.
					daSwitch.InsertCommand.Parameters["idStation"].Value = station.Tag;
					daSwitch.InsertCommand.Parameters["Name"].Value      = "Sw" + stStationNumber + ":" + i;
					daSwitch.InsertCommand.Parameters["Number"].Value    = i;
					daSwitch.InsertCommand.Parameters["Function"].Value  = (byte)0;
					daSwitch.InsertCommand.Parameters["INS"].Value       = true;
					daSwitch.InsertCommand.Parameters["DMT"].Value       = false;
					daSwitch.InsertCommand.Parameters["GL"].Value        = false;
					daSwitch.InsertCommand.Parameters["XL"].Value        = false;
					daSwitch.InsertCommand.Parameters["Flag"].Value      = (byte)3;
					daSwitch.InsertCommand.Parameters["Rate"].Value      = (byte)9;
					daSwitch.InsertCommand.Parameters["PSTNumber"].Value = (byte)254;
					daSwitch.InsertCommand.Parameters["XTNLevel"].Value  = (byte)100;
					daSwitch.InsertCommand.ExecuteNonQuery();
				}
				daSwitch.SelectCommand.Parameters[0].Value = station.Tag;
				// Re-reads the switches so their nodes carry the ids the Rate rows need.
				AddChildren(station, daSwitch.SelectCommand, (int)TreeImageEnum.Sw);
				foreach (myTn sw in station.Nodes) {
					cmdInsertSwitchRate.Parameters["idSwitch"].Value = sw.Tag;
					cmdInsertSwitchRate.Parameters["Sec"].Value      = true;
					cmdInsertSwitchRate.ExecuteNonQuery();
				}
				station.Expand();
				SbarR("New Station " + stName + " and its switches were added Ok");
			}
			catch (System.Exception ex) {
				ShowError("Error adding a Station", ex);
			}
		}

		// Adds the node under the selected one, with its id, and selects it
		private myTn AddNode(myTn node, int id)
		{
			node.Tag = id;
			tvact.SelectedNode.Nodes.Add(node);
			// Setting SelectedNode raises AfterSelect, which sets the menu and panels for the new
			// node.
			tvact.SelectedNode = node;
			return node;
		}

		// The id of the last row named 'name' that the command selects (id, Name, ...)
		private int IdOf(OleDbCommand cmd, string name)
		{
			// Stays 0 when no row matches. With duplicate names, the last row read wins.
			int id = 0;
			OleDbDataReader dr = cmd.ExecuteReader();
			while (dr.Read())
				if (dr.GetString(1) == name)
					id = dr.GetInt32(0);
			dr.Close();
			return id;
		}

		// The floor's and the room's items need an open project (their paste items are the copy's)
		private void contextFloor_Opening(object sender, System.EventArgs e)
		{
			mnuFl_AddRoom.Enabled = mnuFl_Rename.Enabled = mnuFl_Remove.Enabled = ActualProject.Length != 0;
			// Paste depends only on whether something was copied.
			mnuPasteRoom.Enabled = CopyRoom != null;
		}

		private void contextRoom_Opening(object sender, System.EventArgs e)
		{
			mnuRm_AddStation.Enabled = mnuRm_AddLoad.Enabled = mnuRm_Rename.Enabled = mnuRm_Remove.Enabled = ActualProject.Length != 0;
			mnuPasteStation.Enabled = CopyStation != null;
		}
	}
}
