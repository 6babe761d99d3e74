/*
 * Handles adding, renaming and removing items in the project tree and keeps the Jet database
 * behind it in step. Add_PowerPack and AddLoad each add a tree node, insert a row, and read the
 * new id back into the node's Tag. The rename handlers use shared fields to carry state between
 * starting and finishing an edit. RemoveObject releases related assignments before it deletes.
 * Renaming or deleting a project goes through Reset_Connection to release the file, and a rename
 * then calls Binding_Connection so every adapter and command uses the new connection object.
 */
namespace CALROREX {
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using CrystalDecisions.Windows.Forms;

	public partial class frmMenuPpal: System.Windows.Forms.Form {
		// Add PowerPack
		void Add_PowerPack(string type , int imgIndex) {

			// Stays 0 until the select after the insert finds a row with the new name; the circuit
			// rows below are written with this id.
			int ppID = 0;
			string CopyPPName ="";
			// Used only in the catch message; it changes to "Output" once the PowerPack row is
			// stored, so a failure while adding circuits is reported as an output error.
			string pType = "PowerPack";
			// Declared outside the try so the catch can close a reader left open by an exception.
			System.Data.OleDb.OleDbDataReader drPP = null;

			try{
				SbarR("Adding a New PowerPack to Project " + ActualProject);
				frmPowerPackProperties dlgFPower = new frmPowerPackProperties();

				// BoxNum_Consecutive is passed by ref, so this call may change the counter before
				// it seeds the dialog's box numbers.
				CheckBoxNumConsecutive(ref BoxNum_Consecutive , false);

				dlgFPower.Text = "Add new PowerPack to " + tvact.SelectedNode.Text;
				dlgFPower.pp_PpalButtonText = "&Add";
				if (type == "PD804") {
					// A PD804 takes two consecutive boxes: with the counter at 3 the proposed name
					// is "PD804:(" + GetS2_S1(3) + ")_(" + GetS2_S1(4) + ")" and pp_Box2 is 4.
					dlgFPower.pp_Name = type + ":(" + GetS2_S1(BoxNum_Consecutive) + ")" + "_" + "(" +  GetS2_S1(BoxNum_Consecutive+1) + ")" ;
					dlgFPower.pp_Box2 = BoxNum_Consecutive + 1;
				}
				else
					dlgFPower.pp_Name = type + ":(" + GetS2_S1(BoxNum_Consecutive) + ")";

				// pp_Box1 is set for every type, but pp_Box2 only for a PD804.
				dlgFPower.pp_Box1 = BoxNum_Consecutive;
				dlgFPower.pp_Ubication = tvact.SelectedNode.Text;
				dlgFPower.pp_PartNumber = type;
				// After the modal dialog closes, the code reads the form fields ppCancel, ppName,
				// ppBox1, ppBox2 and ppUbication rather than the dialog's properties.
				dlgFPower.ShowDialog();

				if (!ppCancel) {
					int position = 0;
					// A true result ends the add before the tree or the database is touched. The
					// status bar is not reset on this path.
					if (CheckBoxNumConsecutive(ref ppBox1 , true))
						return;

					// The counter follows the box the user chose, so the increments below continue
					// from that box.
					BoxNum_Consecutive = ppBox1;

					CopyPPName = ppName;
					// A name with no colon gets the box suffix added. A name that already has a
					// colon is kept exactly as typed.
					position = CopyPPName.LastIndexOf(":");
					if (position == -1) {
						if (type == "PD804") 
							CopyPPName = ppName + ":(" + GetS2_S1(ppBox1) + ")" + "_" + "(" + GetS2_S1(ppBox1+1) + ")" ;
						else
							CopyPPName = ppName +  ":(" + GetS2_S1(ppBox1) + ")" ;
					}
					// The node is added as the last child and then selected, so the steps below
					// reach the new PowerPack through SelectedNode and reach the node it was added
					// under through SelectedNode.Parent.
					myTn node = new myTn(CopyPPName,imgIndex ,(int)TreeImageEnum.PC4 , (int)SelNodeImageEnum.PC4);			
					tvact.SelectedNode.Nodes.Add(node);
					tvact.SelectedNode = tvact.SelectedNode.LastNode;

					// Insert new PowerPack into DB		
					daPowerPack.InsertCommand.Parameters ["ProjectName"].Value  = tvact.SelectedNode.Parent.Text;
					// Box2 and S2_S1_2 take ppBox2 for every type, not only a PD804.
					daPowerPack.InsertCommand.Parameters ["Name"].Value         = CopyPPName;
					daPowerPack.InsertCommand.Parameters ["Box1"].Value         = ppBox1;
					daPowerPack.InsertCommand.Parameters ["Box2"].Value         = ppBox2;
					daPowerPack.InsertCommand.Parameters ["S2_S1_1"].Value      = GetS2_S1(ppBox1);
					daPowerPack.InsertCommand.Parameters ["S2_S1_2"].Value      = GetS2_S1(ppBox2);
					daPowerPack.InsertCommand.Parameters ["Ubication"].Value    = ppUbication;
					daPowerPack.InsertCommand.Parameters ["PartNumber"].Value   = type;
					daPowerPack.InsertCommand.ExecuteNonQuery();

					// Select the just added powerpack an get its ID
					daPowerPack.SelectCommand.Parameters ["ProjectName"].Value  = tvact.SelectedNode.Parent.Text;

					// The select is filtered by project only, so the loop below picks the new row
					// by its name. If names are duplicated, the last matching row sets the Tag.
					drPP = daPowerPack.SelectCommand.ExecuteReader();
					// The counter moves past the boxes just used. With ppBox1 = 5 it ends at 6 for
					// most types and at 7 for a PD804. RemoveObject undoes the same amounts.
					BoxNum_Consecutive = BoxNum_Consecutive+1;
					// add one more for the output box if we are adding a PD804
					if (type == "PD804") 
						BoxNum_Consecutive = BoxNum_Consecutive+1;

					while(drPP.Read()) {
						if(drPP.GetString(1)==CopyPPName) {
							tvact.SelectedNode.Tag = drPP.GetInt32(0); // idPowerPack == Tag property in the TreeView
							ppID = Convert.ToInt32(tvact.SelectedNode.Tag);
						}
					}

					// Closed before the circuit inserts below run on the same connection.
					drPP.Close(); // close previus opened data reader

					mnuReports.Enabled = true;

					pType = "Output";

					// Circuit count depends on the part number: 2 for a PD216, 8 for a PD804 and 4
					// for any other type.
					int outputCount = 4;
					int outpNumber = 0;

					if (type== "PD216")
						outputCount = 2;
					else if (type == "PD804")
						outputCount = 8;

					for (int i=0;i < outputCount;i++) {
						
						// A PD216 gets output numbers 1 and 4. Every other type numbers its
						// outputs 1 to outputCount.
						if (type == "PD216") {
							switch (i) {
							case 0:
								outpNumber = 1;
								break;
							case 1:
								outpNumber = 4;
								break;
							}
						}
						else
							outpNumber = i + 1;

						// For example, output 4 is named "Circuit :4".
						string OutputName = "Circuit :" + outpNumber;

						// voy a crear cada output de forma predeterminada, luego lo cambiare como convenga
						SbarR("Adding a New Circuit " + OutputName + " to PowerPack ");
            
						// Each circuit starts unassigned, with an empty circuit number and
						// comments, breaker 1 and phase "A".
						daOutp.InsertCommand.Parameters ["IdPowerPack"].Value   = ppID;
						daOutp.InsertCommand.Parameters ["Name"].Value          = OutputName;
						daOutp.InsertCommand.Parameters ["CRNumber"].Value      = "";
						daOutp.InsertCommand.Parameters ["OutputNum"].Value     = outpNumber; // default number for the output
						daOutp.InsertCommand.Parameters ["BreakerNum"].Value    = 1;			// default breaker number
						daOutp.InsertCommand.Parameters ["BreakerPhase"].Value  = "A";			// default breaker phase
						daOutp.InsertCommand.Parameters ["Comments"].Value      = "";
						daOutp.InsertCommand.Parameters ["Assigned"].Value      = false;
						daOutp.InsertCommand.ExecuteNonQuery();
					}
				}
				else {
					SbarR("Ready");
					return;
				}

				SbarR("New PowerPack and Circuits were added Ok");
				// The hardware tree and details are rebuilt only after the PowerPack and all its
				// circuits have been written.
				Fill_TreeView_Projects(ActualProject , tvHard);
				ShowDetails();
			}
			catch (System.Exception ex) {
				ShowError("Error adding a " + pType , ex);
				// Rows inserted before the failure are kept; only the reader is released.
				if (drPP != null && !drPP.IsClosed)
					drPP.Close();
			}

		}

		// Add Load 
		private void mnuRm_AddLoad_Click(object sender, System.EventArgs e) {
			// Shows the load dialog for the selected room, then reads the form field ldCancel to
			// decide whether to add.
			SbarR("Add a New Load to Room " + tvact.SelectedNode.Text);
			frmLoadProp dlgFLoad = new frmLoadProp();
			dlgFLoad.Text = "Add new Load to " + tvact.SelectedNode.Text;
			dlgFLoad.ld_PpalButtonText = "&Add";
			dlgFLoad.ShowDialog();

			if (!ldCancel) {
				// AddLoad works on tvact.SelectedNode, so the room must still be selected when the
				// dialog returns.
				AddLoad();
				FillUnasignedLoadTree(tvLoads);
			}


		}
		// Add Load
		private void AddLoad() {
			string CopyLdName = "";
			System.Data.OleDb.OleDbDataReader drLoad = null;

			try {
				// The values come from the form fields ldName, ldPower, ldType, ldDimm and
				// ldCirNum read after the dialog.
				CopyLdName = ldName;
				// insert in treeview
				myTn nodeLoad = new myTn(CopyLdName , 24 ,(int)TreeImageEnum.Ld , (int)SelNodeImageEnum.Ld);			
				tvact.SelectedNode.Nodes.Add(nodeLoad);
				// The new load becomes the selected node, so its parent is the room whose Tag
				// supplies idRoom below.
				tvact.SelectedNode = tvact.SelectedNode.LastNode;

				// insert load into Database
				daLoad.InsertCommand.Parameters ["idRoom"].Value   = tvact.SelectedNode.Parent.Tag;
				daLoad.InsertCommand.Parameters ["Name"].Value     = CopyLdName;
				daLoad.InsertCommand.Parameters ["Power"].Value    = ldPower;
				daLoad.InsertCommand.Parameters ["Type"].Value     = ldType;
				daLoad.InsertCommand.Parameters ["Dimmable"].Value = ldDimm;
				// A new load starts unassigned, so FillUnasignedLoadTree lists it after this
				// method returns.
				daLoad.InsertCommand.Parameters ["Assigned"].Value = false;
				daLoad.InsertCommand.Parameters ["CRNumber"].Value = ldCirNum;
				daLoad.InsertCommand.ExecuteNonQuery();

				// get the inserted id and insert it into the tree
				daLoad.SelectCommand.Parameters ["idRoom"].Value = tvact.SelectedNode.Parent.Tag;
				// Reads every load in the room and matches on name to find the new id. With
				// duplicate names, the last match wins.
				drLoad = daLoad.SelectCommand.ExecuteReader();

				while (drLoad.Read()) {
					if(drLoad.GetString(1) == CopyLdName)
						tvact.SelectedNode.Tag = drLoad.GetInt32(0); // idLoad == Tag property in the tree
				}

				drLoad.Close(); // close prev opened data reader

				SbarR("New Load " + CopyLdName +" was added Ok");
				ShowDetails();
			}
			catch (System.Exception ex) {
			
				ShowError("Error adding a Load" , ex);
				// The node already added to the tree stays there when the insert or select fails.
				if (drLoad != null && !drLoad.IsClosed)
					drLoad.Close();
			}
		}

		#region Rename Node
		// Rename Node
		private void mnu_Rename_Click(object sender, System.EventArgs e) {
			// Label editing is switched on only for this rename; tv_AfterLabelEdit switches it off
			// again.
			tvact.LabelEdit = true;
			if(!tvact.SelectedNode.IsEditing) {
				tvact.SelectedNode.BeginEdit();
				// The old text is kept because a project row is looked up by its name when the
				// rename is saved.
				NodeName = tvact.SelectedNode.Text;
				
				// where i am
				switch (tvact.SelectedNode.ImageIndex) {
					// A project node keeps no NodeTag. Its row is found through NodeName instead
					// of an id.
					case (int)TreeImageEnum.Pr:
						WhereIamRenaming = (int)WhereIAm.Project;
						break;
					case (int)TreeImageEnum.Fl:
						NodeTag = (int)tvact.SelectedNode.Tag;
						WhereIamRenaming = (int)WhereIAm.Floor;
						break; 
					case (int)TreeImageEnum.Rm:
						NodeTag = (int)tvact.SelectedNode.Tag;
						WhereIamRenaming = (int)WhereIAm.Room;
						break;
					case (int)TreeImageEnum.Ns:
						NodeTag = (int)tvact.SelectedNode.Tag;
						WhereIamRenaming = (int)WhereIAm.Station;
						break;
					case (int)TreeImageEnum.Sw:
						NodeTag = (int)tvact.SelectedNode.Tag;
						WhereIamRenaming = (int)WhereIAm.Switch;
						break;
					case (int)TreeImageEnum.PC4:
						NodeTag = (int)tvact.SelectedNode.Tag;
						WhereIamRenaming = (int)WhereIAm.PowerPack;
						break;
					case (int)TreeImageEnum.Ld:
					// A load can appear with either of two images, and both rename the same load
					// row.
					case (int)TreeImageEnum.LdInStationTree:
						NodeTag = (int)tvact.SelectedNode.Tag;
						WhereIamRenaming = (int)WhereIAm.Load;
						break;
					// Both output images map to the output rename.
					case (int)TreeImageEnum.AddedPc:
					case (int)TreeImageEnum.OutpAsig:
						NodeTag = (int)tvact.SelectedNode.Tag;
						WhereIamRenaming = (int)WhereIAm.Outp;
						break;

				}
			}
		}
		/// <summary>
		/// Saves a finished label edit to the database, or rejects a blank label or one that
		/// contains '@', '.', ',' or '!'.
		/// </summary>
		private void tv_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e) {
			try { 
				// Label is null when the edit ended without a change, and then nothing is saved.
				if (e.Label != null) { 
					if (e.Label.Length > 0) {  
						if (e.Label.IndexOfAny(new char[]{'@','.', ',','!'}) == -1) { 
							// Commits the new text to the node before the database is updated.
							e.Node.EndEdit(false);
							
							switch(WhereIamRenaming) {
								case (int)WhereIAm.Project:
										
									// The old project name is kept so that it can be restored if
									// the rename is refused.
									string OriginalDb = ActualProject;
									// 1) Update Project
									ActualProject = e.Label;
									this.Text = "Project: " + ActualProject;
									
									// The new file sits in the same folder as the old one: for
									// example, "Jobs\Old.calrorex" renamed to New gives
									// "Jobs\New.calrorex".
									int position = ProjectPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar); 
									string newProjectPath = ProjectPath.Substring(0, position + 1);
									newProjectPath = newProjectPath + ActualProject + ".calrorex";
									System.IO.FileInfo myFile = new System.IO.FileInfo(newProjectPath);

									// Refuses a name whose file already exists and restores the
									// old project name.
									if (myFile.Exists) {
										MessageBox.Show("exist a project with same name", "Error editing the Project Name");
										ActualProject = OriginalDb.Replace(".calrorex", "");
										e.CancelEdit = true;
										return ;
									}
									
									// 1a) Reset conection to free the project file
									bool cerrar = Reset_Connection(ProjectPath);
									
									// When the lock file does not go away, the rename is cancelled
									// and a fresh connection is opened on the unchanged path.
									if (cerrar == false) {
										MessageBox.Show("Project is already open", "Error editing the Project Name");
										ActualProject = OriginalDb.Replace(".ssl", "");
										e.CancelEdit = true;
										oleDbConnection1  = new System.Data.OleDb.OleDbConnection();
										oleDbConnection1.ConnectionString = "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;" + 
											"Jet OLEDB:Database Locking Mode=1;Data Source=" + ProjectPath + ";Jet OLEDB:Engine Type=5;" +
											"Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=False;" +
											"Extended Properties=;Mode=Share Deny None;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;" +
											"Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;User ID=Admin;Jet OLEDB:Global Bulk Transactions=1";
										oleDbConnection1.Open();
										// The new connection object has to be bound into every
										// adapter and command before they are used again.
										Binding_Connection();
										return;
									}


									// 2) rename file
									// 2a) move the file to the actual folder with the new name
									try {
										// Moves the file to the new path, which renames it.
										System.IO.File.Move(ProjectPath, newProjectPath);
									}
									catch (System.Exception exCopy) {
										// If the move fails, the name and title are restored, and
										// newProjectPath falls back to the old path so the
										// reconnect below opens the file that still exists.
										ShowError("Error editing a Label", exCopy);
										ActualProject = OriginalDb;
										this.Text = "Project: " + ActualProject;
										e.CancelEdit = true;
										// reconnect to the file as it was
										newProjectPath = ProjectPath;
									}

									// 2b)Seting the new path
									ProjectPath = newProjectPath;

									// 2c)reconect with the database again
									oleDbConnection1  = new System.Data.OleDb.OleDbConnection();
									oleDbConnection1.ConnectionString = "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;" + 
										"Jet OLEDB:Database Locking Mode=1;Data Source=" + ProjectPath + ";Jet OLEDB:Engine Type=5;" +
										"Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=False;" +
										"Extended Properties=;Mode=Share Deny None;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;" +
										"Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;User ID=Admin;Jet OLEDB:Global Bulk Transactions=1";
									if (oleDbConnection1.State == System.Data.ConnectionState.Closed) 
										oleDbConnection1.Open();

									// Every command is pointed at the new connection before the
									// project name update below runs.
									Binding_Connection();
										
									// The project row is found by its old name, taken from
									// NodeName, and given the new one.
									cmdUpdateProjectName.Parameters["Original_ProjectName"].Value = NodeName;
									cmdUpdateProjectName.Parameters["ProjectName"].Value          = ActualProject;
									cmdUpdateProjectName.ExecuteNonQuery();
									// Rebuilds the hardware tree so its root shows the new project
									// name.
									Fill_TreeView_Projects(ActualProject, tvHard);   // the hardware tree's root shows the project's name
									break;

								// Each case below writes the new label to the row whose id
								// mnu_Rename_Click stored in NodeTag.
								case (int)WhereIAm.Floor:
									cmdUpdateFloorName.Parameters["idFloor"].Value = NodeTag;
									cmdUpdateFloorName.Parameters["Name"].Value    = e.Label;
									cmdUpdateFloorName.ExecuteNonQuery();
									break;

								case (int)WhereIAm.Room:
									cmdUpdateRoomName.Parameters["IdRoom"].Value  = NodeTag;
									cmdUpdateRoomName.Parameters["Name"].Value    = e.Label;
									cmdUpdateRoomName.ExecuteNonQuery();
									break;

								case (int)WhereIAm.Station:
									cmdUpdateStationName.Parameters["idStation"].Value = NodeTag;
									cmdUpdateStationName.Parameters["Name"].Value      = e.Label;
									cmdUpdateStationName.ExecuteNonQuery();
									break;

								case (int)WhereIAm.Switch:
									cmdUpdateSwitchName.Parameters["idSwitch"].Value   = NodeTag;
									cmdUpdateSwitchName.Parameters["Name"].Value       = e.Label;
									cmdUpdateSwitchName.ExecuteNonQuery();
									break;

								case (int)WhereIAm.PowerPack:
									cmdUpdatePowerpackName.Parameters["idPowerPack"].Value = NodeTag;
									cmdUpdatePowerpackName.Parameters["Name"].Value        = e.Label;
									cmdUpdatePowerpackName.ExecuteNonQuery();
									break;

								// Also refreshes the unassigned loads tree, since the renamed load
								// may be listed there.
								case (int)WhereIAm.Load:
									cmdUpdateLoadName.Parameters["idLoad"].Value = NodeTag;
									cmdUpdateLoadName.Parameters["Name"].Value   = e.Label;
									cmdUpdateLoadName.ExecuteNonQuery();

									//Actualiza la tabla de loads sin asignar en el caso de que un load este en esa tabla
									FillUnasignedLoadTree(tvLoads);
									break;

								case (int)WhereIAm.Outp:
									cmdUpdateOutpName.Parameters["idOutput"].Value = NodeTag;
									cmdUpdateOutpName.Parameters["Name"].Value     = e.Label;
									cmdUpdateOutpName.ExecuteNonQuery();
									break;
							}

							SbarR("Ready");
							ShowDetails();

					}
						else {
							// Cancelling the edit keeps the node's old text.
							e.CancelEdit = true;
							MessageBox.Show("Invalid tree node label.\nThe invalid characters are: '@' , '.' , ',' , '!'", "Node Label Edit", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						}
					}
					else {
						e.CancelEdit = true;
						MessageBox.Show("Invalid tree node label.\nThe label cannot be blank", "Node Label Edit", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
					// Label editing is switched back off after every edit except one where Label
					// is null.
					tvact.LabelEdit = false;
				}
			}
			catch (System.Exception ex) {
				ShowError("Error editing a Label", ex);
				tvact.LabelEdit = false;
				// A failure can leave the connection closed partway through a project rename, so
				// it is reopened here.
				if (oleDbConnection1.State == System.Data.ConnectionState.Closed) {
					oleDbConnection1.Open();
				}
			}
		}
		#endregion

		#region Remove a Node
		// Remove Node

		private void mnu_Remove_Click(object sender, System.EventArgs e) {
			// The clicked menu item's text picks the action, so each case must match the menu text
			// exactly, including the trailing space in the Room case.
			string s = ((System.Windows.Forms.MenuItem)sender).Text;

			switch (s) {
				case "&Remove Project":
					// Besides the removal, each case clears a different set of Copy fields; the
					// PowerPack case clears none.
					RemoveObject(daProject , "Original_ProjectName" , true , "Project");
					CopyProject = null;
					CopyFloor = null;
					CopyRoom = null;
					CopyStation = null;
					CopySwitch = null;
					break;
				case "&Remove Floor":
					RemoveObject(daFloor , "IdFloor" , false , "Floor");
					CopyFloor = null;
					CopyRoom = null;
					CopyStation = null;
					CopyProject = null;
					CopySwitch = null;
					break;
				case "&Remove Room ":
					RemoveObject(daRoom , "IdRoom" , false  , "Room");
					CopyRoom = null;
					CopyStation = null;
					CopyFloor = null;
					CopySwitch = null;
					break;
				case "&Remove Station":
					RemoveObject(daStation , "IdStation" , false , "Station");
					CopyRoom = null;
					CopyStation = null;
					CopySwitch = null;
					break;
				case "&Remove Load":
					RemoveObject(daLoad , "IdLoad" , false , "Load");
					CopyRoom = null;
					CopyStation = null;
					CopySwitch = null;
					break;
				case "&Remove PowerPack":
					RemoveObject(daPowerPack , "IdPowerPack" , false , "PowerPack");
					break;
			}
			SbarR("Ready");
		}
		/// <summary>
		/// The Delete key removes the selected node, and its ImageIndex picks the same RemoveObject
		/// call that the menu uses.
		/// </summary>
		private void tv_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if (e.KeyCode == Keys.Delete)
				if (tvact.Nodes.Count > 0) {
					switch (tvact.SelectedNode.ImageIndex) {
						case (int)TreeImageEnum.Pr:
							// remove the project from the ppal menu only, if the tab project is selected
							if (tabControl1.SelectedIndex == 0) {
								RemoveObject(daProject , "Original_ProjectName" , true , "Project");
								CopyProject = null;
								CopyFloor = null;
								CopyRoom = null;
								CopyStation = null;
								CopySwitch = null;
							}
							break;
						case (int)TreeImageEnum.Fl:
							RemoveObject(daFloor , "IdFloor" , false , "Floor");
							CopyFloor = null;
							CopyRoom = null;
							CopyStation = null;
							CopySwitch = null;
							break; 
						case (int)TreeImageEnum.Rm:
							RemoveObject(daRoom , "IdRoom" , false  , "Room");
							CopyRoom = null;
							CopyStation = null;
							CopyFloor = null;
							CopySwitch = null;
							break;
						case (int)TreeImageEnum.Ns:
							RemoveObject(daStation , "IdStation" , false , "Station");
							CopyRoom = null;
							CopyStation = null;
							CopySwitch = null;
							break;
						case (int)TreeImageEnum.PC4:
							RemoveObject(daPowerPack , "IdPowerPack" , false , "PowerPack");
							break;
						case (int)TreeImageEnum.Ld:
						case (int)TreeImageEnum.LdInStationTree:
							RemoveObject(daLoad , "IdLoad" , false , "Load");
							CopyRoom = null;
							CopyStation = null;
							CopySwitch = null;
							break;
					}
					SbarR("Ready");
				}
		}


		/// <summary>
		/// Asks the user to confirm, releases whatever the item held, then deletes the row through
		/// the adapter's DeleteCommand with the key parameter. A project is handled on its own
		/// path.
		/// </summary>
		private void RemoveObject(System.Data.OleDb.OleDbDataAdapter da , string key , bool Project , string objectType) {
			System.Data.OleDb.OleDbDataReader drRemove =null;
			string partNumberOfPowerpack = "";

			try {
				SbarR("Removing a " + objectType);
			
				// Cancel leaves the database and the tree untouched.
				if (MessageBox.Show("Are you sure you want to remove a " + objectType + "?", "Warning" , MessageBoxButtons.OKCancel , MessageBoxIcon.Question) == DialogResult.Cancel) {
					SbarR("Removing cancelled");
					return;
				}

				// if i remove a powerpack, need to:
				//  1) save all the loads id
				//  2) remove the powerpack
				//  3) update assigned property in the loads
				//		
				if (objectType == "PowerPack") {

					// 0) get the PowerPack part number
					cmdSelectPowerPackData.Parameters ["idPowerPack"].Value = tvact.SelectedNode.Tag;
					drRemove = cmdSelectPowerPackData.ExecuteReader();
					drRemove.Read();
					// Column 6 of the PowerPack row holds the part number.
					partNumberOfPowerpack = drRemove.GetString(6); 
					drRemove.Close();


					// Has room for eight ids, the most circuits Add_PowerPack creates for one
					// PowerPack.
					int[] relatedLoads = new int[8];
					int cnt = 0;
					// 1) get the related loads
					cmdSelectRelatedLoads.Parameters["idPowerPack"].Value = tvact.SelectedNode.Tag;
					drRemove = cmdSelectRelatedLoads.ExecuteReader();
					while (drRemove.Read()) {
						relatedLoads[cnt++] = drRemove.GetInt32(0);
					}
					drRemove.Close();

					// The loads are marked unassigned only after the reader is closed.
					for (int j=0;j<cnt;j++)	{
						cmdUpdateAssignedLoad.Parameters["idLoad"].Value    =  relatedLoads[j];
						cmdUpdateAssignedLoad.Parameters["Assigned"].Value  =  false;
						cmdUpdateAssignedLoad.ExecuteNonQuery();
					}
				}
				else if (objectType == "Load") {
					// select the associated load to free the output
					cmdSelectOutpFromLoad.Parameters["idload"].Value = tvact.SelectedNode.Tag;
					// ExecuteScalar returns null when the load has no output, and then nothing is
					// freed.
					object idOut = cmdSelectOutpFromLoad.ExecuteScalar();

					if (idOut != null) {
						cmdUpdateAssignedOutp.Parameters["idOutput"].Value = (int) idOut;
						cmdUpdateAssignedOutp.Parameters["Assigned"].Value = false;
						cmdUpdateAssignedOutp.ExecuteNonQuery();
					}
				}
				else if (objectType == "Room") {
				
					// Only the room's direct children with the LdInStationTree image have their
					// outputs freed.
					foreach (myTn nodeLoad in tvact.SelectedNode.Nodes) {

						if ((int)TreeImageEnum.LdInStationTree == nodeLoad.ImageIndex) {
							// select the associated load to free the output
							cmdSelectOutpFromLoad.Parameters["idload"].Value = nodeLoad.Tag;
							object idOut = cmdSelectOutpFromLoad.ExecuteScalar();

							if (idOut != null) {
								cmdUpdateAssignedOutp.Parameters["idOutput"].Value = (int) idOut;
								cmdUpdateAssignedOutp.Parameters["Assigned"].Value = false;
								cmdUpdateAssignedOutp.ExecuteNonQuery();
							}
						}
					
					}
				}
				else if (objectType == "Floor") {

					// A floor's loads sit two levels down, under its rooms.
					foreach (myTn nodeLdRoom in tvact.SelectedNode.Nodes) {
						foreach (myTn nodeLoad in nodeLdRoom.Nodes) {
							if ((int)TreeImageEnum.LdInStationTree == nodeLoad.ImageIndex) {
								// select the associated load to free the output
								cmdSelectOutpFromLoad.Parameters["idload"].Value = nodeLoad.Tag;
								object idOut = cmdSelectOutpFromLoad.ExecuteScalar();

								if (idOut != null) {
									cmdUpdateAssignedOutp.Parameters["idOutput"].Value = (int) idOut;
									cmdUpdateAssignedOutp.Parameters["Assigned"].Value = false;
									cmdUpdateAssignedOutp.ExecuteNonQuery();
								}
							}
						}	
					}
				}
				else if (objectType == "Project") {

					// close the connection to the project
					oleDbConnection1.Close();
					oleDbConnection1.Dispose();

					//VERIFY THAT CONNECTION WAS CLOSED PROPERLY
					Reset_Connection(ProjectPath);
				
					// delete the file 
					System.IO.File.Delete(ProjectPath);
					
					// remove the node in the ppal treeview
					tvact.SelectedNode.Remove();
					tvProject.Nodes.Clear();

					// clear the actual Project Tree View
					tvHard.Nodes.Clear();
					tvact.Nodes.Clear();

					tvLoads.Nodes.Clear();
					ActualProject = "";
					ProjectPath = "";
					FloorNum = 1;
					RoomNum  = 1;
					LoadNum  = 1;
					CleanTabsOnCloseProject();

					PrepareToolBar(true , true , false , false , false);
					mnuReports.Enabled = false;
					mnuCommands.Enabled = false;
					StationNum_Consecutive = 1;
					BoxNum_Consecutive = 1;
					
					// Returns before the generic delete below, because the file that held the rows
					// is gone.
					return;
				}			
				// esto es para la tabla principal que siempre va a ser proyecto
				da.DeleteCommand.Parameters[key].Value = (Project == true ? tvact.SelectedNode.Text : tvact.SelectedNode.Tag);
				da.DeleteCommand.ExecuteNonQuery();
			
				// remove the item in the Tree View
				tvact.SelectedNode.Remove();
				// Rebuilt after the node is removed so that loads freed above show as unassigned.
				FillUnasignedLoadTree(tvLoads);                 // what it held is free again
				Fill_TreeView_Projects(ActualProject, tvHard);

				// Winds back the counters that adding raised: a PD804 removed with the box counter
				// at 7 leaves it at 5, any other PowerPack leaves it at 6.
				switch(objectType) {
					case "Station":
						StationNum_Consecutive--;
						break;
					case "PowerPack":
						BoxNum_Consecutive--;
						// if is a PD804, delete two boxnumber, because it allocates 2
						if (partNumberOfPowerpack == "PD804") 
							BoxNum_Consecutive--;
						break;

				}
			
			}
			catch (System.Exception ex) {
				ShowError("Error removing a " + objectType, ex);
			}
			finally {
				// Runs on every path, including the early return for a project.
				if (drRemove != null && !drRemove.IsClosed)
					drRemove.Close();
				if (drRemove != null)
					drRemove.Dispose();

			}

		}
		#endregion


		//Closing the connection to the DB
		private bool Reset_Connection(string project) {
			// Waits for the Jet lock file beside the database to disappear, closing and disposing
			// the connection on each try.
			bool closed  = true;
			// For example, "Jobs\Old.calrorex" gives "Jobs\Old.ldb".
			string ldb = project.Replace(".calrorex", ".ldb");
			long counter   = 0;
			
			this.Cursor = Cursors.WaitCursor;
			// If no lock file exists to begin with, nothing is closed and the method returns true
			// at once.
			while (System.IO.File.Exists(ldb)) {
				oleDbConnection1.Close();
				oleDbConnection1.ResetState();
				oleDbConnection1.Dispose();
				// Forces collection and finalization so that objects still tied to the connection
				// are released.
				GC.Collect();
				GC.WaitForPendingFinalizers();
				
				counter++;
				
				// Lets pending window messages run between tries so the form keeps responding.
				System.Windows.Forms.Application.DoEvents();
				
				// Gives up after 500 tries and returns false, which callers treat as the project
				// still being open.
				if (counter >= 500) {
					closed = false;
					break;
				}
			}
			this.Cursor = Cursors.Arrow;
			return closed;
		}
		/// <summary>
		/// Points every adapter's four commands and every named command at the current
		/// oleDbConnection1. Call it each time that field is replaced, because a command otherwise
		/// keeps the connection it had before.
		/// </summary>
		private void Binding_Connection() {

			daProject.SelectCommand.Connection = oleDbConnection1;
			daProject.InsertCommand.Connection = oleDbConnection1;
			daProject.DeleteCommand.Connection = oleDbConnection1;
			daProject.UpdateCommand.Connection = oleDbConnection1;

			daFloor.SelectCommand.Connection   = oleDbConnection1;
			daFloor.InsertCommand.Connection   = oleDbConnection1;
			daFloor.DeleteCommand.Connection   = oleDbConnection1;
			daFloor.UpdateCommand.Connection   = oleDbConnection1;

			daLoad.SelectCommand.Connection    = oleDbConnection1;
			daLoad.InsertCommand.Connection    = oleDbConnection1;
			daLoad.DeleteCommand.Connection    = oleDbConnection1;
			daLoad.UpdateCommand.Connection    = oleDbConnection1;

			daOutp.SelectCommand.Connection    = oleDbConnection1;
			daOutp.InsertCommand.Connection    = oleDbConnection1;
			daOutp.DeleteCommand.Connection    = oleDbConnection1;
			daOutp.UpdateCommand.Connection    = oleDbConnection1;

			daPowerPack.SelectCommand.Connection   = oleDbConnection1;
			daPowerPack.InsertCommand.Connection   = oleDbConnection1;
			daPowerPack.DeleteCommand.Connection   = oleDbConnection1;
			daPowerPack.UpdateCommand.Connection   = oleDbConnection1;

			daRoom.SelectCommand.Connection    = oleDbConnection1;
			daRoom.InsertCommand.Connection    = oleDbConnection1;
			daRoom.DeleteCommand.Connection    = oleDbConnection1;
			daRoom.UpdateCommand.Connection    = oleDbConnection1;

			daStation.SelectCommand.Connection = oleDbConnection1;
			daStation.InsertCommand.Connection = oleDbConnection1;
			daStation.DeleteCommand.Connection = oleDbConnection1;
			daStation.UpdateCommand.Connection = oleDbConnection1;

			daSwitch.SelectCommand.Connection  = oleDbConnection1;
			daSwitch.InsertCommand.Connection  = oleDbConnection1;
			daSwitch.DeleteCommand.Connection  = oleDbConnection1;
			daSwitch.UpdateCommand.Connection  = oleDbConnection1;

			
			// The named commands are bound one by one; a command left out of this list keeps its
			// earlier connection.
			cmdSelectProjectProp.Connection                    = oleDbConnection1;
			cmdUpdateProjectName.Connection                    = oleDbConnection1;
			cmdSelectPowerPackData.Connection                  = oleDbConnection1;
			cmdInsertExcludedSwitchLoad.Connection             = oleDbConnection1;
			cmdInsertLoadOutp.Connection                       = oleDbConnection1;
			cmdInsertSwitchLoad.Connection                     = oleDbConnection1;
			cmdInsertSwitchRate.Connection                     = oleDbConnection1;
			cmdIsAssignedOutp.Connection                       = oleDbConnection1;
			cmdSelectLoadData.Connection                       = oleDbConnection1;
			cmdIsExcludedLoadAssignedToSwitch.Connection       = oleDbConnection1;
			cmdIsLoadAssignedToSwitch.Connection               = oleDbConnection1;
			cmdRemoveLoadFromOutp.Connection                   = oleDbConnection1;
			cmdRemoveSwitchExcludedLoad.Connection             = oleDbConnection1;
			cmdRemoveSwitchLoad.Connection                     = oleDbConnection1;
			cmdSelectAllExcludedLoadsByte.Connection           = oleDbConnection1;
			cmdSelectAllLoadsByte.Connection                   = oleDbConnection1;
			cmdSelectBoxNum.Connection                         = oleDbConnection1;
			cmdSelectCircuitAsignedToLoad.Connection           = oleDbConnection1;
			cmdSelectExcludedLoads.Connection                  = oleDbConnection1;
			cmdSelectHardPowerPacks.Connection                 = oleDbConnection1;
			cmdSelectLoadAssignedToCircuit.Connection          = oleDbConnection1;
			cmdSelectLoadData.Connection                       = oleDbConnection1;
			cmdSelectLoadFromOutp.Connection                   = oleDbConnection1;
			cmdSelectLoadFromOutp.Connection                   = oleDbConnection1;
			cmdSelectLoadPath.Connection                       = oleDbConnection1;
			cmdSelectLoadsAssignedToSwitch.Connection          = oleDbConnection1;
			cmdSelectOutpData.Connection                       = oleDbConnection1;
			cmdSelectOutpFromLoad.Connection                   = oleDbConnection1;
			cmdSelectPassword.Connection                       = oleDbConnection1;
			cmdSelectPowerPackData.Connection                  = oleDbConnection1;
			cmdSelectPriceList.Connection                      = oleDbConnection1;
			cmdSelectProjectProp.Connection                    = oleDbConnection1;
			cmdSelectRelatedLoads.Connection                   = oleDbConnection1;
			cmdSelectRelatedOutp.Connection                    = oleDbConnection1;
			cmdSelectStationData.Connection                    = oleDbConnection1;
			cmdSelectStationNumbers.Connection                 = oleDbConnection1;
			cmdSelectSwitchData.Connection                     = oleDbConnection1;
			cmdSelectSwitchLoads.Connection                    = oleDbConnection1;
			cmdSelectSwitchExcludedLoads.Connection            = oleDbConnection1;
			cmdSelectSwitchRate.Connection                     = oleDbConnection1;
			cmdUpdateAssignedLoad.Connection                   = oleDbConnection1;
			cmdUpdateAssignedOutp.Connection                   = oleDbConnection1;
			cmdUpdateFloorName.Connection                      = oleDbConnection1;
			cmdUpdateLoadName.Connection                       = oleDbConnection1;
			cmdUpdateOutpName.Connection                       = oleDbConnection1;
			cmdUpdatePassword.Connection                       = oleDbConnection1;
			cmdUpdatePowerpackName.Connection                  = oleDbConnection1;
			cmdUpdateProjectName.Connection                    = oleDbConnection1;
			cmdUpdateRoomName.Connection                       = oleDbConnection1;
			cmdUpdateStationName.Connection                    = oleDbConnection1;
			cmdUpdateSwitchName.Connection                     = oleDbConnection1;
			cmdUpdateSwitchRate.Connection                     = oleDbConnection1;

			COUNTStations.Connection                           = oleDbConnection1;
			COUNT_PD804.Connection                             = oleDbConnection1;
			COUNT_StationUnassignedLoads.Connection            = oleDbConnection1;
			COUNT_UnnasignedLoads.Connection                   = oleDbConnection1;
			COUNTNumberOfExcludedLoads.Connection              = oleDbConnection1;
			COUNTNumberOfLoads.Connection                      = oleDbConnection1;
			COUNTPowerPacks.Connection                         = oleDbConnection1;
			COUNTStations.Connection                           = oleDbConnection1;


		}



	} // end of frmMenuPpal
} // namespace CALROREX
