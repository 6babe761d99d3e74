using System;
using System.Windows.Forms;

namespace CALROREX
{
	// The reports: bill of materials, loads, panel, station
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		private void mnu_BillOfMaterials_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuLoadsReport_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuPanelReport_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuStationReport_Click(object sender, System.EventArgs e)
		{
		}
	}
}
