using System;
using System.Windows.Forms;

namespace CALROREX
{
	static class Program
	{
		// Starts the configurator; a .calrorex path given as the first argument is opened at load
		[STAThread]
		static void Main(string[] args)
		{
			frmMenuPpal f = new frmMenuPpal();
			if (args.Length > 0) {
				// A relative path is resolved against the directory the program started in.
				f.ProjectPath = System.IO.Path.GetFullPath(args[0]);
				f.LoadWithArguments = true;
			}
			Application.Run(f);
		}
	}
}
