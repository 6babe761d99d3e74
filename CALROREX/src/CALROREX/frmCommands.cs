/*
 * A Windows Forms dialog that drives a lighting controller over a serial port from a tree of
 * floors, rooms, stations, switches and loads read from a Jet database. On load it asks for a
 * password, walks the device through its menus into command mode, then builds the tree with a
 * chain of parameterised queries. Load nodes with a box and output enable ON, OFF, FLASH and
 * level-request buttons; each of these builds a command string, reopens the shared Rs232 port,
 * writes it and checks the reply. Capture mode keeps the port open and polls for switch reports,
 * flashing the matching switch node until it is ended from a nested event.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace CALROREX
{
	/// <summary>
	/// The serial port object, the Capturing flag and the Load_ON flag are shared by every handler,
	/// so a handler that leaves the port open affects the next one.
	/// </summary>
	public class frmComands : System.Windows.Forms.Form
	{
		#region Declarations
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TreeView tvCommands;
		private System.Windows.Forms.Button cmdOn;
		private System.Windows.Forms.Button cmdOFF;
		private System.Windows.Forms.Button cmdFlash;
		private System.Windows.Forms.Button cmdExit;
		private System.Windows.Forms.Button cmdReqLevel;
		private System.Windows.Forms.TextBox txtReqLevel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button cmdCapture;
		private System.Windows.Forms.Button cmdEndCapture;
		private System.Windows.Forms.ToolTip toolTip1;
		// Components declaration
		private System.ComponentModel.IContainer components;


		// ADO.NET declarations
		private Rs232 rs = new Rs232();

		private System.Data.OleDb.OleDbConnection oleDbCnn;
		private System.Data.OleDb.OleDbCommand cmdSelectFloors;
		private System.Data.OleDb.OleDbCommand cmdSelectLoads;
		private System.Data.OleDb.OleDbCommand cmdSelectRooms;
		private System.Data.OleDb.OleDbCommand cmdIsAssignedTheLoad;
		private System.Windows.Forms.ImageList imageList2;
		private System.Data.OleDb.OleDbCommand cmdSelectSwitchs;
		private System.Data.OleDb.OleDbCommand cmdSelectStation;
		private System.Windows.Forms.Timer tmrFlash;
		private System.Windows.Forms.Timer tmrTime;
		private System.Windows.Forms.Timer tmrFlashLoad;
		/// <summary>
		/// Ends the polling loop in cmdCapture_Click when set false, and stops EnableLoadsButtons
		/// from enabling load commands while capture runs.
		/// </summary>
		private bool Capturing = false;
		/// <summary>
		/// Set only when an ON or OFF reply matches the prompt, so it tracks the last confirmed
		/// state; tmrFlashLoad_Tick uses it to choose the next command.
		/// </summary>
		private bool Load_ON = false;
		#endregion
		#region Metodos
		public frmComands()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The connection is disposed with the form because FillTree leaves it open after
				// loading.
				oleDbCnn.Dispose();
			}

			base.Dispose(disposing);
		}	/// 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// 
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmComands));
			this.panel1 = new System.Windows.Forms.Panel();
			this.tvCommands = new System.Windows.Forms.TreeView();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel2 = new System.Windows.Forms.Panel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cmdCapture = new System.Windows.Forms.Button();
			this.cmdEndCapture = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cmdOn = new System.Windows.Forms.Button();
			this.cmdOFF = new System.Windows.Forms.Button();
			this.cmdFlash = new System.Windows.Forms.Button();
			this.cmdReqLevel = new System.Windows.Forms.Button();
			this.txtReqLevel = new System.Windows.Forms.TextBox();
			this.cmdExit = new System.Windows.Forms.Button();
			this.oleDbCnn = new System.Data.OleDb.OleDbConnection();
			this.cmdSelectFloors = new System.Data.OleDb.OleDbCommand();
			this.cmdSelectLoads = new System.Data.OleDb.OleDbCommand();
			this.cmdSelectRooms = new System.Data.OleDb.OleDbCommand();
			this.cmdIsAssignedTheLoad = new System.Data.OleDb.OleDbCommand();
			this.cmdSelectSwitchs = new System.Data.OleDb.OleDbCommand();
			this.cmdSelectStation = new System.Data.OleDb.OleDbCommand();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.tmrFlash = new System.Windows.Forms.Timer(this.components);
			this.tmrTime = new System.Windows.Forms.Timer(this.components);
			this.tmrFlashLoad = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.tvCommands);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(292, 424);
			this.panel1.TabIndex = 0;
			// 
			// tvCommands
			// 
			this.tvCommands.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvCommands.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.tvCommands.HideSelection = false;
			this.tvCommands.HotTracking = true;
			this.tvCommands.ImageIndex = 0;
			this.tvCommands.ImageList = this.imageList2;
			this.tvCommands.Indent = 19;
			this.tvCommands.ItemHeight = 16;
			this.tvCommands.Location = new System.Drawing.Point(0, 0);
			this.tvCommands.Name = "tvCommands";
			this.tvCommands.PathSeparator = "/";
			this.tvCommands.SelectedImageIndex = 0;
			this.tvCommands.Size = new System.Drawing.Size(292, 424);
			this.tvCommands.TabIndex = 2;
			this.tvCommands.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvCommands_AfterSelect);
			// 
			// imageList2
			// 
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList2.Images.SetKeyName(0, "");
			this.imageList2.Images.SetKeyName(1, "");
			this.imageList2.Images.SetKeyName(2, "");
			this.imageList2.Images.SetKeyName(3, "");
			this.imageList2.Images.SetKeyName(4, "");
			this.imageList2.Images.SetKeyName(5, "");
			this.imageList2.Images.SetKeyName(6, "");
			this.imageList2.Images.SetKeyName(7, "");
			this.imageList2.Images.SetKeyName(8, "");
			this.imageList2.Images.SetKeyName(9, "");
			this.imageList2.Images.SetKeyName(10, "");
			this.imageList2.Images.SetKeyName(11, "");
			this.imageList2.Images.SetKeyName(12, "");
			this.imageList2.Images.SetKeyName(13, "");
			this.imageList2.Images.SetKeyName(14, "");
			this.imageList2.Images.SetKeyName(15, "");
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 424);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(292, 3);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.groupBox2);
			this.panel2.Controls.Add(this.groupBox1);
			this.panel2.Controls.Add(this.cmdExit);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 427);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(292, 101);
			this.panel2.TabIndex = 2;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox2.Controls.Add(this.cmdCapture);
			this.groupBox2.Controls.Add(this.cmdEndCapture);
			this.groupBox2.Location = new System.Drawing.Point(168, 4);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(116, 64);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Switch";
			// 
			// cmdCapture
			// 
			this.cmdCapture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdCapture.Location = new System.Drawing.Point(8, 16);
			this.cmdCapture.Name = "cmdCapture";
			this.cmdCapture.Size = new System.Drawing.Size(100, 19);
			this.cmdCapture.TabIndex = 0;
			this.cmdCapture.Text = "CAPTURE";
			this.toolTip1.SetToolTip(this.cmdCapture, "Begin Switchs Capture. Switchs flash in treeview");
			this.cmdCapture.Click += new System.EventHandler(this.cmdCapture_Click);
			// 
			// cmdEndCapture
			// 
			this.cmdEndCapture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdEndCapture.Enabled = false;
			this.cmdEndCapture.Location = new System.Drawing.Point(8, 39);
			this.cmdEndCapture.Name = "cmdEndCapture";
			this.cmdEndCapture.Size = new System.Drawing.Size(100, 19);
			this.cmdEndCapture.TabIndex = 0;
			this.cmdEndCapture.Text = "END CAPTURE";
			this.toolTip1.SetToolTip(this.cmdEndCapture, "End capture of switchs");
			this.cmdEndCapture.Click += new System.EventHandler(this.cmdEndCapture_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox1.Controls.Add(this.cmdOn);
			this.groupBox1.Controls.Add(this.cmdOFF);
			this.groupBox1.Controls.Add(this.cmdFlash);
			this.groupBox1.Controls.Add(this.cmdReqLevel);
			this.groupBox1.Controls.Add(this.txtReqLevel);
			this.groupBox1.Location = new System.Drawing.Point(8, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(156, 88);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Loads";
			// 
			// cmdOn
			// 
			this.cmdOn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdOn.Enabled = false;
			this.cmdOn.Location = new System.Drawing.Point(8, 24);
			this.cmdOn.Name = "cmdOn";
			this.cmdOn.Size = new System.Drawing.Size(40, 20);
			this.cmdOn.TabIndex = 0;
			this.cmdOn.Text = "ON";
			this.toolTip1.SetToolTip(this.cmdOn, "Turn On Selected Load");
			this.cmdOn.Click += new System.EventHandler(this.cmdOn_Click);
			// 
			// cmdOFF
			// 
			this.cmdOFF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdOFF.Enabled = false;
			this.cmdOFF.Location = new System.Drawing.Point(52, 24);
			this.cmdOFF.Name = "cmdOFF";
			this.cmdOFF.Size = new System.Drawing.Size(36, 20);
			this.cmdOFF.TabIndex = 0;
			this.cmdOFF.Text = "OFF";
			this.toolTip1.SetToolTip(this.cmdOFF, "Turn Off Selected Load");
			this.cmdOFF.Click += new System.EventHandler(this.cmdOFF_Click);
			// 
			// cmdFlash
			// 
			this.cmdFlash.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdFlash.Enabled = false;
			this.cmdFlash.Location = new System.Drawing.Point(96, 24);
			this.cmdFlash.Name = "cmdFlash";
			this.cmdFlash.Size = new System.Drawing.Size(52, 20);
			this.cmdFlash.TabIndex = 0;
			this.cmdFlash.Text = "FLASH";
			this.toolTip1.SetToolTip(this.cmdFlash, "Flash Selected Load");
			this.cmdFlash.Click += new System.EventHandler(this.cmdFlash_Click);
			// 
			// cmdReqLevel
			// 
			this.cmdReqLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdReqLevel.Enabled = false;
			this.cmdReqLevel.Location = new System.Drawing.Point(8, 56);
			this.cmdReqLevel.Name = "cmdReqLevel";
			this.cmdReqLevel.Size = new System.Drawing.Size(80, 20);
			this.cmdReqLevel.TabIndex = 0;
			this.cmdReqLevel.Text = "REQ. LEVEL";
			this.toolTip1.SetToolTip(this.cmdReqLevel, "Request Selected Load Level");
			this.cmdReqLevel.Click += new System.EventHandler(this.cmdReqLevel_Click);
			// 
			// txtReqLevel
			// 
			this.txtReqLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.txtReqLevel.Enabled = false;
			this.txtReqLevel.Location = new System.Drawing.Point(96, 56);
			this.txtReqLevel.Name = "txtReqLevel";
			this.txtReqLevel.ReadOnly = true;
			this.txtReqLevel.Size = new System.Drawing.Size(52, 20);
			this.txtReqLevel.TabIndex = 1;
			this.toolTip1.SetToolTip(this.txtReqLevel, "Shows Selected Load Level");
			// 
			// cmdExit
			// 
			this.cmdExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdExit.Location = new System.Drawing.Point(176, 73);
			this.cmdExit.Name = "cmdExit";
			this.cmdExit.Size = new System.Drawing.Size(100, 20);
			this.cmdExit.TabIndex = 0;
			this.cmdExit.Text = "EXIT";
			this.toolTip1.SetToolTip(this.cmdExit, "Exits Command Mode and Close this Dialog");
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			// 
			// oleDbCnn
			// 
			this.oleDbCnn.ConnectionString = resources.GetString("oleDbCnn.ConnectionString");
			// 
			// cmdSelectFloors
			// 
			this.cmdSelectFloors.CommandText = "SELECT Name, idFloor FROM Floor WHERE (ProjectName = ?)";
			this.cmdSelectFloors.Connection = this.oleDbCnn;
			this.cmdSelectFloors.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
																								new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName")});
			// 
			// cmdSelectLoads
			// 
			this.cmdSelectLoads.CommandText = resources.GetString("cmdSelectLoads.CommandText");
			this.cmdSelectLoads.Connection = this.oleDbCnn;
			this.cmdSelectLoads.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
																								new System.Data.OleDb.OleDbParameter("idRoom", System.Data.OleDb.OleDbType.Integer, 0, "idRoom")});
			// 
			// cmdSelectRooms
			// 
			this.cmdSelectRooms.CommandText = "SELECT Name, idRoom FROM Room WHERE (idFloor = ?)";
			this.cmdSelectRooms.Connection = this.oleDbCnn;
			this.cmdSelectRooms.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
																								new System.Data.OleDb.OleDbParameter("idFloor", System.Data.OleDb.OleDbType.Integer, 0, "idFloor")});
			// 
			// cmdIsAssignedTheLoad
			// 
			this.cmdIsAssignedTheLoad.CommandText = "SELECT Assigned FROM Load WHERE (idLoad = ?)";
			this.cmdIsAssignedTheLoad.Connection = this.oleDbCnn;
			this.cmdIsAssignedTheLoad.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
																									  new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, "idLoad")});
			// 
			// cmdSelectSwitchs
			// 
			this.cmdSelectSwitchs.CommandText = "SELECT idSwitch, Name, [Number] FROM Switch WHERE (idStation = ?)";
			this.cmdSelectSwitchs.Connection = this.oleDbCnn;
			this.cmdSelectSwitchs.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
																								 new System.Data.OleDb.OleDbParameter("idStation", System.Data.OleDb.OleDbType.Integer, 0, "idStation")});
			// 
			// cmdSelectStation
			// 
			this.cmdSelectStation.CommandText = "SELECT idStation, Name, StationNumber FROM Station WHERE (idRoom = ?)";
			this.cmdSelectStation.Connection = this.oleDbCnn;
			this.cmdSelectStation.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
																								  new System.Data.OleDb.OleDbParameter("idRoom", System.Data.OleDb.OleDbType.Integer, 0, "idRoom")});
			// 
			// tmrFlash
			// 
			this.tmrFlash.Interval = 350;
			this.tmrFlash.Tick += new System.EventHandler(this.tmrFlash_Tick);
			// 
			// tmrTime
			// 
			this.tmrTime.Interval = 3000;
			this.tmrTime.Tick += new System.EventHandler(this.tmrTime_Tick);
			// 
			// tmrFlashLoad
			// 
			this.tmrFlashLoad.Interval = 2000;
			this.tmrFlashLoad.Tick += new System.EventHandler(this.tmrFlashLoad_Tick);
			// 
			// frmComands
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 528);
			this.ControlBox = false;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmComands";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Commands";
			this.Load += new System.EventHandler(this.frmComands_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}		
		#endregion Windows Form Designer generated code
		
		#region Dialog Events
		/// <summary>
		/// Order matters: password dialog, then command-mode handshake, then the database; if the
		/// handshake fails the form closes before any query runs.
		/// </summary>
		private void frmComands_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.Text = "Commands on " + frmMenuPpal.PortNumber;

				frmPassword Fp = new frmPassword();
				Fp.ShowDialog();
				Fp.Close();
				Fp.Dispose();

				// GoToCommandMode closes the port whether it succeeds or not, so later handlers
				// reopen it.
				if (!GoToCommandMode())
				{
					this.Close();
					frmMenuPpal.frm.SbarR("Ready");
					return;
				}

				// Replaces the connection string loaded from resources so the data source is the
				// current project path.
				oleDbCnn.ConnectionString = "Jet OLEDB:Global Partial Bulk Ops=2;" + 
					"Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=1;" + 
					"Data Source=" + frmMenuPpal.frm.ProjectPath +";Jet OLEDB:Engine Type=5;" + 
					"Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:System database=;" + 
					"Jet OLEDB:SFP=False;persist security info=False;" + 
					"Extended Properties=;Mode=Share Deny None;" + 
					"Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;" + 
					"Jet OLEDB:Don't Copy Locale on Compact=False;" + 
					"Jet OLEDB:Compact Without Replica Repair=False;User ID=Admin;Jet OLEDB:Global Bulk Transactions=1";  

				if(oleDbCnn.State == ConnectionState.Closed) oleDbCnn.Open();
				FillTree();
				tvCommands.ExpandAll();
				// Throws when no floor rows were added; the catch then reports the error, closes
				// the connection and closes the form.
				tvCommands.Nodes[0].EnsureVisible();
			}
			catch(Exception ex)
			{
				this.ShowError("Error loading data. \n",ex);
				if(oleDbCnn.State == ConnectionState.Open) oleDbCnn.Close();
				this.Close();
			}
		}
		#endregion Dialog Events

		#region User Code
		private void ShowError(string s, System.Exception e)
		{
			MessageBox.Show(s + Environment.NewLine + e.Message, "Error",
				MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Builds the tree level by level: floors, then rooms for each floor, then stations and
		/// loads for each room, then switches for each station node. Node Tag holds the row id used
		/// as the next query's parameter. A failure shows a message and leaves the tree partly
		/// filled.
		/// </summary>
		private void FillTree()
		{
			string name;				//Floor/Room/Station/Switchs/Load Name
			int idparent;			// Floor/Room Id 
			int i = 0;

			// set the parameters' value
			OleDbDataReader dr = null;

			try
			{
				cmdSelectFloors.Parameters["ProjectName"].Value = frmMenuPpal.frm.ActualProject;
				dr = cmdSelectFloors.ExecuteReader();

				while (dr.Read()) 
				{
					name = dr.GetString(0);
					idparent = dr.GetInt32(1);
									
					tvCommands.Nodes.Add(new myTn(name,0,(int)TreeImageEnum.Fl,(int)SelNodeImageEnum.Fl));
					// The counter i matches the index of the node just added, so Tag lands on it;
					// it must be reset before each new parent's children.
					tvCommands.Nodes[i++].Tag = idparent;
				}

				dr.Close();				
			    
				i = 0;

				foreach (myTn floorNode in tvCommands.Nodes) 
				{
					cmdSelectRooms.Parameters["idFloor"].Value = (int)floorNode.Tag;
					dr = cmdSelectRooms.ExecuteReader();

					while (dr.Read()) 
					{
						name = dr.GetString(0);
						idparent = dr.GetInt32(1);

						floorNode.Nodes.Add(new myTn(name,0,(int)TreeImageEnum.Rm,(int)SelNodeImageEnum.Rm));
						floorNode.Nodes[i++].Tag = idparent;
					}
					dr.Close();	
					
					i = 0;
				}

				foreach (myTn floorNode in tvCommands.Nodes) 
				{
					foreach (myTn roomNode in floorNode.Nodes) 
					{
						cmdSelectStation.Parameters["idRoom"].Value = (int)roomNode.Tag;
						dr = cmdSelectStation.ExecuteReader();

						// Stations and loads go into the same room node, so i is not reset between
						// the two readers; after three stations the first load is at index 3.
						int number = 0;
						while (dr.Read()) 
						{
							idparent = dr.GetInt32(0);
							name = dr.GetString(1);
							number = dr.GetInt32(2);
							roomNode.Nodes.Add(new myTn(name,0,(int)TreeImageEnum.Ns,(int)SelNodeImageEnum.Ns,number));
							roomNode.Nodes[i++].Tag = idparent;
						}
						dr.Close();	

						int box1 = 0;
						int box2 = 0;
						int box = 0;


						cmdSelectLoads.Parameters["idRoom"].Value = (int)roomNode.Tag;
						dr = cmdSelectLoads.ExecuteReader();
						while (dr.Read()) 
						{
							name = dr.GetString(0);
							idparent = dr.GetInt32(1);
							number = dr.GetInt32(2);
							box1 = dr.GetInt32(3);
							box2 = dr.GetInt32(4);
							bool Assigned= dr.GetBoolean(5);
							// Outputs above four belong to the second box. Number 6 becomes output
							// 2 on box2; number 3 stays output 3 on box1.
							if (number > 4) 
							{
								number =  number - 4;
								box = box2;
							}
							else box = box1;

							// Only assigned loads get the image that enables the load buttons and
							// carry box and output; unassigned loads carry neither.
							if (Assigned)
								roomNode.Nodes.Add(new myTn(name,0,(int)TreeImageEnum.LdInStationTree,(int)SelNodeImageEnum.LdInStationTree,box, number));
							else roomNode.Nodes.Add(new myTn(name,0,(int)TreeImageEnum.Ld,(int)SelNodeImageEnum.Ld));

							roomNode.Nodes[i++].Tag = idparent;
						}
						dr.Close();
						
						i = 0;
					}
				}				

				// The image index tells stations from loads here, since both are children of a
				// room; loads are skipped.
				foreach (myTn floorNode in tvCommands.Nodes) 
					foreach (myTn roomNode in floorNode.Nodes) 
						foreach (myTn stationNode in roomNode.Nodes) 
							if (stationNode.ImageIndex == (int)TreeImageEnum.Ns)
							{
						
								cmdSelectSwitchs.Parameters["idStation"].Value = (int)stationNode.Tag;
								dr = cmdSelectSwitchs.ExecuteReader();
				
								int number = 0;

								while (dr.Read()) 
								{
									idparent = dr.GetInt32(0);
									name = dr.GetString(1);
									number = dr.GetInt32(2);
									stationNode.Nodes.Add(new myTn(name,0,(int)TreeImageEnum.Sw,(int)SelNodeImageEnum.Sw,number));
									stationNode.Nodes[i++].Tag = idparent;
								}
								dr.Close();	
						
								i = 0;
							}
			}
			catch(Exception ex)
			{
				this.ShowError("Error filling the tree \n",ex);
				if (dr != null && !dr.IsClosed) dr.Close();
			}			
		}

		/// <summary>
		/// Only a load node with the assigned-load image enables the buttons; other listed images
		/// disable them, and any unlisted image leaves them as they were.
		/// </summary>
		private void tvCommands_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			switch (tvCommands.SelectedNode.ImageIndex) 
			{
				case (int)TreeImageEnum.Fl: //floor
					DisableLoadsButtons();
					break;
				case (int)TreeImageEnum.Rm:
					DisableLoadsButtons();
					break;
				case (int)TreeImageEnum.Ns:
					DisableLoadsButtons();
					break;
				case (int)TreeImageEnum.Sw:
					DisableLoadsButtons();
					break;
				case (int)TreeImageEnum.PC4:
					DisableLoadsButtons();
					break;
				case (int)TreeImageEnum.Ld:
					DisableLoadsButtons();
					break;
				case (int)TreeImageEnum.LdInStationTree:
					EnableLoadsButtons();
					break;
			}		
		}

		private void DisableLoadsButtons()
		{
			cmdOn.Enabled     = false;
			cmdOFF.Enabled    = false;
			cmdFlash.Enabled  = false;
			cmdReqLevel.Enabled   = false;
			txtReqLevel.Enabled = false;
			txtReqLevel.Text = "";
		}

		/// <summary>
		/// Skipped during capture so no load command can be sent while the capture loop owns the
		/// port.
		/// </summary>
		private void EnableLoadsButtons()
		{
			if (!Capturing)
			{
				cmdOn.Enabled    = true;
				cmdOFF.Enabled   = true;
				cmdFlash.Enabled = true;
				cmdReqLevel.Enabled  = true;
				txtReqLevel.Enabled= true;
				txtReqLevel.Text   = "";
			}
		}

		/// <summary>
		/// Four request/response steps: Enter then banner, password then main menu, "1" then host
		/// menu, "10" then the prompt. Each step clears the input buffer first so only the new
		/// reply is compared. Any mismatch shows the step number, closes the port and returns
		/// false.
		/// </summary>
		internal bool GoToCommandMode()
		{
			string banner = "Sample Dimming Works, Controls division.\r" +
				"\rPROTOCOL SERIES DIMMING SYSTEMS.\r" +
				"BY X. Y. Z.\r" +
				"\rREMOTE ACCESS UNIT READY.\r" +
				"\rTYPE Password & HIT [ENTER]: \r";

			string mainMenu = "********* MAIN MENU **********\r" +
				"[1]    Host RAU Menu.\r" +
				"[2]    Station Module Menu.\r" +
				"[3]    Dimmer Module Menu.\r" +
				"[4]    Patch Panel Menu.\r" +
				"[5]    File Transfer Utility.\r" +
				"[6]    General Diagnostics Menu.\r" +
				"[10]   LOG OFF.\r" +
				"\rTYPE CHOICE & HIT [ENTER]: \r";

			string hostMenu = "********* HOST RAU MENU **********\r" +
				"[1]    Modify Site Password.\r" +
				"[2]    View Current System Configuration.\r" +
				"[3]    Modify Current System Configuration.\r" +
				"[4]    Auto-Detect Current Active Configuration.\r" +
				"[5]    Copy Auto-Detect Results to Current Configuration.\r" +
				"[6]    Save to RAU Memory.\r" +
				"[7]    Send Configuration to Individual Nodes.\r" +
				"[8]    About RAU.\r" +
				"[9]    Default to Factory Settings.\r" +
				"[10]   GO TO COMMAND MODE.\r" +
				"[11]   Exit To Main Menu.\r" +
				"\rTYPE CHOICE & HIT [ENTER]: \r";

			string prompt = "RAU>\r";
			try
			{
				// Takes everything after the first three characters as the port number; a value
				// such as "COM4" gives 4. A non-numeric rest throws and lands in the catch.
				int port = Convert.ToInt32(frmMenuPpal.PortNumber.Substring(3, frmMenuPpal.PortNumber.Length-3));
				rs.WorkingMode = Rs232.Mode.NonOverlapped;
				rs.Open(port, 9600, 8, Rs232.DataParity.Parity_None, Rs232.DataStopBit.StopBit_1, 1024);
				if (rs.IsOpen)
				{
					rs.ClearInputBuffer();
					frmMenuPpal.frm.SbarR("Sending Enter to RAU");
					rs.Write (System.Text.Encoding.ASCII.GetBytes("\r"));
					if (!ReceivedOK(banner))
					{
						MessageBox.Show("Incorrect Response in Step 1. Reset the RAU and try again.", 
							"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						rs.Close();
						return false;
					}
					rs.ClearInputBuffer();

					frmMenuPpal.frm.SbarR("Sending Password to RAU");
					rs.Write (System.Text.Encoding.ASCII.GetBytes(frmMenuPpal.Passw + "\r"));
					if (!ReceivedOK(mainMenu))
					{
						MessageBox.Show("Incorrect Response in Step 2. Reset the RAU and try again.", 
							"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						rs.Close();
						return false;
					}

					rs.ClearInputBuffer();
					frmMenuPpal.frm.SbarR("Sending 1 For indicate Host RAU Menu.");
					rs.Write (System.Text.Encoding.ASCII.GetBytes("1\r"));
					if (!ReceivedOK(hostMenu))
					{
						MessageBox.Show("Incorrect Response in Step 3. Reset the RAU and try again.", 
							"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						rs.Close();
						return false;
					}
					rs.ClearInputBuffer();

					frmMenuPpal.frm.SbarR("Sending 10 For indicate Go to Command Mode.");
					// An extra pause before the menu choice that enters command mode.
					System.Threading.Thread.Sleep(400);
					rs.Write (System.Text.Encoding.ASCII.GetBytes("10\r"));
					if (!ReceivedOK(prompt))
					{
						MessageBox.Show("Incorrect Response in Step 4. Reset the RAU and try again.", 
							"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						rs.Close();
						return false;
					}
					// The port is closed even on success; each later command opens it again.
					rs.Close();
					frmMenuPpal.frm.SbarR("Ready");
					return true;
				}
				else 
				{
					MessageBox.Show("Can't open communication port.", 
						"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					frmMenuPpal.frm.SbarR("Ready");
					return false;
				}
			}
			catch
			{
				MessageBox.Show("Error in serial communication. Check Port", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				if (rs.IsOpen) rs.Close();
				return false;
			}
		}

		/// <summary>
		/// Waits 800 ms, reads up to 512 bytes, then compares the received bytes one by one against
		/// the expected text until a zero byte. A zero as the first byte means nothing arrived and
		/// gives false.
		/// </summary>
		private bool ReceivedOK(string Response)
		{
			byte[] b = System.Text.Encoding.ASCII.GetBytes(Response);
			try 
			{
				System.Threading.Thread.Sleep(800);
				rs.Read (512);
				int i = 0;
				foreach (byte c in rs.InputStream)
				{
					if (c == 0x00 && i == 0) return false;
					if (c == 0x00) break;
					// Only the received part is compared, so a reply that stops early (for example
					// "RAU" then a zero byte against "RAU>\r") still passes. More bytes than
					// expected push i past the end of b; the exception is caught below, its
					// message shown, and false returned.
					if (c != b[i++]) return false;
				}
				return true;
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
				return false;
			}
		}

		/// <summary>
		/// Tags[0] and Tags[1] of the selected node are used as box and output, so this is reached
		/// only for assigned loads, whose buttons are enabled.
		/// </summary>
		private void cmdOn_Click(object sender, System.EventArgs e)
		{
			string prompt = "RAU>\r";
			string command = "";
			try
			{
				int box = ((myTn) tvCommands.SelectedNode).Tags[0];
				int output = ((myTn) tvCommands.SelectedNode).Tags[1];
				// The width-2 field pads a one-digit box with a space: box 3, output 2 gives
				// "*GRPS@ 3.2*LVON*RUNC" before ReplaceSpacesForCeroes is applied.
				command = string.Format("*GRPS@{0,2:d}.{1:d}*LVON*RUNC", box, output);
				command = frmMenuPpal.frm.ReplaceSpacesForCeroes(command);

				int port = Convert.ToInt32(frmMenuPpal.PortNumber.Substring(3, frmMenuPpal.PortNumber.Length-3));
				rs.WorkingMode = Rs232.Mode.NonOverlapped;
				rs.Open(port, 9600, 8, Rs232.DataParity.Parity_None, Rs232.DataStopBit.StopBit_1, 1024);
				if (rs.IsOpen)
				{
					rs.ClearInputBuffer();
					frmMenuPpal.frm.SbarR("Sending ON Command to RAU ( " + command);
					rs.Write (System.Text.Encoding.ASCII.GetBytes(command + "\r"));
					if (!ReceivedOK(prompt))
						MessageBox.Show("Incorrect Response for ON Command. Reset the RAU and try again.", 
							"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					else
						Load_ON = true;
					rs.Close();
					frmMenuPpal.frm.SbarR("Ready");
				}
				else
				{
					MessageBox.Show("Can't open communication port.", 
						"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					frmMenuPpal.frm.SbarR("Ready");
				}
			}
			catch
			{
				MessageBox.Show("Error in serial communication. Check Port", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				if (rs.IsOpen) rs.Close();
				frmMenuPpal.frm.SbarR("Ready");
			}
		}

		private void cmdOFF_Click(object sender, System.EventArgs e)
		{
			string prompt = "RAU>\r";
			string command = "";
			try
			{
				int box = ((myTn) tvCommands.SelectedNode).Tags[0];
				int output = ((myTn) tvCommands.SelectedNode).Tags[1];
				// Same addressing as ON, with a FADE field before the off command; success clears
				// Load_ON.
				command = string.Format("*GRPS@{0,2:d}.{1:d}*FADE=000*LVOF*RUNC",box,output);
				command = frmMenuPpal.frm.ReplaceSpacesForCeroes(command);
						
				int port = Convert.ToInt32(frmMenuPpal.PortNumber.Substring(3, frmMenuPpal.PortNumber.Length-3));
				rs.WorkingMode = Rs232.Mode.NonOverlapped;
				rs.Open(port, 9600, 8, Rs232.DataParity.Parity_None, Rs232.DataStopBit.StopBit_1, 1024);
				if (rs.IsOpen)
				{
					rs.ClearInputBuffer();
					frmMenuPpal.frm.SbarR("Sending OFF Command to RAU ( " + command);
					rs.Write (System.Text.Encoding.ASCII.GetBytes(command + "\r"));
					if (!ReceivedOK(prompt))
						MessageBox.Show("Incorrect Response for OFF Command. Reset the RAU and try again.", 
							"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					else
						Load_ON = false;
					rs.Close();
					frmMenuPpal.frm.SbarR("Ready");
				}
				else
				{
					MessageBox.Show("Can't open communication port.", 
						"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					frmMenuPpal.frm.SbarR("Ready");
				}
			}
			catch
			{
				MessageBox.Show("Error in serial communication. Check Port", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				if (rs.IsOpen) rs.Close();
				frmMenuPpal.frm.SbarR("Ready");
			}
		}

		/// <summary>
		/// Toggles flashing. Starting disables the other buttons, exit, capture and the tree so the
		/// selected load cannot change while tmrFlashLoad sends commands. Stopping restores them
		/// and sends OFF to leave the load off.
		/// </summary>
		private void cmdFlash_Click(object sender, System.EventArgs e)
		{
			if (!tmrFlashLoad.Enabled) 
			{
				cmdOn.Enabled    = false;
				cmdOFF.Enabled   = false;
				cmdReqLevel.Enabled  = false;
				txtReqLevel.Enabled= false;
				txtReqLevel.Text   = "";
				cmdCapture.Enabled = false;
				cmdExit.Enabled = false;
				tmrFlashLoad.Enabled = true;
				tvCommands.Enabled = false;
			}
			else
			{
				cmdOn.Enabled    = true;
				cmdOFF.Enabled   = true;
				cmdReqLevel.Enabled  = true;
				txtReqLevel.Enabled= true;
				txtReqLevel.Text   = "";
				tmrFlashLoad.Enabled = false;
				cmdCapture.Enabled = true;
				cmdExit.Enabled = true;
				cmdOFF_Click(sender, e);
				tvCommands.Enabled = true;
			}
		}

		/// <summary>
		/// Sends a level request and shows the text extracted by ReceivedLevel; on an empty result
		/// it shows an error and clears the box.
		/// </summary>
		private void cmdReqLevel_Click(object sender, System.EventArgs e)
		{
			string command = "";
			try
			{
				int box = ((myTn) tvCommands.SelectedNode).Tags[0];
				int output = ((myTn) tvCommands.SelectedNode).Tags[1];

				command = string.Format("*GRPS@{0,2:d}.{1:d}*LVRQ*RUNC", box, output);
				command = frmMenuPpal.frm.ReplaceSpacesForCeroes(command);

				int port = Convert.ToInt32(frmMenuPpal.PortNumber.Substring(3, frmMenuPpal.PortNumber.Length-3));
				rs.WorkingMode = Rs232.Mode.NonOverlapped;
				rs.Open(port, 9600, 8, Rs232.DataParity.Parity_None, Rs232.DataStopBit.StopBit_1, 1024);
				if (rs.IsOpen)
				{
					rs.ClearInputBuffer();
					frmMenuPpal.frm.SbarR("Sending Request Level Command to RAU ( " + command);
					rs.Write (System.Text.Encoding.ASCII.GetBytes(command + "\r"));
					string l = ReceivedLevel();
					if (l == "")
					{
						MessageBox.Show("Incorrect Response for Request Level Command. " + 
							"Reset the RAU and try again.", 
							"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						rs.Close();
					}
					txtReqLevel.Text = l;
					rs.Close();
					frmMenuPpal.frm.SbarR("Ready");
				}
				else
				{
					MessageBox.Show("Can't open communication port.", 
						"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					frmMenuPpal.frm.SbarR("Ready");
				}
			}
			catch
			{
				MessageBox.Show("Error in serial communication. Check Port", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				if (rs.IsOpen) rs.Close();
				frmMenuPpal.frm.SbarR("Ready");
			}
		}

		/// <summary>
		/// Takes the text between the first character and the first '&amp;'. A reply "X075&amp;"
		/// gives "075". An empty reply gives "". A reply without '&amp;' makes Substring throw, and
		/// the catch returns "".
		/// </summary>
		private string ReceivedLevel()
		{
			string s = "";
			try 
			{
				System.Threading.Thread.Sleep(800);
				rs.Read (512);
				s = rs.InputStreamstring;
				if (s.Length == 0) return "";
				return s.Substring(1,s.IndexOf('&')-1);
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Sends the menu command without waiting for a reply and closes the form only if the port
		/// opened; otherwise the dialog stays open.
		/// </summary>
		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			string command = "";
			try
			{
				command = "*MENU";
				int port = Convert.ToInt32(frmMenuPpal.PortNumber.Substring(3, frmMenuPpal.PortNumber.Length-3));
				rs.WorkingMode = Rs232.Mode.NonOverlapped;
				rs.Open(port, 9600, 8, Rs232.DataParity.Parity_None, Rs232.DataStopBit.StopBit_1, 1024);
				if (rs.IsOpen)
				{
					rs.ClearInputBuffer();
					frmMenuPpal.frm.SbarR("Sending Exit Command to RAU ( " + command);
					rs.Write (System.Text.Encoding.ASCII.GetBytes(command + "\r"));
					rs.Close();
					frmMenuPpal.frm.SbarR("Ready");
					this.Close();
				}
				else 
				{
					MessageBox.Show("Can't open communication port.", 
						"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					frmMenuPpal.frm.SbarR("Ready");
				}
			}
			catch
			{
				MessageBox.Show("Error in serial communication. Check Port", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				if (rs.IsOpen) rs.Close();
				frmMenuPpal.frm.SbarR("Ready");
			}
		}

		/// <summary>
		/// Runs a modal polling loop on the UI thread. DoEvents lets the END CAPTURE click run
		/// inside the loop; that handler clears Capturing, so the loop ends on its next check.
		/// </summary>
		private void cmdCapture_Click(object sender, System.EventArgs e)
		{
			Capturing = true;
			DisableLoadsButtons();
			cmdExit.Enabled = false;
			cmdCapture.Enabled = false;
			cmdEndCapture.Enabled = true;

			string command = "*CAPB*RUNC";
			
			try
			{
				// The port may already be open, so it is opened only when needed and left open for
				// the whole capture.
				if (!rs.IsOpen)
				{
					int port = Convert.ToInt32(frmMenuPpal.PortNumber.Substring(3, frmMenuPpal.PortNumber.Length-3));
					rs.WorkingMode = Rs232.Mode.NonOverlapped;
					rs.Open(port, 9600, 8, Rs232.DataParity.Parity_None, Rs232.DataStopBit.StopBit_1, 1024);
				}
				if (rs.IsOpen)
				{
					rs.ClearInputBuffer();
					frmMenuPpal.frm.SbarR("Sending CAPB Command to RAU");
					rs.Write (System.Text.Encoding.ASCII.GetBytes(command + "\r"));
					while(Capturing)
					{
						ReceiveButtons();
						Application.DoEvents();
					}
					frmMenuPpal.frm.SbarR("Ready");
				}
				else
				{
					MessageBox.Show("Can't open communication port.", 
						"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					frmMenuPpal.frm.SbarR("Ready");
				}
			}
			catch
			{
				MessageBox.Show("Error in serial communication. Check Port", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				if (rs.IsOpen) rs.Close();
				frmMenuPpal.frm.SbarR("Ready");
			}
		}

		/// <summary>
		/// Usually runs nested inside the capture loop. It clears the flag first, then sends the
		/// end-capture command on the port that loop kept open and closes it; the loop then exits
		/// without reading again.
		/// </summary>
		private void cmdEndCapture_Click(object sender, System.EventArgs e)
		{
			Capturing = false;
			cmdExit.Enabled = true;
			cmdCapture.Enabled = true;
			cmdEndCapture.Enabled = false;
			// Load buttons come back only when the current selection is an assigned load, matching
			// tvCommands_AfterSelect.
			if (tvCommands.SelectedNode != null && tvCommands.SelectedNode.ImageIndex == (int)TreeImageEnum.LdInStationTree) EnableLoadsButtons();
			string command = "*CAPE*RUNC";
			
			try
			{
				if (!rs.IsOpen)
				{
					int port = Convert.ToInt32(frmMenuPpal.PortNumber.Substring(3, frmMenuPpal.PortNumber.Length-3));
					rs.WorkingMode = Rs232.Mode.NonOverlapped;
					rs.Open(port, 9600, 8, Rs232.DataParity.Parity_None, Rs232.DataStopBit.StopBit_1, 1024);
				}
				if (rs.IsOpen)
				{
					rs.ClearInputBuffer();
					frmMenuPpal.frm.SbarR("Sending CAPE Command to RAU");
					rs.Write (System.Text.Encoding.ASCII.GetBytes(command + "\r"));
					rs.Close();
					frmMenuPpal.frm.SbarR("Ready");
				}
				else 
				{
					MessageBox.Show("Can't open communication port.", 
						"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					frmMenuPpal.frm.SbarR("Ready");
				}
			}
			catch
			{
				MessageBox.Show("Error in serial communication. Check Port", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				if (rs.IsOpen) rs.Close();
				frmMenuPpal.frm.SbarR("Ready");
			}

		}

		/// <summary>
		/// One poll: waits 100 ms and reads up to 10 bytes. Replies starting with '$' give a
		/// station number from characters 1–3 and a switch number from characters 5–6, so "$012x05"
		/// gives station 12, switch 5. Parse errors are ignored so the loop keeps polling.
		/// </summary>
		private void ReceiveButtons()
		{
			string s = "";
			try 
			{
				System.Threading.Thread.Sleep(100);
				rs.Read (10);
				s = rs.InputStreamstring;
				if (s.Length == 0) 
				{
					rs.ClearInputBuffer();
					return;
				}
				if (s.Substring(0,1) == "$")
				{
					int st = Convert.ToInt32(s.Substring(1,3));
					int sw = Convert.ToInt32(s.Substring(5,2));
					RemarkSwitch(st,sw);
					rs.ClearInputBuffer();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Matches a station node's Tags[0] against St and its switch children's Tags[0] against
		/// Sw, selects each match, and restarts both timers so a new report starts a fresh flash
		/// period.
		/// </summary>
		private void RemarkSwitch(int St, int Sw)
		{
			foreach (myTn floorNode in tvCommands.Nodes) 
				foreach (myTn roomNode in floorNode.Nodes) 
					foreach (myTn stationNode in roomNode.Nodes) 
						if (stationNode.ImageIndex == (int)TreeImageEnum.Ns)
							if (stationNode.Tags[0] == St)
							{
								foreach (myTn swnode in stationNode.Nodes) 
									if (swnode.Tags[0] == Sw)
									{
										tvCommands.SelectedNode = swnode;
										tmrFlash.Interval = 350;
										tmrTime.Interval = 3000; 
										tmrFlash.Enabled = true;
										tmrTime.Enabled  = true;
									}
							}
		}
		/// <summary>
		/// Every 350 ms alternates the selected node's selected image between the switch image and
		/// index 15.
		/// </summary>
		private void tmrFlash_Tick(object sender, System.EventArgs e)
		{
			if (tvCommands.SelectedNode.SelectedImageIndex == (int)SelNodeImageEnum.Sw) tvCommands.SelectedNode.SelectedImageIndex = 15;
			else tvCommands.SelectedNode.SelectedImageIndex = (int)SelNodeImageEnum.Sw;
		}

		/// <summary>
		/// After 3000 ms stops the flashing and puts back the normal switch image.
		/// </summary>
		private void tmrTime_Tick(object sender, System.EventArgs e)
		{
			tmrFlash.Enabled = false;
			tmrTime.Enabled  = false;
			tvCommands.SelectedNode.SelectedImageIndex = (int)SelNodeImageEnum.Sw;
		}

		/// <summary>
		/// Every 2000 ms sends whichever of ON or OFF is opposite to the last confirmed state. A
		/// failed reply leaves Load_ON unchanged, so the same command is sent again.
		/// </summary>
		private void tmrFlashLoad_Tick(object sender, System.EventArgs e)
		{
			if(!Load_ON) cmdOn_Click(sender, e);
			else cmdOFF_Click(sender, e);
		}

		#endregion User Code
	}
}
