using System;
using System.Windows.Forms;

namespace CALROREX
{
	// Generating the system file and downloading it to the stations
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		private void cmdGenerateSystemFile_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuSt_GenerateThisStation_Click(object sender, System.EventArgs e)
		{
		}

		private void tbcActions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (tbcActions.SelectedIndex == 2)
				ShowSwitchProgramming(tvact.SelectedNode);
			else
				panel8_Validating(sender, new System.ComponentModel.CancelEventArgs());
		}

		private void cmdAll_Click(object sender, System.EventArgs e)
		{
		}

		private void cmdClear_Click(object sender, System.EventArgs e)
		{
		}

		private void cmdDownLoad_Click(object sender, System.EventArgs e)
		{
		}
	}
}
