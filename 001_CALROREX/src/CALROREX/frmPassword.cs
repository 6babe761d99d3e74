using System;
using System.Windows.Forms;

namespace CALROREX
{
	// Asks for the RAU site password
	public class frmPassword : System.Windows.Forms.Form
	{
	}
}
