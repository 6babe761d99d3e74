using System;
using System.Windows.Forms;

namespace CALROREX
{
	// Copy and paste of floors, rooms, stations and switches
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		private void mnuCopyFloor_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuPasteFloor_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuCopyRoom_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuPasteRoom_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuCopyStation_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuPasteStation_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuCopySwitch_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuPasteSwitch_Click(object sender, System.EventArgs e)
		{
		}
	}
}
