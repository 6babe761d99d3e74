using System;
using System.Windows.Forms;

namespace CALROREX
{
	// The load picker of the Switch Programming tab
	public class frmLoads : System.Windows.Forms.Form
	{
	}
}
