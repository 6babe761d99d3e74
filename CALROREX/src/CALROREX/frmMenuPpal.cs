/*
 * Holds the state of the program's main window form: the WinForms controls and menus, a set of
 * OleDb data adapters and commands, drag-and-drop bookkeeping, copy-and-paste buffers and working
 * values. A group of public static fields gives the whole process one shared copy of each value,
 * readable and writable without a reference to the form. The constructor builds the controls
 * through InitializeComponent. Dispose releases the components container before handing off to the
 * base form. Field initializers, such as the Rs232 instance, the lists and the image-name table,
 * run before the constructor body.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using CrystalDecisions.CrystalReports.Engine;

namespace CALROREX
{
	/// <summary>
	/// Description of frmMenuPpal.
	/// </summary>
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		/// <summary>
		/// The static fields down to ctCancel belong to the type, not to any instance, so a value
		/// written once stays visible to every later reader until it is overwritten. Each prefix
		/// group (pr, ld, st, pp, ct) ends with its own Cancel flag, and PortCancel stands alone.
		/// Until assigned, the strings are null, the booleans false and the integers 0.
		/// </summary>
		public static System.String prMemo;
		public static System.Boolean prCancel;
		public static System.Boolean PortCancel;
		/// <summary>
		/// The ld group mixes text (ldName, ldType, ldCirNum), a whole number (ldPower) and a flag
		/// (ldDimm), so any code filling it must convert each value to the matching type.
		/// </summary>
		public static System.String ldName;
		public static System.String ldType;
		public static System.Int32 ldPower;
		public static System.Boolean ldDimm;
		public static System.String ldCirNum;
		public static System.Boolean ldCancel;
		/// <summary>
		/// The st group carries mostly strings plus one integer, stStationNumber, which stays 0
		/// until something writes it.
		/// </summary>
		public static System.String stName;
		public static System.String stUbication;
		public static System.Int32 stStationNumber;
		public static System.String stPartNumber;
		public static System.String stFieldLabel;
		public static System.String stPlateColor;
		public static System.String stButtonColor;
		public static System.String stFacePlatePN;
		public static System.Boolean stCancel;
		/// <summary>
		/// ppBox1 and ppBox2 are plain integers sitting beside the pp group's strings. Both start
		/// at 0.
		/// </summary>
		public static System.String ppName;
		public static System.String ppUbication;
		public static System.Int32 ppBox1;
		public static System.Int32 ppBox2;
		public static System.String ppPartNumber;
		public static System.Boolean ppCancel;
		/// <summary>
		/// The ct group holds two integers (ctoutNum, ctBreakerNum) next to its string fields. Like
		/// every field in the static block, they keep their last value between uses.
		/// </summary>
		public static System.String ctName;
		public static System.String ctCrNum;
		public static System.Int32 ctoutNum;
		public static System.Int32 ctBreakerNum;
		public static System.String ctBreakerPhase;
		public static System.String ctComment;
		public static System.Boolean ctCancel;
		
		
		/// <summary>
		/// This is a public instance field with no initializer, so it is null until assigned and
		/// can be reached by any code holding this form.
		/// </summary>
		public System.Windows.Forms.TreeView tvact;
		
		#region Variables Drag&Drop
		/// <summary>
		/// The two selection fields start null, so any code reading them must handle the case where
		/// no node has been selected yet. NodeName starts null and NodeTag starts at 0.
		/// </summary>
		myTn mySelectedNode = null;
		myTn myPreviousSelectedNode = null;
		string NodeName;
		int NodeTag;
		
		/// <summary>
		/// This holds the node picked up at the start of a drag. It starts null and is kept apart
		/// from the selection fields above.
		/// </summary>
		myTn NodeOfItemUnderMouseToDrag = null;
        /// <summary>
        /// Rectangle and Point are value types, so these two fields start as all-zero structs
        /// rather than null, and assigning them copies the value.
        /// </summary>
        System.Drawing.Rectangle dragBoxFromMouseDown;		
        
        Point screenOffset;		
        
		/// <summary>
		/// This holds the node under the mouse at drop time, kept separate from the drag source so
		/// both can be compared.
		/// </summary>
		myTn NodeOfItemUnderMouseToDrop = null;
		#endregion

		
		
		/// <summary>
		/// SwNumber is public and starts at 0.
		/// </summary>
		public int SwNumber = 0;
		
		
		#region Private Methods
		/// <summary>
		/// These menu and control fields have no initializers, so each stays null until the
		/// constructor's InitializeComponent call creates it. MainMenu and MenuItem belong to the
		/// classic WinForms menu API, not to MenuStrip.
		/// </summary>
		private System.Windows.Forms.MainMenu mnu_Ppal;
		private System.Windows.Forms.MenuItem mnu_Exit;
		private System.Windows.Forms.MenuItem mnu_Help;
		private System.Windows.Forms.MenuItem mnu_About;
		private System.Windows.Forms.MenuItem mnu_View;
		private System.Windows.Forms.MenuItem mnu_StatusBar;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel statusBarPanel;
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// An OleDbDataAdapter runs its SelectCommand for Fill and its Insert, Update and Delete
		/// commands for Update. The numbered command fields around each adapter follow that
		/// four-command layout.
		/// </summary>
		private System.Data.OleDb.OleDbDataAdapter daProject;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand1;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand1;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand1;
		/// <summary>
		/// OleDbDataAdapter.Fill opens a closed connection itself and closes it again afterwards.
		/// ExecuteReader, ExecuteNonQuery and ExecuteScalar on a plain command instead need the
		/// connection already open.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbDataAdapter daOutp;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand5;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand5;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand5;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand5;
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.TreeView tvProject;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ContextMenu contextMenuStation;
		private System.Windows.Forms.ContextMenu contextMenuSwitch;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem mnu_ToolBar;
		private System.Windows.Forms.ContextMenu contextMenuTreeView;
		private System.Windows.Forms.MenuItem menuItem25;
		private System.Windows.Forms.MenuItem menuItem34;
		private System.Data.OleDb.OleDbDataAdapter daStation;
		private System.Data.OleDb.OleDbDataAdapter daLoad;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand3;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand3;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand3;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand3;
		private System.Data.OleDb.OleDbDataAdapter daSwitch;
		/// <summary>
		/// There is one separate rename command per tree level: switch, station, project, load,
		/// outp, floor, room and powerpack (declared further down). A rename at one level goes
		/// through its own command object.
		/// </summary>
		private System.Data.OleDb.OleDbCommand cmdUpdateSwitchName;
		private System.Data.OleDb.OleDbCommand cmdUpdateStationName;
		private System.Data.OleDb.OleDbCommand cmdUpdateProjectName;
		private System.Data.OleDb.OleDbCommand cmdUpdateLoadName;
		private System.Data.OleDb.OleDbCommand cmdUpdateOutpName;
		private System.Windows.Forms.ContextMenu contextMenuOutp;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand4;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand4;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand4;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand4;
		private System.Data.OleDb.OleDbDataAdapter daFloor;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand7;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand7;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand7;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand7;
		private System.Data.OleDb.OleDbDataAdapter daRoom;
		private System.Windows.Forms.ContextMenu contextMenuRoom;
		private System.Windows.Forms.ContextMenu contextMenuFloor;
		private System.Windows.Forms.ContextMenu contextMenuProject;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem mnuFl_AddRoom;
		private System.Data.OleDb.OleDbCommand cmdUpdateFloorName;
		private System.Windows.Forms.MenuItem mnuPr_AddFloor;
		private System.Data.OleDb.OleDbCommand cmdUpdateRoomName;
		private System.Windows.Forms.MenuItem mnuFile_NewProject;
		private System.Windows.Forms.MenuItem mnuFile_OpenProject;
		private System.Windows.Forms.MenuItem mnuTv_NewProject;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem mnuTv_CloseProject;
		private System.Windows.Forms.MenuItem mnuTv_OpenProject;
		private System.Windows.Forms.MenuItem mnuFile_CloseProject;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem mnu_File;
		private System.Data.OleDb.OleDbCommand cmdSelectProjectProp;
		private System.Data.OleDb.OleDbCommand cmdSelectStationData;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.ContextMenu contextMenuPowerPack;
		private System.Windows.Forms.MenuItem menuItem37;
		private System.Windows.Forms.ContextMenu contextMenuLoad;
		private System.Windows.Forms.MenuItem menuItem42;
		private System.Windows.Forms.MenuItem menuItem47;
		private System.Windows.Forms.MenuItem menuItem49;
		private System.Windows.Forms.MenuItem menuItem51;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand6;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand6;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand6;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand6;
		private System.Data.OleDb.OleDbDataAdapter daPowerPack;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand8;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand8;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand8;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand8;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand2;
		private System.Data.OleDb.OleDbCommand oleDbInsertCommand2;
		private System.Data.OleDb.OleDbCommand oleDbUpdateCommand2;
		private System.Data.OleDb.OleDbCommand oleDbDeleteCommand2;
		private System.Data.OleDb.OleDbCommand cmdUpdatePowerpackName;
		private System.Data.OleDb.OleDbCommand cmdSelectLoadData;
		private System.Data.OleDb.OleDbCommand cmdSelectSwitchData;
		private System.Windows.Forms.MenuItem mnuRm_AddLoad;
		
		private System.Data.OleDb.OleDbCommand cmdSelectOutpData;
		
		private System.Windows.Forms.MenuItem mnuSt_Rename;
		private System.Windows.Forms.MenuItem mnuSt_Remove;
		private System.Windows.Forms.MenuItem mnuSt_Properties;
		private System.Windows.Forms.MenuItem mnuRm_AddStation;
		private System.Windows.Forms.MenuItem mnu_PSC08;
		private System.Windows.Forms.MenuItem mnu_PSC16;
		private System.Windows.Forms.MenuItem mnuPSC16_FCP12;
		private System.Windows.Forms.MenuItem mnuPSC16_FCP16;
		private System.Windows.Forms.MenuItem mnu_DCI16;
		private System.Windows.Forms.MenuItem mnuRm_Rename;
		private System.Windows.Forms.MenuItem mnuRm_Remove;
		private System.Windows.Forms.MenuItem mnuPp_Rename;
		private System.Windows.Forms.MenuItem mnuPp_Remove;
		private System.Windows.Forms.MenuItem mnuPp_Properties;
		private System.Windows.Forms.MenuItem mnuLd_Rename;
		private System.Windows.Forms.MenuItem mnuLd_Remove;
		private System.Windows.Forms.MenuItem mnuLd_Properties;
		private System.Windows.Forms.MenuItem mnuSw_Rename;
		private System.Windows.Forms.MenuItem mnuSw_ClearProgram;
		private System.Windows.Forms.MenuItem mnuOut_Rename;
		private System.Windows.Forms.MenuItem mnuOut_Properties;
		private System.Windows.Forms.MenuItem mnuTv_Sorted;
		private System.Windows.Forms.MenuItem mnuPr_Rename;
		private System.Windows.Forms.MenuItem mnuPr_Remove;
		private System.Windows.Forms.MenuItem mnuPr_Close;
		private System.Windows.Forms.MenuItem mnuPr_Properties;
		private System.Windows.Forms.MenuItem mnuFl_Rename;
		private System.Windows.Forms.MenuItem mnuFl_Remove;
	
		
		/// <summary>
		/// These four commands are named for the link between loads and outp entries, in both
		/// directions, plus inserting and deleting a link.
		/// </summary>
		private System.Data.OleDb.OleDbCommand cmdSelectLoadFromOutp;
		private System.Data.OleDb.OleDbCommand cmdSelectOutpFromLoad;
		private System.Data.OleDb.OleDbCommand cmdInsertLoadOutp;
		private System.Data.OleDb.OleDbCommand cmdDeleteLoadOutp;
		
		/// <summary>
		/// OleDbCommand.ExecuteScalar returns the first column of the first row as object. A COUNT
		/// result must therefore be converted before it is used as a number.
		/// </summary>
		private System.Data.OleDb.OleDbCommand COUNTPowerPacks;
		
		private System.Data.OleDb.OleDbCommand COUNTStations;
		private System.Data.OleDb.OleDbCommand cmdSelectPowerPackData;
		
		/// <summary>
		/// This field initializer runs before the constructor body, so the Rs232 object exists
		/// before InitializeComponent and every control is created. Each form instance gets its own
		/// object.
		/// </summary>
		private Rs232 cp = new Rs232();
		
		private System.Windows.Forms.MenuItem mnuPSC16_FCP10;
		private System.Windows.Forms.MenuItem mnuPSC16_FCP14;
		private System.Windows.Forms.MenuItem mnu_sa;
		private System.Windows.Forms.MenuItem mnu_saFCP02;
		private System.Windows.Forms.MenuItem mnu_saFCP06;
		private System.Windows.Forms.MenuItem mnu_saFCP08;
		private System.Windows.Forms.MenuItem mnu_ca;
		private System.Windows.Forms.MenuItem mnu_caPs01;
		private System.Windows.Forms.MenuItem mnu_caPs02;
		private System.Windows.Forms.MenuItem mnu_caPs03;
		private System.Windows.Forms.MenuItem mnu_caPs04;
		private System.Windows.Forms.MenuItem mnu_caPs05;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Data.OleDb.OleDbCommand COUNT_PD804;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.TabPage tbHardware;
		private System.Windows.Forms.TabPage tbUbication;
		private System.Windows.Forms.TreeView tvHard;
		private System.Data.OleDb.OleDbCommand cmdSelectHardPowerPacks;
		private System.Windows.Forms.ContextMenu contextMenuProjHardware;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.MenuItem mnu_AddPPack;
		private System.Windows.Forms.MenuItem mnu_Add_PD404;
		private System.Windows.Forms.MenuItem mnu_Add_PD408;
		private System.Windows.Forms.MenuItem mnu_Add_PD804;
		private System.Windows.Forms.MenuItem mnu_Add_PD216;
		private System.Windows.Forms.MenuItem menuItem20;
		private System.Windows.Forms.MenuItem mnu_Add_DC04;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.TreeView tvLoads;
		private System.Windows.Forms.ListView lvProp;
		private System.Windows.Forms.TabControl tbcActions;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Data.OleDb.OleDbCommand cmdUpdateAssignedLoad;
		private System.Data.OleDb.OleDbCommand cmdUpdateAssignedOutp;
		private System.Data.OleDb.OleDbCommand cmdIsAssignedOutp;
		private System.Data.OleDb.OleDbCommand cmdRemoveLoadFromOutp;
		private System.Windows.Forms.ListView lvRelations;
		private System.Windows.Forms.MenuItem mnuOut_AssignLoad;
		private System.Windows.Forms.MenuItem mnu_UnassignLoad;
		private System.Data.OleDb.OleDbCommand cmdSelectRelatedLoads;
		private System.Data.OleDb.OleDbCommand cmdSelectRelatedOutp;
		private System.Windows.Forms.Label lbl_sp_SwitchPath;
		private System.Windows.Forms.ComboBox cbx_sp_Function;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button cmd_sp_AddLoad;
		public  System.Windows.Forms.Button cmd_sp_RemoveLoad;
		private System.Windows.Forms.NumericUpDown updn_sp_Rate;
		private System.Windows.Forms.RadioButton opt_sp_Rate_Sec;
		private System.Windows.Forms.RadioButton opt_sp_Rate_Min;
		private System.Windows.Forms.NumericUpDown updn_sp_ExtLevel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown updn_sp_Preset;
		private System.Windows.Forms.MenuItem mnuSw_SwitchProgramming;
		private System.Windows.Forms.CheckBox chk_sp_SoftSwitch;
		private System.Windows.Forms.CheckBox chk_sp_Dimmable;
		private System.Windows.Forms.CheckBox chk_sp_Global;
		private System.Windows.Forms.Button cmd_sp_Update;
		private System.Windows.Forms.GroupBox gbx_sp_Rate;
		private System.Windows.Forms.GroupBox gbx_sp_Options;
		private System.Windows.Forms.GroupBox gbx_sp_ExtLevel;
		private System.Windows.Forms.GroupBox gbx_sp_Preset;
		private System.Data.OleDb.OleDbCommand cmdSelectExcludedLoads;
		
		private System.Data.OleDb.OleDbCommand cmdSelectSwitchRate;
		private System.Data.OleDb.OleDbCommand cmdInsertSwitchRate;
		private System.Data.OleDb.OleDbCommand cmdUpdateSwitchRate;
		
		private System.Data.OleDb.OleDbCommand cmdSelectLoadPath;
		public  System.Windows.Forms.ListView lv_sp_Loads;
		
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// ld is static and starts null, so one frmLoads reference is shared by every frmMenuPpal
		/// instance and code reading it must handle null.
		/// </summary>
		public static frmLoads ld = null;
		private System.Data.OleDb.OleDbCommand cmdIsLoadAssignedToSwitch;
		private System.Data.OleDb.OleDbCommand cmdInsertSwitchLoad;
		private System.Data.OleDb.OleDbCommand cmdIsExcludedLoadAssignedToSwitch;
		private System.Data.OleDb.OleDbCommand cmdInsertExcludedSwitchLoad;
		private System.Data.OleDb.OleDbCommand cmdRemoveSwitchLoad;
		private System.Data.OleDb.OleDbCommand cmdRemoveSwitchExcludedLoad;
		private System.Windows.Forms.Label lblList;
		private System.Data.OleDb.OleDbCommand cmdSelectLoadAssignedToCircuit;
		
		private System.Data.OleDb.OleDbCommand cmdSelectLoadsAssignedToSwitch;
		private System.Data.OleDb.OleDbCommand cmdSelectCircuitAsignedToLoad;
		private System.Windows.Forms.ToolBarButton tbNew;
		private System.Windows.Forms.ToolBarButton tbOpenProj;
		private System.Windows.Forms.ToolBarButton tbCloseProj;
		private System.Windows.Forms.ToolBarButton toolBarSeparator1;
		private System.Windows.Forms.ToolBarButton tbRemove;
		private System.Windows.Forms.ToolBarButton tbProperties;
		private System.Windows.Forms.ImageList imageListToolBar;
		private System.Windows.Forms.ContextMenu contextMenuTbOpen;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.Panel panel9;
		private System.Data.OleDb.OleDbCommand COUNTNumberOfLoads;
		private System.Data.OleDb.OleDbCommand COUNTNumberOfExcludedLoads;
		private System.Data.OleDb.OleDbCommand cmdSelectAllLoadsByte;
		private System.Data.OleDb.OleDbCommand cmdSelectAllExcludedLoadsByte;
		private System.Windows.Forms.OpenFileDialog opnFile;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button cmdGenerateSystemFile;
		private System.Windows.Forms.ColumnHeader StNumber;
		private System.Windows.Forms.ColumnHeader State;
		private System.Windows.Forms.ListView lvDownload;
		private System.Windows.Forms.Button cmdAll;
		private System.Windows.Forms.Button cmdClear;
		private System.Windows.Forms.Button cmdDownLoad;
		private System.Windows.Forms.ProgressBar progressBarDownload;
		private System.Windows.Forms.MenuItem mnuReports;
		private System.Windows.Forms.MenuItem mnu_BillOfMaterials;
		private System.Windows.Forms.MenuItem mnuLoadsReport;
		private System.Windows.Forms.MenuItem mnuPanelReport;
		private System.Data.OleDb.OleDbCommand cmdSelectPriceList;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Data.OleDb.OleDbCommand cmdSelectPassword;
		private System.Data.OleDb.OleDbCommand cmdUpdatePassword;


		/// <summary>
		/// These counters start at 1, not 0, so the first value they produce is 1.
		/// </summary>
		int FloorNum = 1;
		int RoomNum = 1;
		int LoadNum = 1;
		int BoxNum_Consecutive = 1;
		
		int StationNum_Consecutive = 1;

		/// <summary>
		/// NeedUpdate starts false.
		/// </summary>
		bool NeedUpdate = false;
		
		/// <summary>
		/// ActualSwitch and ActualStation start at 0 until code assigns a current switch or
		/// station.
		/// </summary>
		int  ActualSwitch = 0;
		int  ActualStation = 0;
		
		/// <summary>
		/// The lookup is by position: 27 entries, indices 0 to 26, with index 3 holding
		/// "PS-08.bmp", index 4 "PS-16.bmp" and index 19 "pd404.jpg". Entries mix .bmp and .jpg,
		/// and several positions hold an empty string instead of a file name. An index outside 0 to
		/// 26 throws IndexOutOfRangeException.
		/// </summary>
		string[] ImageFileName = new string[] { "","","","PS-08.bmp","PS-16.bmp","","2sa.bmp","4sa.bmp",
												"6sa.bmp","8sa.bmp","10dg.bmp","12dg.bmp","14dg.bmp",
												"16dg.bmp","1ca.bmp","2ca.bmp","3ca.bmp","4ca.bmp","5ca.bmp",
												"pd404.jpg","pd408.jpg","pd804.jpg","pd216.jpg","","","","" };
		
		/// <summary>
		/// The Copy* node fields start null, so any paste code must check them before use.
		/// CopySwFunc and CopyOnLevel are bytes starting at 0 and range from 0 to 255.
		/// </summary>
		myTn CopyProject = null;
		myTn CopyFloor = null;
		myTn CopyRoom = null;
		myTn CopyStation = null;
		myTn CopySwitch = null;
		byte CopySwFunc = 0;
		byte CopyOnLevel = 0;
		
		
		/// <summary>
		/// The list is created empty here, so Add and Clear work on it without a null check.
		/// </summary>
		List<ListViewItem> CopyLvItems = new List<ListViewItem>();		
		
		/// <summary>
		/// WhereIam and WhereIamRenaming are plain integers starting at 0.
		/// </summary>
		int WhereIam = 0;
		int WhereIamRenaming = 0;
		 
		 
		 /// <summary>
		 /// RefreshingDataFromDb and SkipAfterSelect both start false.
		 /// </summary>
		 bool RefreshingDataFromDb = false;
		 
		 bool SkipAfterSelect = false;
		 
		 /// <summary>
		 /// An OleDbDataReader keeps its connection busy until the reader is closed. Because this
		 /// one is public, any code holding the form can reach it.
		 /// </summary>
		 public OleDbDataReader drGSF;
		 
		 /// <summary>
		 /// ArrayList stores items as object, so each item read back must be cast to its real type,
		 /// and a wrong cast throws InvalidCastException at run time.
		 /// </summary>
		 public ArrayList FileContent = new ArrayList();
		 public ArrayList GroupContent = new ArrayList();		 
		 
		 
		 /// <summary>
		 /// IsTime starts false.
		 /// </summary>
		 public bool IsTime = false;
		 
		 /// <summary>
		 /// IdStation and IdSwitch are public integers starting at 0.
		 /// </summary>
		 public int IdStation;
		 public int IdSwitch;
		 
		 /// <summary>
		 /// StationNode is a public myTn reference that stays null until assigned.
		 /// </summary>
		 public int StAddress;
		 public myTn StationNode;
		 
		 public bool SwitchIsGLOBAL;
		 
		 /// <summary>
		 /// LoadByte stays null until an array is assigned. Its length is set wherever that array
		 /// is created, independent of NLoads, so the two are not tied together by this field.
		 /// </summary>
		 public bool MoreThanOneLoad;
		 public int NLoads;
		 public byte[] LoadByte;
		 
		 public bool ThereAreExcludedLoads;
		 
		 /// <summary>
		 /// MemLocation is an int, while GroupNumber is a byte that wraps past 255 in unchecked
		 /// arithmetic.
		 /// </summary>
		 public int MemLocation;
		 
		 public byte GroupNumber;
		 
		 /// <summary>
		 /// FilePath and SavePath start null, so string operations on them need a null check before
		 /// the first assignment.
		 /// </summary>
		 public string FilePath;
		 public string SavePath;
		 
		 /// <summary>
		 /// These copy defaults start as preset 0, with Global, SoftSwitch and Dimmable off,
		 /// CopySec true and CopyRate 9. They are the values held before anything has been copied.
		 /// </summary>
		 byte CopyPresetNum = 0;
		 bool CopyGlobal = false;
		 bool CopySoftSwitch = false;
		 bool CopyDimmable = false;
		 bool CopySec = true;
		 byte CopyRate = 9;
		 
		 /// <summary>
		 /// In each nested list, the outer list holds one inner list of integers per entry. Both
		 /// nested lists start empty, with no inner lists.
		 /// </summary>
		 List<List<int>> swLoadsToPaste = new List<List<int>>();
		 List<List<int>> swExcLoadsToPaste = new List<List<int>>();
		 /// <summary>
		 /// NormalLoadsId and ExclLoadsId are flat integer lists that start empty.
		 /// </summary>
		 List<int> NormalLoadsId = new List<int>();
		 List<int> ExclLoadsId = new List<int>();
		
		/// <summary>
		/// By the time this body runs, every field initializer above has already run, including cp,
		/// the lists and ImageFileName.
		/// </summary>
		public frmMenuPpal()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// disposing is true when Dispose is called directly and false when it comes from the
			// finalizer. Only in the first case is it valid to touch other managed objects such as
			// the components container.
			if (disposing) {
				// The null check guards the case where the container was never created, since
				// calling Dispose on a null reference would throw.
				if (components != null) {
					components.Dispose();
				}
			}
			// The base Form is disposed on both paths, so its window handle and its own resources
			// are released whatever the value of disposing.
			base.Dispose(disposing);
		}
		#endregion
		
		/// <summary>
		/// These fields are declared after the region closes but are still ordinary private fields
		/// of the same class, starting null like the ones above.
		/// </summary>
		private System.Data.OleDb.OleDbCommand COUNT_UnnasignedLoads;
		private System.Windows.Forms.MenuItem mnuSt_GenerateThisStation;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Data.OleDb.OleDbCommand COUNT_StationUnassignedLoads;
		private System.Windows.Forms.ContextMenu contextMenuCommands;
		private System.Windows.Forms.MenuItem menuItem8;
		/// <summary>
		/// A System.Windows.Forms.Timer raises Tick on the UI thread, so its handler can touch
		/// controls directly but blocks the window while it runs.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.MenuItem mnuStationReport;
		private System.Windows.Forms.MenuItem mnuCopyRoom;
		private System.Windows.Forms.MenuItem mnuPasteStation;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem mnuCopyStation;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem mnuCopySwitch;
		private System.Windows.Forms.MenuItem mnuPasteSwitch;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem mnuCopyFloor;
		private System.Windows.Forms.MenuItem mnuPasteRoom;
		private System.Windows.Forms.MenuItem menuItem17;
		private System.Windows.Forms.MenuItem mnuPasteFloor;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Data.OleDb.OleDbCommand cmdSelectSwitchLoads;
		private System.Data.OleDb.OleDbCommand cmdSelectSwitchExcludedLoads;
		private System.Windows.Forms.MenuItem mnuModemComunication;
		private System.Windows.Forms.MenuItem mnuFile_SaveAs;
		/// <summary>
		/// saveFile is a SaveFileDialog, the save-side counterpart to opnFile declared earlier.
		/// </summary>
		private System.Windows.Forms.SaveFileDialog saveFile;
		private System.Data.OleDb.OleDbCommand cmdSelectStationNumbers;
		private System.Data.OleDb.OleDbCommand cmdSelectBoxNum;
		private System.Windows.Forms.MenuItem menuItem18;
		private System.Windows.Forms.MenuItem mnuDiagnostics;
		private System.Windows.Forms.MenuItem mnuCommands;
		private System.Windows.Forms.MenuItem mnu_COMPort;
	}
}
