/*
 * Two serial-port dialogs. frmComPort picks a port name from COM1 to COM8, and frmModem is a
 * terminal on frmMenuPpal.PortNumber that uses the Rs232 object it is given. frmModem opens the
 * port on Load and sends each typed line. While the form is open, it polls for replies every 200
 * ms, and on closing it stops the timer and closes the port.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace CALROREX
{
	/// <summary>
	/// Chooses the serial port, COM1 to COM8, starting at the one chosen before.
	/// </summary>
	public class frmComPort : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.ComboBox cboPort;
		private System.Windows.Forms.Button cmdOK;
		private System.Windows.Forms.Button cmdCancel;

		public frmComPort()
		{
			InitializeComponent();
			for (int i = 1; i <= 8; i++)
				cboPort.Items.Add("COM" + i);
			// IndexOf gives -1 when the stored port is not in the list, and Math.Max turns that
			// into COM1.
			cboPort.SelectedIndex = Math.Max(0, cboPort.Items.IndexOf(frmMenuPpal.PortNumber));
		}

		public string Port { get { return (string)cboPort.SelectedItem; } }

		private void InitializeComponent()
		{
			this.lblPort = new System.Windows.Forms.Label();
			this.cboPort = new System.Windows.Forms.ComboBox();
			this.cmdOK = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblPort.Location = new System.Drawing.Point(12, 12);
			this.lblPort.Size = new System.Drawing.Size(80, 18);
			this.lblPort.Text = "Serial port:";
			this.cboPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPort.Location = new System.Drawing.Point(95, 9);
			this.cboPort.Size = new System.Drawing.Size(100, 21);
			this.cboPort.TabIndex = 0;
			this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOK.Location = new System.Drawing.Point(39, 42);
			this.cmdOK.Size = new System.Drawing.Size(75, 25);
			this.cmdOK.TabIndex = 1;
			this.cmdOK.Text = "&OK";
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(120, 42);
			this.cmdCancel.Size = new System.Drawing.Size(75, 25);
			this.cmdCancel.TabIndex = 2;
			this.cmdCancel.Text = "&Cancel";
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(207, 78);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblPort, this.cboPort, this.cmdOK, this.cmdCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "COM Port";
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// A plain terminal on the chosen port: a line typed is sent with a carriage return, what comes back is shown.
	/// </summary>
	public class frmModem : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtScreen;
		private System.Windows.Forms.TextBox txtLine;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.Timer tmrRead;
		private Rs232 rs;

		public frmModem(Rs232 port)
		{
			rs = port;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.txtScreen = new System.Windows.Forms.TextBox();
			this.txtLine = new System.Windows.Forms.TextBox();
			this.cmdClose = new System.Windows.Forms.Button();
			this.tmrRead = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			this.txtScreen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtScreen.Font = new System.Drawing.Font("Courier New", 9F);
			this.txtScreen.Multiline = true;
			this.txtScreen.ReadOnly = true;
			this.txtScreen.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtScreen.TabStop = false;
			this.txtLine.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.txtLine.Font = new System.Drawing.Font("Courier New", 9F);
			this.txtLine.TabIndex = 0;
			this.txtLine.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtLine_KeyDown);
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.cmdClose.TabIndex = 1;
			this.cmdClose.Text = "&Close";
			this.tmrRead.Interval = 200;
			this.tmrRead.Tick += new System.EventHandler(this.tmrRead_Tick);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(560, 360);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.txtScreen, this.txtLine, this.cmdClose });
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Modem Communication on " + frmMenuPpal.PortNumber;
			this.Load += new System.EventHandler(this.frmModem_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmModem_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void frmModem_Load(object sender, System.EventArgs e)
		{
			try {
				// The port number is the text after "COM", so "COM3" gives 3. The port opens at
				// 9600 baud, 8 data bits, no parity and one stop bit, and a failure closes the
				// form.
				rs.Open(Convert.ToInt32(frmMenuPpal.PortNumber.Substring(3)), 9600, 8, Rs232.DataParity.Parity_None, Rs232.DataStopBit.StopBit_1, 1024);
				tmrRead.Enabled = true;
			}
			catch (Exception ex) {
				MessageBox.Show("Can't open communication port.\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
			}
		}

		private void txtLine_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Enter)
				return;
			rs.Write(Encoding.ASCII.GetBytes(txtLine.Text + "\r"));
			txtScreen.AppendText(txtLine.Text + "\r\n");
			txtLine.Clear();
			// Marks Enter as handled so the text box does not process the key itself.
			e.SuppressKeyPress = true;
		}

		// Shows what has come back, each carriage return or line feed as a new line
		private void tmrRead_Tick(object sender, System.EventArgs e)
		{
			// Line ends are unified first: "OK\r", "OK\n" and "OK\r\n" all reach the screen as
			// "OK\r\n".
			if (rs.Read(512) > 0)
				txtScreen.AppendText(rs.InputStreamstring.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", "\r\n"));
		}

		private void frmModem_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// The timer stops before the port closes, so no later tick reads from a closed port.
			tmrRead.Enabled = false;
			rs.Close();
		}
	}
}
