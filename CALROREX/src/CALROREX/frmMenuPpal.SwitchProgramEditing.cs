/*
 * Drives the switch programming tab of the main form. Choosing a function resets which controls
 * can be used, loads are added to or removed from a list, and the update button writes the switch
 * settings and its load list to the database. A shared RefreshingDataFromDb flag makes the change
 * handlers return early while controls are being set from code. NeedUpdate, together with
 * EnableUpdate and DisableUpdate, tracks whether there are unsaved edits. Load rows read from data
 * readers become list items whose text comes from LoadPath and whose Tag holds the load id, and
 * saving reads those ids back. The global checkbox decides whether the list is stored as excluded
 * loads or as assigned loads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.Diagnostics;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.IO;

namespace CALROREX
{
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		//SWITCH PROGRAMMING
		private void mnuSw_SwitchProgramming_Click(object sender, System.EventArgs e)
		{
			// Index 2 is the same tab page that EnableAllControlsInSwitchProgrammingTab walks, so
			// both must stay in step if tabs are reordered.
			tbcActions.SelectedIndex = 2;
		}

		//Selected Index Changed on Function
		private void cbx_sp_Function_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The flag is set before FunctionChange so that this handler, and any other handler
			// that checks the flag, returns at once while FunctionChange sets checkboxes and
			// writes SelectedIndex back to the combo box; this prevents recursion and stray
			// EnableUpdate calls.
			if(RefreshingDataFromDb) return;
			RefreshingDataFromDb = true;
			FunctionChange(cbx_sp_Function.SelectedIndex);
			RefreshingDataFromDb = false;
			// Index 0 is Unassigned, which keeps no loads, so the list is emptied after the
			// controls are reset.
			if (cbx_sp_Function.SelectedIndex == 0)
				lv_sp_Loads.Items.Clear();
			string function = cbx_sp_Function.Text;
			// With Global checked, the list holds loads the switch leaves out; for example,
			// function Dimmer gives the label "Dimmer Excluded Loads ".
			string type = chk_sp_Global.Checked ? "Excluded Loads " : "Loads";

			this.lblList.Text = function + " " + type;
			if (this.lv_sp_Loads.Items.Count == 0)
				this.cmd_sp_RemoveLoad.Enabled = false;
			EnableUpdate();
		}

		//Agregando un Load con el Ventana "frmLoads"
		private void cmd_sp_AddLoad_Click(object sender, System.EventArgs e)
		{
			// Only one load picker window can be open at a time: while ld holds a form, further
			// clicks do nothing. The picker is shown modeless and kept on top so loads can be
			// picked while this form stays usable.
			if (ld != null) return;
			ld = new frmLoads();
			ld.Show();
			ld.TopMost = true;
			ld.Select();
		}
		
		private void lv_sp_Loads_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Delete only acts when the list has items; the remove handler itself returns if none
			// of them is selected.
			if (e.KeyCode == Keys.Delete && this.lv_sp_Loads.Items.Count > 0)
			{
				cmd_sp_RemoveLoad_Click(sender, new EventArgs());
			}
		}

		//Remover a Load from Switch
		private void cmd_sp_RemoveLoad_Click(object sender, System.EventArgs e)
		{
			// IndexMarked ends as the index of the last selected item removed, which decides what
			// gets selected afterwards.
			bool WasRemoved = false;
			int IndexMarked = 0;
			foreach(System.Windows.Forms.ListViewItem Load in this.lv_sp_Loads.SelectedItems)
			{
				IndexMarked = Load.Index;
				Load.Remove();
				WasRemoved = true;
			}

			if(WasRemoved)
				EnableUpdate();
			else
				return;

			// Selection moves to the item just above the last removed one. For example, removing
			// index 3 from five items selects the new index 2, and removing index 0 selects the
			// item now at index 0.
			if(this.lv_sp_Loads.Items.Count == 0)
			{
				this.cmd_sp_RemoveLoad.Enabled = false;
			}
			else if(IndexMarked > 0)
			{
				this.lv_sp_Loads.Items[IndexMarked-1].Selected = true;
				this.lv_sp_Loads.Items[IndexMarked-1].EnsureVisible();
			}
			else
			{
				this.lv_sp_Loads.Items[IndexMarked].Selected = true;
				this.lv_sp_Loads.Items[IndexMarked].EnsureVisible();
			}
		}


		private void cmd_sp_Update_Click(object sender, System.EventArgs e)
		{
			try
			{
				SbarR("Updating Switch Programming in Database");

				// A null tree selection throws below and ends in the catch block, leaving
				// NeedUpdate set and the button enabled.
				int idSw = ActualSwitch;
				int idSt = ActualStation;
				string SwName = tvact.SelectedNode.Text;
				int SwNum = this.SwNumber;
				byte FnNum = (byte)(this.cbx_sp_Function.SelectedIndex);
				// INS is the inverse of the soft switch checkbox. XL is true only when Global is
				// on and at least one excluded load is listed.
				bool INS = (this.chk_sp_SoftSwitch.Checked?false:true);
				bool DMT = (this.chk_sp_Dimmable.Checked?true:false);
				bool GL = (this.chk_sp_Global.Checked?true:false);
				bool XL = (GL && this.lv_sp_Loads.Items.Count > 0?true:false);
				byte FLAG;
				// FLAG is 3 for Unassigned or for exactly one load, and 1 in every other case, so
				// the Global test yields the same value as the fallback.
				if (cbx_sp_Function.SelectedIndex == 0) FLAG = 3;
				else if (lv_sp_Loads.Items.Count == 1) FLAG = 3;
				else if (GL) FLAG = 1;
				else FLAG = 1;
				// The casts to byte rely on the up-down ranges staying within 0..255; the rate
				// range set in this file is at most 1..60.
				byte RATE = (byte)this.updn_sp_Rate.Value;
				byte PSTNum = (byte)this.updn_sp_Preset.Value;
				byte XTNLevel = (byte)this.updn_sp_ExtLevel.Value;
				bool sec = (this.opt_sp_Rate_Sec.Checked);

				// The switch row is written straight through the adapter's UpdateCommand rather
				// than through a DataSet, so the parameter names set here must match that
				// command's parameters.
				daSwitch.UpdateCommand.Parameters["idSwitch"].Value = idSw;
				daSwitch.UpdateCommand.Parameters["idStation"].Value = idSt;
				daSwitch.UpdateCommand.Parameters["Name"].Value = SwName;
				daSwitch.UpdateCommand.Parameters["Number"].Value = SwNum;
				daSwitch.UpdateCommand.Parameters["Function"].Value = FnNum;
				daSwitch.UpdateCommand.Parameters["INS"].Value = INS;
				daSwitch.UpdateCommand.Parameters["DMT"].Value = DMT;
				daSwitch.UpdateCommand.Parameters["GL"].Value = GL;
				daSwitch.UpdateCommand.Parameters["XL"].Value = XL;
				daSwitch.UpdateCommand.Parameters["Flag"].Value = FLAG;
				daSwitch.UpdateCommand.Parameters["Rate"].Value = RATE;
				daSwitch.UpdateCommand.Parameters["PSTNumber"].Value = PSTNum;
				daSwitch.UpdateCommand.Parameters["XTNLevel"].Value = XTNLevel;
				daSwitch.UpdateCommand.ExecuteNonQuery();

				// Only the Preset function (index 5) stores whether its rate is in seconds; for
				// other functions the Sec value in the database is left as it was.
				if(FnNum == 5)//Preset Function. Update Sec parameter on Switch Database
				{
					cmdUpdateSwitchRate.Parameters["idSwitch"].Value = idSw;
					cmdUpdateSwitchRate.Parameters["Sec"].Value =sec;
					cmdUpdateSwitchRate.ExecuteNonQuery();
				}
				// The info list is rebuilt from the list being saved, so afterwards it shows what
				// was just written.
				lvRelations.Columns.Clear();
				lvRelations.Items.Clear();
				lvRelations.Columns.Add(tvact.SelectedNode.Text + " Assigned Load Properties", -2, HorizontalAlignment.Left);
				lvRelations.Columns[0].Width = 500;

				//Insert new loads in Database
				if(GL)
				{
					//Remove old loads in SWLL Table
					cmdRemoveSwitchLoad.Parameters["idSwitch"].Value = idSw;
					// Both the assigned and the excluded tables are cleared for this switch before
					// either is refilled, so a switch moved between Global and normal mode keeps
					// rows in only one of them.
					cmdRemoveSwitchLoad.ExecuteNonQuery();
					//Remove old Excluded loads in SWEL Table
					cmdRemoveSwitchExcludedLoad.Parameters["idSwitch"].Value = idSw;
					cmdRemoveSwitchExcludedLoad.ExecuteNonQuery();
					int i=0;
					//Insert new Excluded loads in SWEL Table
					foreach(ListViewItem Load in this.lv_sp_Loads.Items)
					{
						cmdInsertExcludedSwitchLoad.Parameters["idSwitch"].Value = idSw;
						// Tag holds the int load id set by AddOneLoadToList or FillLoadsList; a
						// tag of any other type makes the cast throw.
						cmdInsertExcludedSwitchLoad.Parameters["idLoad"].Value = (int)Load.Tag;
						cmdInsertExcludedSwitchLoad.ExecuteNonQuery();
						
						lvRelations.Items.Add(Load.Text);
						// i counts from zero because lvRelations was cleared above, so Items[i] is
						// always the item just added.
						lvRelations.Items[i++].Tag = (int)Load.Tag;
					}
				}
				else
				{
					//Remove old Excluded loads in SWEL Table
					cmdRemoveSwitchExcludedLoad.Parameters["idSwitch"].Value = idSw;
					cmdRemoveSwitchExcludedLoad.ExecuteNonQuery();
					//Remove old loads in SWLL Table
					cmdRemoveSwitchLoad.Parameters["idSwitch"].Value = idSw;
					cmdRemoveSwitchLoad.ExecuteNonQuery();
					int i=0;
					foreach(ListViewItem Load in this.lv_sp_Loads.Items)
					{
						cmdInsertSwitchLoad.Parameters["idSwitch"].Value = idSw;
						cmdInsertSwitchLoad.Parameters["idLoad"].Value = (int)Load.Tag;
						cmdInsertSwitchLoad.ExecuteNonQuery();
						
						lvRelations.Items.Add(Load.Text);
						lvRelations.Items[i++].Tag = (int)Load.Tag;
					}
				}
				//END UPDATE
				DisableUpdate();
				// This point is reached only when every command above succeeded. DisableUpdate
				// resets only the button, which is why NeedUpdate is cleared separately here.
				NeedUpdate = false;
				SbarR("Ready");
			}
			catch(Exception ex)
			{
				// On failure the button stays red and enabled and NeedUpdate stays true, so the
				// user can try the update again.
				ShowError("Error Updating Switch Programming", ex);
				SbarR("Error Updating Switch Programming");
			}
		}

		private void opt_sp_Rate_Sec_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RefreshingDataFromDb) return;
			EnableUpdate();
			if(opt_sp_Rate_Sec.Checked)
			{
				// Seconds allow 2..59 and minutes allow 1..60. NumericUpDown clamps its current
				// Value into the new range, so 60 minutes becomes 59 when switched to seconds.
				updn_sp_Rate.Maximum = 59;
				updn_sp_Rate.Minimum = 2;
			}
		}

		private void opt_sp_Rate_Min_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RefreshingDataFromDb) return;
			EnableUpdate();
			if(opt_sp_Rate_Min.Checked)
			{
				updn_sp_Rate.Maximum = 60;
				updn_sp_Rate.Minimum = 1;
			}
		}

		/// <summary>
		/// This shared change handler refreshes the list label the same way the function handler
		/// does and marks the tab as having unsaved edits.
		/// </summary>
		private void SwProg_Change(object sender, System.EventArgs e)
		{
			if(RefreshingDataFromDb) return;

			string function = cbx_sp_Function.Text;
			string type = chk_sp_Global.Checked ? "Excluded Loads " : "Loads";

			this.lblList.Text = function + " " + type;

			EnableUpdate();
		}

		//Agregar un solo Load al ListView que contiene los Loads que afecta el Switch
		private void AddOneLoadToList(System.Data.OleDb.OleDbDataReader d, int id)
		{
			int lPower;
			int ImageIndex = 0;
			string FloName;
			string RooName;
			string lName;
			string dType; //Descripcion del Load
			string lCRNumber;
			bool lAssigned = false;
			string Path = "";

			// The reader must hold at least one row. Only the first row is used, with columns
			// taken in the order name, power, type, assigned flag, circuit number, room, floor.
			// The reader is closed here, so the caller cannot read from it again.
			d.Read();
			lName = d.GetString(0);
			lPower = d.GetInt32(1);
			dType = d.GetString(2);
			lAssigned = d.GetBoolean(3);
			lCRNumber = d.GetString(4);
			RooName = d.GetString(5);
			FloName = d.GetString(6);

			d.Close();

			// Loads already assigned to a station get a different icon from unassigned ones.
			ImageIndex = lAssigned ? (int)TreeImageEnum.LdInStationTree : (int)TreeImageEnum.Ld;

			//Agregando el Load a la lista
			//Se obtiene la ruta del Load
			Path = LoadPath(FloName, RooName, lName, lPower, dType);
			//Se agrega el Load al ListView de "Loads" en el Form
			lv_sp_Loads.Items.Add(Path, ImageIndex);
			//Se agrega el idLoad como Tag al item del Load agregado
			lv_sp_Loads.Items[lv_sp_Loads.Items.Count -1].Tag = id;
			// The newly added item is selected; selections made earlier are not cleared here.
			this.lv_sp_Loads.Items[this.lv_sp_Loads.Items.Count -1].Selected = true;
		}

		//Read Loads Path, and connection type from Database. Then Fill ListView
		private void FillLoadsList(ref  System.Data.OleDb.OleDbDataReader d)
		{
			int idLoad;
			int lPower;
			int ImageIndex;
			int Index = 0;
			string FloName;
			string RooName;
			string lName;
			string dType; //Descripcion del Load
			bool lDimmable = false;
			bool lAssigned = false;
			string Path = "";

			// A column is added without clearing first, so callers must have emptied lvRelations.
			// Items[Index] below also assumes both list views start empty, so that the counter
			// matches each item's position in both lists.
			lvRelations.Columns.Add(tvact.SelectedNode.Text + " Assigned Load Properties", -2, HorizontalAlignment.Left);
			lvRelations.Columns[0].Width = 500;

			if(!d.HasRows)
			{
				this.cmd_sp_RemoveLoad.Enabled = false;
				d.Close();
			}
			else
			{
				while(d.Read())
				{
					// Columns are read in the order id, name, power, type, dimmable, assigned,
					// room, floor.
					idLoad = d.GetInt32(0);
					lName = d.GetString(1);
					lPower = d.GetInt32(2);
					dType = d.GetString(3);
					lDimmable = d.GetBoolean(4);
					lAssigned = d.GetBoolean(5);
					RooName = d.GetString(6);
					FloName = d.GetString(7);
					ImageIndex = lAssigned ? (int)TreeImageEnum.LdInStationTree : (int)TreeImageEnum.Ld;

					//Se obtiene la ruta del Load
					Path = LoadPath(FloName, RooName, lName, lPower, dType);

					//Se agrega el Load al ListView de "Loads" en el Form
					lv_sp_Loads.Items.Add(Path, ImageIndex);

					//se agrega el idLoad como Tag al item del Load agregado
					lv_sp_Loads.Items[Index].Tag = idLoad;

					//Se Agrega el Load al ListView de Info
					lvRelations.Items.Add(Path);
					//Se agrega el idLoad como Tag al item del Load agregado
					lvRelations.Items[Index].Tag = idLoad;
					Index++;
				}
				// After a load the remove button stays disabled even when rows were added, until
				// the user selects an item.
				this.cmd_sp_RemoveLoad.Enabled = false;
				d.Close();
			}
		}

		public static string LoadPath(string Floor, string Room, string Load, int Power, string Type)
		{
			// For example, "F1", "Hall", "Lamp", 60, "Incandescent" gives F1 \ Hall \ Lamp (60W) -
			// Incandescent; each "\\" is a single backslash with a space on either side.
			return Floor + " \\ " + Room + " \\ " + Load + " (" + Power.ToString() + "W) - " + Type;
		}
		
		public static string LoadPath(string Floor, string Room, string Load, int Power, string Type, string CircuitNum)
		{
			// This gives the same text as the five-argument overload, with " - Circuit Num: " and
			// the circuit number appended.
			return Floor + " \\ " + Room + " \\ " + Load + " (" + Power.ToString() + "W) - " + Type + " - Circuit Num: " + CircuitNum;
		}

		/// <summary>
		/// Marks unsaved changes: the update button is enabled and shown in red, and NeedUpdate is
		/// set.
		/// </summary>
		public void EnableUpdate()
		{
			cmd_sp_Update.Enabled = true;
			NeedUpdate = true;
			cmd_sp_Update.ForeColor = Color.Red;
		}
		/// <summary>
		/// Resets only the button's look and state; the caller must clear NeedUpdate, as
		/// cmd_sp_Update_Click and panel8_Validating do.
		/// </summary>
		public void DisableUpdate()
		{
			cmd_sp_Update.ForeColor = Color.Black;
			cmd_sp_Update.Enabled = false;
		}

		//Funcion para cambios en "Function"
		private string FunctionChange(int fn_id)
		{
			// Every control is enabled and the rate range reset to 1..10 first, so each case only
			// has to disable or preset what differs from that baseline.
			EnableAllControlsInSwitchProgrammingTab(true);
			this.updn_sp_Rate.Minimum = 1;
			this.updn_sp_Rate.Maximum = 10;

			string function;

			switch(fn_id)
			{
				case 0: //Unassigned
					function = "Unassigned";
					// Unassigned disables the whole tab and then re-enables the function combo, so
					// another function can still be chosen.
					EnableAllControlsInSwitchProgrammingTab(false);
					this.chk_sp_Dimmable.CheckState = CheckState.Unchecked;
					this.chk_sp_SoftSwitch.CheckState = CheckState.Unchecked;
					this.chk_sp_Global.CheckState = CheckState.Unchecked;
					this.cbx_sp_Function.Enabled = true;
					// When fn_id already equals the combo's index, writing it back raises no
					// SelectedIndexChanged.
					cbx_sp_Function.SelectedIndex = 0;
					break;
				case 1: //Dimmer
					function = "Dimmer";
					cbx_sp_Function.SelectedIndex = 1;
					this.chk_sp_SoftSwitch.CheckState = CheckState.Unchecked;
					this.chk_sp_Dimmable.CheckState = CheckState.Checked;
					this.chk_sp_Global.CheckState = CheckState.Unchecked;
					chk_sp_Dimmable.Enabled = false;
					gbx_sp_Preset.Enabled = false;
					gbx_sp_ExtLevel.Enabled = false;
					opt_sp_Rate_Min.Enabled = false;
					opt_sp_Rate_Sec.Enabled = false;
					break;

				case 2: //Momentary
					function = "Momentary";
					cbx_sp_Function.SelectedIndex = 2;
					this.chk_sp_SoftSwitch.CheckState = CheckState.Unchecked;
					this.chk_sp_Dimmable.CheckState = CheckState.Unchecked;
					this.chk_sp_Global.CheckState = CheckState.Unchecked;
					gbx_sp_Preset.Enabled = false;
					gbx_sp_ExtLevel.Enabled = false;
					opt_sp_Rate_Min.Enabled = false;
					opt_sp_Rate_Sec.Enabled = false;
					break;
				case 3: //On
					function = "ON";
					cbx_sp_Function.SelectedIndex = 3;
					this.chk_sp_SoftSwitch.CheckState = CheckState.Unchecked;
					this.chk_sp_Dimmable.CheckState = CheckState.Unchecked;
					this.chk_sp_Global.CheckState = CheckState.Unchecked;
					gbx_sp_Preset.Enabled = false;
					gbx_sp_ExtLevel.Enabled = true;
					// ON presets the external level to 100 and leaves it editable, while OFF below
					// sets the level to 0 and disables it.
					this.updn_sp_ExtLevel.Value = 100;
					opt_sp_Rate_Min.Enabled = false;
					opt_sp_Rate_Sec.Enabled = false;
					break;
				case 4: //Off
					function = "OFF";
					cbx_sp_Function.SelectedIndex = 4;
					this.chk_sp_SoftSwitch.CheckState = CheckState.Unchecked;
					this.chk_sp_Dimmable.CheckState = CheckState.Unchecked;
					this.chk_sp_Global.CheckState = CheckState.Unchecked;
					gbx_sp_Preset.Enabled = false;
					gbx_sp_ExtLevel.Enabled = false;
					this.updn_sp_ExtLevel.Value = 0;
					opt_sp_Rate_Min.Enabled = false;
					opt_sp_Rate_Sec.Enabled = false;
					break;
				case 5: //Preset
					function = "Preset";
					cbx_sp_Function.SelectedIndex = 5;
					this.chk_sp_SoftSwitch.CheckState = CheckState.Checked;
					this.chk_sp_Dimmable.CheckState = CheckState.Unchecked;
					this.chk_sp_Global.CheckState = CheckState.Unchecked;
					gbx_sp_ExtLevel.Enabled = false;
					this.updn_sp_ExtLevel.Value = 100;

					// Preset keeps the rate range of the unit currently chosen, using the same
					// bounds as the rate option handlers.
					if(opt_sp_Rate_Sec.Checked)
					{
						this.updn_sp_Rate.Minimum = 2;
						this.updn_sp_Rate.Maximum = 59;
					}
					else
					{
						updn_sp_Rate.Minimum = 1;
						updn_sp_Rate.Maximum = 60;
					}
					break;
				case 6: //Toggle
					function = "Toggle";
					cbx_sp_Function.SelectedIndex = 6;
					this.chk_sp_SoftSwitch.CheckState = CheckState.Unchecked;
					this.chk_sp_Dimmable.CheckState = CheckState.Unchecked;
					this.chk_sp_Global.CheckState = CheckState.Unchecked;
					chk_sp_Dimmable.Enabled = false;
					gbx_sp_Preset.Enabled = false;
					gbx_sp_ExtLevel.Enabled = false;
					opt_sp_Rate_Min.Enabled = false;
					opt_sp_Rate_Sec.Enabled = false;
					break;
				case 7: //Raise
					function = "Raise";
					cbx_sp_Function.SelectedIndex = 7;
					this.chk_sp_SoftSwitch.CheckState = CheckState.Unchecked;
					this.chk_sp_Dimmable.CheckState = CheckState.Checked;
					this.chk_sp_Global.CheckState = CheckState.Unchecked;
					chk_sp_Dimmable.Enabled = false;
					gbx_sp_Preset.Enabled = false;
					gbx_sp_ExtLevel.Enabled = false;
					opt_sp_Rate_Min.Enabled = false;
					opt_sp_Rate_Sec.Enabled = false;
					break;
				case 8: //Lower
					function = "Lower";
					cbx_sp_Function.SelectedIndex = 8;
					this.chk_sp_SoftSwitch.CheckState = CheckState.Unchecked;
					this.chk_sp_Dimmable.CheckState = CheckState.Checked;
					this.chk_sp_Global.CheckState = CheckState.Unchecked;
					chk_sp_Dimmable.Enabled = false;
					gbx_sp_Preset.Enabled = false;
					gbx_sp_ExtLevel.Enabled = false;
					opt_sp_Rate_Min.Enabled = false;
					opt_sp_Rate_Sec.Enabled = false;
					break;
				// Any index outside 0..8, including -1 for no selection, disables every control,
				// and the function combo is not re-enabled.
				default:
					function = "";
					EnableAllControlsInSwitchProgrammingTab(false);
					break;
			}
			// Returns the display name of the function, or an empty string for an unknown index.
			return function;
		}

		//Limpiar los controles de la pestaña "Switch Programming"
		private void mnuSw_ClearProgram_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Clearing the flag lets the SelectedIndexChanged handler run FunctionChange(0)
				// and empty the load list, and the update then saves the switch as Unassigned. If
				// the index is already 0, the combo raises no event and only the save runs.
				RefreshingDataFromDb = false;
				cbx_sp_Function.SelectedIndex=0;
				cmd_sp_Update_Click(new object(), new EventArgs());
			}
			catch(Exception ex)
			{
				ShowError("Error Clearing Switch Programming", ex);
			}
		}
		
		//Activa o desactiva todos los controles en la pestaña "Switch Programming"
		private void EnableAllControlsInSwitchProgrammingTab(bool Enable)
		{
			// Every direct child of tab page 2 must be a Panel, or the cast throws. Only two
			// levels are reached: the panels' children, and the children of group boxes among
			// them.
			foreach(Control panels in tbcActions.TabPages[2].Controls)
				foreach(Control item in ((Panel)panels).Controls)
			{
				if(item is System.Windows.Forms.GroupBox)
				{
					item.Enabled = Enable;
					foreach(Control GroupBoxControl in ((GroupBox)item).Controls)
						GroupBoxControl.Enabled = Enable;
				}
				else
					item.Enabled = Enable;
			}
		}

		private string SwitchPath(string Floor, string Room, string Station, string Switch, int SwNum)
		{
			// For example, "F1", "Hall", "St1", "Sw1", 4 gives F1 \ Hall \ St1 \ Sw1  (4), with
			// two spaces before the bracket.
			return Floor + " \\ " + Room + " \\ " + Station + " \\ " + Switch + "  (" + SwNum.ToString() + ")";
		}

		private void lv_sp_Loads_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The remove button is enabled exactly when at least one load is selected.
			if(this.lv_sp_Loads.SelectedItems.Count > 0)
				this.cmd_sp_RemoveLoad.Enabled = true;
				else
				this.cmd_sp_RemoveLoad.Enabled = false;
		}

		/// <summary>
		/// When focus leaves the panel with unsaved edits, the user may save them. Answering No
		/// drops the pending flag and disables the button but leaves the edited values in the
		/// controls. e.Cancel is never set, so focus leaves either way.
		/// </summary>
		private void panel8_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(NeedUpdate)
			{
				if(MessageBox.Show("Do you want to Update changes?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					cmd_sp_Update_Click(sender, e);
				}
				else
				{
					NeedUpdate = false;
					DisableUpdate();
				}

			}
		}
	}
}
