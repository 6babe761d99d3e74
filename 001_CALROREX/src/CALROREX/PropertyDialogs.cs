using System;
using System.Windows.Forms;

namespace CALROREX
{
	// The property dialogs of loads, stations, power packs and circuits
	public class frmLoadProp : System.Windows.Forms.Form
	{
		public string ld_PpalButtonText, ld_NameText, ld_PowerText, ld_TypeText, ld_CRNum;
		public bool ld_DimmableChecked, ld_Assigned;
		public frmLoadProp() { frmMenuPpal.ldCancel = true; }
	}

	public class frmStationProperties : System.Windows.Forms.Form
	{
		public string st_PpalButtonText, st_Name, st_Ubication, st_PartNumber, st_MaxInputs, st_FieldLabel, st_PlateColor, st_ButtonColor, st_FacePlatePN;
		public int st_Number;
		public frmStationProperties() { frmMenuPpal.stCancel = true; }
	}

	public class frmPowerPackProperties : System.Windows.Forms.Form
	{
		public string pp_PpalButtonText, pp_Name, pp_Ubication, pp_PartNumber;
		public int pp_Box1, pp_Box2;
		public frmPowerPackProperties() { frmMenuPpal.ppCancel = true; }
	}

	public class frmCircuitProperties : System.Windows.Forms.Form
	{
		public string cp_PpalButtonText, cp_Name, cp_BreakerPhase, cp_Comment;
		public int cp_OutNum, cp_BreakerNum;
		public bool cp_Assigned;
		public frmCircuitProperties() { frmMenuPpal.ctCancel = true; }
	}
}
