using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace CALROREX
{
	// Assigning loads to circuits from the circuit's menu; the relations list
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		/// <summary>
		/// A circuit with the assigned image can only be unassigned, and any other only assigned.
		/// The image is the assignment state this menu goes by.
		/// </summary>
		private void contextMenuOutp_Popup(object sender, System.EventArgs e)
		{
			bool assigned = tvact.SelectedNode.ImageIndex == (int)TreeImageEnum.OutpAsig;
			mnuOut_AssignLoad.Enabled = !assigned;
			mnu_UnassignLoad.Enabled  = assigned;
		}

		// The load selected in Unassigned Loads goes to the selected circuit as if it were dropped there
		private void mnuOut_AssignLoad_Click(object sender, System.EventArgs e)
		{
			if (tvLoads.SelectedNode == null || tvLoads.SelectedNode.ImageIndex != (int)TreeImageEnum.Ld) {
				tbcActions.SelectedTab = tabPage2;
				MessageBox.Show("Select a Load in Unassigned Loads, then Assign Load again\n(or drag the Load to the Circuit).",
					"Assign Load", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// The circuit that receives the load is set before the drop handler runs, because
			// there is no mouse position to go by.
			NodeOfItemUnderMouseToDrop = (myTn)tvact.SelectedNode;
			tvHard_DragDrop(tvHard, new DragEventArgs(new DataObject(tvLoads.SelectedNode.Tag), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
			ShowRelations(tvact.SelectedNode);
			ShowDetails();
		}

		// Frees the selected circuit and its load
		private void mnu_UnassignLoad_Click(object sender, System.EventArgs e)
		{
			try {
				object idOutput = tvact.SelectedNode.Tag;
				cmdSelectLoadFromOutp.Parameters["idOutput"].Value = idOutput;
				// The load's id is read from LoadOutput before the next line deletes that row.
				// After the delete, the circuit no longer leads to its load.
				Run(cmdUpdateAssignedLoad, false, cmdSelectLoadFromOutp.ExecuteScalar());
				Run(cmdRemoveLoadFromOutp, idOutput);
				Run(cmdUpdateAssignedOutp, false, idOutput);
				// Back to the unassigned image, which the circuit menu reads to enable Assign
				// again.
				tvact.SelectedNode.ImageIndex = tvact.SelectedNode.SelectedImageIndex = (int)TreeImageEnum.AddedPc;
				FillUnasignedLoadTree(tvLoads);
				ShowRelations(tvact.SelectedNode);
				ShowDetails();
				SbarR("Ready");
			}
			catch (System.Exception ex) {
				ShowError("Error Unassigning a Load", ex);
			}
		}

		// Runs the command with these values for its parameters, in their order
		private void Run(OleDbCommand cmd, params object[] values)
		{
			// Values go by position, not name. They must follow the command's parameter order, and
			// parameters past the last value keep what they held.
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters[i].Value = values[i];
			cmd.ExecuteNonQuery();
		}

		// The relations list: the load of an assigned circuit, the circuit (power pack and output) of an assigned load;
		// a switch's loads are listed with its programming
		private void ShowRelations(TreeNode node)
		{
			lvRelations.Items.Clear();
			lvRelations.Columns.Clear();
			bool outp = node.ImageIndex == (int)TreeImageEnum.OutpAsig;
			if (!outp && node.ImageIndex != (int)TreeImageEnum.LdInStationTree)
				return;
			lvRelations.Columns.Add(node.Text + (outp ? " Assigned Load" : " Assigned Circuit") + " Properties", 500, HorizontalAlignment.Left);
			OleDbCommand cmd = outp ? cmdSelectLoadAssignedToCircuit : cmdSelectCircuitAsignedToLoad;
			cmd.Parameters[0].Value = node.Tag;
			OleDbDataReader dr = cmd.ExecuteReader();
			// Only the first row is shown. Its column 0 is the id that a double-click searches
			// for.
			if (dr.Read())
				lvRelations.Items.Add(outp ? LoadPath(dr.GetString(5), dr.GetString(4), dr.GetString(1), dr.GetInt32(2), dr.GetString(3))
				                           : dr.GetString(4) + " (" + dr.GetString(5) + ") \\ " + dr.GetString(1) + " - Output " + dr.GetInt32(2)).Tag = dr.GetInt32(0);
			dr.Close();
		}

		// Selects the entry's node: a load's circuit in the hardware tree, any other entry's load in the location tree
		private void lvRelations_DoubleClick(object sender, System.EventArgs e)
		{
			if (lvRelations.SelectedItems.Count == 0)
				return;
			bool toCircuit = WhereIam == (int)WhereIAm.Load;
			TreeNode node = FindNode((toCircuit ? tvHard : tvProject).Nodes, lvRelations.SelectedItems[0].Tag);
			if (node == null)
				return;
			tabControl1.SelectedIndex = toCircuit ? 1 : 0;
			if (tvact.SelectedNode == node)   // no AfterSelect for the node already selected
				tv_AfterSelect(tvact, new TreeViewEventArgs(node));
			else
				tvact.SelectedNode = node;
			tvact.Focus();
		}

		// The load or circuit node (the only images from Ld up) with this id
		private TreeNode FindNode(TreeNodeCollection nodes, object id)
		{
			foreach (TreeNode n in nodes) {
				// Equals on a boxed int matches only a Tag of the same type and value.
				if (n.ImageIndex >= (int)TreeImageEnum.Ld && id.Equals(n.Tag))
					return n;
				TreeNode found = FindNode(n.Nodes, id);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
