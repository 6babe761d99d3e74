using System;
using System.Windows.Forms;

namespace CALROREX
{
	// Assigning loads to circuits from the circuit's menu; the relations list
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		private void contextMenuOutp_Popup(object sender, System.EventArgs e)
		{
		}

		private void mnuOut_AssignLoad_Click(object sender, System.EventArgs e)
		{
		}

		private void mnu_UnassignLoad_Click(object sender, System.EventArgs e)
		{
		}

		private void lvRelations_DoubleClick(object sender, System.EventArgs e)
		{
		}
	}
}
