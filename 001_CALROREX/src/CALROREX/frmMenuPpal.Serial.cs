using System;
using System.Windows.Forms;

namespace CALROREX
{
	// The Diagnostics menu: COM port, Commands window, modem communication
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		private void mnuDiagnostics_Popup(object sender, System.EventArgs e)
		{
		}

		private void mnu_COMPort_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuCommands_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuModemComunication_Click(object sender, System.EventArgs e)
		{
		}
	}
}
