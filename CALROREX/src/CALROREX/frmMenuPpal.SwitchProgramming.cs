using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace CALROREX
{
	// The Switch Programming tab: filled from the selected switch; the load picker's side
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		// Fills the tab with the programming of the switch node; any other node leaves it cleared and disabled
		private void ShowSwitchProgramming(TreeNode node)
		{
			OleDbDataReader dr = null;
			// Held true for the whole refill. The finally clears it on every path, including the
			// early return and errors.
			RefreshingDataFromDb = true;
			try {
				lv_sp_Loads.Items.Clear();
				lbl_sp_SwitchPath.Text = lblList.Text = "";
				if (node == null || node.ImageIndex != (int)TreeImageEnum.Sw) {
					cbx_sp_Function.SelectedIndex = -1;
					EnableAllControlsInSwitchProgrammingTab(false);
					return;
				}
				ActualSwitch  = (int)node.Tag;
				// A switch node sits under its station, which sits under a room under a floor, as
				// the path below walks.
				ActualStation = (int)node.Parent.Tag;
				cmdSelectSwitchRate.Parameters["idSwitch"].Value = ActualSwitch;
				dr = cmdSelectSwitchRate.ExecuteReader();
				dr.Read();
				bool sec = dr.GetBoolean(0);
				dr.Close();
				opt_sp_Rate_Sec.Checked = sec;
				opt_sp_Rate_Min.Checked = !sec;

				cmdSelectSwitchData.Parameters["idSwitch"].Value = ActualSwitch;
				dr = cmdSelectSwitchData.ExecuteReader();
				dr.Read();
				SwNumber = dr.GetInt32(1);
				string function = FunctionChange(dr.GetByte(2));
				// The box shows the inverse of column 3.
				chk_sp_SoftSwitch.Checked = !dr.GetBoolean(3);
				chk_sp_Dimmable.Checked = dr.GetBoolean(4);
				chk_sp_Global.Checked = dr.GetBoolean(5);
				updn_sp_Rate.Value = dr.GetByte(8);
				updn_sp_Preset.Value = dr.GetByte(9);
				updn_sp_ExtLevel.Value = dr.GetByte(10);
				dr.Close();

				TreeNode st = node.Parent, rm = st.Parent;
				lbl_sp_SwitchPath.Text = SwitchPath(rm.Parent.Text, rm.Text, st.Text, node.Text, SwNumber);
				lblList.Text = function + " " + (chk_sp_Global.Checked ? "Excluded Loads " : "Loads");
				// A global switch lists the loads it leaves out instead of the ones it controls.
				OleDbCommand cmd = chk_sp_Global.Checked ? cmdSelectExcludedLoads : cmdSelectLoadsAssignedToSwitch;
				cmd.Parameters["idSwitch"].Value = ActualSwitch;
				dr = cmd.ExecuteReader();
				lvRelations.Items.Clear();
				lvRelations.Columns.Clear();
				// If FillLoadsList leaves the reader open, the finally closes it.
				FillLoadsList(ref dr);
			}
			catch (Exception ex) {
				ShowError("Error showing Switch Programming", ex);
			}
			finally {
				if (dr != null && !dr.IsClosed)
					dr.Close();
				// The values just read count as saved.
				NeedUpdate = false;
				DisableUpdate();
				RefreshingDataFromDb = false;
			}
		}

		// The load picker's list: every load of the open project, with its path
		internal void FillLoadPicker(ListView lv)
		{
			lv.SmallImageList = imageList1;
			foreach (TreeNode fl in tvProject.Nodes[0].Nodes)
				foreach (TreeNode rm in fl.Nodes) {
					daLoad.SelectCommand.Parameters[0].Value = rm.Tag;
					OleDbDataReader dr = daLoad.SelectCommand.ExecuteReader();
					while (dr.Read())
						lv.Items.Add(LoadPath(fl.Text, rm.Text, dr.GetString(1), dr.GetInt32(2), dr.GetString(3)), dr.GetBoolean(5) ? (int)TreeImageEnum.LdInStationTree : (int)TreeImageEnum.Ld).Tag = dr.GetInt32(0);
					dr.Close();
				}
		}

		// A load added from the picker goes into the switch's list as the drag of its id would:
		// on an enabled list, dropped when DragOver allows it
		internal void DropLoad(int idLoad)
		{
			if (!lv_sp_Loads.Enabled)
				return;
			// Copy is allowed and no effect is set, so only DragOver can turn the drop on.
			DragEventArgs e = new DragEventArgs(new DataObject(idLoad), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
			lv_sp_Loads_DragOver(lv_sp_Loads, e);
			if (e.Effect == DragDropEffects.Copy)
				lv_sp_Loads_DragDrop(lv_sp_Loads, e);
		}
	}
}
