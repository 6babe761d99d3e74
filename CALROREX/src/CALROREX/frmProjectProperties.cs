/*
 * The constructor marks the dialog as cancelled in frmMenuPpal.prCancel, and only cmdOK_Click
 * clears that flag after copying the memo to prMemo. ProjMemo lets the caller fill or read the
 * text box directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALROREX
{
	/// <summary>
	/// Project properties: the project's memo. Sets frmMenuPpal.prMemo and frmMenuPpal.prCancel.
	/// </summary>
	public class frmProjectProperties : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMemo;
		private System.Windows.Forms.TextBox txtMemo;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;

		public frmProjectProperties()
		{
			InitializeComponent();
			// Setting the flag before the dialog is shown means leaving by Cancel or by closing
			// the window counts as cancelled, with prMemo unchanged.
			frmMenuPpal.prCancel = true;
		}

		public string ProjMemo {
			get { return txtMemo.Text; }
			set { txtMemo.Text = value; }
		}

		private void InitializeComponent()
		{
			this.lblMemo = new System.Windows.Forms.Label();
			this.txtMemo = new System.Windows.Forms.TextBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMemo
			// 
			this.lblMemo.Location = new System.Drawing.Point(12, 9);
			this.lblMemo.Size = new System.Drawing.Size(360, 18);
			this.lblMemo.Text = "Project properties:";
			// 
			// txtMemo
			// 
			this.txtMemo.Location = new System.Drawing.Point(12, 30);
			this.txtMemo.Multiline = true;
			this.txtMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMemo.Size = new System.Drawing.Size(360, 150);
			this.txtMemo.TabIndex = 0;
			// 
			// cmdOK
			// 
			this.cmdOK.Location = new System.Drawing.Point(216, 190);
			this.cmdOK.Size = new System.Drawing.Size(75, 25);
			this.cmdOK.TabIndex = 1;
			this.cmdOK.Text = "&OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(297, 190);
			this.cmdCancel.Size = new System.Drawing.Size(75, 25);
			this.cmdCancel.TabIndex = 2;
			this.cmdCancel.Text = "&Cancel";
			// 
			// frmProjectProperties
			// 
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(384, 226);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblMemo, this.txtMemo, this.cmdOK, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			frmMenuPpal.prMemo = txtMemo.Text;
			frmMenuPpal.prCancel = false;
			this.Close();
		}
	}
}
