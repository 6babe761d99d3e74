using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;

namespace CALROREX
{
	// Copy and paste of floors, rooms, stations and switches
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		private void mnuCopyFloor_Click(object sender, System.EventArgs e)
		{
			CopyFloor = (myTn)tvact.SelectedNode;
			CopyProject = (myTn)CopyFloor.Parent;
		}

		private void mnuPasteFloor_Click(object sender, System.EventArgs e)
		{
			Paste(CopyFloor);
		}

		private void mnuCopyRoom_Click(object sender, System.EventArgs e)
		{
			CopyRoom = (myTn)tvact.SelectedNode;
		}

		private void mnuPasteRoom_Click(object sender, System.EventArgs e)
		{
			Paste(CopyRoom);
		}

		private void mnuCopyStation_Click(object sender, System.EventArgs e)
		{
			CopyStation = (myTn)tvact.SelectedNode;
		}

		private void mnuPasteStation_Click(object sender, System.EventArgs e)
		{
			Paste(CopyStation);
		}

		// Remembers the switch with its programming and its loads as the Switch Programming tab shows them
		private void mnuCopySwitch_Click(object sender, System.EventArgs e)
		{
			CopySwitch     = (myTn)tvact.SelectedNode;
			CopySwFunc     = (byte)cbx_sp_Function.SelectedIndex;
			CopySoftSwitch = chk_sp_SoftSwitch.Checked;
			CopyDimmable   = chk_sp_Dimmable.Checked;
			CopyGlobal     = chk_sp_Global.Checked;
			CopySec        = opt_sp_Rate_Sec.Checked;
			CopyRate       = (byte)updn_sp_Rate.Value;
			CopyPresetNum  = (byte)updn_sp_Preset.Value;
			CopyOnLevel    = (byte)updn_sp_ExtLevel.Value;
			CopyLvItems.Clear();
			// Items are cloned because a ListViewItem can't be in two lists, and so later edits to
			// the tab leave the copy as it was.
			foreach (ListViewItem item in lv_sp_Loads.Items)
				CopyLvItems.Add((ListViewItem)item.Clone());
		}

		// The copied programming goes into the tab of the selected switch and is saved as its Update button saves it
		private void mnuPasteSwitch_Click(object sender, System.EventArgs e)
		{
			// Raised while the controls are filled, as when they are loaded from the database, and
			// lowered before the save.
			RefreshingDataFromDb = true;
			opt_sp_Rate_Sec.Checked   = CopySec;
			opt_sp_Rate_Min.Checked   = !CopySec;
			FunctionChange(CopySwFunc);
			chk_sp_SoftSwitch.Checked = CopySoftSwitch;
			chk_sp_Dimmable.Checked   = CopyDimmable;
			chk_sp_Global.Checked     = CopyGlobal;
			updn_sp_Rate.Value        = CopyRate;
			updn_sp_Preset.Value      = CopyPresetNum;
			updn_sp_ExtLevel.Value    = CopyOnLevel;
			lv_sp_Loads.Items.Clear();
			foreach (ListViewItem item in CopyLvItems)
				lv_sp_Loads.Items.Add((ListViewItem)item.Clone());
			RefreshingDataFromDb = false;
			cmd_sp_Update_Click(sender, e);
			ShowSwitchProgramming(tvact.SelectedNode);
		}

		// Adds a copy of the floor, room or station under the selected node, in the database and in the tree, and selects it.
		// The copy's loads are new and unassigned; its switches drive the copies of the loads copied with them
		private void Paste(myTn copy)
		{
			// loads maps each copied load's old id to its new id. Each switches entry is {old id,
			// new id}.
			Dictionary<int, int> loads = new Dictionary<int, int>();
			List<int[]> switches = new List<int[]>();
			try {
				SbarR("Pasting " + copy.Text + " into " + tvact.SelectedNode.Text);
				object[] row = { copy.Tag, copy.Text };
				if (copy.ImageIndex == (int)TreeImageEnum.Ns)
					row = Rows(daStation.SelectCommand, copy.Parent.Tag).Find(r => r[0].Equals(copy.Tag));
				PasteNode(copy.ImageIndex, row, loads, switches);
				// Switch rows go in only after the whole copy is in, so a switch finds the new id
				// of a load copied from another room of the same floor.
				foreach (int[] sw in switches) {
					PasteSwitchRows(cmdSelectSwitchRate, cmdInsertSwitchRate, sw, loads);
					PasteSwitchRows(cmdSelectSwitchLoads, cmdInsertSwitchLoad, sw, loads);
					PasteSwitchRows(cmdSelectSwitchExcludedLoads, cmdInsertExcludedSwitchLoad, sw, loads);
				}
				FillUnasignedLoadTree(tvLoads);
				SbarR(copy.Text + " was pasted Ok");
			}
			catch (Exception ex) {
				ShowError("Error pasting " + copy.Text, ex);
			}
		}

		// Adds under the selected node a copy of the floor or room row (id, Name) with all it holds, or of the station row
		private void PasteNode(int image, object[] row, Dictionary<int, int> loads, List<int[]> switches)
		{
			if (image == (int)TreeImageEnum.Ns) {
				PasteStation(row, switches);
				return;
			}
			AddFloorOrRoom(image == (int)TreeImageEnum.Fl ? daFloor : daRoom, (string)row[1], image);
			myTn node = (myTn)tvact.SelectedNode;
			if (image == (int)TreeImageEnum.Fl)
				foreach (object[] rm in Rows(daRoom.SelectCommand, row[0])) {
					PasteNode((int)TreeImageEnum.Rm, rm, loads, switches);
					// Pasting a room moves the selection, so the floor is selected again before
					// the next room goes under it.
					tvact.SelectedNode = node;
				}
			else {
				foreach (object[] ld in Rows(daLoad.SelectCommand, row[0])) {
					// Column 5 is Assigned. The copies start unassigned, since circuits are not
					// copied.
					ld[5] = false;
					loads[(int)ld[0]] = InsertCopy(daLoad, node.Tag, ld);
				}
				foreach (object[] st in Rows(daStation.SelectCommand, row[0])) {
					PasteStation(st, switches);
					tvact.SelectedNode = node;
				}
				daLoad.SelectCommand.Parameters[0].Value = node.Tag;
				AddChildren(node, daLoad.SelectCommand, (int)TreeImageEnum.Ld);
			}
		}

		// Adds to the selected room a copy of the station row (idStation, Name, Ubication, StationNumber, PartNumber, S2_S1, ...,
		// FacePlatePN) under the next consecutive station number, with its switches named after it
		private void PasteStation(object[] st, List<int[]> switches)
		{
			GetConsecutiveStationNum();
			int number = StationNum_Consecutive;
			// Columns 3 and 5 are StationNumber and S2_S1. Both come from the new number so the
			// copy doesn't repeat the original's.
			st[3] = number;
			st[5] = GetS2_S1(number);
			string type = ((string)st[10]).Length > 0 ? (string)st[10] : (string)st[4];
			myTn station = AddNode(new myTn((string)st[1], PictureOf(type), (int)TreeImageEnum.Ns, (int)SelNodeImageEnum.Ns, number),
				InsertCopy(daStation, tvact.SelectedNode.Tag, st));
			foreach (object[] sw in Rows(daSwitch.SelectCommand, st[0]))
				switches.Add(new int[] { (int)sw[0], InsertCopy(daSwitch, station.Tag, sw) });
			daSwitch.SelectCommand.Parameters[0].Value = station.Tag;
			AddChildren(station, daSwitch.SelectCommand, (int)TreeImageEnum.Sw);
			ChangeSwitchesName(number);
		}

		// Inserts through the adapter a copy of the row (id, Name, the other columns in its insert command's order) under the
		// parent; returns the new row's id
		private int InsertCopy(OleDbDataAdapter da, object parent, object[] row)
		{
			// Parameter 0 takes the parent's id in place of the old id in row[0]. The rest line up
			// with row from 1 on.
			da.InsertCommand.Parameters[0].Value = parent;
			for (int i = 1; i < row.Length; i++)
				da.InsertCommand.Parameters[i].Value = row[i];
			da.InsertCommand.ExecuteNonQuery();
			da.SelectCommand.Parameters[0].Value = parent;
			// The insert gives back no id, so the new row is looked up by parent and Name.
			return IdOf(da.SelectCommand, (string)row[1]);
		}

		// Gives the new switch sw[1] what the command selects for the copied switch sw[0]: its rate, its loads or its excluded
		// loads, a load copied with it as its copy
		private void PasteSwitchRows(OleDbCommand select, OleDbCommand insert, int[] sw, Dictionary<int, int> loads)
		{
			// The Rate insert has idSwitch first and the load inserts have it second. The other
			// parameter is at 1 - i, so i = 1 puts idLoad at 0.
			int i = insert.Parameters.IndexOf("idSwitch");
			foreach (object[] row in Rows(select, sw[0])) {
				insert.Parameters[i].Value = sw[1];
				// A load copied with the switch gets its copy, and a load outside the copy stays
				// as is. The Rate's Sec is not an int, so it passes through.
				insert.Parameters[1 - i].Value = (row[0] is int && loads.ContainsKey((int)row[0])) ? loads[(int)row[0]] : row[0];
				insert.ExecuteNonQuery();
			}
		}

		// The rows that the command selects for the key
		private List<object[]> Rows(OleDbCommand cmd, object key)
		{
			// All rows are read first because callers run other commands inside their loops, even
			// this one with a new key.
			List<object[]> rows = new List<object[]>();
			cmd.Parameters[0].Value = key;
			OleDbDataReader dr = cmd.ExecuteReader();
			while (dr.Read()) {
				object[] row = new object[dr.FieldCount];
				dr.GetValues(row);
				rows.Add(row);
			}
			dr.Close();
			return rows;
		}
	}
}
