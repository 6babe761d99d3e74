using System;
using System.Windows.Forms;

namespace CALROREX
{
	// Selecting nodes and adding floors, rooms, stations and power packs
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		// The tree gets the context menu of the selected node's kind
		private void tv_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (SkipAfterSelect)
				return;
			switch (e.Node.ImageIndex) {
				case (int)TreeImageEnum.Pr:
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

		private void AddElement(MenuItem item)
		{
		}

		private void contextFloor_Opening(object sender, System.EventArgs e)
		{
		}

		private void contextRoom_Opening(object sender, System.EventArgs e)
		{
		}
	}
}
