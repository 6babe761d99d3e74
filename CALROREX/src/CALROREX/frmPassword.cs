/*
 * The constructor loads the stored password into both frmMenuPpal.Passw and the text box.
 * cmdOK_Click compares the edited text with Passw, writes SitePassword back only when they differ,
 * then updates Passw and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALROREX
{
	/// <summary>
	/// Asks for the RAU site password, showing the one stored in the open project; a changed one is stored.
	/// Sets frmMenuPpal.Passw.
	/// </summary>
	public class frmPassword : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Button cmdOK;

		public frmPassword()
		{
			InitializeComponent();
			frmMenuPpal.Passw = frmMenuPpal.frm.SitePassword;
			txtPassword.Text = frmMenuPpal.Passw;
		}

		private void InitializeComponent()
		{
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(12, 12);
			this.lblPassword.Size = new System.Drawing.Size(130, 18);
			this.lblPassword.Text = "RAU site password:";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(145, 9);
			this.txtPassword.Size = new System.Drawing.Size(140, 20);
			this.txtPassword.TabIndex = 0;
			// 
			// cmdOK
			// 
			this.cmdOK.Location = new System.Drawing.Point(210, 40);
			this.cmdOK.Size = new System.Drawing.Size(75, 25);
			this.cmdOK.TabIndex = 1;
			this.cmdOK.Text = "&OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// frmPassword
			// 
			this.AcceptButton = this.cmdOK;
			this.ClientSize = new System.Drawing.Size(297, 76);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblPassword, this.txtPassword, this.cmdOK });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Password";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			if (txtPassword.Text != frmMenuPpal.Passw)
				frmMenuPpal.frm.SitePassword = txtPassword.Text;
			frmMenuPpal.Passw = txtPassword.Text;
			// With no Cancel button, closing through the title bar skips this handler, so Passw
			// keeps the loaded value and SitePassword stays untouched.
			Close();
		}
	}
}
