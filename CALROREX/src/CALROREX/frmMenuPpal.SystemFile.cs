using System;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace CALROREX
{
	// Generating the system file and downloading it to the stations
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		private void cmdGenerateSystemFile_Click(object sender, System.EventArgs e)
		{
			COUNT_UnnasignedLoads.Parameters["ProjectName"].Value = ActualProject;
			GenerateSystemFile(COUNT_UnnasignedLoads, ActualProject, null);
		}

		private void mnuSt_GenerateThisStation_Click(object sender, System.EventArgs e)
		{
			StationNode = (myTn)tvact.SelectedNode;
			COUNT_StationUnassignedLoads.Parameters["idStation"].Value = StationNode.Tag;
			// For example, project "Hall" and station 7 give "Hall_007".
			GenerateSystemFile(COUNT_StationUnassignedLoads, ActualProject + "_" + StationNode.Tags[0].ToString("000"), StationNode);
		}

		// Warns of the loads without a circuit that the count finds, asks where to save, and writes the system file
		// of the project (station null) or of one station
		private void GenerateSystemFile(OleDbCommand countUnassigned, string name, myTn station)
		{
			try {
				int n = Convert.ToInt32(countUnassigned.ExecuteScalar());
				// Only a count above zero asks. Answering No stops before the save dialog.
				if (n > 0 && MessageBox.Show(n + " load(s) not assigned to a circuit cannot be controlled.\nDo you want to generate the System File anyway?",
					"Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
					return;
				saveFile.AddExtension    = true;
				saveFile.CheckFileExists = false;
				saveFile.DefaultExt      = "txt";
				saveFile.Filter          = "System Files *.txt|*.txt";
				// Starts in the folder of the last saved file, else in the project's folder.
				saveFile.InitialDirectory= SavePath != null ? Path.GetDirectoryName(SavePath) : Path.GetDirectoryName(ProjectPath);
				saveFile.OverwritePrompt = true;
				saveFile.FileName        = name + ".txt";
				saveFile.Title           = "Save System File";
				if (saveFile.ShowDialog() == DialogResult.Cancel)
					return;
				SavePath = saveFile.FileName;
				SbarR("Generating System File");
				// Rebuilt from scratch, and cleared again on error. The download refuses an empty
				// file content, so it never sends a partial one.
				FileContent.Clear();
				FileContent.Add("; System File of " + name + ", " + DateTime.Now);
				if (station != null)
					AddStationToSystemFile(station.Tags[0], (int)station.Tag);
				else {
					cmdSelectStationNumbers.Parameters["ProjectName"].Value = ActualProject;
					drGSF = cmdSelectStationNumbers.ExecuteReader();
					while (drGSF.Read())
						AddStationToSystemFile(drGSF.GetInt32(0), drGSF.GetInt32(1));
					drGSF.Close();
				}
				// Written only after every station has been added.
				File.WriteAllLines(SavePath, (string[])FileContent.ToArray(typeof(string)));
				SbarR("System File saved in " + SavePath);
			}
			catch (Exception ex) {
				FileContent.Clear();
				ShowError("Error generating the System File", ex);
				SbarR("Ready");
			}
		}

		// The system file is a text file of lines. After a first comment line (;), each station is
		//   STATION nnn ADDRESS S2S1       station number and its address switches
		// followed by its records at consecutive memory locations mmmm, counted from 0 in each station:
		//   mmmm SWITCH ss FN f INS i DMT d GL g XL x FLAG f RATE r u PST p XTN l LOADS a
		//        one per programmed switch (function not 0) with the values of its programming (yes/no as 1/0);
		//        u is S or M for a preset's rate in seconds or minutes, - for other functions;
		//        a global switch writes EXCL (the loads it leaves out) instead of LOADS;
		//        a is the load's circuit as box.output (bb.o), Gnn for more than one load, - for none
		//   mmmm GROUP nn bb.o bb.o ...     the loads of group nn, after the station's switches
		private void AddStationToSystemFile(int number, int idStation)
		{
			IdStation = idStation;
			StAddress = number;
			// Memory locations and group numbers restart at 0 for each station.
			MemLocation = 0;
			GroupNumber = 0;
			GroupContent.Clear();
			FileContent.Add("STATION " + number.ToString("000") + " ADDRESS " + GetS2_S1(StAddress));
			daSwitch.SelectCommand.Parameters[0].Value = IdStation;
			OleDbDataReader dr = daSwitch.SelectCommand.ExecuteReader();
			try {
				while (dr.Read()) {
					byte function = dr.GetByte(3);
					// Unprogrammed switches take no memory location.
					if (function == 0)
						continue;
					IdSwitch = dr.GetInt32(0);
					SwitchIsGLOBAL = dr.GetBoolean(6);
					IsTime = function == 5;
					string unit = "-";
					if (IsTime) {
						cmdSelectSwitchRate.Parameters["idSwitch"].Value = IdSwitch;
						OleDbDataReader r = cmdSelectSwitchRate.ExecuteReader();
						// No rate row, or a true flag, means seconds.
						unit = !r.Read() || r.GetBoolean(0) ? "S" : "M";
						r.Close();
					}
					// Columns 4, 5, 7, 8, 9, 10 and 11 give INS, DMT, XL, FLAG, RATE, PST and XTN,
					// e.g. "0000 SWITCH 03 FN 5 INS 1 DMT 0 GL 0 XL 0 FLAG 0 RATE 10 S PST 50 XTN
					// 0 LOADS 02.3". SwitchLoads runs while the line is formatted, so groups are
					// numbered in switch order.
					FileContent.Add(string.Format("{0:0000} SWITCH {1:00} FN {2} INS {3} DMT {4} GL {5} XL {6} FLAG {7} RATE {8} {9} PST {10} XTN {11} {12} {13}",
						MemLocation++, dr.GetInt32(2), function, Bit(dr.GetBoolean(4)), Bit(dr.GetBoolean(5)), Bit(SwitchIsGLOBAL), Bit(dr.GetBoolean(7)),
						dr.GetByte(8), dr.GetByte(9), unit, dr.GetByte(10), dr.GetByte(11), SwitchIsGLOBAL ? "EXCL" : "LOADS",
						SwitchLoads(SwitchIsGLOBAL ? cmdSelectAllExcludedLoadsByte : cmdSelectAllLoadsByte)));
				}
			}
			finally {
				dr.Close();
			}
			// Groups continue the station's numbering: three switches at 0000-0002 put the first
			// group at 0003.
			foreach (string g in GroupContent)
				FileContent.Add(string.Format("{0:0000} {1}", MemLocation++, g));
		}

		private static int Bit(bool b)
		{
			return b ? 1 : 0;
		}

		// The switch's loads (or excluded loads) on a circuit as bb.o, outputs 5-8 of a PD804 in its second box;
		// more than one make a new group of the station
		private string SwitchLoads(OleDbCommand cmd)
		{
			StringBuilder loads = new StringBuilder();
			NLoads = 0;
			cmd.Parameters["idSwitch"].Value = IdSwitch;
			OleDbDataReader dr = cmd.ExecuteReader();
			while (dr.Read()) {
				int output = dr.GetInt32(1);
				// Outputs 5-8 take the box in column 3 and become outputs 1-4. Output 6 with box
				// 12 gives "12.2", while output 3 uses column 2's box.
				LoadByte = new byte[] { (byte)(output > 4 ? dr.GetInt32(3) : dr.GetInt32(2)), (byte)((output - 1) % 4 + 1) };
				loads.AppendFormat(" {0:00}.{1}", LoadByte[0], LoadByte[1]);
				NLoads++;
			}
			dr.Close();
			MoreThanOneLoad = NLoads > 1;
			if (!MoreThanOneLoad)
				return NLoads == 0 ? "-" : loads.ToString(1, loads.Length - 1);
			// The group line keeps the spaces, as in "GROUP 01 02.1 02.2". The first group is G01.
			GroupContent.Add(string.Format("GROUP {0:00}{1}", ++GroupNumber, loads));
			return "G" + GroupNumber.ToString("00");
		}

		private void tbcActions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Tab 2 is Switch Programming, refreshed for the selected node.
			if (tbcActions.SelectedIndex == 2)
				ShowSwitchProgramming(tvact.SelectedNode);
			else
				panel8_Validating(sender, new System.ComponentModel.CancelEventArgs());
			// Tab 3 lists the stations as "nnn", the form DownloadStation searches for, each with
			// an empty status cell.
			if (tbcActions.SelectedIndex == 3 && ActualProject.Length != 0) {
				lvDownload.Items.Clear();
				cmdSelectStationNumbers.Parameters["ProjectName"].Value = ActualProject;
				drGSF = cmdSelectStationNumbers.ExecuteReader();
				while (drGSF.Read())
					lvDownload.Items.Add(drGSF.GetInt32(0).ToString("000")).SubItems.Add("");
				drGSF.Close();
			}
		}

		private void cmdAll_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem it in lvDownload.Items)
				it.Checked = sender == cmdAll;
		}

		private void cmdClear_Click(object sender, System.EventArgs e)
		{
			cmdAll_Click(sender, e);
		}

		// Sends each checked station's part of the last generated system file to the RAU in command mode
		private void cmdDownLoad_Click(object sender, System.EventArgs e)
		{
			// Only the first unmet condition is reported.
			string s = FileContent.Count == 0 ? "Generate the System File first." :
				PortNumber.Length == 0 ? "Choose the COM port first (Diagnostics, COM Port)." :
				lvDownload.CheckedItems.Count == 0 ? "Check the stations to download." : "";
			if (s.Length != 0) {
				MessageBox.Show(s, "Download", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			frmPassword fp = new frmPassword();
			// Passw is set when the dialog is built, so closing it without OK leaves the stored
			// password.
			fp.ShowDialog(this);
			fp.Dispose();
			frmComands fc = new frmComands();
			bool ready = fc.GoToCommandMode();
			fc.Dispose();
			// The command form is disposed whether or not command mode was reached.
			if (!ready)
				return;
			progressBarDownload.Maximum = lvDownload.CheckedItems.Count;
			progressBarDownload.Value = 0;
			try {
				// "COM3" gives port 3. The line runs at 9600 baud, 8 data bits, no parity, 1 stop
				// bit.
				cp.Open(Convert.ToInt32(PortNumber.Substring(3)), 9600, 8, Rs232.DataParity.Parity_None, Rs232.DataStopBit.StopBit_1, 1024);
				foreach (ListViewItem it in lvDownload.CheckedItems) {
					// A failed station shows its text and the next one goes on. An exception stops
					// the remaining stations.
					it.SubItems[1].Text = DownloadStation(it.Text);
					progressBarDownload.Value++;
					groupBox1.Update();
				}
			}
			catch (Exception ex) {
				ShowError("Error in serial communication. Check Port", ex);
			}
			finally {
				if (cp.IsOpen)
					cp.Close();
				SbarR("Ready");
			}
		}

		// Sends the station's lines between *DNLD@nnn*RUNC and *DNLE*RUNC; the RAU answers DNLD OK and its prompt
		private string DownloadStation(string number)
		{
			int i = FileContent.Count;
			while (--i > 0 && !((string)FileContent[i]).StartsWith("STATION " + number + " "));
			if (i == 0)
				return "Not in the System File";
			SbarR("Downloading station " + number);
			// Left-over input would otherwise join this station's answer.
			cp.ClearInputBuffer();
			StringBuilder part = new StringBuilder("*DNLD@" + number + "*RUNC\r");
			// Sends the STATION line and its records up to the next STATION line or the end.
			do
				part.Append(FileContent[i++]).Append('\r');
			while (i < FileContent.Count && !((string)FileContent[i]).StartsWith("STATION "));
			cp.Write(Encoding.ASCII.GetBytes(part.Append("*DNLE*RUNC\r").ToString()));
			string answer = "";
			// At most 50 polls of 100 ms, about 5 s, stopping once the prompt arrives.
			for (int t = 0; t < 50 && !answer.EndsWith("RAU>\r"); t++) {
				System.Threading.Thread.Sleep(100);
				if (cp.Read(512) > 0)
					answer += cp.InputStreamstring;
			}
			if (answer.StartsWith("DNLD OK"))
				return "Sent";
			// The prompt is removed from the shown error.
			return answer.Length == 0 ? "No answer from the RAU" : "Error: " + answer.Replace("RAU>", "").Trim();
		}
	}
}
