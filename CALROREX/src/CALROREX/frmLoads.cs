/*
 * A tool window owned by frmMenuPpal.frm lists the loads that frmMenuPpal fills in, each item's
 * Tag being an int id. Add or a double click passes the selected id to frmMenuPpal.frm.DropLoad. A
 * drag starts a copy that carries the id. The window closes with its owner, and on disposal it
 * clears frmMenuPpal.ld and unhooks from the owner's FormClosed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALROREX
{
	// The load picker of the Switch Programming tab: the project's loads, dragged onto the switch's list
	// (their id, an int), or added with a double click or the Add button
	public class frmLoads : System.Windows.Forms.Form
	{
		private ListView lvLoads = new ListView();
		private Button cmdAdd = new Button();

		public frmLoads()
		{
			Text = "Loads";
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			ClientSize = new Size(420, 320);
			// frmMenuPpal.frm must exist when the window is made, because it is used here at once
			// and again in Dispose.
			Owner = frmMenuPpal.frm;
			Owner.FormClosed += new FormClosedEventHandler(Owner_FormClosed);
			lvLoads.Dock = DockStyle.Fill;
			lvLoads.View = View.Details;
			lvLoads.HeaderStyle = ColumnHeaderStyle.None;
			lvLoads.Columns.Add("Load", 400, HorizontalAlignment.Left);
			lvLoads.FullRowSelect = true;
			lvLoads.HideSelection = false;
			lvLoads.MultiSelect = false;
			lvLoads.ItemDrag += new ItemDragEventHandler(lvLoads_ItemDrag);
			lvLoads.DoubleClick += new EventHandler(cmdAdd_Click);
			cmdAdd.Text = "&Add";
			cmdAdd.Dock = DockStyle.Bottom;
			cmdAdd.Click += new EventHandler(cmdAdd_Click);
			Controls.Add(lvLoads);
			Controls.Add(cmdAdd);
			frmMenuPpal.frm.FillLoadPicker(lvLoads);
		}

		private void lvLoads_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// The drag carries only the id, boxed as an int, so a drop target must read int data.
			lvLoads.DoDragDrop((int)((ListViewItem)e.Item).Tag, DragDropEffects.Copy);
		}

		private void cmdAdd_Click(object sender, EventArgs e)
		{
			// MultiSelect is off, so at most one load is added per click, and nothing happens when
			// none is selected.
			foreach (ListViewItem l in lvLoads.SelectedItems)
				frmMenuPpal.frm.DropLoad((int)l.Tag);
		}

		private void Owner_FormClosed(object sender, FormClosedEventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			// Clearing frmMenuPpal.ld and removing the handler stop the owner from holding a
			// disposed picker or calling Close on it.
			frmMenuPpal.ld = null;
			frmMenuPpal.frm.FormClosed -= new FormClosedEventHandler(Owner_FormClosed);
			base.Dispose(disposing);
		}
	}
}
