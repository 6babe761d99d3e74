using System;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace CALROREX
{
	// The project's life cycle (new, open at start), the trees and the helpers the other parts share
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		public static frmMenuPpal frm;
		public static System.String PortNumber = "";
		public static System.String Passw = "";
		public static System.Boolean ctAssigned;

		public string ProjectPath = "";
		public string ActualProject = "";
		public bool LoadWithArguments = false;

		private void frmMenuPpal_Load(object sender, System.EventArgs e)
		{
			frm = this;
			tvact = tvProject;
			lv_sp_Loads.AllowDrop = true;
			lv_sp_Loads.DragOver += new DragEventHandler(lv_sp_Loads_DragOver);
			lv_sp_Loads.DragDrop += new DragEventHandler(lv_sp_Loads_DragDrop);
			lv_sp_Loads.KeyDown += new KeyEventHandler(lv_sp_Loads_KeyDown);
			mnu_PSC08.Click += new System.EventHandler(mnu_Add_click);
			// Start-up always begins in the closed state, and a project given on the command line
			// is opened only after that.
			CloseProject_Click(sender, e);
			if (LoadWithArguments)
				mnuFile_OpenProject_Click(sender, e);
		}

		#region New Project
		private void mnu_Add_click(object sender, System.EventArgs e)
		{
			// The New Project items share this handler with the items that add elements; anything
			// else must be a MenuItem.
			if (sender == mnuFile_NewProject || sender == mnuTv_NewProject)
				NewProject(sender, e);
			else
				AddElement((MenuItem)sender);
		}

		// Asks for the name and folder of the new project, creates NAME.calrorex from the schema and opens it
		private void NewProject(object sender, System.EventArgs e)
		{
			try {
				SbarR("Create a new project...");
				string folder = Path.Combine(Application.StartupPath, "Projects");
				Directory.CreateDirectory(folder);
				saveFile.AddExtension    = true;
				saveFile.CheckFileExists = false;
				saveFile.DefaultExt      = "calrorex";
				saveFile.Filter          = "Files *.calrorex|*.calrorex";
				saveFile.InitialDirectory= folder;
				saveFile.OverwritePrompt = false;
				saveFile.FileName        = "";
				saveFile.Title           = "New Project";
				if (saveFile.ShowDialog() == DialogResult.Cancel) {
					SbarR("Ready");
					return;
				}
				string path = saveFile.FileName;
				// This check is case-sensitive.
				if (!path.EndsWith(".calrorex"))
					path += ".calrorex";
				// OverwritePrompt is off, so this is the only guard against reusing a project
				// name.
				if (File.Exists(path)) {
					MessageBox.Show("There is already a project named " + Path.GetFileNameWithoutExtension(path) + ".\nChoose another name.",
						"New Project", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					SbarR("Ready");
					return;
				}
				// The open project is closed before the new file is created, so the new one opens
				// into an empty form.
				if (ActualProject.Length != 0)
					CloseProject_Click(sender, e);

				File.Create(path).Close();
				using (OleDbConnection cn = new OleDbConnection { ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path }) {
					cn.Open();
					// The script is split at every ';', so no statement or literal in it may
					// contain one; empty pieces, such as the one after the last ';', are skipped.
					foreach (string sql in File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Project.sql")).Split(';'))
						if (sql.Trim().Length > 0)
							new OleDbCommand { CommandText = sql, Connection = cn }.ExecuteNonQuery();
					daProject.InsertCommand.Connection = cn;
					daProject.InsertCommand.Parameters["ProjectName"].Value = Path.GetFileNameWithoutExtension(path);
					daProject.InsertCommand.Parameters["Properties"].Value  = "";
					daProject.InsertCommand.ExecuteNonQuery();
				}
				ProjectPath = path;
				// The same flag makes form load open ProjectPath; here it opens the new project
				// right after it is created.
				LoadWithArguments = true;
				mnuFile_OpenProject_Click(sender, e);
			}
			catch (System.Exception ex) {
				ShowError("Error creating a New Project", ex);
			}
		}
		#endregion

		#region Trees
		// Fills the hardware tree, or (for the location tree, or when it is still empty) both trees of the project
		private void Fill_TreeView_Projects(string project, TreeView tv)
		{
			// The location tree is rebuilt unless only the hardware tree was asked for and the
			// location tree already has nodes; the hardware tree is always rebuilt.
			if (tv != tvHard || tvProject.Nodes.Count == 0) {
				tvProject.BeginUpdate();
				tvProject.Nodes.Clear();
				myTn pr = new myTn(project, 0, (int)TreeImageEnum.Pr, (int)SelNodeImageEnum.Pr);
				tvProject.Nodes.Add(pr);
				daFloor.SelectCommand.Parameters["ProjectName"].Value = project;
				AddChildren(pr, daFloor.SelectCommand, (int)TreeImageEnum.Fl);
				// Each AddChildren call reads all its rows and closes its reader before the child
				// queries run, so only one reader is open on the connection at a time.
				foreach (myTn fl in pr.Nodes) {
					daRoom.SelectCommand.Parameters[0].Value = fl.Tag;
					AddChildren(fl, daRoom.SelectCommand, (int)TreeImageEnum.Rm);
					foreach (myTn rm in fl.Nodes) {
						daStation.SelectCommand.Parameters[0].Value = rm.Tag;
						AddChildren(rm, daStation.SelectCommand, (int)TreeImageEnum.Ns);
						foreach (myTn st in rm.Nodes) {
							daSwitch.SelectCommand.Parameters[0].Value = st.Tag;
							AddChildren(st, daSwitch.SelectCommand, (int)TreeImageEnum.Sw);
						}
						// Loads are added to the room after its stations, so in a room node they
						// follow the stations.
						daLoad.SelectCommand.Parameters[0].Value = rm.Tag;
						AddChildren(rm, daLoad.SelectCommand, (int)TreeImageEnum.Ld);
					}
				}
				pr.Expand();
				tvProject.EndUpdate();
			}
			tvHard.BeginUpdate();
			tvHard.Nodes.Clear();
			myTn hp = new myTn(project, 0, (int)TreeImageEnum.Pr, (int)SelNodeImageEnum.Pr);
			tvHard.Nodes.Add(hp);
			daPowerPack.SelectCommand.Parameters["ProjectName"].Value = project;
			AddChildren(hp, daPowerPack.SelectCommand, (int)TreeImageEnum.PC4);
			foreach (myTn pp in hp.Nodes) {
				daOutp.SelectCommand.Parameters[0].Value = pp.Tag;
				AddChildren(pp, daOutp.SelectCommand, (int)TreeImageEnum.AddedPc);
			}
			hp.Expand();
			tvHard.EndUpdate();
		}

		// Adds a node for each row (id, Name, ...) that the command selects, with the image of its kind
		private void AddChildren(myTn parent, OleDbCommand cmd, int image)
		{
			OleDbDataReader dr = cmd.ExecuteReader();
			try {
				while (dr.Read()) {
					myTn node;
					if (image == (int)TreeImageEnum.Ns)        // Station: picture, station number
						node = new myTn(dr.GetString(1), PictureOf(dr.GetString(10).Length > 0 ? dr.GetString(10) : dr.GetString(4)), image, image, dr.GetInt32(3));
					else if (image == (int)TreeImageEnum.Sw)   // Switch: switch number
						node = new myTn(dr.GetString(1), 0, image, image, dr.GetInt32(2));
					else if (image == (int)TreeImageEnum.Ld)   // Load: assigned or not
						node = dr.GetBoolean(5) ? new myTn(dr.GetString(1), 24, (int)TreeImageEnum.LdInStationTree, (int)SelNodeImageEnum.LdInStationTree)
						                        : new myTn(dr.GetString(1), 24, image, image);
					else if (image == (int)TreeImageEnum.PC4)  // PowerPack: picture, boxes
						node = new myTn(dr.GetString(1), PictureOf(dr.GetString(7)), image, image, dr.GetInt32(2), dr.GetInt32(3));
					else if (image == (int)TreeImageEnum.AddedPc) // Circuit: free or assigned, output number
						node = dr.GetBoolean(7) ? new myTn(dr.GetString(1), 0, (int)TreeImageEnum.OutpAsig, (int)SelNodeImageEnum.OutpAsig, dr.GetInt32(3))
						                        : new myTn(dr.GetString(1), 0, image, image, dr.GetInt32(3));
					else
						node = new myTn(dr.GetString(1), 0, image, image);
					// Column 0 is the row id; ShowDetails and the load lookups find rows by this
					// Tag.
					node.Tag = dr.GetInt32(0);
					parent.Nodes.Add(node);
				}
			}
			finally {
				dr.Close();
			}
		}

		// Index in ImageFileName of the picture of a station (by its face plate or part number) or a power pack
		private int PictureOf(string partNumber)
		{
			string[] parts = { "", "", "", "PSC-08", "", "DCI16", "FCP02", "FCP04", "FCP06", "FCP08", "FCP10", "FCP12", "FCP14",
			                   "FCP16", "PS01", "PS02", "PS03", "PS04", "PS05", "PD404", "PD408", "PD804", "PD216", "DCO-4" };
			// An unknown part number gives picture 0, as does an empty one, which matches the
			// first entry. "FCP02" gives 6.
			int i = Array.IndexOf(parts, partNumber);
			return i < 0 ? 0 : i;
		}

		// Unassigned Loads tab: the loads that no circuit drives, under their floor and room
		private void FillUnasignedLoadTree(TreeView tv)
		{
			tv.BeginUpdate();
			// Mono keeps the selection of a tree after Clear, so it is reset here before the nodes
			// go.
			tv.SelectedNode = null;   // Mono keeps a cleared tree's selection
			tv.Nodes.Clear();
			// Built from the location tree, so that tree must be filled first; with no project
			// there are no floors and the tab stays empty.
			foreach (myTn fl in tvProject.Nodes.Count > 0 ? tvProject.Nodes[0].Nodes : tvProject.Nodes) {
				myTn flCopy = new myTn(fl.Text, 0, (int)TreeImageEnum.Fl, (int)SelNodeImageEnum.Fl);
				foreach (myTn rm in fl.Nodes) {
					myTn rmCopy = new myTn(rm.Text, 0, (int)TreeImageEnum.Rm, (int)SelNodeImageEnum.Rm);
					daLoad.SelectCommand.Parameters[0].Value = rm.Tag;
					OleDbDataReader dr = daLoad.SelectCommand.ExecuteReader();
					while (dr.Read()) {
						foreach (myTn n in rm.Nodes)   // the load's node in the location tree shows whether it is assigned
							if (n.ImageIndex >= (int)TreeImageEnum.Ld && (int)n.Tag == dr.GetInt32(0))
								n.ImageIndex = n.SelectedImageIndex = dr.GetBoolean(5) ? (int)TreeImageEnum.LdInStationTree : (int)TreeImageEnum.Ld;
						// Only unassigned loads are copied, and rooms and floors without any are
						// left out.
						if (!dr.GetBoolean(5)) {
							myTn ld = new myTn(dr.GetString(1), 24, (int)TreeImageEnum.Ld, (int)SelNodeImageEnum.Ld);
							ld.Tag = dr.GetInt32(0);
							rmCopy.Nodes.Add(ld);
						}
					}
					dr.Close();
					if (rmCopy.Nodes.Count > 0)
						flCopy.Nodes.Add(rmCopy);
				}
				if (flCopy.Nodes.Count > 0)
					tv.Nodes.Add(flCopy);
			}
			tv.ExpandAll();
			tv.EndUpdate();
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Tab 1 holds the hardware tree. Every other tab works on the location tree.
			tvact = (tabControl1.SelectedIndex == 1) ? tvHard : tvProject;
			ShowDetails();
		}

		private void mnu_Sorted_Click(object sender, System.EventArgs e)
		{
			tvProject.Sorted = tvHard.Sorted = !tvProject.Sorted;
			// Turning sorting on lets the trees sort their own nodes. Turning it off needs a
			// rebuild to get the database order back.
			if (!tvProject.Sorted && ActualProject.Length != 0) {
				tvProject.Nodes.Clear();
				Fill_TreeView_Projects(ActualProject, tvProject);
			}
		}
		#endregion

		#region Consecutive station and box numbers
		private void GetConsecutiveStationNum()
		{
			StationNum_Consecutive = MaxNumber(cmdSelectStationNumbers, 1) + 1;
		}

		private void GetConsecutiveBoxNum()
		{
			BoxNum_Consecutive = MaxNumber(cmdSelectBoxNum, 2) + 1;
		}

		// The highest number in the first 'columns' columns that the command selects for the open project (0 when none)
		private int MaxNumber(OleDbCommand cmd, int columns)
		{
			int max = 0;
			cmd.Parameters[0].Value = ActualProject;
			OleDbDataReader dr = cmd.ExecuteReader();
			while (dr.Read())
				for (int i = 0; i < columns; i++)
					max = Math.Max(max, dr.GetInt32(i));
			dr.Close();
			return max;
		}

		// True when the box number is not to be used: taken by another power pack, or not consecutive and the user declines
		private bool CheckBoxNumConsecutive(ref int box, bool ask)
		{
			GetConsecutiveBoxNum();
			if (!ask) {
				box = BoxNum_Consecutive;
				return false;
			}
			cmdSelectBoxNum.Parameters[0].Value = ActualProject;
			OleDbDataReader dr = cmdSelectBoxNum.ExecuteReader();
			bool used = false;
			while (dr.Read())
				used |= dr.GetInt32(0) == box || dr.GetInt32(1) == box;
			dr.Close();
			if (used) {
				MessageBox.Show("Box number " + box + " is already used by another PowerPack.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return true;
			}
			if (box != BoxNum_Consecutive)
				return MessageBox.Show("Box number " + box + " is not the consecutive one (" + BoxNum_Consecutive + ").\nDo you want to use it?",
					"Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
			return false;
		}

		// A station number already used by another station is replaced by the next free one
		private bool CheckStationConsecutive(ref int number, bool ask)
		{
			int wanted = number;
			cmdSelectStationNumbers.Parameters[0].Value = ActualProject;
			OleDbDataReader dr = cmdSelectStationNumbers.ExecuteReader();
			bool used = false;
			while (dr.Read())
				used |= dr.GetInt32(0) == wanted;
			dr.Close();
			// Read only after the reader above is closed. Used numbers become the next consecutive
			// one.
			GetConsecutiveStationNum();
			if (used) {
				number = StationNum_Consecutive;
				if (ask)
					MessageBox.Show("Station number " + wanted + " is already used. The station gets number " + number + ".", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			// The new number is not stored yet, so the counter is moved past it. If 9 is accepted
			// while the highest stored is 5, the next suggestion is 10, not 6.
			StationNum_Consecutive = Math.Max(StationNum_Consecutive, number + 1);
			return used;
		}

		// Address of a station or box as its two address switches S2 and S1
		private string GetS2_S1(int number)
		{
			// 7 gives "07"; numbers above 99 give three digits.
			return number.ToString("00");
		}

		public string ReplaceSpacesForCeroes(string command)
		{
			return command.Replace(' ', '0');
		}
		#endregion

		#region Details, status bar, tool bar, menus
		// Shows the data of the selected node in the details list
		private void ShowDetails()
		{
			lvProp.Items.Clear();
			lvProp.Columns.Clear();
			myTn node = (myTn)tvact.SelectedNode;
			if (node == null)
				return;
			lvProp.Columns.Add("Property", 120, HorizontalAlignment.Left);
			lvProp.Columns.Add("Value", 300, HorizontalAlignment.Left);
			OleDbCommand cmd = null;
			switch (node.ImageIndex) {
				case (int)TreeImageEnum.Pr:       cmd = cmdSelectProjectProp;   break;
				case (int)TreeImageEnum.Ns:       cmd = cmdSelectStationData;   break;
				case (int)TreeImageEnum.Sw:       cmd = cmdSelectSwitchData;    break;
				case (int)TreeImageEnum.PC4:      cmd = cmdSelectPowerPackData; break;
				case (int)TreeImageEnum.Ld:
				case (int)TreeImageEnum.LdInStationTree: cmd = cmdSelectLoadData; break;
				case (int)TreeImageEnum.AddedPc:
				case (int)TreeImageEnum.OutpAsig: cmd = cmdSelectOutpData;      break;
			}
			lvProp.Items.Add("Name").SubItems.Add(node.Text);
			// The project node is looked up by its name, all other nodes by the row id in Tag.
			object key = (node.ImageIndex == (int)TreeImageEnum.Pr) ? node.Text : node.Tag;
			if (cmd == null || key == null || ActualProject.Length == 0)   // key: none yet while a node is being added
				return;
			try {
				cmd.Parameters[0].Value = key;
				OleDbDataReader dr = cmd.ExecuteReader();
				// Only the first row is shown. The Name column is skipped because node.Text is
				// already listed as the first item.
				if (dr.Read())
					for (int i = 0; i < dr.FieldCount; i++)
						if (dr.GetName(i) != "Name")
							lvProp.Items.Add(dr.GetName(i)).SubItems.Add(Convert.ToString(dr.GetValue(i)));
				dr.Close();
			}
			catch (System.Exception ex) {
				ShowError("Error showing details", ex);
			}
		}

		private void CleanLists()
		{
			lvProp.Items.Clear();
			lvRelations.Items.Clear();
			lvRelations.Columns.Clear();
			lv_sp_Loads.Items.Clear();
			lvDownload.Items.Clear();
			lbl_sp_SwitchPath.Text = "";
			pictureBox1.Image = null;
		}

		public void SbarR(string s)
		{
			statusBarPanel.Text = s;
		}

		private void ShowError(string s, System.Exception e)
		{
			MessageBox.Show(s + Environment.NewLine + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			SbarR("Ready");
		}

		private void PrepareToolBar(bool nw, bool open, bool close, bool remove, bool properties)
		{
			tbNew.Enabled        = nw;
			tbOpenProj.Enabled   = open;
			tbCloseProj.Enabled  = close;
			tbRemove.Enabled     = remove;
			tbProperties.Enabled = properties;
		}

		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == tbNew)
				mnu_Add_click(mnuFile_NewProject, e);
			else if (e.Button == tbOpenProj)
				mnuFile_OpenProject_Click(sender, e);
			else if (e.Button == tbCloseProj)
				CloseProject_Click(sender, e);
			else if (tvProject.Nodes.Count > 0) {
				// Switching to tab 0 raises the change event, which points tvact at the location
				// tree. Remove and Properties then act on the project root.
				tabControl1.SelectedIndex = 0;
				tvact.SelectedNode = tvact.Nodes[0];
				if (e.Button == tbRemove)
					mnu_Remove_Click(mnuPr_Remove, e);
				else if (e.Button == tbProperties)
					mnuPr_Properties_Click(sender, e);
			}
		}

		private void mnu_File_Popup(object sender, System.EventArgs e)
		{
			bool open = ActualProject.Length != 0;
			mnuFile_NewProject.Enabled   = !open;
			mnuFile_OpenProject.Enabled  = !open;
			mnuFile_SaveAs.Enabled       = open;
			mnuFile_CloseProject.Enabled = open;
		}

		private void contextMenuTreeView_Popup(object sender, System.EventArgs e)
		{
			bool open = ActualProject.Length != 0;
			mnuTv_NewProject.Enabled   = !open;
			mnuTv_OpenProject.Enabled  = !open;
			mnuTv_CloseProject.Enabled = open;
			mnuTv_Sorted.Checked       = tvProject.Sorted;
		}

		private void mnu_View_Popup(object sender, System.EventArgs e)
		{
			mnu_StatusBar.Checked = statusBar.Visible;
			mnu_ToolBar.Checked   = toolBar.Visible;
		}

		private void mnu_StatusBar_Click(object sender, System.EventArgs e)
		{
			statusBar.Visible = !statusBar.Visible;
		}

		private void mnu_ToolBar_Click(object sender, System.EventArgs e)
		{
			toolBar.Visible = !toolBar.Visible;
		}

		// A line of help in the status bar for the highlighted menu item
		private void SelectElement(object sender, System.EventArgs e)
		{
			// '&' marks the access key and "..." marks a dialog. Neither belongs in the help line.
			SbarR(((MenuItem)sender).Text.Replace("&", "").Replace("...", ""));
		}

		private void mnu_About_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("CALROREX\nLighting control configurator\nVersion " + Application.ProductVersion, "About CALROREX",
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void mnu_Exit_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		#endregion
	}
}
