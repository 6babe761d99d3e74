using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace CALROREX
{
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		#region InitializeComponent
        //Required method for Designer support - do not modify
        //the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMenuPpal));
            this.mnu_Ppal = new System.Windows.Forms.MainMenu(this.components);
            this.mnu_File = new System.Windows.Forms.MenuItem();
            this.mnuFile_NewProject = new System.Windows.Forms.MenuItem();
            this.mnuFile_OpenProject = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuFile_SaveAs = new System.Windows.Forms.MenuItem();
            this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.mnuFile_CloseProject = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnu_Exit = new System.Windows.Forms.MenuItem();
            this.mnu_View = new System.Windows.Forms.MenuItem();
            this.mnu_StatusBar = new System.Windows.Forms.MenuItem();
            this.mnu_ToolBar = new System.Windows.Forms.MenuItem();
            this.mnuReports = new System.Windows.Forms.MenuItem();
            this.mnu_BillOfMaterials = new System.Windows.Forms.MenuItem();
            this.mnuLoadsReport = new System.Windows.Forms.MenuItem();
            this.mnuPanelReport = new System.Windows.Forms.MenuItem();
            this.mnuStationReport = new System.Windows.Forms.MenuItem();
            this.mnuDiagnostics = new System.Windows.Forms.MenuItem();
            this.mnu_COMPort = new System.Windows.Forms.MenuItem();
            this.mnuCommands = new System.Windows.Forms.MenuItem();
            this.mnuModemComunication = new System.Windows.Forms.MenuItem();
            this.mnu_Help = new System.Windows.Forms.MenuItem();
            this.mnu_About = new System.Windows.Forms.MenuItem();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.statusBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.daProject = new System.Data.OleDb.OleDbDataAdapter();
            this.oleDbDeleteCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbInsertCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleDbUpdateCommand1 = new System.Data.OleDb.OleDbCommand();
            this.daOutp = new System.Data.OleDb.OleDbDataAdapter();
            this.oleDbDeleteCommand5 = new System.Data.OleDb.OleDbCommand();
            this.oleDbInsertCommand5 = new System.Data.OleDb.OleDbCommand();
            this.oleDbSelectCommand5 = new System.Data.OleDb.OleDbCommand();
            this.oleDbUpdateCommand5 = new System.Data.OleDb.OleDbCommand();
            this.toolBar = new System.Windows.Forms.ToolBar();
            this.tbNew = new System.Windows.Forms.ToolBarButton();
            this.tbOpenProj = new System.Windows.Forms.ToolBarButton();
            this.tbCloseProj = new System.Windows.Forms.ToolBarButton();
            this.toolBarSeparator1 = new System.Windows.Forms.ToolBarButton();
            this.tbRemove = new System.Windows.Forms.ToolBarButton();
            this.tbProperties = new System.Windows.Forms.ToolBarButton();
            this.imageListToolBar = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuTbOpen = new System.Windows.Forms.ContextMenu();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tbUbication = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tvProject = new System.Windows.Forms.TreeView();
            this.contextMenuTreeView = new System.Windows.Forms.ContextMenu();
            this.mnuTv_NewProject = new System.Windows.Forms.MenuItem();
            this.mnuTv_OpenProject = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnuTv_CloseProject = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuTv_Sorted = new System.Windows.Forms.MenuItem();
            this.tbHardware = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tvHard = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.contextMenuRoom = new System.Windows.Forms.ContextMenu();
            this.mnuRm_AddStation = new System.Windows.Forms.MenuItem();
            this.mnu_PSC08 = new System.Windows.Forms.MenuItem();
            this.mnu_sa = new System.Windows.Forms.MenuItem();
            this.mnu_saFCP02 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mnu_saFCP06 = new System.Windows.Forms.MenuItem();
            this.mnu_saFCP08 = new System.Windows.Forms.MenuItem();
            this.mnu_ca = new System.Windows.Forms.MenuItem();
            this.mnu_caPs01 = new System.Windows.Forms.MenuItem();
            this.mnu_caPs02 = new System.Windows.Forms.MenuItem();
            this.mnu_caPs03 = new System.Windows.Forms.MenuItem();
            this.mnu_caPs04 = new System.Windows.Forms.MenuItem();
            this.mnu_caPs05 = new System.Windows.Forms.MenuItem();
            this.mnu_PSC16 = new System.Windows.Forms.MenuItem();
            this.mnuPSC16_FCP10 = new System.Windows.Forms.MenuItem();
            this.mnuPSC16_FCP12 = new System.Windows.Forms.MenuItem();
            this.mnuPSC16_FCP14 = new System.Windows.Forms.MenuItem();
            this.mnuPSC16_FCP16 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.mnu_DCI16 = new System.Windows.Forms.MenuItem();
            this.mnuRm_AddLoad = new System.Windows.Forms.MenuItem();
            this.menuItem25 = new System.Windows.Forms.MenuItem();
            this.mnuCopyRoom = new System.Windows.Forms.MenuItem();
            this.mnuPasteStation = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.mnuRm_Rename = new System.Windows.Forms.MenuItem();
            this.mnuRm_Remove = new System.Windows.Forms.MenuItem();
            this.contextMenuStation = new System.Windows.Forms.ContextMenu();
            this.mnuSt_Rename = new System.Windows.Forms.MenuItem();
            this.mnuSt_Remove = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.mnuCopyStation = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.mnuSt_GenerateThisStation = new System.Windows.Forms.MenuItem();
            this.menuItem34 = new System.Windows.Forms.MenuItem();
            this.mnuSt_Properties = new System.Windows.Forms.MenuItem();
            this.contextMenuPowerPack = new System.Windows.Forms.ContextMenu();
            this.mnuPp_Rename = new System.Windows.Forms.MenuItem();
            this.mnuPp_Remove = new System.Windows.Forms.MenuItem();
            this.menuItem37 = new System.Windows.Forms.MenuItem();
            this.mnuPp_Properties = new System.Windows.Forms.MenuItem();
            this.contextMenuSwitch = new System.Windows.Forms.ContextMenu();
            this.mnuSw_SwitchProgramming = new System.Windows.Forms.MenuItem();
            this.mnuSw_ClearProgram = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.mnuCopySwitch = new System.Windows.Forms.MenuItem();
            this.mnuPasteSwitch = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.mnuSw_Rename = new System.Windows.Forms.MenuItem();
            this.daStation = new System.Data.OleDb.OleDbDataAdapter();
            this.oleDbDeleteCommand6 = new System.Data.OleDb.OleDbCommand();
            this.oleDbInsertCommand6 = new System.Data.OleDb.OleDbCommand();
            this.oleDbSelectCommand6 = new System.Data.OleDb.OleDbCommand();
            this.oleDbUpdateCommand6 = new System.Data.OleDb.OleDbCommand();
            this.daLoad = new System.Data.OleDb.OleDbDataAdapter();
            this.oleDbDeleteCommand2 = new System.Data.OleDb.OleDbCommand();
            this.oleDbInsertCommand2 = new System.Data.OleDb.OleDbCommand();
            this.oleDbSelectCommand2 = new System.Data.OleDb.OleDbCommand();
            this.oleDbUpdateCommand2 = new System.Data.OleDb.OleDbCommand();
            this.daSwitch = new System.Data.OleDb.OleDbDataAdapter();
            this.oleDbDeleteCommand3 = new System.Data.OleDb.OleDbCommand();
            this.oleDbInsertCommand3 = new System.Data.OleDb.OleDbCommand();
            this.oleDbSelectCommand3 = new System.Data.OleDb.OleDbCommand();
            this.oleDbUpdateCommand3 = new System.Data.OleDb.OleDbCommand();
            this.cmdUpdateSwitchName = new System.Data.OleDb.OleDbCommand();
            this.cmdUpdateStationName = new System.Data.OleDb.OleDbCommand();
            this.cmdUpdateProjectName = new System.Data.OleDb.OleDbCommand();
            this.cmdUpdateLoadName = new System.Data.OleDb.OleDbCommand();
            this.cmdUpdateOutpName = new System.Data.OleDb.OleDbCommand();
            this.contextMenuOutp = new System.Windows.Forms.ContextMenu();
            this.mnuOut_AssignLoad = new System.Windows.Forms.MenuItem();
            this.mnu_UnassignLoad = new System.Windows.Forms.MenuItem();
            this.menuItem47 = new System.Windows.Forms.MenuItem();
            this.mnuOut_Rename = new System.Windows.Forms.MenuItem();
            this.menuItem49 = new System.Windows.Forms.MenuItem();
            this.mnuOut_Properties = new System.Windows.Forms.MenuItem();
            this.oleDbSelectCommand4 = new System.Data.OleDb.OleDbCommand();
            this.oleDbInsertCommand4 = new System.Data.OleDb.OleDbCommand();
            this.oleDbUpdateCommand4 = new System.Data.OleDb.OleDbCommand();
            this.oleDbDeleteCommand4 = new System.Data.OleDb.OleDbCommand();
            this.daFloor = new System.Data.OleDb.OleDbDataAdapter();
            this.oleDbSelectCommand7 = new System.Data.OleDb.OleDbCommand();
            this.oleDbInsertCommand7 = new System.Data.OleDb.OleDbCommand();
            this.oleDbUpdateCommand7 = new System.Data.OleDb.OleDbCommand();
            this.oleDbDeleteCommand7 = new System.Data.OleDb.OleDbCommand();
            this.daRoom = new System.Data.OleDb.OleDbDataAdapter();
            this.contextMenuFloor = new System.Windows.Forms.ContextMenu();
            this.mnuFl_AddRoom = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.mnuCopyFloor = new System.Windows.Forms.MenuItem();
            this.mnuPasteRoom = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.mnuFl_Rename = new System.Windows.Forms.MenuItem();
            this.mnuFl_Remove = new System.Windows.Forms.MenuItem();
            this.contextMenuProject = new System.Windows.Forms.ContextMenu();
            this.mnuPr_AddFloor = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.mnuPasteFloor = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.mnuPr_Rename = new System.Windows.Forms.MenuItem();
            this.mnuPr_Remove = new System.Windows.Forms.MenuItem();
            this.mnuPr_Close = new System.Windows.Forms.MenuItem();
            this.menuItem51 = new System.Windows.Forms.MenuItem();
            this.mnuPr_Properties = new System.Windows.Forms.MenuItem();
            this.cmdUpdateFloorName = new System.Data.OleDb.OleDbCommand();
            this.cmdUpdateRoomName = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectProjectProp = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectStationData = new System.Data.OleDb.OleDbCommand();
            this.contextMenuLoad = new System.Windows.Forms.ContextMenu();
            this.mnuLd_Rename = new System.Windows.Forms.MenuItem();
            this.mnuLd_Remove = new System.Windows.Forms.MenuItem();
            this.menuItem42 = new System.Windows.Forms.MenuItem();
            this.mnuLd_Properties = new System.Windows.Forms.MenuItem();
            this.daPowerPack = new System.Data.OleDb.OleDbDataAdapter();
            this.oleDbDeleteCommand8 = new System.Data.OleDb.OleDbCommand();
            this.oleDbInsertCommand8 = new System.Data.OleDb.OleDbCommand();
            this.oleDbSelectCommand8 = new System.Data.OleDb.OleDbCommand();
            this.oleDbUpdateCommand8 = new System.Data.OleDb.OleDbCommand();
            this.cmdUpdatePowerpackName = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectPowerPackData = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectLoadData = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectSwitchData = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectOutpData = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectLoadFromOutp = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectOutpFromLoad = new System.Data.OleDb.OleDbCommand();
            this.cmdInsertLoadOutp = new System.Data.OleDb.OleDbCommand();
            this.cmdDeleteLoadOutp = new System.Data.OleDb.OleDbCommand();
            this.COUNTPowerPacks = new System.Data.OleDb.OleDbCommand();
            this.COUNTStations = new System.Data.OleDb.OleDbCommand();
            this.COUNT_PD804 = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectHardPowerPacks = new System.Data.OleDb.OleDbCommand();
            this.contextMenuProjHardware = new System.Windows.Forms.ContextMenu();
            this.mnu_AddPPack = new System.Windows.Forms.MenuItem();
            this.mnu_Add_PD404 = new System.Windows.Forms.MenuItem();
            this.mnu_Add_PD408 = new System.Windows.Forms.MenuItem();
            this.mnu_Add_PD804 = new System.Windows.Forms.MenuItem();
            this.mnu_Add_PD216 = new System.Windows.Forms.MenuItem();
            this.menuItem20 = new System.Windows.Forms.MenuItem();
            this.mnu_Add_DC04 = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbcActions = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel6 = new System.Windows.Forms.Panel();
            this.lvProp = new System.Windows.Forms.ListView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel7 = new System.Windows.Forms.Panel();
            this.tvLoads = new System.Windows.Forms.TreeView();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.panel8 = new System.Windows.Forms.Panel();
            this.lv_sp_Loads = new System.Windows.Forms.ListView();
            this.gbx_sp_Rate = new System.Windows.Forms.GroupBox();
            this.opt_sp_Rate_Sec = new System.Windows.Forms.RadioButton();
            this.updn_sp_Rate = new System.Windows.Forms.NumericUpDown();
            this.opt_sp_Rate_Min = new System.Windows.Forms.RadioButton();
            this.cmd_sp_AddLoad = new System.Windows.Forms.Button();
            this.gbx_sp_Options = new System.Windows.Forms.GroupBox();
            this.chk_sp_SoftSwitch = new System.Windows.Forms.CheckBox();
            this.chk_sp_Dimmable = new System.Windows.Forms.CheckBox();
            this.chk_sp_Global = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbx_sp_Function = new System.Windows.Forms.ComboBox();
            this.lbl_sp_SwitchPath = new System.Windows.Forms.Label();
            this.lblList = new System.Windows.Forms.Label();
            this.cmd_sp_RemoveLoad = new System.Windows.Forms.Button();
            this.gbx_sp_ExtLevel = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.updn_sp_ExtLevel = new System.Windows.Forms.NumericUpDown();
            this.gbx_sp_Preset = new System.Windows.Forms.GroupBox();
            this.updn_sp_Preset = new System.Windows.Forms.NumericUpDown();
            this.cmd_sp_Update = new System.Windows.Forms.Button();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.panel9 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmdGenerateSystemFile = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.progressBarDownload = new System.Windows.Forms.ProgressBar();
            this.cmdDownLoad = new System.Windows.Forms.Button();
            this.cmdClear = new System.Windows.Forms.Button();
            this.cmdAll = new System.Windows.Forms.Button();
            this.lvDownload = new System.Windows.Forms.ListView();
            this.StNumber = new System.Windows.Forms.ColumnHeader();
            this.State = new System.Windows.Forms.ColumnHeader();
            this.contextMenuCommands = new System.Windows.Forms.ContextMenu();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lvRelations = new System.Windows.Forms.ListView();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cmdUpdateAssignedLoad = new System.Data.OleDb.OleDbCommand();
            this.cmdUpdateAssignedOutp = new System.Data.OleDb.OleDbCommand();
            this.cmdIsAssignedOutp = new System.Data.OleDb.OleDbCommand();
            this.cmdRemoveLoadFromOutp = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectRelatedLoads = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectRelatedOutp = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectExcludedLoads = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectLoadsAssignedToSwitch = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectSwitchRate = new System.Data.OleDb.OleDbCommand();
            this.cmdInsertSwitchRate = new System.Data.OleDb.OleDbCommand();
            this.cmdUpdateSwitchRate = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectLoadPath = new System.Data.OleDb.OleDbCommand();
            this.cmdIsLoadAssignedToSwitch = new System.Data.OleDb.OleDbCommand();
            this.cmdInsertSwitchLoad = new System.Data.OleDb.OleDbCommand();
            this.cmdIsExcludedLoadAssignedToSwitch = new System.Data.OleDb.OleDbCommand();
            this.cmdInsertExcludedSwitchLoad = new System.Data.OleDb.OleDbCommand();
            this.cmdRemoveSwitchLoad = new System.Data.OleDb.OleDbCommand();
            this.cmdRemoveSwitchExcludedLoad = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectLoadAssignedToCircuit = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectCircuitAsignedToLoad = new System.Data.OleDb.OleDbCommand();
            this.COUNTNumberOfLoads = new System.Data.OleDb.OleDbCommand();
            this.COUNTNumberOfExcludedLoads = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectAllLoadsByte = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectAllExcludedLoadsByte = new System.Data.OleDb.OleDbCommand();
            this.opnFile = new System.Windows.Forms.OpenFileDialog();
            this.cmdSelectPriceList = new System.Data.OleDb.OleDbCommand();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdSelectPassword = new System.Data.OleDb.OleDbCommand();
            this.cmdUpdatePassword = new System.Data.OleDb.OleDbCommand();
            this.saveFile = new System.Windows.Forms.SaveFileDialog();
            this.cmdSelectStationNumbers = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectBoxNum = new System.Data.OleDb.OleDbCommand();
            this.COUNT_UnnasignedLoads = new System.Data.OleDb.OleDbCommand();
            this.COUNT_StationUnassignedLoads = new System.Data.OleDb.OleDbCommand();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.cmdSelectSwitchLoads = new System.Data.OleDb.OleDbCommand();
            this.cmdSelectSwitchExcludedLoads = new System.Data.OleDb.OleDbCommand();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            this.panel3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tbUbication.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tbHardware.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tbcActions.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel6.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel7.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel8.SuspendLayout();
            this.gbx_sp_Rate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updn_sp_Rate)).BeginInit();
            this.gbx_sp_Options.SuspendLayout();
            this.gbx_sp_ExtLevel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updn_sp_ExtLevel)).BeginInit();
            this.gbx_sp_Preset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updn_sp_Preset)).BeginInit();
            this.tabPage4.SuspendLayout();
            this.panel9.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // mnu_Ppal
            // 
            this.mnu_Ppal.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_File,
            this.mnu_View,
            this.mnuReports,
            this.mnuDiagnostics,
            this.mnu_Help});
            // 
            // mnu_File
            // 
            this.mnu_File.Index = 0;
            this.mnu_File.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFile_NewProject,
            this.mnuFile_OpenProject,
            this.menuItem1,
            this.mnuFile_SaveAs,
            this.menuItem18,
            this.mnuFile_CloseProject,
            this.menuItem3,
            this.mnu_Exit});
            resources.ApplyResources(this.mnu_File, "mnu_File");
            this.mnu_File.Select += new System.EventHandler(this.SelectElement);
            this.mnu_File.Popup += new System.EventHandler(this.mnu_File_Popup);
            // 
            // mnuFile_NewProject
            // 
            this.mnuFile_NewProject.Index = 0;
            resources.ApplyResources(this.mnuFile_NewProject, "mnuFile_NewProject");
            this.mnuFile_NewProject.Select += new System.EventHandler(this.SelectElement);
            this.mnuFile_NewProject.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnuFile_OpenProject
            // 
            this.mnuFile_OpenProject.Index = 1;
            resources.ApplyResources(this.mnuFile_OpenProject, "mnuFile_OpenProject");
            this.mnuFile_OpenProject.Select += new System.EventHandler(this.SelectElement);
            this.mnuFile_OpenProject.Click += new System.EventHandler(this.mnuFile_OpenProject_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 2;
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // mnuFile_SaveAs
            // 
            this.mnuFile_SaveAs.Index = 3;
            resources.ApplyResources(this.mnuFile_SaveAs, "mnuFile_SaveAs");
            this.mnuFile_SaveAs.Click += new System.EventHandler(this.mnuFile_SaveAs_Click);
            // 
            // menuItem18
            // 
            this.menuItem18.Index = 4;
            resources.ApplyResources(this.menuItem18, "menuItem18");
            // 
            // mnuFile_CloseProject
            // 
            this.mnuFile_CloseProject.Index = 5;
            resources.ApplyResources(this.mnuFile_CloseProject, "mnuFile_CloseProject");
            this.mnuFile_CloseProject.Select += new System.EventHandler(this.SelectElement);
            this.mnuFile_CloseProject.Click += new System.EventHandler(this.CloseProject_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 6;
            resources.ApplyResources(this.menuItem3, "menuItem3");
            // 
            // mnu_Exit
            // 
            this.mnu_Exit.Index = 7;
            resources.ApplyResources(this.mnu_Exit, "mnu_Exit");
            this.mnu_Exit.Select += new System.EventHandler(this.SelectElement);
            this.mnu_Exit.Click += new System.EventHandler(this.mnu_Exit_Click);
            // 
            // mnu_View
            // 
            this.mnu_View.Index = 1;
            this.mnu_View.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_StatusBar,
            this.mnu_ToolBar});
            this.mnu_View.MergeOrder = 10;
            resources.ApplyResources(this.mnu_View, "mnu_View");
            this.mnu_View.Select += new System.EventHandler(this.SelectElement);
            this.mnu_View.Popup += new System.EventHandler(this.mnu_View_Popup);
            // 
            // mnu_StatusBar
            // 
            this.mnu_StatusBar.Checked = true;
            this.mnu_StatusBar.Index = 0;
            resources.ApplyResources(this.mnu_StatusBar, "mnu_StatusBar");
            this.mnu_StatusBar.Select += new System.EventHandler(this.SelectElement);
            this.mnu_StatusBar.Click += new System.EventHandler(this.mnu_StatusBar_Click);
            // 
            // mnu_ToolBar
            // 
            this.mnu_ToolBar.Checked = true;
            this.mnu_ToolBar.Index = 1;
            resources.ApplyResources(this.mnu_ToolBar, "mnu_ToolBar");
            this.mnu_ToolBar.Select += new System.EventHandler(this.SelectElement);
            this.mnu_ToolBar.Click += new System.EventHandler(this.mnu_ToolBar_Click);
            // 
            // mnuReports
            // 
            resources.ApplyResources(this.mnuReports, "mnuReports");
            this.mnuReports.Index = 2;
            this.mnuReports.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_BillOfMaterials,
            this.mnuLoadsReport,
            this.mnuPanelReport,
            this.mnuStationReport});
            // 
            // mnu_BillOfMaterials
            // 
            this.mnu_BillOfMaterials.Index = 0;
            resources.ApplyResources(this.mnu_BillOfMaterials, "mnu_BillOfMaterials");
            this.mnu_BillOfMaterials.Click += new System.EventHandler(this.mnu_BillOfMaterials_Click);
            // 
            // mnuLoadsReport
            // 
            this.mnuLoadsReport.Index = 1;
            resources.ApplyResources(this.mnuLoadsReport, "mnuLoadsReport");
            this.mnuLoadsReport.Click += new System.EventHandler(this.mnuLoadsReport_Click);
            // 
            // mnuPanelReport
            // 
            this.mnuPanelReport.Index = 2;
            resources.ApplyResources(this.mnuPanelReport, "mnuPanelReport");
            this.mnuPanelReport.Click += new System.EventHandler(this.mnuPanelReport_Click);
            // 
            // mnuStationReport
            // 
            this.mnuStationReport.Index = 3;
            resources.ApplyResources(this.mnuStationReport, "mnuStationReport");
            this.mnuStationReport.Click += new System.EventHandler(this.mnuStationReport_Click);
            // 
            // mnuDiagnostics
            // 
            this.mnuDiagnostics.Index = 3;
            this.mnuDiagnostics.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_COMPort,
            this.mnuCommands,
            this.mnuModemComunication});
            resources.ApplyResources(this.mnuDiagnostics, "mnuDiagnostics");
            this.mnuDiagnostics.Popup += new System.EventHandler(this.mnuDiagnostics_Popup);
            // 
            // mnu_COMPort
            // 
            this.mnu_COMPort.Index = 0;
            resources.ApplyResources(this.mnu_COMPort, "mnu_COMPort");
            this.mnu_COMPort.Click += new System.EventHandler(this.mnu_COMPort_Click);
            // 
            // mnuCommands
            // 
            resources.ApplyResources(this.mnuCommands, "mnuCommands");
            this.mnuCommands.Index = 1;
            this.mnuCommands.Click += new System.EventHandler(this.mnuCommands_Click);
            // 
            // mnuModemComunication
            // 
            this.mnuModemComunication.Index = 2;
            resources.ApplyResources(this.mnuModemComunication, "mnuModemComunication");
            this.mnuModemComunication.Click += new System.EventHandler(this.mnuModemComunication_Click);
            // 
            // mnu_Help
            // 
            this.mnu_Help.Index = 4;
            this.mnu_Help.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_About});
            this.mnu_Help.MergeOrder = 30;
            resources.ApplyResources(this.mnu_Help, "mnu_Help");
            this.mnu_Help.Select += new System.EventHandler(this.SelectElement);
            // 
            // mnu_About
            // 
            this.mnu_About.Index = 0;
            resources.ApplyResources(this.mnu_About, "mnu_About");
            this.mnu_About.Select += new System.EventHandler(this.SelectElement);
            this.mnu_About.Click += new System.EventHandler(this.mnu_About_Click);
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Name = "statusBar";
            this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel,
            this.statusBarPanel1});
            this.statusBar.ShowPanels = true;
            // 
            // statusBarPanel
            // 
            resources.ApplyResources(this.statusBarPanel, "statusBarPanel");
            // 
            // statusBarPanel1
            // 
            resources.ApplyResources(this.statusBarPanel1, "statusBarPanel1");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "prj.jpg");
            this.imageList1.Images.SetKeyName(1, "Floor.ico");
            this.imageList1.Images.SetKeyName(2, "Room.ico");
            this.imageList1.Images.SetKeyName(3, "Station.ico");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            this.imageList1.Images.SetKeyName(7, "");
            this.imageList1.Images.SetKeyName(8, "");
            this.imageList1.Images.SetKeyName(9, "");
            this.imageList1.Images.SetKeyName(10, "");
            this.imageList1.Images.SetKeyName(11, "");
            this.imageList1.Images.SetKeyName(12, "");
            this.imageList1.Images.SetKeyName(13, "");
            this.imageList1.Images.SetKeyName(14, "");
            // 
            // daProject
            // 
            this.daProject.DeleteCommand = this.oleDbDeleteCommand1;
            this.daProject.InsertCommand = this.oleDbInsertCommand1;
            this.daProject.SelectCommand = this.oleDbSelectCommand1;
            this.daProject.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "Project", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("ProjectName", "ProjectName"),
                        new System.Data.Common.DataColumnMapping("Properties", "Properties")})});
            this.daProject.UpdateCommand = this.oleDbUpdateCommand1;
            // 
            // oleDbDeleteCommand1
            // 
            this.oleDbDeleteCommand1.CommandText = "DELETE FROM Project WHERE (ProjectName = ?)";
            this.oleDbDeleteCommand1.Connection = this.oleDbConnection1;
            this.oleDbDeleteCommand1.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Original_ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ProjectName", System.Data.DataRowVersion.Original, null)});
            // 
            // oleDbConnection1
            // 
            this.oleDbConnection1.ConnectionString = resources.GetString("oleDbConnection1.ConnectionString");
            // 
            // oleDbInsertCommand1
            // 
            this.oleDbInsertCommand1.CommandText = "INSERT INTO Project(ProjectName, Properties) VALUES (?, ?)";
            this.oleDbInsertCommand1.Connection = this.oleDbConnection1;
            this.oleDbInsertCommand1.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName"),
            new System.Data.OleDb.OleDbParameter("Properties", System.Data.OleDb.OleDbType.VarWChar, 0, "Properties")});
            // 
            // oleDbSelectCommand1
            // 
            this.oleDbSelectCommand1.CommandText = "SELECT ProjectName, Properties FROM Project";
            this.oleDbSelectCommand1.Connection = this.oleDbConnection1;
            // 
            // oleDbUpdateCommand1
            // 
            this.oleDbUpdateCommand1.CommandText = "UPDATE Project SET Properties = ?, ProjectName = ? WHERE (ProjectName = ?)";
            this.oleDbUpdateCommand1.Connection = this.oleDbConnection1;
            this.oleDbUpdateCommand1.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Properties", System.Data.OleDb.OleDbType.VarWChar, 0, "Properties"),
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName"),
            new System.Data.OleDb.OleDbParameter("Original_ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ProjectName", System.Data.DataRowVersion.Original, null)});
            // 
            // daOutp
            // 
            this.daOutp.DeleteCommand = this.oleDbDeleteCommand5;
            this.daOutp.InsertCommand = this.oleDbInsertCommand5;
            this.daOutp.SelectCommand = this.oleDbSelectCommand5;
            this.daOutp.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "Outp", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("IdOutput", "IdOutput"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("Properties", "Properties"),
                        new System.Data.Common.DataColumnMapping("IdLoad", "IdLoad")})});
            this.daOutp.UpdateCommand = this.oleDbUpdateCommand5;
            // 
            // oleDbDeleteCommand5
            // 
            this.oleDbDeleteCommand5.CommandText = "DELETE FROM Outp WHERE (IdOutput = ?)";
            this.oleDbDeleteCommand5.Connection = this.oleDbConnection1;
            this.oleDbDeleteCommand5.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idOutput", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idOutput", System.Data.DataRowVersion.Original, null)});
            // 
            // oleDbInsertCommand5
            // 
            this.oleDbInsertCommand5.CommandText = "INSERT INTO Outp (idPowerPack, Name, CRNumber, OutputNum, BreakerNum, BreakerPhase" +
                ", Comments, Assigned) VALUES (?, ?, ?, ?, ?, ?, ?, ?)";
            this.oleDbInsertCommand5.Connection = this.oleDbConnection1;
            this.oleDbInsertCommand5.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idPowerPack", System.Data.OleDb.OleDbType.Integer, 0, "idPowerPack"),
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("CRNumber", System.Data.OleDb.OleDbType.VarWChar, 50, "CRNumber"),
            new System.Data.OleDb.OleDbParameter("OutputNum", System.Data.OleDb.OleDbType.Integer, 0, "OutputNum"),
            new System.Data.OleDb.OleDbParameter("BreakerNum", System.Data.OleDb.OleDbType.Integer, 0, "BreakerNum"),
            new System.Data.OleDb.OleDbParameter("BreakerPhase", System.Data.OleDb.OleDbType.VarWChar, 50, "BreakerPhase"),
            new System.Data.OleDb.OleDbParameter("Comments", System.Data.OleDb.OleDbType.VarWChar, 0, "Comments"),
            new System.Data.OleDb.OleDbParameter("Assigned", System.Data.OleDb.OleDbType.Boolean, 2, "Assigned")});
            // 
            // oleDbSelectCommand5
            // 
            this.oleDbSelectCommand5.CommandText = "SELECT idOutput, Name, CRNumber, OutputNum, BreakerNum, BreakerPhase, Comments, A" +
                "ssigned FROM Outp WHERE (idPowerPack = ?)";
            this.oleDbSelectCommand5.Connection = this.oleDbConnection1;
            this.oleDbSelectCommand5.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idPowerPack", System.Data.OleDb.OleDbType.Integer, 0, "idPowerPack")});
            // 
            // oleDbUpdateCommand5
            // 
            this.oleDbUpdateCommand5.CommandText = "UPDATE Outp SET idPowerPack = ?, Name = ?, CRNumber = ?, OutputNum = ?, Breaker" +
                "Num = ?, BreakerPhase = ?, Comments = ?, Assigned = ? WHERE (idOutput = ?)";
            this.oleDbUpdateCommand5.Connection = this.oleDbConnection1;
            this.oleDbUpdateCommand5.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idPowerPack", System.Data.OleDb.OleDbType.Integer, 0, "idPowerPack"),
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("CRNumber", System.Data.OleDb.OleDbType.VarWChar, 50, "CRNumber"),
            new System.Data.OleDb.OleDbParameter("OutputNum", System.Data.OleDb.OleDbType.Integer, 0, "OutputNum"),
            new System.Data.OleDb.OleDbParameter("BreakerNum", System.Data.OleDb.OleDbType.Integer, 0, "BreakerNum"),
            new System.Data.OleDb.OleDbParameter("BreakerPhase", System.Data.OleDb.OleDbType.VarWChar, 50, "BreakerPhase"),
            new System.Data.OleDb.OleDbParameter("Comments", System.Data.OleDb.OleDbType.VarWChar, 0, "Comments"),
            new System.Data.OleDb.OleDbParameter("Assigned", System.Data.OleDb.OleDbType.Boolean, 2, "Assigned"),
            new System.Data.OleDb.OleDbParameter("idOutput", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idOutput", System.Data.DataRowVersion.Original, null)});
            // 
            // toolBar
            // 
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbNew,
            this.tbOpenProj,
            this.tbCloseProj,
            this.toolBarSeparator1,
            this.tbRemove,
            this.tbProperties});
            this.toolBar.ImageList = this.imageListToolBar;
            this.toolBar.Name = "toolBar";
            this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            // 
            // tbNew
            // 
            resources.ApplyResources(this.tbNew, "tbNew");
            // 
            // tbOpenProj
            // 
            resources.ApplyResources(this.tbOpenProj, "tbOpenProj");
            // 
            // tbCloseProj
            // 
            resources.ApplyResources(this.tbCloseProj, "tbCloseProj");
            // 
            // toolBarSeparator1
            // 
            resources.ApplyResources(this.toolBarSeparator1, "toolBarSeparator1");
            // 
            // tbRemove
            // 
            resources.ApplyResources(this.tbRemove, "tbRemove");
            // 
            // tbProperties
            // 
            resources.ApplyResources(this.tbProperties, "tbProperties");
            // 
            // imageListToolBar
            // 
            this.imageListToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolBar.ImageStream")));
            this.imageListToolBar.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListToolBar.Images.SetKeyName(0, "");
            this.imageListToolBar.Images.SetKeyName(1, "");
            this.imageListToolBar.Images.SetKeyName(2, "");
            this.imageListToolBar.Images.SetKeyName(3, "");
            this.imageListToolBar.Images.SetKeyName(4, "");
            this.imageListToolBar.Images.SetKeyName(5, "");
            this.imageListToolBar.Images.SetKeyName(6, "");
            this.imageListToolBar.Images.SetKeyName(7, "");
            this.imageListToolBar.Images.SetKeyName(8, "");
            this.imageListToolBar.Images.SetKeyName(9, "");
            this.imageListToolBar.Images.SetKeyName(10, "");
            this.imageListToolBar.Images.SetKeyName(11, "");
            this.imageListToolBar.Images.SetKeyName(12, "");
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.tabControl1);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tbUbication);
            this.tabControl1.Controls.Add(this.tbHardware);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tbUbication
            // 
            this.tbUbication.Controls.Add(this.panel4);
            resources.ApplyResources(this.tbUbication, "tbUbication");
            this.tbUbication.Name = "tbUbication";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tvProject);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // tvProject
            // 
            this.tvProject.ContextMenu = this.contextMenuTreeView;
            resources.ApplyResources(this.tvProject, "tvProject");
            this.tvProject.HideSelection = false;
            this.tvProject.HotTracking = true;
            this.tvProject.ImageList = this.imageList1;
            this.tvProject.ItemHeight = 16;
            this.tvProject.Name = "tvProject";
            this.tvProject.PathSeparator = "/";
            this.tvProject.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tv_AfterLabelEdit);
            this.tvProject.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_AfterSelect);
            this.tvProject.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tv_KeyDown);
            this.tvProject.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tv_MouseDown);
            // 
            // contextMenuTreeView
            // 
            this.contextMenuTreeView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuTv_NewProject,
            this.mnuTv_OpenProject,
            this.menuItem2,
            this.mnuTv_CloseProject,
            this.menuItem4,
            this.mnuTv_Sorted});
            this.contextMenuTreeView.Popup += new System.EventHandler(this.contextMenuTreeView_Popup);
            // 
            // mnuTv_NewProject
            // 
            this.mnuTv_NewProject.Index = 0;
            resources.ApplyResources(this.mnuTv_NewProject, "mnuTv_NewProject");
            this.mnuTv_NewProject.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnuTv_OpenProject
            // 
            this.mnuTv_OpenProject.Index = 1;
            resources.ApplyResources(this.mnuTv_OpenProject, "mnuTv_OpenProject");
            this.mnuTv_OpenProject.Click += new System.EventHandler(this.mnuFile_OpenProject_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 2;
            resources.ApplyResources(this.menuItem2, "menuItem2");
            // 
            // mnuTv_CloseProject
            // 
            this.mnuTv_CloseProject.Index = 3;
            resources.ApplyResources(this.mnuTv_CloseProject, "mnuTv_CloseProject");
            this.mnuTv_CloseProject.Click += new System.EventHandler(this.CloseProject_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 4;
            resources.ApplyResources(this.menuItem4, "menuItem4");
            // 
            // mnuTv_Sorted
            // 
            this.mnuTv_Sorted.Index = 5;
            resources.ApplyResources(this.mnuTv_Sorted, "mnuTv_Sorted");
            this.mnuTv_Sorted.Click += new System.EventHandler(this.mnu_Sorted_Click);
            // 
            // tbHardware
            // 
            this.tbHardware.Controls.Add(this.panel2);
            resources.ApplyResources(this.tbHardware, "tbHardware");
            this.tbHardware.Name = "tbHardware";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tvHard);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // tvHard
            // 
            this.tvHard.AllowDrop = true;
            this.tvHard.ContextMenu = this.contextMenuTreeView;
            resources.ApplyResources(this.tvHard, "tvHard");
            this.tvHard.HideSelection = false;
            this.tvHard.HotTracking = true;
            this.tvHard.ImageList = this.imageList1;
            this.tvHard.ItemHeight = 18;
            this.tvHard.Name = "tvHard";
            this.tvHard.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvHard_DragDrop);
            this.tvHard.DragOver += new System.Windows.Forms.DragEventHandler(this.tvHard_DragOver);
            this.tvHard.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tv_AfterLabelEdit);
            this.tvHard.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_AfterSelect);
            this.tvHard.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tv_KeyDown);
            this.tvHard.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tv_MouseDown);
            // 
            // splitter1
            // 
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // contextMenuRoom
            // 
            this.contextMenuRoom.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuRm_AddStation,
            this.mnuRm_AddLoad,
            this.menuItem25,
            this.mnuCopyRoom,
            this.mnuPasteStation,
            this.menuItem13,
            this.mnuRm_Rename,
            this.mnuRm_Remove});
            this.contextMenuRoom.Popup += new System.EventHandler(this.contextRoom_Opening);
            // 
            // mnuRm_AddStation
            // 
            this.mnuRm_AddStation.Index = 0;
            this.mnuRm_AddStation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_PSC08,
            this.mnu_PSC16,
            this.menuItem6,
            this.mnu_DCI16});
            resources.ApplyResources(this.mnuRm_AddStation, "mnuRm_AddStation");
            this.mnuRm_AddStation.Select += new System.EventHandler(this.SelectElement);
            // 
            // mnu_PSC08
            // 
            this.mnu_PSC08.Index = 0;
            this.mnu_PSC08.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_sa,
            this.mnu_ca});
            resources.ApplyResources(this.mnu_PSC08, "mnu_PSC08");
            this.mnu_PSC08.Select += new System.EventHandler(this.SelectElement);
            // 
            // mnu_sa
            // 
            this.mnu_sa.Index = 0;
            this.mnu_sa.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_saFCP02,
            this.menuItem5,
            this.mnu_saFCP06,
            this.mnu_saFCP08});
            resources.ApplyResources(this.mnu_sa, "mnu_sa");
            this.mnu_sa.Select += new System.EventHandler(this.SelectElement);
            // 
            // mnu_saFCP02
            // 
            this.mnu_saFCP02.Index = 0;
            resources.ApplyResources(this.mnu_saFCP02, "mnu_saFCP02");
            this.mnu_saFCP02.Select += new System.EventHandler(this.SelectElement);
            this.mnu_saFCP02.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 1;
            resources.ApplyResources(this.menuItem5, "menuItem5");
            this.menuItem5.Select += new System.EventHandler(this.SelectElement);
            this.menuItem5.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnu_saFCP06
            // 
            this.mnu_saFCP06.Index = 2;
            resources.ApplyResources(this.mnu_saFCP06, "mnu_saFCP06");
            this.mnu_saFCP06.Select += new System.EventHandler(this.SelectElement);
            this.mnu_saFCP06.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnu_saFCP08
            // 
            this.mnu_saFCP08.Index = 3;
            resources.ApplyResources(this.mnu_saFCP08, "mnu_saFCP08");
            this.mnu_saFCP08.Select += new System.EventHandler(this.SelectElement);
            this.mnu_saFCP08.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnu_ca
            // 
            this.mnu_ca.Index = 1;
            this.mnu_ca.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_caPs01,
            this.mnu_caPs02,
            this.mnu_caPs03,
            this.mnu_caPs04,
            this.mnu_caPs05});
            resources.ApplyResources(this.mnu_ca, "mnu_ca");
            this.mnu_ca.Select += new System.EventHandler(this.SelectElement);
            // 
            // mnu_caPs01
            // 
            this.mnu_caPs01.Index = 0;
            resources.ApplyResources(this.mnu_caPs01, "mnu_caPs01");
            this.mnu_caPs01.Select += new System.EventHandler(this.SelectElement);
            this.mnu_caPs01.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnu_caPs02
            // 
            this.mnu_caPs02.Index = 1;
            resources.ApplyResources(this.mnu_caPs02, "mnu_caPs02");
            this.mnu_caPs02.Select += new System.EventHandler(this.SelectElement);
            this.mnu_caPs02.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnu_caPs03
            // 
            this.mnu_caPs03.Index = 2;
            resources.ApplyResources(this.mnu_caPs03, "mnu_caPs03");
            this.mnu_caPs03.Select += new System.EventHandler(this.SelectElement);
            this.mnu_caPs03.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnu_caPs04
            // 
            this.mnu_caPs04.Index = 3;
            resources.ApplyResources(this.mnu_caPs04, "mnu_caPs04");
            this.mnu_caPs04.Select += new System.EventHandler(this.SelectElement);
            this.mnu_caPs04.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnu_caPs05
            // 
            this.mnu_caPs05.Index = 4;
            resources.ApplyResources(this.mnu_caPs05, "mnu_caPs05");
            this.mnu_caPs05.Select += new System.EventHandler(this.SelectElement);
            this.mnu_caPs05.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnu_PSC16
            // 
            this.mnu_PSC16.Index = 1;
            this.mnu_PSC16.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuPSC16_FCP10,
            this.mnuPSC16_FCP12,
            this.mnuPSC16_FCP14,
            this.mnuPSC16_FCP16});
            resources.ApplyResources(this.mnu_PSC16, "mnu_PSC16");
            this.mnu_PSC16.Select += new System.EventHandler(this.SelectElement);
            // 
            // mnuPSC16_FCP10
            // 
            this.mnuPSC16_FCP10.Index = 0;
            resources.ApplyResources(this.mnuPSC16_FCP10, "mnuPSC16_FCP10");
            this.mnuPSC16_FCP10.Select += new System.EventHandler(this.SelectElement);
            this.mnuPSC16_FCP10.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnuPSC16_FCP12
            // 
            this.mnuPSC16_FCP12.Index = 1;
            resources.ApplyResources(this.mnuPSC16_FCP12, "mnuPSC16_FCP12");
            this.mnuPSC16_FCP12.Select += new System.EventHandler(this.SelectElement);
            this.mnuPSC16_FCP12.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnuPSC16_FCP14
            // 
            this.mnuPSC16_FCP14.Index = 2;
            resources.ApplyResources(this.mnuPSC16_FCP14, "mnuPSC16_FCP14");
            this.mnuPSC16_FCP14.Select += new System.EventHandler(this.SelectElement);
            this.mnuPSC16_FCP14.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnuPSC16_FCP16
            // 
            this.mnuPSC16_FCP16.Index = 3;
            resources.ApplyResources(this.mnuPSC16_FCP16, "mnuPSC16_FCP16");
            this.mnuPSC16_FCP16.Select += new System.EventHandler(this.SelectElement);
            this.mnuPSC16_FCP16.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 2;
            resources.ApplyResources(this.menuItem6, "menuItem6");
            // 
            // mnu_DCI16
            // 
            this.mnu_DCI16.Index = 3;
            resources.ApplyResources(this.mnu_DCI16, "mnu_DCI16");
            this.mnu_DCI16.Select += new System.EventHandler(this.SelectElement);
            this.mnu_DCI16.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnuRm_AddLoad
            // 
            this.mnuRm_AddLoad.Index = 1;
            resources.ApplyResources(this.mnuRm_AddLoad, "mnuRm_AddLoad");
            this.mnuRm_AddLoad.Select += new System.EventHandler(this.SelectElement);
            this.mnuRm_AddLoad.Click += new System.EventHandler(this.mnuRm_AddLoad_Click);
            // 
            // menuItem25
            // 
            this.menuItem25.Index = 2;
            resources.ApplyResources(this.menuItem25, "menuItem25");
            // 
            // mnuCopyRoom
            // 
            this.mnuCopyRoom.Index = 3;
            resources.ApplyResources(this.mnuCopyRoom, "mnuCopyRoom");
            this.mnuCopyRoom.Click += new System.EventHandler(this.mnuCopyRoom_Click);
            // 
            // mnuPasteStation
            // 
            this.mnuPasteStation.Index = 4;
            resources.ApplyResources(this.mnuPasteStation, "mnuPasteStation");
            this.mnuPasteStation.Click += new System.EventHandler(this.mnuPasteStation_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 5;
            resources.ApplyResources(this.menuItem13, "menuItem13");
            // 
            // mnuRm_Rename
            // 
            this.mnuRm_Rename.Index = 6;
            resources.ApplyResources(this.mnuRm_Rename, "mnuRm_Rename");
            this.mnuRm_Rename.Select += new System.EventHandler(this.SelectElement);
            this.mnuRm_Rename.Click += new System.EventHandler(this.mnu_Rename_Click);
            // 
            // mnuRm_Remove
            // 
            this.mnuRm_Remove.Index = 7;
            resources.ApplyResources(this.mnuRm_Remove, "mnuRm_Remove");
            this.mnuRm_Remove.Select += new System.EventHandler(this.SelectElement);
            this.mnuRm_Remove.Click += new System.EventHandler(this.mnu_Remove_Click);
            // 
            // contextMenuStation
            // 
            this.contextMenuStation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSt_Rename,
            this.mnuSt_Remove,
            this.menuItem9,
            this.mnuCopyStation,
            this.menuItem12,
            this.mnuSt_GenerateThisStation,
            this.menuItem34,
            this.mnuSt_Properties});
            // 
            // mnuSt_Rename
            // 
            this.mnuSt_Rename.Index = 0;
            resources.ApplyResources(this.mnuSt_Rename, "mnuSt_Rename");
            this.mnuSt_Rename.Click += new System.EventHandler(this.mnu_Rename_Click);
            // 
            // mnuSt_Remove
            // 
            this.mnuSt_Remove.Index = 1;
            resources.ApplyResources(this.mnuSt_Remove, "mnuSt_Remove");
            this.mnuSt_Remove.Click += new System.EventHandler(this.mnu_Remove_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 2;
            resources.ApplyResources(this.menuItem9, "menuItem9");
            // 
            // mnuCopyStation
            // 
            this.mnuCopyStation.Index = 3;
            resources.ApplyResources(this.mnuCopyStation, "mnuCopyStation");
            this.mnuCopyStation.Click += new System.EventHandler(this.mnuCopyStation_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 4;
            resources.ApplyResources(this.menuItem12, "menuItem12");
            // 
            // mnuSt_GenerateThisStation
            // 
            this.mnuSt_GenerateThisStation.Index = 5;
            resources.ApplyResources(this.mnuSt_GenerateThisStation, "mnuSt_GenerateThisStation");
            this.mnuSt_GenerateThisStation.Click += new System.EventHandler(this.mnuSt_GenerateThisStation_Click);
            // 
            // menuItem34
            // 
            this.menuItem34.Index = 6;
            resources.ApplyResources(this.menuItem34, "menuItem34");
            // 
            // mnuSt_Properties
            // 
            this.mnuSt_Properties.Index = 7;
            resources.ApplyResources(this.mnuSt_Properties, "mnuSt_Properties");
            this.mnuSt_Properties.Click += new System.EventHandler(this.mnuSt_Properties_Click);
            // 
            // contextMenuPowerPack
            // 
            this.contextMenuPowerPack.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuPp_Rename,
            this.mnuPp_Remove,
            this.menuItem37,
            this.mnuPp_Properties});
            // 
            // mnuPp_Rename
            // 
            this.mnuPp_Rename.Index = 0;
            resources.ApplyResources(this.mnuPp_Rename, "mnuPp_Rename");
            this.mnuPp_Rename.Click += new System.EventHandler(this.mnu_Rename_Click);
            // 
            // mnuPp_Remove
            // 
            this.mnuPp_Remove.Index = 1;
            resources.ApplyResources(this.mnuPp_Remove, "mnuPp_Remove");
            this.mnuPp_Remove.Click += new System.EventHandler(this.mnu_Remove_Click);
            // 
            // menuItem37
            // 
            this.menuItem37.Index = 2;
            resources.ApplyResources(this.menuItem37, "menuItem37");
            // 
            // mnuPp_Properties
            // 
            this.mnuPp_Properties.Index = 3;
            resources.ApplyResources(this.mnuPp_Properties, "mnuPp_Properties");
            this.mnuPp_Properties.Click += new System.EventHandler(this.mnuPp_Properties_Click);
            // 
            // contextMenuSwitch
            // 
            this.contextMenuSwitch.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSw_SwitchProgramming,
            this.mnuSw_ClearProgram,
            this.menuItem16,
            this.mnuCopySwitch,
            this.mnuPasteSwitch,
            this.menuItem10,
            this.mnuSw_Rename});
            this.contextMenuSwitch.Popup += new System.EventHandler(this.contextMenuSwitch_Popup);
            // 
            // mnuSw_SwitchProgramming
            // 
            this.mnuSw_SwitchProgramming.Index = 0;
            resources.ApplyResources(this.mnuSw_SwitchProgramming, "mnuSw_SwitchProgramming");
            this.mnuSw_SwitchProgramming.Click += new System.EventHandler(this.mnuSw_SwitchProgramming_Click);
            // 
            // mnuSw_ClearProgram
            // 
            this.mnuSw_ClearProgram.Index = 1;
            resources.ApplyResources(this.mnuSw_ClearProgram, "mnuSw_ClearProgram");
            this.mnuSw_ClearProgram.Click += new System.EventHandler(this.mnuSw_ClearProgram_Click);
            // 
            // menuItem16
            // 
            this.menuItem16.Index = 2;
            resources.ApplyResources(this.menuItem16, "menuItem16");
            // 
            // mnuCopySwitch
            // 
            this.mnuCopySwitch.Index = 3;
            resources.ApplyResources(this.mnuCopySwitch, "mnuCopySwitch");
            this.mnuCopySwitch.Click += new System.EventHandler(this.mnuCopySwitch_Click);
            // 
            // mnuPasteSwitch
            // 
            this.mnuPasteSwitch.Index = 4;
            resources.ApplyResources(this.mnuPasteSwitch, "mnuPasteSwitch");
            this.mnuPasteSwitch.Click += new System.EventHandler(this.mnuPasteSwitch_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 5;
            resources.ApplyResources(this.menuItem10, "menuItem10");
            // 
            // mnuSw_Rename
            // 
            this.mnuSw_Rename.Index = 6;
            resources.ApplyResources(this.mnuSw_Rename, "mnuSw_Rename");
            this.mnuSw_Rename.Click += new System.EventHandler(this.mnu_Rename_Click);
            // 
            // daStation
            // 
            this.daStation.DeleteCommand = this.oleDbDeleteCommand6;
            this.daStation.InsertCommand = this.oleDbInsertCommand6;
            this.daStation.SelectCommand = this.oleDbSelectCommand6;
            this.daStation.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "Station", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("idStation", "idStation"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("Ubication", "Ubication"),
                        new System.Data.Common.DataColumnMapping("StationNumber", "StationNumber"),
                        new System.Data.Common.DataColumnMapping("PartNumber", "PartNumber"),
                        new System.Data.Common.DataColumnMapping("S2_S1", "S2_S1"),
                        new System.Data.Common.DataColumnMapping("MaxInputs", "MaxInputs"),
                        new System.Data.Common.DataColumnMapping("FieldLabel", "FieldLabel"),
                        new System.Data.Common.DataColumnMapping("PlateColor", "PlateColor"),
                        new System.Data.Common.DataColumnMapping("ButtonColor", "ButtonColor"),
                        new System.Data.Common.DataColumnMapping("FacePlatePN", "FacePlatePN")})});
            this.daStation.UpdateCommand = this.oleDbUpdateCommand6;
            // 
            // oleDbDeleteCommand6
            // 
            this.oleDbDeleteCommand6.CommandText = "DELETE FROM Station WHERE (idStation = ?)";
            this.oleDbDeleteCommand6.Connection = this.oleDbConnection1;
            this.oleDbDeleteCommand6.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idStation", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idStation", System.Data.DataRowVersion.Original, null)});
            // 
            // oleDbInsertCommand6
            // 
            this.oleDbInsertCommand6.CommandText = "INSERT INTO Station (idRoom, Name, Ubication, StationNumber, PartNumber, S2_S1, M" +
                "axInputs, FieldLabel, PlateColor, ButtonColor, FacePlatePN) VALUES (?, ?, ?, ?, " +
                "?, ?, ?, ?, ?, ?, ?)";
            this.oleDbInsertCommand6.Connection = this.oleDbConnection1;
            this.oleDbInsertCommand6.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idRoom", System.Data.OleDb.OleDbType.Integer, 0, "idRoom"),
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("Ubication", System.Data.OleDb.OleDbType.VarWChar, 50, "Ubication"),
            new System.Data.OleDb.OleDbParameter("StationNumber", System.Data.OleDb.OleDbType.Integer, 0, "StationNumber"),
            new System.Data.OleDb.OleDbParameter("PartNumber", System.Data.OleDb.OleDbType.VarWChar, 50, "PartNumber"),
            new System.Data.OleDb.OleDbParameter("S2_S1", System.Data.OleDb.OleDbType.VarWChar, 50, "S2_S1"),
            new System.Data.OleDb.OleDbParameter("MaxInputs", System.Data.OleDb.OleDbType.Integer, 0, "MaxInputs"),
            new System.Data.OleDb.OleDbParameter("FieldLabel", System.Data.OleDb.OleDbType.VarWChar, 50, "FieldLabel"),
            new System.Data.OleDb.OleDbParameter("PlateColor", System.Data.OleDb.OleDbType.VarWChar, 50, "PlateColor"),
            new System.Data.OleDb.OleDbParameter("ButtonColor", System.Data.OleDb.OleDbType.VarWChar, 50, "ButtonColor"),
            new System.Data.OleDb.OleDbParameter("FacePlatePN", System.Data.OleDb.OleDbType.VarWChar, 50, "FacePlatePN")});
            // 
            // oleDbSelectCommand6
            // 
            this.oleDbSelectCommand6.CommandText = "SELECT idStation, Name, Ubication, StationNumber, PartNumber, S2_S1, MaxInputs, F" +
                "ieldLabel, PlateColor, ButtonColor, FacePlatePN FROM Station WHERE (idRoom = ?)" +
                "";
            this.oleDbSelectCommand6.Connection = this.oleDbConnection1;
            this.oleDbSelectCommand6.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idRoom", System.Data.OleDb.OleDbType.Integer, 0, "idRoom")});
            // 
            // oleDbUpdateCommand6
            // 
            this.oleDbUpdateCommand6.CommandText = resources.GetString("oleDbUpdateCommand6.CommandText");
            this.oleDbUpdateCommand6.Connection = this.oleDbConnection1;
            this.oleDbUpdateCommand6.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idRoom", System.Data.OleDb.OleDbType.Integer, 0, "idRoom"),
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("Ubication", System.Data.OleDb.OleDbType.VarWChar, 50, "Ubication"),
            new System.Data.OleDb.OleDbParameter("StationNumber", System.Data.OleDb.OleDbType.Integer, 0, "StationNumber"),
            new System.Data.OleDb.OleDbParameter("PartNumber", System.Data.OleDb.OleDbType.VarWChar, 50, "PartNumber"),
            new System.Data.OleDb.OleDbParameter("S2_S1", System.Data.OleDb.OleDbType.VarWChar, 50, "S2_S1"),
            new System.Data.OleDb.OleDbParameter("MaxInputs", System.Data.OleDb.OleDbType.Integer, 0, "MaxInputs"),
            new System.Data.OleDb.OleDbParameter("FieldLabel", System.Data.OleDb.OleDbType.VarWChar, 50, "FieldLabel"),
            new System.Data.OleDb.OleDbParameter("PlateColor", System.Data.OleDb.OleDbType.VarWChar, 50, "PlateColor"),
            new System.Data.OleDb.OleDbParameter("ButtonColor", System.Data.OleDb.OleDbType.VarWChar, 50, "ButtonColor"),
            new System.Data.OleDb.OleDbParameter("FacePlatePN", System.Data.OleDb.OleDbType.VarWChar, 50, "FacePlatePN"),
            new System.Data.OleDb.OleDbParameter("idStation", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idStation", System.Data.DataRowVersion.Original, null)});
            // 
            // daLoad
            // 
            this.daLoad.DeleteCommand = this.oleDbDeleteCommand2;
            this.daLoad.InsertCommand = this.oleDbInsertCommand2;
            this.daLoad.SelectCommand = this.oleDbSelectCommand2;
            this.daLoad.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "Load", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("idLoad", "idLoad"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("Power", "Power"),
                        new System.Data.Common.DataColumnMapping("Type", "Type"),
                        new System.Data.Common.DataColumnMapping("Dimmable", "Dimmable")})});
            this.daLoad.UpdateCommand = this.oleDbUpdateCommand2;
            // 
            // oleDbDeleteCommand2
            // 
            this.oleDbDeleteCommand2.CommandText = "DELETE FROM Load WHERE (idLoad = ?)";
            this.oleDbDeleteCommand2.Connection = this.oleDbConnection1;
            this.oleDbDeleteCommand2.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idLoad", System.Data.DataRowVersion.Original, null)});
            // 
            // oleDbInsertCommand2
            // 
            this.oleDbInsertCommand2.CommandText = "INSERT INTO Load (idRoom, Name, Power, Type, Dimmable, Assigned, CRNumber) VALUES" +
                " (?, ?, ?, ?, ?, ?, ?)";
            this.oleDbInsertCommand2.Connection = this.oleDbConnection1;
            this.oleDbInsertCommand2.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idRoom", System.Data.OleDb.OleDbType.Integer, 0, "idRoom"),
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("Power", System.Data.OleDb.OleDbType.Integer, 0, "Power"),
            new System.Data.OleDb.OleDbParameter("Type", System.Data.OleDb.OleDbType.VarWChar, 50, "Type"),
            new System.Data.OleDb.OleDbParameter("Dimmable", System.Data.OleDb.OleDbType.Boolean, 2, "Dimmable"),
            new System.Data.OleDb.OleDbParameter("Assigned", System.Data.OleDb.OleDbType.Boolean, 2, "Assigned"),
            new System.Data.OleDb.OleDbParameter("CRNumber", System.Data.OleDb.OleDbType.VarWChar, 50, "CRNumber")});
            // 
            // oleDbSelectCommand2
            // 
            this.oleDbSelectCommand2.CommandText = "SELECT idLoad, Name, Power, Type, Dimmable, Assigned, CRNumber FROM Load WHERE (" +
                "idRoom = ?)";
            this.oleDbSelectCommand2.Connection = this.oleDbConnection1;
            this.oleDbSelectCommand2.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idRoom", System.Data.OleDb.OleDbType.Integer, 0, "idRoom")});
            // 
            // oleDbUpdateCommand2
            // 
            this.oleDbUpdateCommand2.CommandText = "UPDATE Load SET idRoom = ?, Name = ?, Power = ?, Type = ?, Dimmable = ?, Assigned" +
                " = ?, CRNumber = ? WHERE (idLoad = ?)";
            this.oleDbUpdateCommand2.Connection = this.oleDbConnection1;
            this.oleDbUpdateCommand2.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idRoom", System.Data.OleDb.OleDbType.Integer, 0, "idRoom"),
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("Power", System.Data.OleDb.OleDbType.Integer, 0, "Power"),
            new System.Data.OleDb.OleDbParameter("Type", System.Data.OleDb.OleDbType.VarWChar, 50, "Type"),
            new System.Data.OleDb.OleDbParameter("Dimmable", System.Data.OleDb.OleDbType.Boolean, 2, "Dimmable"),
            new System.Data.OleDb.OleDbParameter("Assigned", System.Data.OleDb.OleDbType.Boolean, 2, "Assigned"),
            new System.Data.OleDb.OleDbParameter("CRNumber", System.Data.OleDb.OleDbType.VarWChar, 50, "CRNumber"),
            new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idLoad", System.Data.DataRowVersion.Original, null)});
            // 
            // daSwitch
            // 
            this.daSwitch.DeleteCommand = this.oleDbDeleteCommand3;
            this.daSwitch.InsertCommand = this.oleDbInsertCommand3;
            this.daSwitch.SelectCommand = this.oleDbSelectCommand3;
            this.daSwitch.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "Switch", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("idSwitch", "idSwitch"),
                        new System.Data.Common.DataColumnMapping("idStation", "idStation"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("Function", "Function"),
                        new System.Data.Common.DataColumnMapping("INS", "INS"),
                        new System.Data.Common.DataColumnMapping("DMT", "DMT"),
                        new System.Data.Common.DataColumnMapping("GL", "GL"),
                        new System.Data.Common.DataColumnMapping("XL", "XL"),
                        new System.Data.Common.DataColumnMapping("Flag", "Flag"),
                        new System.Data.Common.DataColumnMapping("Rate", "Rate"),
                        new System.Data.Common.DataColumnMapping("PSTNumber", "PSTNumber"),
                        new System.Data.Common.DataColumnMapping("XTNLevel", "XTNLevel")})});
            this.daSwitch.UpdateCommand = this.oleDbUpdateCommand3;
            // 
            // oleDbDeleteCommand3
            // 
            this.oleDbDeleteCommand3.CommandText = "DELETE FROM Switch WHERE (idSwitch = ?)";
            this.oleDbDeleteCommand3.Connection = this.oleDbConnection1;
            this.oleDbDeleteCommand3.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idSwitch", System.Data.DataRowVersion.Original, null)});
            // 
            // oleDbInsertCommand3
            // 
            this.oleDbInsertCommand3.CommandText = "INSERT INTO Switch (idStation, Name, [Number], Function, INS, DMT, GL, XL, Flag, " +
                "Rate, PSTNumber, XTNLevel) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
            this.oleDbInsertCommand3.Connection = this.oleDbConnection1;
            this.oleDbInsertCommand3.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idStation", System.Data.OleDb.OleDbType.Integer, 0, "idStation"),
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("Number", System.Data.OleDb.OleDbType.Integer, 0, "Number"),
            new System.Data.OleDb.OleDbParameter("Function", System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, "Function"),
            new System.Data.OleDb.OleDbParameter("INS", System.Data.OleDb.OleDbType.Boolean, 2, "INS"),
            new System.Data.OleDb.OleDbParameter("DMT", System.Data.OleDb.OleDbType.Boolean, 2, "DMT"),
            new System.Data.OleDb.OleDbParameter("GL", System.Data.OleDb.OleDbType.Boolean, 2, "GL"),
            new System.Data.OleDb.OleDbParameter("XL", System.Data.OleDb.OleDbType.Boolean, 2, "XL"),
            new System.Data.OleDb.OleDbParameter("Flag", System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, "Flag"),
            new System.Data.OleDb.OleDbParameter("Rate", System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, "Rate"),
            new System.Data.OleDb.OleDbParameter("PSTNumber", System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, "PSTNumber"),
            new System.Data.OleDb.OleDbParameter("XTNLevel", System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, "XTNLevel")});
            // 
            // oleDbSelectCommand3
            // 
            this.oleDbSelectCommand3.CommandText = "SELECT idSwitch, Name, [Number], Function, INS, DMT, GL, XL, Flag, Rate, PSTNumbe" +
                "r, XTNLevel FROM Switch WHERE (idStation = ?)";
            this.oleDbSelectCommand3.Connection = this.oleDbConnection1;
            this.oleDbSelectCommand3.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idStation", System.Data.OleDb.OleDbType.Integer, 0, "idStation")});
            // 
            // oleDbUpdateCommand3
            // 
            this.oleDbUpdateCommand3.CommandText = "UPDATE Switch SET idStation = ?, Name = ?, [Number] = ?, Function = ?, INS = ?, D" +
                "MT = ?, GL = ?, XL = ?, Flag = ?, Rate = ?, PSTNumber = ?, XTNLevel = ? WHERE (id" +
                "Switch = ?)";
            this.oleDbUpdateCommand3.Connection = this.oleDbConnection1;
            this.oleDbUpdateCommand3.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idStation", System.Data.OleDb.OleDbType.Integer, 0, "idStation"),
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("Number", System.Data.OleDb.OleDbType.Integer, 0, "Number"),
            new System.Data.OleDb.OleDbParameter("Function", System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, "Function"),
            new System.Data.OleDb.OleDbParameter("INS", System.Data.OleDb.OleDbType.Boolean, 2, "INS"),
            new System.Data.OleDb.OleDbParameter("DMT", System.Data.OleDb.OleDbType.Boolean, 2, "DMT"),
            new System.Data.OleDb.OleDbParameter("GL", System.Data.OleDb.OleDbType.Boolean, 2, "GL"),
            new System.Data.OleDb.OleDbParameter("XL", System.Data.OleDb.OleDbType.Boolean, 2, "XL"),
            new System.Data.OleDb.OleDbParameter("Flag", System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, "Flag"),
            new System.Data.OleDb.OleDbParameter("Rate", System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, "Rate"),
            new System.Data.OleDb.OleDbParameter("PSTNumber", System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, "PSTNumber"),
            new System.Data.OleDb.OleDbParameter("XTNLevel", System.Data.OleDb.OleDbType.UnsignedTinyInt, 0, "XTNLevel"),
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idSwitch", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdUpdateSwitchName
            // 
            this.cmdUpdateSwitchName.CommandText = "UPDATE Switch SET Name = ? WHERE (idSwitch = ?)";
            this.cmdUpdateSwitchName.Connection = this.oleDbConnection1;
            this.cmdUpdateSwitchName.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idSwitch", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdUpdateStationName
            // 
            this.cmdUpdateStationName.CommandText = "UPDATE Station SET Name = ? WHERE (idStation = ?)";
            this.cmdUpdateStationName.Connection = this.oleDbConnection1;
            this.cmdUpdateStationName.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("idStation", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idStation", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdUpdateProjectName
            // 
            this.cmdUpdateProjectName.CommandText = "UPDATE Project SET ProjectName = ? WHERE (ProjectName = ?)";
            this.cmdUpdateProjectName.Connection = this.oleDbConnection1;
            this.cmdUpdateProjectName.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName"),
            new System.Data.OleDb.OleDbParameter("Original_ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ProjectName", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdUpdateLoadName
            // 
            this.cmdUpdateLoadName.CommandText = "UPDATE Load SET Name = ? WHERE (idLoad = ?)";
            this.cmdUpdateLoadName.Connection = this.oleDbConnection1;
            this.cmdUpdateLoadName.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idLoad", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdUpdateOutpName
            // 
            this.cmdUpdateOutpName.CommandText = "UPDATE Outp SET Name = ? WHERE (IdOutput = ?)";
            this.cmdUpdateOutpName.Connection = this.oleDbConnection1;
            this.cmdUpdateOutpName.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("IdOutput", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "IdOutput", System.Data.DataRowVersion.Original, null)});
            // 
            // contextMenuOutp
            // 
            this.contextMenuOutp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuOut_AssignLoad,
            this.mnu_UnassignLoad,
            this.menuItem47,
            this.mnuOut_Rename,
            this.menuItem49,
            this.mnuOut_Properties});
            this.contextMenuOutp.Popup += new System.EventHandler(this.contextMenuOutp_Popup);
            // 
            // mnuOut_AssignLoad
            // 
            this.mnuOut_AssignLoad.Index = 0;
            resources.ApplyResources(this.mnuOut_AssignLoad, "mnuOut_AssignLoad");
            this.mnuOut_AssignLoad.Click += new System.EventHandler(this.mnuOut_AssignLoad_Click);
            // 
            // mnu_UnassignLoad
            // 
            this.mnu_UnassignLoad.Index = 1;
            resources.ApplyResources(this.mnu_UnassignLoad, "mnu_UnassignLoad");
            this.mnu_UnassignLoad.Click += new System.EventHandler(this.mnu_UnassignLoad_Click);
            // 
            // menuItem47
            // 
            this.menuItem47.Index = 2;
            resources.ApplyResources(this.menuItem47, "menuItem47");
            // 
            // mnuOut_Rename
            // 
            this.mnuOut_Rename.Index = 3;
            resources.ApplyResources(this.mnuOut_Rename, "mnuOut_Rename");
            this.mnuOut_Rename.Click += new System.EventHandler(this.mnu_Rename_Click);
            // 
            // menuItem49
            // 
            this.menuItem49.Index = 4;
            resources.ApplyResources(this.menuItem49, "menuItem49");
            // 
            // mnuOut_Properties
            // 
            this.mnuOut_Properties.Index = 5;
            resources.ApplyResources(this.mnuOut_Properties, "mnuOut_Properties");
            this.mnuOut_Properties.Click += new System.EventHandler(this.mnuOut_Properties_Click);
            // 
            // oleDbSelectCommand4
            // 
            this.oleDbSelectCommand4.CommandText = "SELECT idFloor, Name FROM Floor WHERE (ProjectName = ?)";
            this.oleDbSelectCommand4.Connection = this.oleDbConnection1;
            this.oleDbSelectCommand4.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName")});
            // 
            // oleDbInsertCommand4
            // 
            this.oleDbInsertCommand4.CommandText = "INSERT INTO Floor (Name, ProjectName) VALUES (?, ?)";
            this.oleDbInsertCommand4.Connection = this.oleDbConnection1;
            this.oleDbInsertCommand4.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName")});
            // 
            // oleDbUpdateCommand4
            // 
            this.oleDbUpdateCommand4.CommandText = "UPDATE Floor SET Name = ?, ProjectName = ? WHERE (idFloor = ?)";
            this.oleDbUpdateCommand4.Connection = this.oleDbConnection1;
            this.oleDbUpdateCommand4.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName"),
            new System.Data.OleDb.OleDbParameter("Original_idFloor", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idFloor", System.Data.DataRowVersion.Original, null)});
            // 
            // oleDbDeleteCommand4
            // 
            this.oleDbDeleteCommand4.CommandText = "DELETE FROM Floor WHERE (idFloor = ?)";
            this.oleDbDeleteCommand4.Connection = this.oleDbConnection1;
            this.oleDbDeleteCommand4.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idFloor", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idFloor", System.Data.DataRowVersion.Original, null)});
            // 
            // daFloor
            // 
            this.daFloor.DeleteCommand = this.oleDbDeleteCommand4;
            this.daFloor.InsertCommand = this.oleDbInsertCommand4;
            this.daFloor.SelectCommand = this.oleDbSelectCommand4;
            this.daFloor.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "Floor", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("idFloor", "idFloor"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("ProjectName", "ProjectName")})});
            this.daFloor.UpdateCommand = this.oleDbUpdateCommand4;
            // 
            // oleDbSelectCommand7
            // 
            this.oleDbSelectCommand7.CommandText = "SELECT idRoom, Name FROM Room WHERE (idFloor = ?)";
            this.oleDbSelectCommand7.Connection = this.oleDbConnection1;
            this.oleDbSelectCommand7.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idFloor", System.Data.OleDb.OleDbType.Integer, 0, "idFloor")});
            // 
            // oleDbInsertCommand7
            // 
            this.oleDbInsertCommand7.CommandText = "INSERT INTO Room (idFloor, Name) VALUES (?, ?)";
            this.oleDbInsertCommand7.Connection = this.oleDbConnection1;
            this.oleDbInsertCommand7.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idFloor", System.Data.OleDb.OleDbType.Integer, 0, "idFloor"),
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name")});
            // 
            // oleDbUpdateCommand7
            // 
            this.oleDbUpdateCommand7.CommandText = "UPDATE Room SET idFloor = ?, Name = ? WHERE (idRoom = ?)";
            this.oleDbUpdateCommand7.Connection = this.oleDbConnection1;
            this.oleDbUpdateCommand7.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idFloor", System.Data.OleDb.OleDbType.Integer, 0, "idFloor"),
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("Original_idRoom", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idRoom", System.Data.DataRowVersion.Original, null)});
            // 
            // oleDbDeleteCommand7
            // 
            this.oleDbDeleteCommand7.CommandText = "DELETE FROM Room WHERE (idRoom = ?)";
            this.oleDbDeleteCommand7.Connection = this.oleDbConnection1;
            this.oleDbDeleteCommand7.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idRoom", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idRoom", System.Data.DataRowVersion.Original, null)});
            // 
            // daRoom
            // 
            this.daRoom.DeleteCommand = this.oleDbDeleteCommand7;
            this.daRoom.InsertCommand = this.oleDbInsertCommand7;
            this.daRoom.SelectCommand = this.oleDbSelectCommand7;
            this.daRoom.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "Room", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("idFloor", "idFloor"),
                        new System.Data.Common.DataColumnMapping("idRoom", "idRoom"),
                        new System.Data.Common.DataColumnMapping("Name", "Name")})});
            this.daRoom.UpdateCommand = this.oleDbUpdateCommand7;
            // 
            // contextMenuFloor
            // 
            this.contextMenuFloor.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFl_AddRoom,
            this.menuItem11,
            this.mnuCopyFloor,
            this.mnuPasteRoom,
            this.menuItem17,
            this.mnuFl_Rename,
            this.mnuFl_Remove});
            this.contextMenuFloor.Popup += new System.EventHandler(this.contextFloor_Opening);
            // 
            // mnuFl_AddRoom
            // 
            this.mnuFl_AddRoom.Index = 0;
            resources.ApplyResources(this.mnuFl_AddRoom, "mnuFl_AddRoom");
            this.mnuFl_AddRoom.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 1;
            resources.ApplyResources(this.menuItem11, "menuItem11");
            // 
            // mnuCopyFloor
            // 
            this.mnuCopyFloor.Index = 2;
            resources.ApplyResources(this.mnuCopyFloor, "mnuCopyFloor");
            this.mnuCopyFloor.Click += new System.EventHandler(this.mnuCopyFloor_Click);
            // 
            // mnuPasteRoom
            // 
            this.mnuPasteRoom.Index = 3;
            resources.ApplyResources(this.mnuPasteRoom, "mnuPasteRoom");
            this.mnuPasteRoom.Click += new System.EventHandler(this.mnuPasteRoom_Click);
            // 
            // menuItem17
            // 
            this.menuItem17.Index = 4;
            resources.ApplyResources(this.menuItem17, "menuItem17");
            // 
            // mnuFl_Rename
            // 
            this.mnuFl_Rename.Index = 5;
            resources.ApplyResources(this.mnuFl_Rename, "mnuFl_Rename");
            this.mnuFl_Rename.Click += new System.EventHandler(this.mnu_Rename_Click);
            // 
            // mnuFl_Remove
            // 
            this.mnuFl_Remove.Index = 6;
            resources.ApplyResources(this.mnuFl_Remove, "mnuFl_Remove");
            this.mnuFl_Remove.Click += new System.EventHandler(this.mnu_Remove_Click);
            // 
            // contextMenuProject
            // 
            this.contextMenuProject.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuPr_AddFloor,
            this.menuItem7,
            this.mnuPasteFloor,
            this.menuItem15,
            this.mnuPr_Rename,
            this.mnuPr_Remove,
            this.mnuPr_Close,
            this.menuItem51,
            this.mnuPr_Properties});
            this.contextMenuProject.Popup += new System.EventHandler(this.contextMenuProject_Popup);
            // 
            // mnuPr_AddFloor
            // 
            this.mnuPr_AddFloor.Index = 0;
            resources.ApplyResources(this.mnuPr_AddFloor, "mnuPr_AddFloor");
            this.mnuPr_AddFloor.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 1;
            resources.ApplyResources(this.menuItem7, "menuItem7");
            // 
            // mnuPasteFloor
            // 
            this.mnuPasteFloor.Index = 2;
            resources.ApplyResources(this.mnuPasteFloor, "mnuPasteFloor");
            this.mnuPasteFloor.Click += new System.EventHandler(this.mnuPasteFloor_Click);
            // 
            // menuItem15
            // 
            this.menuItem15.Index = 3;
            resources.ApplyResources(this.menuItem15, "menuItem15");
            // 
            // mnuPr_Rename
            // 
            this.mnuPr_Rename.Index = 4;
            resources.ApplyResources(this.mnuPr_Rename, "mnuPr_Rename");
            this.mnuPr_Rename.Click += new System.EventHandler(this.mnu_Rename_Click);
            // 
            // mnuPr_Remove
            // 
            this.mnuPr_Remove.Index = 5;
            resources.ApplyResources(this.mnuPr_Remove, "mnuPr_Remove");
            this.mnuPr_Remove.Click += new System.EventHandler(this.mnu_Remove_Click);
            // 
            // mnuPr_Close
            // 
            this.mnuPr_Close.Index = 6;
            resources.ApplyResources(this.mnuPr_Close, "mnuPr_Close");
            this.mnuPr_Close.Click += new System.EventHandler(this.CloseProject_Click);
            // 
            // menuItem51
            // 
            this.menuItem51.Index = 7;
            resources.ApplyResources(this.menuItem51, "menuItem51");
            // 
            // mnuPr_Properties
            // 
            this.mnuPr_Properties.Index = 8;
            resources.ApplyResources(this.mnuPr_Properties, "mnuPr_Properties");
            this.mnuPr_Properties.Click += new System.EventHandler(this.mnuPr_Properties_Click);
            // 
            // cmdUpdateFloorName
            // 
            this.cmdUpdateFloorName.CommandText = "UPDATE Floor SET Name = ? WHERE (idFloor = ?)";
            this.cmdUpdateFloorName.Connection = this.oleDbConnection1;
            this.cmdUpdateFloorName.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("idFloor", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idFloor", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdUpdateRoomName
            // 
            this.cmdUpdateRoomName.CommandText = "UPDATE Room SET Name = ? WHERE (idRoom = ?)";
            this.cmdUpdateRoomName.Connection = this.oleDbConnection1;
            this.cmdUpdateRoomName.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("IdRoom", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idRoom", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdSelectProjectProp
            // 
            this.cmdSelectProjectProp.CommandText = "SELECT Properties FROM Project WHERE (ProjectName = ?)";
            this.cmdSelectProjectProp.Connection = this.oleDbConnection1;
            this.cmdSelectProjectProp.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName")});
            // 
            // cmdSelectStationData
            // 
            this.cmdSelectStationData.CommandText = "SELECT Name, Ubication, StationNumber, PartNumber, S2_S1, MaxInputs, FieldLabel, " +
                "PlateColor, ButtonColor, FacePlatePN FROM Station WHERE (idStation = ?)";
            this.cmdSelectStationData.Connection = this.oleDbConnection1;
            this.cmdSelectStationData.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idStation", System.Data.OleDb.OleDbType.Integer, 0, "idStation")});
            // 
            // contextMenuLoad
            // 
            this.contextMenuLoad.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuLd_Rename,
            this.mnuLd_Remove,
            this.menuItem42,
            this.mnuLd_Properties});
            // 
            // mnuLd_Rename
            // 
            this.mnuLd_Rename.Index = 0;
            resources.ApplyResources(this.mnuLd_Rename, "mnuLd_Rename");
            this.mnuLd_Rename.Click += new System.EventHandler(this.mnu_Rename_Click);
            // 
            // mnuLd_Remove
            // 
            this.mnuLd_Remove.Index = 1;
            resources.ApplyResources(this.mnuLd_Remove, "mnuLd_Remove");
            this.mnuLd_Remove.Click += new System.EventHandler(this.mnu_Remove_Click);
            // 
            // menuItem42
            // 
            this.menuItem42.Index = 2;
            resources.ApplyResources(this.menuItem42, "menuItem42");
            // 
            // mnuLd_Properties
            // 
            this.mnuLd_Properties.Index = 3;
            resources.ApplyResources(this.mnuLd_Properties, "mnuLd_Properties");
            this.mnuLd_Properties.Click += new System.EventHandler(this.mnuLd_Properties_Click);
            // 
            // daPowerPack
            // 
            this.daPowerPack.DeleteCommand = this.oleDbDeleteCommand8;
            this.daPowerPack.InsertCommand = this.oleDbInsertCommand8;
            this.daPowerPack.SelectCommand = this.oleDbSelectCommand8;
            this.daPowerPack.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "PowerPack", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("idPowerPack", "idPowerPack"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("Box", "Box"),
                        new System.Data.Common.DataColumnMapping("S2_S1", "S2_S1"),
                        new System.Data.Common.DataColumnMapping("Ubication", "Ubication"),
                        new System.Data.Common.DataColumnMapping("PartNumber", "PartNumber")})});
            this.daPowerPack.UpdateCommand = this.oleDbUpdateCommand8;
            // 
            // oleDbDeleteCommand8
            // 
            this.oleDbDeleteCommand8.CommandText = "DELETE FROM PowerPack WHERE (idPowerPack = ?)";
            this.oleDbDeleteCommand8.Connection = this.oleDbConnection1;
            this.oleDbDeleteCommand8.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idPowerPack", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idPowerPack", System.Data.DataRowVersion.Original, null)});
            // 
            // oleDbInsertCommand8
            // 
            this.oleDbInsertCommand8.CommandText = "INSERT INTO PowerPack (ProjectName, Name, Box1, Box2, S2_S1_1, S2_S1_2, Ubication" +
                ", PartNumber) VALUES (?, ?, ?, ?, ?, ?, ?, ?)";
            this.oleDbInsertCommand8.Connection = this.oleDbConnection1;
            this.oleDbInsertCommand8.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName"),
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("Box1", System.Data.OleDb.OleDbType.Integer, 0, "Box1"),
            new System.Data.OleDb.OleDbParameter("Box2", System.Data.OleDb.OleDbType.Integer, 0, "Box2"),
            new System.Data.OleDb.OleDbParameter("S2_S1_1", System.Data.OleDb.OleDbType.VarWChar, 50, "S2_S1_1"),
            new System.Data.OleDb.OleDbParameter("S2_S1_2", System.Data.OleDb.OleDbType.VarWChar, 50, "S2_S1_2"),
            new System.Data.OleDb.OleDbParameter("Ubication", System.Data.OleDb.OleDbType.VarWChar, 50, "Ubication"),
            new System.Data.OleDb.OleDbParameter("PartNumber", System.Data.OleDb.OleDbType.VarWChar, 50, "PartNumber")});
            // 
            // oleDbSelectCommand8
            // 
            this.oleDbSelectCommand8.CommandText = "SELECT idPowerPack, Name, Box1, Box2, S2_S1_1, S2_S1_2, Ubication, PartNumber FRO" +
                "M PowerPack WHERE (ProjectName = ?)";
            this.oleDbSelectCommand8.Connection = this.oleDbConnection1;
            this.oleDbSelectCommand8.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName")});
            // 
            // oleDbUpdateCommand8
            // 
            this.oleDbUpdateCommand8.CommandText = "UPDATE PowerPack SET ProjectName = ?, Name = ?, Box1 = ?, Box2 = ?, S2_S1_1 = ?, " +
                "S2_S1_2 = ?, Ubication = ?, PartNumber = ? WHERE (idPowerPack = ?)";
            this.oleDbUpdateCommand8.Connection = this.oleDbConnection1;
            this.oleDbUpdateCommand8.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName"),
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("Box1", System.Data.OleDb.OleDbType.Integer, 0, "Box1"),
            new System.Data.OleDb.OleDbParameter("Box2", System.Data.OleDb.OleDbType.Integer, 0, "Box2"),
            new System.Data.OleDb.OleDbParameter("S2_S1_1", System.Data.OleDb.OleDbType.VarWChar, 50, "S2_S1_1"),
            new System.Data.OleDb.OleDbParameter("S2_S1_2", System.Data.OleDb.OleDbType.VarWChar, 50, "S2_S1_2"),
            new System.Data.OleDb.OleDbParameter("Ubication", System.Data.OleDb.OleDbType.VarWChar, 50, "Ubication"),
            new System.Data.OleDb.OleDbParameter("PartNumber", System.Data.OleDb.OleDbType.VarWChar, 50, "PartNumber"),
            new System.Data.OleDb.OleDbParameter("idPowerPack", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idPowerPack", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdUpdatePowerpackName
            // 
            this.cmdUpdatePowerpackName.CommandText = "UPDATE PowerPack SET Name = ? WHERE (idPowerPack = ?)";
            this.cmdUpdatePowerpackName.Connection = this.oleDbConnection1;
            this.cmdUpdatePowerpackName.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Name", System.Data.OleDb.OleDbType.VarWChar, 50, "Name"),
            new System.Data.OleDb.OleDbParameter("idPowerPack", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idPowerPack", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdSelectPowerPackData
            // 
            this.cmdSelectPowerPackData.CommandText = "SELECT Name, Box1, Box2, S2_S1_1, S2_S1_2, Ubication, PartNumber FROM PowerPack W" +
                "HERE (idPowerPack = ?)";
            this.cmdSelectPowerPackData.Connection = this.oleDbConnection1;
            this.cmdSelectPowerPackData.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idPowerPack", System.Data.OleDb.OleDbType.Integer, 0, "idPowerPack")});
            // 
            // cmdSelectLoadData
            // 
            this.cmdSelectLoadData.CommandText = "SELECT Name, Power, Type, Dimmable, Assigned, CRNumber FROM Load WHERE (idLoad = " +
                "?)";
            this.cmdSelectLoadData.Connection = this.oleDbConnection1;
            this.cmdSelectLoadData.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, "idLoad")});
            // 
            // cmdSelectSwitchData
            // 
            this.cmdSelectSwitchData.CommandText = "SELECT Name, [Number], Function, INS, DMT, GL, XL, Flag, Rate, PSTNumber, XTNLeve" +
                "l FROM Switch WHERE (idSwitch = ?)";
            this.cmdSelectSwitchData.Connection = this.oleDbConnection1;
            this.cmdSelectSwitchData.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, "idSwitch")});
            // 
            // cmdSelectOutpData
            // 
            this.cmdSelectOutpData.CommandText = "SELECT Name, CRNumber, OutputNum, BreakerNum, BreakerPhase, Comments, Assigned FR" +
                "OM Outp WHERE (idOutput = ?)";
            this.cmdSelectOutpData.Connection = this.oleDbConnection1;
            this.cmdSelectOutpData.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idOutput", System.Data.OleDb.OleDbType.Integer, 0, "idOutput")});
            // 
            // cmdSelectLoadFromOutp
            // 
            this.cmdSelectLoadFromOutp.CommandText = "SELECT idLoad FROM LoadOutput WHERE (idOutput = ?)";
            this.cmdSelectLoadFromOutp.Connection = this.oleDbConnection1;
            this.cmdSelectLoadFromOutp.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idOutput", System.Data.OleDb.OleDbType.Integer, 0, "idOutput")});
            // 
            // cmdSelectOutpFromLoad
            // 
            this.cmdSelectOutpFromLoad.CommandText = "SELECT idOutput FROM LoadOutput WHERE (idLoad = ?)";
            this.cmdSelectOutpFromLoad.Connection = this.oleDbConnection1;
            this.cmdSelectOutpFromLoad.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, "idLoad")});
            // 
            // cmdInsertLoadOutp
            // 
            this.cmdInsertLoadOutp.CommandText = "INSERT INTO LoadOutput (idLoad, idOutput) VALUES (?, ?)";
            this.cmdInsertLoadOutp.Connection = this.oleDbConnection1;
            this.cmdInsertLoadOutp.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, "idLoad"),
            new System.Data.OleDb.OleDbParameter("idOutput", System.Data.OleDb.OleDbType.Integer, 0, "idOutput")});
            // 
            // cmdDeleteLoadOutp
            // 
            this.cmdDeleteLoadOutp.CommandText = "DELETE FROM LoadOutput WHERE (idLoad = ?) AND (idOutput = ?)";
            this.cmdDeleteLoadOutp.Connection = this.oleDbConnection1;
            this.cmdDeleteLoadOutp.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idLoad", System.Data.DataRowVersion.Original, null),
            new System.Data.OleDb.OleDbParameter("idOutput", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idOutput", System.Data.DataRowVersion.Original, null)});
            // 
            // COUNTPowerPacks
            // 
            this.COUNTPowerPacks.CommandText = "SELECT COUNT(PowerPack.Box1) AS Total FROM (PowerPack INNER JOIN Project ON Power" +
                "Pack.ProjectName = Project.ProjectName) GROUP BY Project.ProjectName HAVING (Pro" +
                "ject.ProjectName = ?)";
            this.COUNTPowerPacks.Connection = this.oleDbConnection1;
            this.COUNTPowerPacks.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName")});
            // 
            // COUNTStations
            // 
            this.COUNTStations.CommandText = resources.GetString("COUNTStations.CommandText");
            this.COUNTStations.Connection = this.oleDbConnection1;
            this.COUNTStations.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName")});
            // 
            // COUNT_PD804
            // 
            this.COUNT_PD804.CommandText = resources.GetString("COUNT_PD804.CommandText");
            this.COUNT_PD804.Connection = this.oleDbConnection1;
            this.COUNT_PD804.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName")});
            // 
            // cmdSelectHardPowerPacks
            // 
            this.cmdSelectHardPowerPacks.CommandText = resources.GetString("cmdSelectHardPowerPacks.CommandText");
            this.cmdSelectHardPowerPacks.Connection = this.oleDbConnection1;
            this.cmdSelectHardPowerPacks.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName")});
            // 
            // contextMenuProjHardware
            // 
            this.contextMenuProjHardware.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_AddPPack});
            // 
            // mnu_AddPPack
            // 
            this.mnu_AddPPack.Index = 0;
            this.mnu_AddPPack.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_Add_PD404,
            this.mnu_Add_PD408,
            this.mnu_Add_PD804,
            this.mnu_Add_PD216,
            this.menuItem20,
            this.mnu_Add_DC04});
            resources.ApplyResources(this.mnu_AddPPack, "mnu_AddPPack");
            // 
            // mnu_Add_PD404
            // 
            this.mnu_Add_PD404.Index = 0;
            resources.ApplyResources(this.mnu_Add_PD404, "mnu_Add_PD404");
            this.mnu_Add_PD404.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnu_Add_PD408
            // 
            this.mnu_Add_PD408.Index = 1;
            resources.ApplyResources(this.mnu_Add_PD408, "mnu_Add_PD408");
            this.mnu_Add_PD408.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnu_Add_PD804
            // 
            this.mnu_Add_PD804.Index = 2;
            resources.ApplyResources(this.mnu_Add_PD804, "mnu_Add_PD804");
            this.mnu_Add_PD804.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // mnu_Add_PD216
            // 
            this.mnu_Add_PD216.Index = 3;
            resources.ApplyResources(this.mnu_Add_PD216, "mnu_Add_PD216");
            this.mnu_Add_PD216.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // menuItem20
            // 
            this.menuItem20.Index = 4;
            resources.ApplyResources(this.menuItem20, "menuItem20");
            // 
            // mnu_Add_DC04
            // 
            this.mnu_Add_DC04.Index = 5;
            resources.ApplyResources(this.mnu_Add_DC04, "mnu_Add_DC04");
            this.mnu_Add_DC04.Click += new System.EventHandler(this.mnu_Add_click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tbcActions);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tbcActions
            // 
            this.tbcActions.Controls.Add(this.tabPage1);
            this.tbcActions.Controls.Add(this.tabPage2);
            this.tbcActions.Controls.Add(this.tabPage3);
            this.tbcActions.Controls.Add(this.tabPage4);
            resources.ApplyResources(this.tbcActions, "tbcActions");
            this.tbcActions.ImageList = this.imageList1;
            this.tbcActions.Name = "tbcActions";
            this.tbcActions.SelectedIndex = 0;
            this.tbcActions.SelectedIndexChanged += new System.EventHandler(this.tbcActions_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel6);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.SystemColors.Window;
            this.panel6.Controls.Add(this.lvProp);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // lvProp
            // 
            resources.ApplyResources(this.lvProp, "lvProp");
            this.lvProp.Name = "lvProp";
            this.lvProp.UseCompatibleStateImageBehavior = false;
            this.lvProp.View = System.Windows.Forms.View.Details;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel7);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.SystemColors.Window;
            this.panel7.Controls.Add(this.tvLoads);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // tvLoads
            // 
            resources.ApplyResources(this.tvLoads, "tvLoads");
            this.tvLoads.ImageList = this.imageList1;
            this.tvLoads.ItemHeight = 16;
            this.tvLoads.Name = "tvLoads";
            this.tvLoads.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.tvLoads_QueryContinueDrag);
            this.tvLoads.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tvLoads_MouseUp);
            this.tvLoads.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tvLoads_MouseMove);
            this.tvLoads.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvLoads_MouseDown);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.panel8);
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.lv_sp_Loads);
            this.panel8.Controls.Add(this.gbx_sp_Rate);
            this.panel8.Controls.Add(this.cmd_sp_AddLoad);
            this.panel8.Controls.Add(this.gbx_sp_Options);
            this.panel8.Controls.Add(this.label1);
            this.panel8.Controls.Add(this.cbx_sp_Function);
            this.panel8.Controls.Add(this.lbl_sp_SwitchPath);
            this.panel8.Controls.Add(this.lblList);
            this.panel8.Controls.Add(this.cmd_sp_RemoveLoad);
            this.panel8.Controls.Add(this.gbx_sp_ExtLevel);
            this.panel8.Controls.Add(this.gbx_sp_Preset);
            this.panel8.Controls.Add(this.cmd_sp_Update);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            this.panel8.Validating += new System.ComponentModel.CancelEventHandler(this.panel8_Validating);
            // 
            // lv_sp_Loads
            // 
            resources.ApplyResources(this.lv_sp_Loads, "lv_sp_Loads");
            this.lv_sp_Loads.AutoArrange = false;
            this.lv_sp_Loads.FullRowSelect = true;
            this.lv_sp_Loads.HideSelection = false;
            this.lv_sp_Loads.Name = "lv_sp_Loads";
            this.lv_sp_Loads.SmallImageList = this.imageList1;
            this.lv_sp_Loads.UseCompatibleStateImageBehavior = false;
            this.lv_sp_Loads.View = System.Windows.Forms.View.List;
            this.lv_sp_Loads.SelectedIndexChanged += new System.EventHandler(this.lv_sp_Loads_SelectedIndexChanged);
            // 
            // gbx_sp_Rate
            // 
            this.gbx_sp_Rate.Controls.Add(this.opt_sp_Rate_Sec);
            this.gbx_sp_Rate.Controls.Add(this.updn_sp_Rate);
            this.gbx_sp_Rate.Controls.Add(this.opt_sp_Rate_Min);
            resources.ApplyResources(this.gbx_sp_Rate, "gbx_sp_Rate");
            this.gbx_sp_Rate.Name = "gbx_sp_Rate";
            this.gbx_sp_Rate.TabStop = false;
            // 
            // opt_sp_Rate_Sec
            // 
            this.opt_sp_Rate_Sec.Checked = true;
            resources.ApplyResources(this.opt_sp_Rate_Sec, "opt_sp_Rate_Sec");
            this.opt_sp_Rate_Sec.Name = "opt_sp_Rate_Sec";
            this.opt_sp_Rate_Sec.TabStop = true;
            this.opt_sp_Rate_Sec.CheckedChanged += new System.EventHandler(this.opt_sp_Rate_Sec_CheckedChanged);
            // 
            // updn_sp_Rate
            // 
            resources.ApplyResources(this.updn_sp_Rate, "updn_sp_Rate");
            this.updn_sp_Rate.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.updn_sp_Rate.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updn_sp_Rate.Name = "updn_sp_Rate";
            this.updn_sp_Rate.Value = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.updn_sp_Rate.ValueChanged += new System.EventHandler(this.SwProg_Change);
            // 
            // opt_sp_Rate_Min
            // 
            resources.ApplyResources(this.opt_sp_Rate_Min, "opt_sp_Rate_Min");
            this.opt_sp_Rate_Min.Name = "opt_sp_Rate_Min";
            this.opt_sp_Rate_Min.CheckedChanged += new System.EventHandler(this.opt_sp_Rate_Min_CheckedChanged);
            // 
            // cmd_sp_AddLoad
            // 
            resources.ApplyResources(this.cmd_sp_AddLoad, "cmd_sp_AddLoad");
            this.cmd_sp_AddLoad.Name = "cmd_sp_AddLoad";
            this.toolTip1.SetToolTip(this.cmd_sp_AddLoad, resources.GetString("cmd_sp_AddLoad.ToolTip"));
            this.cmd_sp_AddLoad.Click += new System.EventHandler(this.cmd_sp_AddLoad_Click);
            // 
            // gbx_sp_Options
            // 
            this.gbx_sp_Options.Controls.Add(this.chk_sp_SoftSwitch);
            this.gbx_sp_Options.Controls.Add(this.chk_sp_Dimmable);
            this.gbx_sp_Options.Controls.Add(this.chk_sp_Global);
            resources.ApplyResources(this.gbx_sp_Options, "gbx_sp_Options");
            this.gbx_sp_Options.Name = "gbx_sp_Options";
            this.gbx_sp_Options.TabStop = false;
            // 
            // chk_sp_SoftSwitch
            // 
            resources.ApplyResources(this.chk_sp_SoftSwitch, "chk_sp_SoftSwitch");
            this.chk_sp_SoftSwitch.Name = "chk_sp_SoftSwitch";
            this.chk_sp_SoftSwitch.CheckedChanged += new System.EventHandler(this.SwProg_Change);
            // 
            // chk_sp_Dimmable
            // 
            resources.ApplyResources(this.chk_sp_Dimmable, "chk_sp_Dimmable");
            this.chk_sp_Dimmable.Name = "chk_sp_Dimmable";
            this.chk_sp_Dimmable.CheckedChanged += new System.EventHandler(this.SwProg_Change);
            // 
            // chk_sp_Global
            // 
            resources.ApplyResources(this.chk_sp_Global, "chk_sp_Global");
            this.chk_sp_Global.Name = "chk_sp_Global";
            this.chk_sp_Global.CheckedChanged += new System.EventHandler(this.SwProg_Change);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbx_sp_Function
            // 
            this.cbx_sp_Function.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbx_sp_Function, "cbx_sp_Function");
            this.cbx_sp_Function.Items.AddRange(new object[] {
            resources.GetString("cbx_sp_Function.Items"),
            resources.GetString("cbx_sp_Function.Items1"),
            resources.GetString("cbx_sp_Function.Items2"),
            resources.GetString("cbx_sp_Function.Items3"),
            resources.GetString("cbx_sp_Function.Items4"),
            resources.GetString("cbx_sp_Function.Items5"),
            resources.GetString("cbx_sp_Function.Items6"),
            resources.GetString("cbx_sp_Function.Items7"),
            resources.GetString("cbx_sp_Function.Items8")});
            this.cbx_sp_Function.Name = "cbx_sp_Function";
            this.cbx_sp_Function.SelectedIndexChanged += new System.EventHandler(this.cbx_sp_Function_SelectedIndexChanged);
            // 
            // lbl_sp_SwitchPath
            // 
            this.lbl_sp_SwitchPath.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.lbl_sp_SwitchPath, "lbl_sp_SwitchPath");
            this.lbl_sp_SwitchPath.Name = "lbl_sp_SwitchPath";
            // 
            // lblList
            // 
            resources.ApplyResources(this.lblList, "lblList");
            this.lblList.Name = "lblList";
            // 
            // cmd_sp_RemoveLoad
            // 
            resources.ApplyResources(this.cmd_sp_RemoveLoad, "cmd_sp_RemoveLoad");
            this.cmd_sp_RemoveLoad.Name = "cmd_sp_RemoveLoad";
            this.toolTip1.SetToolTip(this.cmd_sp_RemoveLoad, resources.GetString("cmd_sp_RemoveLoad.ToolTip"));
            this.cmd_sp_RemoveLoad.Click += new System.EventHandler(this.cmd_sp_RemoveLoad_Click);
            // 
            // gbx_sp_ExtLevel
            // 
            this.gbx_sp_ExtLevel.Controls.Add(this.label3);
            this.gbx_sp_ExtLevel.Controls.Add(this.updn_sp_ExtLevel);
            resources.ApplyResources(this.gbx_sp_ExtLevel, "gbx_sp_ExtLevel");
            this.gbx_sp_ExtLevel.Name = "gbx_sp_ExtLevel";
            this.gbx_sp_ExtLevel.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // updn_sp_ExtLevel
            // 
            resources.ApplyResources(this.updn_sp_ExtLevel, "updn_sp_ExtLevel");
            this.updn_sp_ExtLevel.Name = "updn_sp_ExtLevel";
            this.updn_sp_ExtLevel.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.updn_sp_ExtLevel.ValueChanged += new System.EventHandler(this.SwProg_Change);
            // 
            // gbx_sp_Preset
            // 
            this.gbx_sp_Preset.Controls.Add(this.updn_sp_Preset);
            resources.ApplyResources(this.gbx_sp_Preset, "gbx_sp_Preset");
            this.gbx_sp_Preset.Name = "gbx_sp_Preset";
            this.gbx_sp_Preset.TabStop = false;
            // 
            // updn_sp_Preset
            // 
            resources.ApplyResources(this.updn_sp_Preset, "updn_sp_Preset");
            this.updn_sp_Preset.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.updn_sp_Preset.Name = "updn_sp_Preset";
            this.updn_sp_Preset.Value = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.updn_sp_Preset.ValueChanged += new System.EventHandler(this.SwProg_Change);
            // 
            // cmd_sp_Update
            // 
            resources.ApplyResources(this.cmd_sp_Update, "cmd_sp_Update");
            this.cmd_sp_Update.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_sp_Update.Name = "cmd_sp_Update";
            this.toolTip1.SetToolTip(this.cmd_sp_Update, resources.GetString("cmd_sp_Update.ToolTip"));
            this.cmd_sp_Update.Click += new System.EventHandler(this.cmd_sp_Update_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.panel9);
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.groupBox2);
            this.panel9.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Name = "panel9";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmdGenerateSystemFile);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // cmdGenerateSystemFile
            // 
            resources.ApplyResources(this.cmdGenerateSystemFile, "cmdGenerateSystemFile");
            this.cmdGenerateSystemFile.ImageList = this.imageListToolBar;
            this.cmdGenerateSystemFile.Name = "cmdGenerateSystemFile";
            this.toolTip1.SetToolTip(this.cmdGenerateSystemFile, resources.GetString("cmdGenerateSystemFile.ToolTip"));
            this.cmdGenerateSystemFile.Click += new System.EventHandler(this.cmdGenerateSystemFile_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.progressBarDownload);
            this.groupBox1.Controls.Add(this.cmdDownLoad);
            this.groupBox1.Controls.Add(this.cmdClear);
            this.groupBox1.Controls.Add(this.cmdAll);
            this.groupBox1.Controls.Add(this.lvDownload);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // progressBarDownload
            // 
            resources.ApplyResources(this.progressBarDownload, "progressBarDownload");
            this.progressBarDownload.Name = "progressBarDownload";
            // 
            // cmdDownLoad
            // 
            resources.ApplyResources(this.cmdDownLoad, "cmdDownLoad");
            this.cmdDownLoad.ImageList = this.imageListToolBar;
            this.cmdDownLoad.Name = "cmdDownLoad";
            this.toolTip1.SetToolTip(this.cmdDownLoad, resources.GetString("cmdDownLoad.ToolTip"));
            this.cmdDownLoad.Click += new System.EventHandler(this.cmdDownLoad_Click);
            // 
            // cmdClear
            // 
            resources.ApplyResources(this.cmdClear, "cmdClear");
            this.cmdClear.ImageList = this.imageListToolBar;
            this.cmdClear.Name = "cmdClear";
            this.toolTip1.SetToolTip(this.cmdClear, resources.GetString("cmdClear.ToolTip"));
            this.cmdClear.Click += new System.EventHandler(this.cmdClear_Click);
            // 
            // cmdAll
            // 
            resources.ApplyResources(this.cmdAll, "cmdAll");
            this.cmdAll.ImageList = this.imageListToolBar;
            this.cmdAll.Name = "cmdAll";
            this.toolTip1.SetToolTip(this.cmdAll, resources.GetString("cmdAll.ToolTip"));
            this.cmdAll.Click += new System.EventHandler(this.cmdAll_Click);
            // 
            // lvDownload
            // 
            this.lvDownload.AutoArrange = false;
            this.lvDownload.CheckBoxes = true;
            this.lvDownload.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.StNumber,
            this.State});
            resources.ApplyResources(this.lvDownload, "lvDownload");
            this.lvDownload.GridLines = true;
            this.lvDownload.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvDownload.Name = "lvDownload";
            this.lvDownload.UseCompatibleStateImageBehavior = false;
            this.lvDownload.View = System.Windows.Forms.View.Details;
            // 
            // StNumber
            // 
            resources.ApplyResources(this.StNumber, "StNumber");
            // 
            // State
            // 
            resources.ApplyResources(this.State, "State");
            // 
            // contextMenuCommands
            // 
            this.contextMenuCommands.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem8});
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 0;
            resources.ApplyResources(this.menuItem8, "menuItem8");
            // 
            // splitter2
            // 
            resources.ApplyResources(this.splitter2, "splitter2");
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.lvRelations);
            this.panel5.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // lvRelations
            // 
            resources.ApplyResources(this.lvRelations, "lvRelations");
            this.lvRelations.MultiSelect = false;
            this.lvRelations.Name = "lvRelations";
            this.lvRelations.UseCompatibleStateImageBehavior = false;
            this.lvRelations.View = System.Windows.Forms.View.Details;
            this.lvRelations.DoubleClick += new System.EventHandler(this.lvRelations_DoubleClick);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // cmdUpdateAssignedLoad
            // 
            this.cmdUpdateAssignedLoad.CommandText = "UPDATE Load SET Assigned = ? WHERE (idLoad = ?)";
            this.cmdUpdateAssignedLoad.Connection = this.oleDbConnection1;
            this.cmdUpdateAssignedLoad.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Assigned", System.Data.OleDb.OleDbType.Boolean, 2, "Assigned"),
            new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idLoad", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdUpdateAssignedOutp
            // 
            this.cmdUpdateAssignedOutp.CommandText = "UPDATE Outp SET Assigned = ? WHERE (idOutput = ?)";
            this.cmdUpdateAssignedOutp.Connection = this.oleDbConnection1;
            this.cmdUpdateAssignedOutp.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Assigned", System.Data.OleDb.OleDbType.Boolean, 2, "Assigned"),
            new System.Data.OleDb.OleDbParameter("idOutput", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idOutput", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdIsAssignedOutp
            // 
            this.cmdIsAssignedOutp.CommandText = "SELECT Assigned FROM Outp WHERE (idOutput = ?)";
            this.cmdIsAssignedOutp.Connection = this.oleDbConnection1;
            this.cmdIsAssignedOutp.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idOutput", System.Data.OleDb.OleDbType.Integer, 0, "idOutput")});
            // 
            // cmdRemoveLoadFromOutp
            // 
            this.cmdRemoveLoadFromOutp.CommandText = "DELETE FROM LoadOutput WHERE (idOutput = ?)";
            this.cmdRemoveLoadFromOutp.Connection = this.oleDbConnection1;
            this.cmdRemoveLoadFromOutp.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idOutput", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idOutput", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdSelectRelatedLoads
            // 
            this.cmdSelectRelatedLoads.CommandText = resources.GetString("cmdSelectRelatedLoads.CommandText");
            this.cmdSelectRelatedLoads.Connection = this.oleDbConnection1;
            this.cmdSelectRelatedLoads.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idPowerPack", System.Data.OleDb.OleDbType.Integer, 0, "idPowerPack")});
            // 
            // cmdSelectRelatedOutp
            // 
            this.cmdSelectRelatedOutp.CommandText = "SELECT Outp.idOutput FROM ((Load INNER JOIN LoadOutput ON Load.idLoad = LoadOutput" +
                ".idLoad) INNER JOIN Outp ON LoadOutput.idOutput = Outp.idOutput) WHERE (Load.id" +
                "Load = ?)";
            this.cmdSelectRelatedOutp.Connection = this.oleDbConnection1;
            this.cmdSelectRelatedOutp.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, "idLoad")});
            // 
            // cmdSelectExcludedLoads
            // 
            this.cmdSelectExcludedLoads.CommandText = resources.GetString("cmdSelectExcludedLoads.CommandText");
            this.cmdSelectExcludedLoads.Connection = this.oleDbConnection1;
            this.cmdSelectExcludedLoads.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, "idSwitch")});
            // 
            // cmdSelectLoadsAssignedToSwitch
            // 
            this.cmdSelectLoadsAssignedToSwitch.CommandText = resources.GetString("cmdSelectLoadsAssignedToSwitch.CommandText");
            this.cmdSelectLoadsAssignedToSwitch.Connection = this.oleDbConnection1;
            this.cmdSelectLoadsAssignedToSwitch.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, "idSwitch")});
            // 
            // cmdSelectSwitchRate
            // 
            this.cmdSelectSwitchRate.CommandText = "SELECT Rate.Sec FROM (Switch INNER JOIN Rate ON Switch.idSwitch = Rate.idSwitch) " +
                "WHERE (Switch.idSwitch = ?)";
            this.cmdSelectSwitchRate.Connection = this.oleDbConnection1;
            this.cmdSelectSwitchRate.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, "idSwitch")});
            // 
            // cmdInsertSwitchRate
            // 
            this.cmdInsertSwitchRate.CommandText = "INSERT INTO Rate (idSwitch, Sec) VALUES (?, ?)";
            this.cmdInsertSwitchRate.Connection = this.oleDbConnection1;
            this.cmdInsertSwitchRate.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, "idSwitch"),
            new System.Data.OleDb.OleDbParameter("Sec", System.Data.OleDb.OleDbType.Boolean, 2, "Sec")});
            // 
            // cmdUpdateSwitchRate
            // 
            this.cmdUpdateSwitchRate.CommandText = "UPDATE Rate SET Sec = ? WHERE (idSwitch = ?)";
            this.cmdUpdateSwitchRate.Connection = this.oleDbConnection1;
            this.cmdUpdateSwitchRate.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("Sec", System.Data.OleDb.OleDbType.Boolean, 2, "Sec"),
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idSwitch", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdSelectLoadPath
            // 
            this.cmdSelectLoadPath.CommandText = resources.GetString("cmdSelectLoadPath.CommandText");
            this.cmdSelectLoadPath.Connection = this.oleDbConnection1;
            this.cmdSelectLoadPath.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, "idLoad")});
            // 
            // cmdIsLoadAssignedToSwitch
            // 
            this.cmdIsLoadAssignedToSwitch.CommandText = "SELECT idSwitch FROM SwitchLoad WHERE (idLoad = ?) AND (idSwitch = ?)";
            this.cmdIsLoadAssignedToSwitch.Connection = this.oleDbConnection1;
            this.cmdIsLoadAssignedToSwitch.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, "idLoad"),
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, "idSwitch")});
            // 
            // cmdInsertSwitchLoad
            // 
            this.cmdInsertSwitchLoad.CommandText = "INSERT INTO SwitchLoad (idLoad, idSwitch) VALUES (?, ?)";
            this.cmdInsertSwitchLoad.Connection = this.oleDbConnection1;
            this.cmdInsertSwitchLoad.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, "idLoad"),
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, "idSwitch")});
            // 
            // cmdIsExcludedLoadAssignedToSwitch
            // 
            this.cmdIsExcludedLoadAssignedToSwitch.CommandText = "SELECT idSwitch FROM ExcludedLoads WHERE (idLoad = ?) AND (idSwitch = ?)";
            this.cmdIsExcludedLoadAssignedToSwitch.Connection = this.oleDbConnection1;
            this.cmdIsExcludedLoadAssignedToSwitch.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, "idLoad"),
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, "idSwitch")});
            // 
            // cmdInsertExcludedSwitchLoad
            // 
            this.cmdInsertExcludedSwitchLoad.CommandText = "INSERT INTO ExcludedLoads (idLoad, idSwitch) VALUES (?, ?)";
            this.cmdInsertExcludedSwitchLoad.Connection = this.oleDbConnection1;
            this.cmdInsertExcludedSwitchLoad.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, "idLoad"),
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, "idSwitch")});
            // 
            // cmdRemoveSwitchLoad
            // 
            this.cmdRemoveSwitchLoad.CommandText = "DELETE FROM SwitchLoad WHERE (idSwitch = ?)";
            this.cmdRemoveSwitchLoad.Connection = this.oleDbConnection1;
            this.cmdRemoveSwitchLoad.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idSwitch", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdRemoveSwitchExcludedLoad
            // 
            this.cmdRemoveSwitchExcludedLoad.CommandText = "DELETE FROM ExcludedLoads WHERE (idSwitch = ?)";
            this.cmdRemoveSwitchExcludedLoad.Connection = this.oleDbConnection1;
            this.cmdRemoveSwitchExcludedLoad.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "idSwitch", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdSelectLoadAssignedToCircuit
            // 
            this.cmdSelectLoadAssignedToCircuit.CommandText = resources.GetString("cmdSelectLoadAssignedToCircuit.CommandText");
            this.cmdSelectLoadAssignedToCircuit.Connection = this.oleDbConnection1;
            this.cmdSelectLoadAssignedToCircuit.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idOutput", System.Data.OleDb.OleDbType.Integer, 0, "idOutput")});
            // 
            // cmdSelectCircuitAsignedToLoad
            // 
            this.cmdSelectCircuitAsignedToLoad.CommandText = resources.GetString("cmdSelectCircuitAsignedToLoad.CommandText");
            this.cmdSelectCircuitAsignedToLoad.Connection = this.oleDbConnection1;
            this.cmdSelectCircuitAsignedToLoad.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idLoad", System.Data.OleDb.OleDbType.Integer, 0, "idLoad")});
            // 
            // COUNTNumberOfLoads
            // 
            this.COUNTNumberOfLoads.CommandText = "SELECT COUNT(idLoad) AS Expr1 FROM SwitchLoad GROUP BY idSwitch HAVING (idSwitch " +
                "= ?)";
            this.COUNTNumberOfLoads.Connection = this.oleDbConnection1;
            this.COUNTNumberOfLoads.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, "idSwitch")});
            // 
            // COUNTNumberOfExcludedLoads
            // 
            this.COUNTNumberOfExcludedLoads.CommandText = "SELECT COUNT(idLoad) AS Expr1 FROM ExcludedLoads GROUP BY idSwitch HAVING (idSwit" +
                "ch = ?)";
            this.COUNTNumberOfExcludedLoads.Connection = this.oleDbConnection1;
            this.COUNTNumberOfExcludedLoads.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, "idSwitch")});
            // 
            // cmdSelectAllLoadsByte
            // 
            this.cmdSelectAllLoadsByte.CommandText = resources.GetString("cmdSelectAllLoadsByte.CommandText");
            this.cmdSelectAllLoadsByte.Connection = this.oleDbConnection1;
            this.cmdSelectAllLoadsByte.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, "idSwitch")});
            // 
            // cmdSelectAllExcludedLoadsByte
            // 
            this.cmdSelectAllExcludedLoadsByte.CommandText = resources.GetString("cmdSelectAllExcludedLoadsByte.CommandText");
            this.cmdSelectAllExcludedLoadsByte.Connection = this.oleDbConnection1;
            this.cmdSelectAllExcludedLoadsByte.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, "idSwitch")});
            // 
            // opnFile
            // 
            resources.ApplyResources(this.opnFile, "opnFile");
            // 
            // cmdSelectPriceList
            // 
            this.cmdSelectPriceList.CommandText = "SELECT Description, Price FROM PriceList WHERE (PartNumber = ?)";
            this.cmdSelectPriceList.Connection = this.oleDbConnection1;
            this.cmdSelectPriceList.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("PartNumber", System.Data.OleDb.OleDbType.VarWChar, 50, "PartNumber")});
            // 
            // cmdSelectPassword
            // 
            this.cmdSelectPassword.CommandText = "SELECT pass FROM pass";
            this.cmdSelectPassword.Connection = this.oleDbConnection1;
            // 
            // cmdUpdatePassword
            // 
            this.cmdUpdatePassword.CommandText = "UPDATE pass SET pass = ?";
            this.cmdUpdatePassword.Connection = this.oleDbConnection1;
            this.cmdUpdatePassword.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("pass", System.Data.OleDb.OleDbType.VarWChar, 50, "pass")});
            // 
            // saveFile
            // 
            resources.ApplyResources(this.saveFile, "saveFile");
            // 
            // cmdSelectStationNumbers
            // 
            this.cmdSelectStationNumbers.CommandText = resources.GetString("cmdSelectStationNumbers.CommandText");
            this.cmdSelectStationNumbers.Connection = this.oleDbConnection1;
            this.cmdSelectStationNumbers.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName")});
            // 
            // cmdSelectBoxNum
            // 
            this.cmdSelectBoxNum.CommandText = "SELECT PowerPack.Box1, PowerPack.Box2 FROM (Project INNER JOIN PowerPack ON Proj" +
                "ect.ProjectName = PowerPack.ProjectName) WHERE (Project.ProjectName = ?)";
            this.cmdSelectBoxNum.Connection = this.oleDbConnection1;
            this.cmdSelectBoxNum.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName")});
            // 
            // COUNT_UnnasignedLoads
            // 
            this.COUNT_UnnasignedLoads.CommandText = resources.GetString("COUNT_UnnasignedLoads.CommandText");
            this.COUNT_UnnasignedLoads.Connection = this.oleDbConnection1;
            this.COUNT_UnnasignedLoads.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("ProjectName", System.Data.OleDb.OleDbType.VarWChar, 50, "ProjectName")});
            // 
            // COUNT_StationUnassignedLoads
            // 
            this.COUNT_StationUnassignedLoads.CommandText = resources.GetString("COUNT_StationUnassignedLoads.CommandText");
            this.COUNT_StationUnassignedLoads.Connection = this.oleDbConnection1;
            this.COUNT_StationUnassignedLoads.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idStation", System.Data.OleDb.OleDbType.Integer, 0, "idStation")});
            // 
            // cmdSelectSwitchLoads
            // 
            this.cmdSelectSwitchLoads.CommandText = "SELECT     idLoad\r\nFROM         SwitchLoad\r\nWHERE     (idSwitch = ?)";
            this.cmdSelectSwitchLoads.Connection = this.oleDbConnection1;
            this.cmdSelectSwitchLoads.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, "idSwitch")});
            // 
            // cmdSelectSwitchExcludedLoads
            // 
            this.cmdSelectSwitchExcludedLoads.CommandText = "SELECT     idLoad\r\nFROM         ExcludedLoads\r\nWHERE     (idSwitch = ?)";
            this.cmdSelectSwitchExcludedLoads.Connection = this.oleDbConnection1;
            this.cmdSelectSwitchExcludedLoads.Parameters.AddRange(new System.Data.OleDb.OleDbParameter[] {
            new System.Data.OleDb.OleDbParameter("idSwitch", System.Data.OleDb.OleDbType.Integer, 0, "idSwitch")});
            // 
            // frmMenuPpal
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.statusBar);
            this.Menu = this.mnu_Ppal;
            this.Name = "frmMenuPpal";
            this.Load += new System.EventHandler(this.frmMenuPpal_Load);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            this.panel3.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tbUbication.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.tbHardware.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tbcActions.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.gbx_sp_Rate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.updn_sp_Rate)).EndInit();
            this.gbx_sp_Options.ResumeLayout(false);
            this.gbx_sp_ExtLevel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.updn_sp_ExtLevel)).EndInit();
            this.gbx_sp_Preset.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.updn_sp_Preset)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
