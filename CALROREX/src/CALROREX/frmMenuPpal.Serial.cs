using System;
using System.Windows.Forms;

namespace CALROREX
{
	// The Diagnostics menu: COM port, Commands window, modem communication
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		private void mnuDiagnostics_Popup(object sender, System.EventArgs e)
		{
			// Both items need an open project and a chosen port. This is rechecked every time the
			// menu opens.
			mnuCommands.Enabled = mnuModemComunication.Enabled = ActualProject.Length != 0 && PortNumber.Length != 0;
		}

		private void mnu_COMPort_Click(object sender, System.EventArgs e)
		{
			frmComPort f = new frmComPort();
			// Anything but OK keeps the previous port and status text.
			PortCancel = f.ShowDialog(this) != DialogResult.OK;
			if (!PortCancel)
				statusBarPanel1.Text = PortNumber = f.Port;
			f.Dispose();
		}

		private void mnuCommands_Click(object sender, System.EventArgs e)
		{
			frmComands f = new frmComands();
			// Mono's font is taller than the designer's; unscaled, a smaller one lets the buttons' texts fit
			f.AutoScale = false;
			f.Font = new System.Drawing.Font(f.Font.FontFamily, 6.25F);
			f.ShowDialog(this);
			f.Dispose();
		}

		private void mnuModemComunication_Click(object sender, System.EventArgs e)
		{
			frmModem f = new frmModem(cp);
			f.ShowDialog(this);
			f.Dispose();
		}

		// The RAU site password stored in the open project
		internal string SitePassword {
			// Convert.ToString turns a DBNull result into an empty string and a missing row into
			// an empty string.
			get { return Convert.ToString(cmdSelectPassword.ExecuteScalar()); }
			set {
				cmdUpdatePassword.Parameters["pass"].Value = value;
				cmdUpdatePassword.ExecuteNonQuery();
			}
		}
	}
}
