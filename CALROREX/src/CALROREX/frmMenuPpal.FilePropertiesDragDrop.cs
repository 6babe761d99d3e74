/*
 * Event handlers for the main form that open a Jet database project file, save it as a copy under
 * a new name, close it, and edit project, load, station, power pack and circuit records through
 * modal dialogs, plus drag-and-drop of unassigned loads onto circuits or a switch's load list.
 * Opening and Save As both dispose oleDbConnection1, build a new connection to ProjectPath, read
 * the project name into ActualProject and refill the trees; closing clears that state again. Each
 * property handler reads one row for tvact.SelectedNode.Tag, closes the reader, shows the dialog,
 * then reads form-level fields (cancel flags and edited values) to fill an adapter's
 * UpdateCommand. Dragging is split across handlers that share dragBoxFromMouseDown, screenOffset
 * and NodeOfItemUnderMouseToDrop, so MouseDown and DragOver must run before MouseMove and DragDrop
 * use them.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CALROREX
{
public partial class frmMenuPpal : System.Windows.Forms.Form
{

   //Events procedures*********************************
   
   private void mnuFile_OpenProject_Click( object sender, System.EventArgs e )
   {
      // Declared outside the try so the finally block can close and dispose the reader whatever
      // path leaves the method.
      OleDbDataReader dReader = null;

      try
      {
         this.Cursor = Cursors.WaitCursor;
         // Captured before the dialog can change ProjectPath, so it holds the previously open
         // project file, or the argument path when LoadWithArguments is set; an empty string means
         // nothing was open and Reset_Connection is skipped.
         string source = this.ProjectPath;

         // With LoadWithArguments set, the dialog is skipped and the ProjectPath already in place
         // is opened; every later exit path clears the flag, so only the first open uses the
         // argument.
         if ( !this.LoadWithArguments )
         {
            this.Cursor = Cursors.WaitCursor;
            
            //Set the properties for the OpenFileDialog object.
            opnFile.AddExtension          = true;
            opnFile.CheckFileExists       = true;
            opnFile.CheckPathExists       = true;
            opnFile.DefaultExt            = ".calrorex";
            // The trailing asterisk in the pattern also lists files whose extension only starts
            // with calrorex.
            opnFile.Filter                = "Files *.calrorex|*.calrorex*";
            opnFile.InitialDirectory      = Application.StartupPath + "\\Projects";
            opnFile.Multiselect           = false;
            opnFile.ShowHelp              = false;
            opnFile.Title                 = "Open Project";

            //Call the ShowDialog method to show the dialog box.
            if ( opnFile.ShowDialog() == DialogResult.Cancel )
            {
               // Cancelling returns before anything is disposed, so the currently open project and
               // its connection stay as they were.
               this.Cursor = Cursors.Default;
               return;
            }
            
            //Open the Project File
            this.ProjectPath = opnFile.FileName;
         }
         
         //Open the project
         this.oleDbConnection1.Dispose();
         // Order matters: the old connection is disposed, Reset_Connection gets the old path only
         // when one existed, and Binding_Connection runs only once the new OleDbConnection object
         // is in the field.
         if ( source.Length != 0 )
            Reset_Connection( source );
         this.oleDbConnection1 = new OleDbConnection();
         Binding_Connection();

         // The connection string below points the Jet OLE DB 4.0 provider at ProjectPath with
         // Share Deny None, and the connection is opened only if it is still closed.
         this.Cursor = Cursors.WaitCursor;
         
         //Open the Database with the provider and path
         oleDbConnection1.ConnectionString =
            "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet " +
            "OLEDB:Database Locking Mode=1;Data Source=" + ProjectPath + ";" +
            "Jet OLEDB:Engine Type=5;Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:System " +
            "database=;Jet OLEDB:SFP=False;persist security info=False;Extended " +
            "Properties=;Mode=Share Deny None;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create " +
            "System Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet " +
            "OLEDB:Compact Without Replica Repair=False;User ID=Admin;Jet OLEDB:Global Bulk " +
            "Transactions=1";


         //Open the database
         if ( oleDbConnection1.State == ConnectionState.Closed )
            oleDbConnection1.Open();

         //Select the rows from the project table
         dReader = daProject.SelectCommand.ExecuteReader();
         //If there is no row on the table
         if ( dReader.HasRows == false )
         {
            // An empty project table aborts the load with a warning; the tab control, trees and
            // menus are left untouched, and the flag is cleared here because this return skips the
            // success path.
            MessageBox.Show(
               "There are no projects in database \n" +
               "Please close the Project and Create a new one",
               "Warning",
               MessageBoxButtons.OK,
               MessageBoxIcon.Asterisk );

            dReader.Close();
            LoadWithArguments = false;
            this.Cursor = Cursors.Default;
            return;
         }

         // Only the first row is read and its column 0 becomes ActualProject, so if the table held
         // several rows, only the first would be opened.
         dReader.Read();
         ActualProject = dReader.GetString( 0 );
         this.Text = "Project: " + ActualProject;

         // Closed here because an OleDbConnection stays busy serving an open OleDbDataReader, and
         // the tree-filling calls that follow use the same connection.
         dReader.Close();

         // The actions tab is enabled only while a project is loaded; CleanTabsOnCloseProject
         // disables it again.
         tbcActions.Enabled = true;

         //Load the treeProject and treeHard boxes with the rooms and Switches stored
         Fill_TreeView_Projects( ActualProject, tvact );

         // The station and box counters are recomputed for the new project; CloseProject_Click
         // resets both to 1.
         GetConsecutiveStationNum();
         GetConsecutiveBoxNum();

         //Load the Unnassigned Loads
         FillUnasignedLoadTree( tvLoads );

         // These toolbar arguments are the exact complement of the ones CloseProject_Click passes,
         // switching between project-open and no-project states.
         PrepareToolBar( false, false, true, true, true );

         ShowDetails();
         SbarR( "Ready" );

         // Reports and Commands stay disabled until a project has loaded successfully.
         mnuReports.Enabled  = true;
         mnuCommands.Enabled = true;

         this.LoadWithArguments = false;
         this.Cursor = Cursors.Default;
      }
      catch ( Exception er )
      {
         // On failure the connection is left in whatever state it reached; the flag and cursor are
         // still reset so the next open shows the dialog.
         ShowError( "Error Openning a Project", er );
         this.LoadWithArguments = false;
         this.Cursor = Cursors.Default;
      }
      finally
      {
         // Covers exceptions thrown between ExecuteReader and the normal Close calls.
         if ( dReader != null && dReader.IsClosed == false )
            dReader.Close();

         this.Cursor = Cursors.Default;

         if ( dReader != null )
            dReader.Dispose();

      }
   }


   /// <summary>
   /// Copies the open project file to a new path, closes the current project, then reopens from the
   /// copy using the same steps as mnuFile_OpenProject_Click.
   /// </summary>
   private void mnuFile_SaveAs_Click( object sender, System.EventArgs e )
   {
      string name = "";
      OleDbDataReader dReader = null;
      try
      {
         SbarR( "Save the project as..." );
         
         // The currently open file; it is the copy source and is also passed to Reset_Connection
         // below.
         string source = this.ProjectPath;
         string target = "";
      
         //Set the properties for the OpenFileDialog object.
         saveFile.AddExtension          = false;
         saveFile.CheckFileExists       = false;
         saveFile.CreatePrompt          = false;
         saveFile.DefaultExt            = "calrorex";
         saveFile.Filter                = "Files *.calrorex|*.calrorex";
         saveFile.InitialDirectory      = Application.StartupPath + "\\Projects";
         // Overwrite prompting is off because an existing target is rejected below with its own
         // message instead of being replaced.
         saveFile.OverwritePrompt       = false;
         saveFile.Title                 = "Save Project As...";
         saveFile.ValidateNames         = true;

         //Call the ShowDialog method to show the dialog box.
         if ( saveFile.ShowDialog() == DialogResult.Cancel )
         {
            this.Cursor = Cursors.Default;
            return;
         }
         //If the user select the save project name
         if ( this.ProjectPath == saveFile.FileName )
         {
            MessageBox.Show(
               "It's the current project. Select other directory to Save. \n" +
               "Simply type the name of the new project without extension",
               "Warning",
               MessageBoxButtons.OK,
               MessageBoxIcon.Asterisk );
            return;
         }
         // Example: C:\Projects\Home.calrorex becomes C:\Projects\Home, and the extension is
         // appended once more when ProjectPath is set, so it never appears twice; EndsWith is
         // case-sensitive here.
         target = saveFile.FileName;
         if ( target.EndsWith( ".calrorex" ) )
            target = target.Substring( 0, target.Length - ".calrorex".Length );
         //Get the name of the project
         int i = target.LastIndexOf( "\\" );
         name = target.Substring( i + 1 );
         //If a project with that name already exists
         if ( File.Exists( target + ".calrorex" ) )
         {
            MessageBox.Show(
               "There is already a project named " + Path.GetFileName( target ) + ". \n" +
               "Choose another name",
               "Warning",
               MessageBoxButtons.OK,
               MessageBoxIcon.Asterisk );
            return;
         }
         //Close the project
         CloseProject_Click( sender, e );

         // Same connection reset sequence as the open handler, run against the old path in source.
         this.oleDbConnection1.Dispose();
         if ( source.Length != 0 )
            Reset_Connection( source );
         this.oleDbConnection1 = new OleDbConnection();
         Binding_Connection();

         //Set the name for the Project
         this.ProjectPath = target;
         // ProjectPath now names the new file; the catch does not restore the old value if a later
         // step throws.
         this.ProjectPath += ".calrorex";

         //Call to the copy method
         File.Copy( source, ProjectPath );
         // File.Copy without an overwrite argument throws if the target exists, and that exception
         // goes to the catch below.
         this.Cursor = Cursors.WaitCursor;
         
         //Open the Database with new name
         oleDbConnection1.ConnectionString =
            "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet " +
            "OLEDB:Database Locking Mode=1;Data Source=" + ProjectPath + ";" +
            "Jet OLEDB:Engine Type=5;Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:System " +
            "database=;Jet OLEDB:SFP=False;persist security info=False;Extended " +
            "Properties=;Mode=Share Deny None;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create " +
            "System Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet " +
            "OLEDB:Compact Without Replica Repair=False;User ID=Admin;Jet OLEDB:Global Bulk " +
            "Transactions=1";


         //Open the database
         if ( oleDbConnection1.State == ConnectionState.Closed )
            oleDbConnection1.Open();

         //Select the rows from the project table
         dReader = daProject.SelectCommand.ExecuteReader();
         //If there is no row on the table
         if ( dReader.HasRows == false )
         {
            MessageBox.Show(
               "There are no projects in database \n" +
               "Please close the Project and Create a new one",
               "Warning",
               MessageBoxButtons.OK,
               MessageBoxIcon.Asterisk );

            dReader.Close();
            LoadWithArguments = false;
            this.Cursor = Cursors.Default;
            return;
         }

         // As in the open handler, column 0 of the first project row becomes ActualProject and the
         // window caption.
         dReader.Read();
         ActualProject = dReader.GetString( 0 );
         this.Text = "Project: " + ActualProject;

         dReader.Close();

         tbcActions.Enabled = true;

         //Load the treeProject and treeHard boxes with the rooms and Switches stored
         Fill_TreeView_Projects( ActualProject, tvact );
         GetConsecutiveStationNum();
         GetConsecutiveBoxNum();

         //Load the Unnassigned Loads
         FillUnasignedLoadTree( tvLoads );

         PrepareToolBar( false, false, true, true, true );

         ShowDetails();
         SbarR( "Ready" );
         mnuReports.Enabled  = true;
         mnuCommands.Enabled = true;

         this.LoadWithArguments = false;
         this.Cursor = Cursors.Default;
      }
      catch ( Exception er )
      {
         // Only the error is shown; the cursor is restored by the finally block.
         ShowError( "Error Addign a New Project", er );
      }
      finally
      {
         if ( dReader != null && dReader.IsClosed == false )
            dReader.Close();

         this.Cursor = Cursors.Default;
      }
   }

      

   /// <summary>
   /// Resets the form to its no-project state; also called directly from mnuFile_SaveAs_Click with
   /// that handler's sender and arguments.
   /// </summary>
   private void CloseProject_Click( object sender, System.EventArgs e )
   {
      //Clean treeviews
      tvProject.Nodes.Clear();
      tvHard.Nodes.Clear();
      tvact.Nodes.Clear();
      tvLoads.Nodes.Clear();
      lvDownload.Items.Clear();

      // Floor, room and load numbering restart at 1 for the next project.
      ActualProject             = "";
      this.FloorNum             = 1;
      this.RoomNum              = 1;
      this.LoadNum              = 1;
      
      CleanTabsOnCloseProject();
      PrepareToolBar( true, true, false, false, false );

      mnuReports.Enabled  = false;
      mnuCommands.Enabled = false;

      SbarR( "Ready" );

      StationNum_Consecutive = 1;
      BoxNum_Consecutive     = 1;

      // Clearing the copy buffers makes the popup handlers disable their paste items, so nothing
      // from the closed project can be pasted.
      CopyProject = null;
      CopyFloor   = null;
      CopyRoom    = null;
      CopyStation = null;
      CopySwitch  = null;

      SbarR( "Ready" );
      StationNum_Consecutive = 1;
      BoxNum_Consecutive = 1;

      // The connection is disposed but the field keeps the object; the open and save-as handlers
      // replace it with a new OleDbConnection.
      oleDbConnection1.Dispose();
   }

 

   /// <summary>
   /// Empties the lists through CleanLists and disables the tab control that the open handlers
   /// enable.
   /// </summary>
   private void CleanTabsOnCloseProject()
   {
      CleanLists();
      tbcActions.Enabled = false;
   }


   /// <summary>
   /// Remove is offered only when tvact has nodes, and Paste Floor only when both CopyProject and
   /// CopyFloor are set.
   /// </summary>
   private void contextMenuProject_Popup( object sender, System.EventArgs e )
   {
      if( tvact.Nodes.Count != 0 )
         mnuPr_Remove.Enabled = true;
      else
         mnuPr_Remove.Enabled = false;
      
      if( this.CopyProject == null || this.CopyFloor == null )
         mnuPasteFloor.Enabled = false;
      else
         mnuPasteFloor.Enabled = true;

   }


   /// <summary>
   /// Shows the memo of the project named by the selected tvact node and writes back the edited
   /// memo unless the dialog was cancelled.
   /// </summary>
   private void mnuPr_Properties_Click( object sender, System.EventArgs e )
   {
      OleDbDataReader dReader = null;
      try
      {
         frmProjectProperties prop = new frmProjectProperties ();

         cmdSelectProjectProp.Parameters[ "ProjectName" ].Value = tvact.SelectedNode.Text;
         dReader = cmdSelectProjectProp.ExecuteReader();
         // The Read result is not tested; if no row matches, GetString throws and the catch
         // reports it.
         dReader.Read();

         //*************Form Props**************
         prop.Text = tvact.SelectedNode.Text + " Properties";
         //*************TextBoxes***************
         prop.ProjMemo = dReader.GetString( 0 );
                         
         // Closed before ShowDialog so the connection is free for the update that follows.
         dReader.Close();
         prop.ShowDialog();

         // prCancel and prMemo are form fields read after the modal dialog returns, not properties
         // of prop.
         if( prCancel != true )
         {
            // Both the original and new name are the node text, so the update changes only the
            // Properties column.
            daProject.UpdateCommand.Parameters[ "Original_ProjectName" ].Value = tvact.SelectedNode.Text;
            daProject.UpdateCommand.Parameters[ "ProjectName" ].Value = tvact.SelectedNode.Text;
            daProject.UpdateCommand.Parameters[ "Properties" ].Value = prMemo;
            daProject.UpdateCommand.ExecuteNonQuery();
            ShowDetails();
         }
      }
      catch(Exception er)
      {
         ShowError("Error Editing Project Properties ", er );
      }
      finally
      {
         if ( dReader != null && dReader.IsClosed == false )
            dReader.Close();

         if ( dReader != null )
            dReader.Dispose();
      }
   }


   /// <summary>
   /// Edits the load behind the selected tvact node: columns 1 to 5 fill the dialog, and the edited
   /// values come back through the form's ld fields.
   /// </summary>
   private void mnuLd_Properties_Click( object sender, System.EventArgs e )
   {
      OleDbDataReader dReader = null;
      bool assigned           = false;
      try
      {
         frmLoadProp loadProp = new frmLoadProp ();

         cmdSelectLoadData.Parameters[ "idLoad" ].Value =
            tvact.SelectedNode.Tag;
         dReader = cmdSelectLoadData.ExecuteReader();
         dReader.Read();

         //*************Form Props**************
         loadProp.Text = tvact.SelectedNode.Text + " Properties";
         //*************TextBoxes***************
         loadProp.ld_PpalButtonText = "&Update";
         loadProp.ld_NameText       = tvact.SelectedNode.Text;
         // Column layout relied on here: 1 power as Int32, 2 type, 3 dimmable, 4 assigned, 5
         // circuit number; a different type in any column makes the Get call throw.
         loadProp.ld_PowerText      = dReader.GetInt32( 1 ).ToString();
         loadProp.ld_TypeText       = dReader.GetString( 2 );
         loadProp.ld_DimmableChecked= dReader.GetBoolean( 3 );
         loadProp.ld_Assigned       = dReader.GetBoolean( 4 );
         loadProp.ld_CRNum          = dReader.GetString( 5 );
         // The assigned flag read from the database is what gets written back, so this dialog
         // never changes a load's assignment.
         assigned                   = loadProp.ld_Assigned;
                   
         dReader.Close();
         loadProp.ShowDialog();

         if( ldCancel != true )
         {
            daLoad.UpdateCommand.Parameters[ "idLoad" ].Value =
               tvact.SelectedNode.Tag;
            // The parent node's Tag is written as idRoom, so the load node must sit directly under
            // its room node.
            daLoad.UpdateCommand.Parameters[ "idRoom" ].Value =
               tvact.SelectedNode.Parent.Tag;
            daLoad.UpdateCommand.Parameters[ "Name" ].Value     = ldName;
            daLoad.UpdateCommand.Parameters[ "Power" ].Value    = ldPower;
            daLoad.UpdateCommand.Parameters[ "Type" ].Value     = ldType;
            daLoad.UpdateCommand.Parameters[ "Dimmable" ].Value = ldDimm;
            daLoad.UpdateCommand.Parameters[ "Assigned" ].Value = assigned;
            daLoad.UpdateCommand.Parameters[ "CRNumber" ].Value = ldCirNum;
            daLoad.UpdateCommand.ExecuteNonQuery();

            //Update the TreeView text
            tvact.SelectedNode.Text = ldName;
            
            ShowDetails();
         }
      }
      catch(Exception er)
      {
         ShowError("Error Editing a Load ", er );
      }
      finally
      {
         if ( dReader != null && dReader.IsClosed == false )
            dReader.Close();

         if ( dReader != null )
            dReader.Dispose();
      }
   }


   private void mnuSt_Properties_Click( object sender, System.EventArgs e )
   {
      OleDbDataReader dReader = null;
      // Default of 8 is replaced by column 5 before it is used; it survives only if an exception
      // is thrown first.
      int inputs              = 8;
      int oldStNum            = 0;
      try
      {
         frmStationProperties stProp = new frmStationProperties ();

         cmdSelectStationData.Parameters[ "idStation" ].Value =
            tvact.SelectedNode.Tag;
         dReader = cmdSelectStationData.ExecuteReader();
         dReader.Read();

         //*************Form Props**************
         stProp.Text = tvact.SelectedNode.Text + " Properties";
         //*************TextBoxes***************
         stProp.st_PpalButtonText = "&Update";
         stProp.st_Name        = tvact.SelectedNode.Text;
         stProp.st_Ubication   = dReader.GetString( 1 );
         stProp.st_Number      = dReader.GetInt32( 2 );
         // Kept to detect whether the dialog changed the station number, which triggers the
         // consecutive check and the switch renaming.
         oldStNum              = stProp.st_Number;
         stProp.st_PartNumber  = dReader.GetString( 3 );
         stProp.st_MaxInputs   = dReader.GetInt32( 5 ).ToString();
         // MaxInputs is saved from this value read from the database, not from anything edited in
         // the dialog.
         inputs                = Convert.ToInt32( stProp.st_MaxInputs );
         stProp.st_FieldLabel  = dReader.GetString( 6 );
         stProp.st_PlateColor  = dReader.GetString( 7 );
         stProp.st_ButtonColor = dReader.GetString( 8 );
         stProp.st_FacePlatePN = dReader.GetString( 9 );
                   
         dReader.Close();
         stProp.ShowDialog();

         if( stCancel != true )
         {
            //if the Station number change we must update projects consecutive
            if( oldStNum != stStationNumber )
               CheckStationConsecutive( ref stStationNumber, true );

            daStation.UpdateCommand.Parameters[ "idStation" ].Value =
               tvact.SelectedNode.Tag;
            daStation.UpdateCommand.Parameters[ "idRoom" ].Value =
               tvact.SelectedNode.Parent.Tag;
            daStation.UpdateCommand.Parameters[ "Name" ].Value         = stName;
            daStation.UpdateCommand.Parameters[ "Ubication" ].Value    = stUbication;
            daStation.UpdateCommand.Parameters[ "StationNumber" ].Value= stStationNumber;
            daStation.UpdateCommand.Parameters[ "PartNumber" ].Value   = stPartNumber;
            // S2_S1 is not edited in the dialog; it is recomputed from the station number being
            // saved.
            daStation.UpdateCommand.Parameters[ "S2_S1" ].Value        = GetS2_S1( stStationNumber );
            daStation.UpdateCommand.Parameters[ "MaxInputs" ].Value    = inputs;
            daStation.UpdateCommand.Parameters[ "FieldLabel" ].Value   = stFieldLabel;
            daStation.UpdateCommand.Parameters[ "PlateColor" ].Value   = stPlateColor;
            daStation.UpdateCommand.Parameters[ "ButtonColor" ].Value  = stButtonColor;
            daStation.UpdateCommand.Parameters[ "FacePlatePN" ].Value  = stFacePlatePN;
            daStation.UpdateCommand.ExecuteNonQuery();
            
            //Update the TreeView text
            tvact.SelectedNode.Text = stName;

            //If the station number change, change the switches of the station
            if( oldStNum != stStationNumber )
               ChangeSwitchesName( stStationNumber );

            ShowDetails();
         }
      }
      catch(Exception er)
      {
         ShowError("Error Editing a Station ", er );
      }
      finally
      {
         if( dReader != null && dReader.IsClosed == false )
            dReader.Close();

         if( dReader != null )
            dReader.Dispose();
      }
   }


   /// <summary>
   /// Rewrites the number part of each child switch node's text and saves it by the node's Tag.
   /// Text is taken as two leading characters, the number, then a colon: for n = 15, XY12:Lamp has
   /// the colon at 4, start = 2, removing two characters at 2 gives XY:Lamp, inserting gives
   /// XY15:Lamp. Text without a colon gives start = -3 and Remove throws.
   /// </summary>
   private void ChangeSwitchesName( int n )
   {
      int start;
      //Change the switches
      foreach( TreeNode t in tvact.SelectedNode.Nodes )
      {
         //Remove the former name
         start = t.Text.IndexOf( ":" ) - 2;
         t.Text = t.Text.Remove( 2, start );
         //Insert the new complete name
         t.Text = t.Text.Insert( 2, n.ToString() );
         
         //Set the parameters to save the new name to the database
         this.cmdUpdateSwitchName.Parameters[ "Name" ].Value = t.Text;
         this.cmdUpdateSwitchName.Parameters[ "idSwitch" ].Value = t.Tag;
         //Update the database
         cmdUpdateSwitchName.ExecuteNonQuery();
         
      }      

   }


   /// <summary>
   /// Edits the power pack behind the selected node; only a change of Box1 triggers the consecutive
   /// check, and a true result from that check abandons the whole update.
   /// </summary>
   private void mnuPp_Properties_Click( object sender, System.EventArgs e )
   {
      OleDbDataReader dReader = null;
      int oldBoxNum           = 0;
      try
      {
         frmPowerPackProperties ppProp = new frmPowerPackProperties ();

         cmdSelectPowerPackData.Parameters[ "idPowerPack" ].Value =
            tvact.SelectedNode.Tag;
         dReader = cmdSelectPowerPackData.ExecuteReader();
         dReader.Read();

         //*************Form Props**************
         ppProp.Text = tvact.SelectedNode.Text + " Properties";
         //*************TextBoxes***************
         ppProp.pp_PpalButtonText = "&Update";
         ppProp.pp_Name          = tvact.SelectedNode.Text;
         // Columns 1 and 2 are the two box numbers; column 6, shown here as PartNumber, is the
         // value tvHard_DragDrop reads as the pack type that sets the per-channel power limit.
         ppProp.pp_Box1          = dReader.GetInt32( 1 );
         oldBoxNum               = ppProp.pp_Box1;
         ppProp.pp_Box2          = dReader.GetInt32( 2 );
         ppProp.pp_Ubication     = dReader.GetString( 5 );
         ppProp.pp_PartNumber    = dReader.GetString( 6 );

         dReader.Close();
         ppProp.ShowDialog();

         if( ppCancel != true )
         {
            // If the new name isn't consecutive, the user select ot not to change 
            //If the box Num doesn't change don't check for consecutives
            if( oldBoxNum != ppBox1 )
               if( CheckBoxNumConsecutive( ref ppBox1, true ) )
                  return;

            daPowerPack.UpdateCommand.Parameters[ "idPowerPack" ].Value =
               tvact.SelectedNode.Tag;
            // ProjectName comes from ActualProject, the project loaded by the open handlers.
            daPowerPack.UpdateCommand.Parameters[ "ProjectName" ].Value = ActualProject;
            daPowerPack.UpdateCommand.Parameters[ "Name" ].Value         = ppName;
            daPowerPack.UpdateCommand.Parameters[ "Box1" ].Value         = ppBox1;
            daPowerPack.UpdateCommand.Parameters[ "Box2" ].Value         = ppBox2;
            // Each box gets its own S2_S1 value computed from its number, as the station handler
            // does for the station number.
            daPowerPack.UpdateCommand.Parameters[ "S2_S1_1" ].Value      = GetS2_S1( ppBox1 );
            daPowerPack.UpdateCommand.Parameters[ "S2_S1_2" ].Value      = GetS2_S1( ppBox2 );
            daPowerPack.UpdateCommand.Parameters[ "Ubication" ].Value    = ppUbication;
            daPowerPack.UpdateCommand.Parameters[ "PartNumber" ].Value   = ppPartNumber;
            daPowerPack.UpdateCommand.ExecuteNonQuery();
            
            //Update the TreeView text
            tvact.SelectedNode.Text = ppName;


            ShowDetails();
         }
      }
      catch(Exception er)
      {
         ShowError("Error Editing a PowerPack ", er );
      }
      finally
      {
         if( dReader != null && dReader.IsClosed == false )
            dReader.Close();

         if( dReader != null )
            dReader.Dispose();
      }
   }


   /// <summary>
   /// Edits the circuit behind the selected node; its parent node's Tag is written as idPowerPack.
   /// </summary>
   private void mnuOut_Properties_Click( object sender, System.EventArgs e )
   {
      OleDbDataReader dReader = null;
      try
      {
         frmCircuitProperties ctProp = new frmCircuitProperties ();

         cmdSelectOutpData.Parameters[ "idOutput" ].Value =
            tvact.SelectedNode.Tag;
         dReader = cmdSelectOutpData.ExecuteReader();
         dReader.Read();

         //*************Form Props**************
         ctProp.Text = tvact.SelectedNode.Text + " Properties";
         //*************TextBoxes***************
         ctProp.cp_PpalButtonText = "&Update";
         ctProp.cp_Name           = tvact.SelectedNode.Text;
         ctProp.cp_OutNum         = dReader.GetInt32( 2 );
         ctProp.cp_BreakerNum     = dReader.GetInt32( 3 );
         ctProp.cp_BreakerPhase   = dReader.GetString( 4 );
         ctProp.cp_Comment        = dReader.GetString( 5 );
         ctProp.cp_Assigned       = dReader.GetBoolean( 6 );

         dReader.Close();
         ctProp.ShowDialog();

         if( ctCancel != true )
         {
            daOutp.UpdateCommand.Parameters[ "idOutput" ].Value =
               tvact.SelectedNode.Tag;
            daOutp.UpdateCommand.Parameters[ "idPowerPack" ].Value =
               tvact.SelectedNode.Parent.Tag;
            daOutp.UpdateCommand.Parameters[ "Name" ].Value          = ctName;
            // CRNumber is always written as an empty string, whatever the row held.
            daOutp.UpdateCommand.Parameters[ "CRNumber" ].Value      = "";
            daOutp.UpdateCommand.Parameters[ "OutputNum" ].Value     = ctoutNum;
            daOutp.UpdateCommand.Parameters[ "BreakerNum" ].Value    = ctBreakerNum;
            daOutp.UpdateCommand.Parameters[ "BreakerPhase" ].Value  = ctBreakerPhase;
            daOutp.UpdateCommand.Parameters[ "Comments" ].Value      = ctComment;
            // Unlike the load handler, the assigned flag saved here comes from the dialog's
            // ctAssigned field.
            daOutp.UpdateCommand.Parameters[ "Assigned" ].Value      = ctAssigned;
            daOutp.UpdateCommand.ExecuteNonQuery();
            
            //Update the TreeView text
            tvact.SelectedNode.Text = ctName;
            ShowDetails();
         }
      }
      catch(Exception er)
      {
         ShowError("Error Editing a Circuit ", er );
      }
      finally
      {
         if( dReader != null && dReader.IsClosed == false )
            dReader.Close();

         if( dReader != null )
            dReader.Dispose();
      }
   }


   /// <summary>
   /// Arms a drag only when the pressed node is a load: stores the node, selects it, and centres a
   /// DragSize rectangle on the cursor. For DragSize 4x4 at (100, 50) the box is at (98, 48) sized
   /// 4x4; clicking empty space changes nothing.
   /// </summary>
   private void tvLoads_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
   {
      //Get the node that was selected when the mouse went down
      this.NodeOfItemUnderMouseToDrag = (myTn) this.tvLoads.GetNodeAt(e.X, e.Y);

      if (this.NodeOfItemUnderMouseToDrag != null)
      {
         if ( NodeOfItemUnderMouseToDrag.ImageIndex == (int)TreeImageEnum.Ld )
         {
            this.tvLoads.SelectedNode = this.NodeOfItemUnderMouseToDrag;

            // Remember the point where the mouse down occurred. 
            // The DragSize indicates the size that the mouse can move 
            // before a drag event should be started.                
            Size dragSize = SystemInformation.DragSize;

            // Create a rectangle using the DragSize, with the mouse position being
            // at the center of the rectangle.
            dragBoxFromMouseDown = new Rectangle( new System.Drawing.Point( e.X - (dragSize.Width/2),
                                                  e.Y - (dragSize.Height/2) ),
                                                  dragSize );
         }
         else
            // Reset the rectangle if the item under the mouse is not a load.
            dragBoxFromMouseDown = Rectangle.Empty;
      }

   }


   /// <summary>
   /// Clearing the rectangle means a release before the cursor leaves it never starts a drag.
   /// </summary>
   private void tvLoads_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
   {
      //Reset the drag rectangle when the mouse button is raised.
      dragBoxFromMouseDown = Rectangle.Empty;
   }


   /// <summary>
   /// Starts the drag once the left button is held and the cursor leaves the rectangle set in
   /// MouseDown; Rectangle.Empty means no load was pressed.
   /// </summary>
   private void tvLoads_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
   {
      if((e.Button & MouseButtons.Left) == MouseButtons.Left)
      {
         // If the mouse moves outside the rectangle, start the drag.
         if (dragBoxFromMouseDown != Rectangle.Empty &&
            !dragBoxFromMouseDown.Contains(e.X, e.Y))
         {
            
            // Begins the DragDrop operation with Copy Action
            screenOffset = SystemInformation.WorkingArea.Location;
            // The payload is the selected load's Tag, which the drop targets require to be an int;
            // DoDragDrop returns only when the drag ends.
            DragDropEffects dropEffect = 
               tvLoads.DoDragDrop( this.tvLoads.SelectedNode.Tag , DragDropEffects.Copy );
         }
      }
   }


   /// <summary>
   /// While dragging, cancels the drag once the cursor, shifted by screenOffset (the working area
   /// origin), goes past any edge of the form's desktop bounds, so the drop must land inside this
   /// form.
   /// </summary>
   private void tvLoads_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
   {
      TreeView treeView = sender as TreeView;
      if ( treeView != null )
      {
         SbarR( "Drop the Load in a Circuit" );
         System.Windows.Forms.Form form = treeView.FindForm();
         if (Control.MousePosition.X - screenOffset.X < 
            form.DesktopBounds.Left ||
            Control.MousePosition.X - screenOffset.X > 
            form.DesktopBounds.Right ||
            Control.MousePosition.Y - screenOffset.Y < 
            form.DesktopBounds.Top ||
            Control.MousePosition.Y - screenOffset.Y > 
            form.DesktopBounds.Bottom)
         {
            e.Action = DragAction.Cancel;
         }
      }
   }


   /// <summary>
   /// Accepts only int payloads, records the node under the cursor in NodeOfItemUnderMouseToDrop
   /// for tvHard_DragDrop, and allows Copy only over output nodes whose image marks them as added
   /// or assigned.
   /// </summary>
   private void tvHard_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
   {
      //Test if the data type is allowed 
      if( !e.Data.GetDataPresent( typeof(int) ) )
      {
         e.Effect = DragDropEffects.None;
         SbarR( "Non correct data present" );
         return;
      }

      //A load can be dropped over a Circuit
      //Point which enter into the treeview
      System.Drawing.Point DropPoint = 
         ((System.Windows.Forms.TreeView)sender).PointToClient(
         new System.Drawing.Point(e.X, e.Y));

      //The node that is under the mouse now
      NodeOfItemUnderMouseToDrop = (myTn) ((System.Windows.Forms.TreeView)sender).GetNodeAt(DropPoint);
      
      //If if node exist
      if (this.NodeOfItemUnderMouseToDrop != null)
      {
         // If an output node is under the mouse
         if ( NodeOfItemUnderMouseToDrop.ImageIndex == (int)TreeImageEnum.AddedPc ||
            NodeOfItemUnderMouseToDrop.ImageIndex == (int)TreeImageEnum.OutpAsig )
         {
            e.Effect = DragDropEffects.Copy;
            SbarR( "You can Drop in " + NodeOfItemUnderMouseToDrop.Text );
         }
         else
         {
            e.Effect = DragDropEffects.None;
            SbarR( "Can't drop here" );
         }
      }
      else
      {
         e.Effect = DragDropEffects.None;
         SbarR( "Can't drop here" );
      }
   }


   /// <summary>
   /// Assigns the dragged load to the output under the cursor after checking its power against the
   /// pack limit and confirming replacement of any load already on that output.
   /// </summary>
   private void tvHard_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
   {
      OleDbDataReader dReader = null;
      int maxPower   = 0;
      int loadPower  = 0;
      try
      {

         //Disable tvactAfterSelect
         SkipAfterSelect = true;
         // SkipAfterSelect is set above and cleared in finally, so it stays set only while this
         // drop runs, including the early returns.
         if ( e.Data.GetDataPresent( typeof(int) ) )
         {
            if ( e.Effect == DragDropEffects.Copy )
            {
               //Get the powerPack properties
               cmdSelectPowerPackData.Parameters[ "idPowerPack" ].Value =
                  NodeOfItemUnderMouseToDrop.Parent.Tag;
               // The output node's parent is its power pack, whose column 6 selects the limit
               // below.
               dReader = cmdSelectPowerPackData.ExecuteReader();
               dReader.Read();
               string ppType = dReader.GetString( 6 );
               //Setup max power
               switch ( ppType )
               {
                  // Per-channel limits in watts by pack type: PD404 and PD804 500, PD408 and DCO-4
                  // 1000, PD216 2000; any other type leaves maxPower at 0, so every load with
                  // positive power is refused.
                  case "PD404":
                  case "PD804":
                     maxPower = 500;
                     break;
                  case "PD408":
                  case "DCO-4":
                     maxPower = 1000;
                     break;
                  case "PD216":
                     maxPower = 2000;
                     break;
               }

               dReader.Close();

               //Get the load propreties
               cmdSelectLoadData.Parameters[ "idLoad" ].Value =
                  tvLoads.SelectedNode.Tag;
               // The load id is taken from tvLoads.SelectedNode, which MouseDown selected, not
               // from the drag data.
               dReader = cmdSelectLoadData.ExecuteReader();
               dReader.Read();
               loadPower = dReader.GetInt32( 1 );
               dReader.Close();

               // Example: a 750 W load passes on a PD408 (limit 1000) but is refused on a PD404
               // (limit 500).
               if( loadPower > maxPower )
               {
                  MessageBox.Show(
                     "Load Power = " + loadPower.ToString() + " W \n" +
                     "Is greater than Max Power per Channel (" + maxPower.ToString() + " W) of " + ppType,
                     "Warning",
                     MessageBoxButtons.OK,
                     MessageBoxIcon.Warning );

                  return;
                               
               }

               //If the output is assigned ask if continue
               cmdIsAssignedOutp.Parameters[ "idOutput" ].Value =
                  NodeOfItemUnderMouseToDrop.Tag;
               // ExecuteScalar is cast straight to bool, so the query must return a boolean value
               // for this output.
               if ( ( bool ) cmdIsAssignedOutp.ExecuteScalar() )
               {
                  //show messageBox
                  DialogResult res;
                  // The default button is No, so pressing Enter keeps the existing assignment.
                  res = MessageBox.Show(
                     "This circuit is assigned to a Load. \n" +
                     "Press Yes if you want to assign the dragged load" +
                     "Press No to cancel Drag operation",
                     "Warning",
                     MessageBoxButtons.YesNo,
                     MessageBoxIcon.Warning,
                     MessageBoxDefaultButton.Button2 );

                  //ir the user not confirms return
                  if ( res == DialogResult.No )
                     return;

                  //If the user select yes, remove the load assigned to the circuit
                  //Select the loadident
                  this.cmdSelectLoadFromOutp.Parameters[ "idOutput" ].Value =
                     NodeOfItemUnderMouseToDrop.Tag;
                  // The old load is found before the link is removed, so its Assigned flag can be
                  // cleared and it shows again among unassigned loads.
                  int idLoad = ( int ) this.cmdSelectLoadFromOutp.ExecuteScalar();
                  //Resset the assigned flag respect to idLoad
                  this.cmdUpdateAssignedLoad.Parameters[ "idLoad" ].Value = idLoad;
                  this.cmdUpdateAssignedLoad.Parameters[ "Assigned" ].Value = false;
                  this.cmdUpdateAssignedLoad.ExecuteNonQuery();
                  //Remove the loadoutput relation
                  this.cmdRemoveLoadFromOutp.Parameters[ "idOutput" ].Value =
                     NodeOfItemUnderMouseToDrop.Tag;
                  this.cmdRemoveLoadFromOutp.ExecuteNonQuery();
               }

               //Assign the load to the target circuit
               //Setup Load Assigned parameters
               this.cmdUpdateAssignedLoad.Parameters[ "idLoad" ].Value =
                  tvLoads.SelectedNode.Tag;
               // Three writes make the assignment: the load is flagged assigned, the output is
               // flagged assigned, and a row linking both is inserted.
               this.cmdUpdateAssignedLoad.Parameters[ "Assigned" ].Value = true;
               this.cmdUpdateAssignedLoad.ExecuteNonQuery();

               //Setup Output Assigned parameters
               this.cmdUpdateAssignedOutp.Parameters[ "idOutput" ].Value =
                  NodeOfItemUnderMouseToDrop.Tag;
               this.cmdUpdateAssignedOutp.Parameters[ "Assigned" ].Value = true;
               this.cmdUpdateAssignedOutp.ExecuteNonQuery();

               this.cmdInsertLoadOutp.Parameters[ "idLoad" ].Value =
                  tvLoads.SelectedNode.Tag;
               this.cmdInsertLoadOutp.Parameters[ "idOutput" ].Value =
                  NodeOfItemUnderMouseToDrop.Tag;
               this.cmdInsertLoadOutp.ExecuteNonQuery();

               //Setup the tree
               this.tvHard.SelectedNode = NodeOfItemUnderMouseToDrop;
               // The output node is selected and given the output context menu and assigned image
               // so the tree matches the new state.
               tvHard.ContextMenu = null;
               tvHard.ContextMenu = contextMenuOutp;
               WhereIam = (int)WhereIAm.Outp;
               tvHard.SelectedNode.SelectedImageIndex = (int)SelNodeImageEnum.OutpAsig;
               tvHard.SelectedNode.ImageIndex = (int)TreeImageEnum.OutpAsig;

               if ( !dReader.IsClosed )
                  dReader.Close();
               
               //Remove the unassigned load
               FillUnasignedLoadTree( tvLoads );
            }
         }

         SbarR( "Ready" );

      }
      catch( Exception er )
      {
         ShowError( "Error Dropping Unassigned Load", er );
      }
      finally
      {
         //Enable tvact
         this.SkipAfterSelect = false;

         if ( dReader != null && dReader.IsClosed == false )
            dReader.Close();

         if ( dReader != null )
            dReader.Dispose();
      }

   }


   /// <summary>
   /// Accepts int payloads only while the switch list holds fewer than 24 loads.
   /// </summary>
   private void lv_sp_Loads_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
   {
      //Test if the data type is allowed 
      if( !e.Data.GetDataPresent( typeof(int) ) )
      {
         e.Effect = DragDropEffects.None;
         SbarR( "Non correct data present" );
         return;
      }

      //If there are 24 Loads assigned
      if ( this.lv_sp_Loads.Items.Count == 24 )
      {
         e.Effect = DragDropEffects.None;
         SbarR( "There are 24 Loads assigned. Can't assign any more" );
      }
      else
      {
         //If there is room for more Loads, allow the drop
         e.Effect = DragDropEffects.Copy;
         SbarR( "You can Drop here " );
      }

   }


   /// <summary>
   /// Adds the dropped load id to the selected switch's list, rejecting an id whose Tag is already
   /// in it.
   /// </summary>
   private void lv_sp_Loads_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
   {
      OleDbDataReader dReader = null;
      try
      {
         if ( e.Data.GetDataPresent( typeof(int) ) )
         {
            if ( e.Effect == DragDropEffects.Copy )
            {
               //Get the data passed
               int idLoad = ( int ) e.Data.GetData( typeof(int) );

               //check if the load assigned to the selected switch already exists
               foreach( ListViewItem l in this.lv_sp_Loads.Items )
               {
                  // Each list item's Tag must be an int load id, otherwise this cast throws.
                  if ( ( int ) l.Tag == idLoad )
                  {
                     MessageBox.Show( 
                        "The load is assigned to selected switch", 
                        "Warning",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk );
                     return;
                  }
               }
 
               //Add the load to the list
               this.cmdSelectLoadPath.Parameters[ "idLoad" ].Value = idLoad;
               // The open reader is handed to AddOneLoadToList; the finally block closes and
               // disposes it afterwards.
               dReader = cmdSelectLoadPath.ExecuteReader();
               this.AddOneLoadToList( dReader, idLoad );
               EnableUpdate();
               this.cmd_sp_RemoveLoad.Enabled = true;
            }

            SbarR( "Ready" );

         }
         else
         {
            SbarR( "Non valid data" );
         }
      }
      catch( Exception er )
      {
         ShowError( "Error Dropping Unassigned Load", er );
      }
      finally
      {
         if ( dReader != null && dReader.IsClosed == false )
            dReader.Close();

         if ( dReader != null )
            dReader.Dispose();
      }
   }


   /// <summary>
   /// Reads the selected switch's row before the menu shows: Clear Program is enabled only when
   /// column 2 is non-zero, and Paste only when a switch has been copied.
   /// </summary>
   private void contextMenuSwitch_Popup( object sender, System.EventArgs e )
   {
      OleDbDataReader dReader = null;
      try
      {
         this.cmdSelectSwitchData.Parameters[ "idSwitch" ].Value =
            tvact.SelectedNode.Tag;
         dReader = this.cmdSelectSwitchData.ExecuteReader();
         dReader.Read();
         // Column 2 must hold a byte; any other type makes GetByte throw and the catch reports it.
         byte program = dReader.GetByte( 2 );
         dReader.Close();

         //If the switch isn't programmed disable the Clear Program option
         if ( program == 0 )
            mnuSw_ClearProgram.Enabled = false;
         else
            mnuSw_ClearProgram.Enabled = true;

         
         if ( this.CopySwitch == null )
            this.mnuPasteSwitch.Enabled = false;
         else
            this.mnuPasteSwitch.Enabled = true;

     }
      catch( Exception er )
      {
         ShowError( "Error preparing Switch Context Menu", er );
      }
      finally
      {
         if ( dReader != null && dReader.IsClosed == false )
            dReader.Close();

         if ( dReader != null )
            dReader.Dispose();
      }
   }
}
}
