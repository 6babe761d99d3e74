/*
 * Builds the project's four printed reports. Each menu handler gives ShowReport a title, a layout
 * file, an optional step that adds to the data, and table name and SQL pairs. ShowReport fills one
 * DataSet with those queries, binding the open project's name to every ? placeholder, and shows it
 * in a Crystal Reports viewer in its own window. Only the bill of materials has the extra step,
 * PriceBill, which prices each part and adds a one-row grand total table.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;

namespace CALROREX
{
	// The reports: bill of materials, loads, panel, station
	public partial class frmMenuPpal : System.Windows.Forms.Form
	{
		/// <summary>
		/// Floor to room to station join, so stations can be filtered by Floor.ProjectName.
		/// </summary>
		private const string ProjectStations = "((Floor INNER JOIN Room ON Floor.idFloor = Room.idFloor) INNER JOIN Station ON Room.idRoom = Station.idRoom)";

		private void mnu_BillOfMaterials_Click(object sender, System.EventArgs e)
		{
			// UNION ALL keeps repeated part numbers, so COUNT(*) gives quantities: two stations
			// with the same part number give Quantity 2. Face plates are counted only where one is
			// set, and power packs are counted too.
			ShowReport("Bill of Materials", "BillOfMaterials.rpt", PriceBill, "BillOfMaterials",
				"SELECT PartNumber, COUNT(*) AS Quantity FROM (" +
				"SELECT Station.PartNumber FROM " + ProjectStations + " WHERE (Floor.ProjectName = ?) UNION ALL " +
				"SELECT Station.FacePlatePN FROM " + ProjectStations + " WHERE (Floor.ProjectName = ?) AND (Station.FacePlatePN <> '') UNION ALL " +
				"SELECT PartNumber FROM PowerPack WHERE (ProjectName = ?)) AS Parts GROUP BY PartNumber ORDER BY PartNumber");
		}

		private void mnuLoadsReport_Click(object sender, System.EventArgs e)
		{
			// The LEFT JOINs keep loads with no output; these show PowerPackName 'Unassigned' and
			// an empty circuit.
			ShowReport("Loads Report", "LoadsReport.rpt", null, "Loads",
				"SELECT Floor.Name AS FloorName, Room.Name AS RoomName, Load.Name AS LoadName, Load.Power, Load.Type, Load.Dimmable, " +
				"IIf(PowerPack.Name Is Null, 'Unassigned', PowerPack.Name) AS PowerPackName, Outp.Name AS CircuitName " +
				"FROM (((((Floor INNER JOIN Room ON Floor.idFloor = Room.idFloor) INNER JOIN Load ON Room.idRoom = Load.idRoom) " +
				"LEFT JOIN LoadOutput ON Load.idLoad = LoadOutput.idLoad) LEFT JOIN Outp ON LoadOutput.idOutput = Outp.idOutput) " +
				"LEFT JOIN PowerPack ON Outp.idPowerPack = PowerPack.idPowerPack) WHERE (Floor.ProjectName = ?) ORDER BY Floor.idFloor, Room.idRoom, Load.idLoad");
		}

		private void mnuPanelReport_Click(object sender, System.EventArgs e)
		{
			// LEFT JOINs keep power packs without outputs and outputs without loads.
			ShowReport("Panel Report", "PanelReport.rpt", null, "Panel",
				"SELECT PowerPack.Name AS PowerPackName, PowerPack.PartNumber, PowerPack.Box1, Outp.OutputNum, Outp.Name AS CircuitName, " +
				"Outp.BreakerNum, Outp.BreakerPhase, Outp.Comments, Load.Name AS LoadName, Load.Power " +
				"FROM (((PowerPack LEFT JOIN Outp ON PowerPack.idPowerPack = Outp.idPowerPack) LEFT JOIN LoadOutput ON Outp.idOutput = LoadOutput.idOutput) " +
				"LEFT JOIN Load ON LoadOutput.idLoad = Load.idLoad) WHERE (PowerPack.ProjectName = ?) ORDER BY PowerPack.Box1, Outp.OutputNum");
		}

		private void mnuStationReport_Click(object sender, System.EventArgs e)
		{
			// Two tables go into one data set, each query with its own ? for the project.
			ShowReport("Station Report", "StationReport.rpt", null,
				"Stations", "SELECT Station.StationNumber, Station.Name AS StationName, Station.Ubication, Station.PartNumber, Station.FieldLabel, " +
				"Station.PlateColor, Station.ButtonColor, Station.FacePlatePN FROM " + ProjectStations +
				" WHERE (Floor.ProjectName = ?) ORDER BY Station.StationNumber",
				"Switches", "SELECT Station.StationNumber, Switch.[Number] AS SwitchNumber, Switch.Name AS SwitchName, Switch.Function, Switch.INS, " +
				"Switch.DMT, Switch.GL, Switch.XL, Switch.Flag, Switch.Rate, Switch.PSTNumber, Switch.XTNLevel, Load.Name AS LoadName " +
				"FROM (((" + ProjectStations + " INNER JOIN Switch ON Station.idStation = Switch.idStation) LEFT JOIN SwitchLoad ON Switch.idSwitch = SwitchLoad.idSwitch) " +
				"LEFT JOIN Load ON SwitchLoad.idLoad = Load.idLoad) WHERE (Floor.ProjectName = ?) ORDER BY Station.StationNumber, Switch.[Number]");
		}

		// Fills a data set with the tables given (name, SQL, ...; every ? is the open project), lets 'complete' add to it,
		// hands it to the report file's layout (Reports folder beside the program) and shows the report in a viewer window
		private void ShowReport(string title, string file, Action<DataSet> complete, params string[] tables)
		{
			try {
				DataSet ds = new DataSet(Path.GetFileNameWithoutExtension(file));
				// tables holds a name followed by its SQL, so the loop steps by two.
				for (int t = 0; t < tables.Length; t += 2) {
					OleDbDataAdapter da = new OleDbDataAdapter();
					da.SelectCommand = new OleDbCommand { CommandText = tables[t + 1], Connection = oleDbConnection1 };
					// Splitting on ? gives one more piece than there are placeholders, so one
					// parameter is added per ?. The bill query has three ?, splits into 4 pieces
					// and gets 3 parameters. OleDb parameters are positional, so each one carries
					// the project name.
					for (int i = tables[t + 1].Split('?').Length; i > 1; i--) {
						OleDbParameter p = new OleDbParameter("ProjectName", OleDbType.VarWChar, 50, "ProjectName");
						p.Value = ActualProject;
						da.SelectCommand.Parameters.Add(p);
					}
					da.Fill(ds, tables[t]);
				}
				// Runs only after every table is filled, so PriceBill finds its table already
				// loaded.
				if (complete != null)
					complete(ds);
				ReportDocument report = new ReportDocument();
				// The layout comes from the Reports folder under the program's startup path.
				report.Load(Path.Combine(Application.StartupPath, "Reports", file));
				report.SetDataSource(ds);
				CrystalReportViewer viewer = new CrystalReportViewer();
				viewer.Dock = DockStyle.Fill;
				viewer.ReportSource = report;
				Form f = new Form();
				f.Text = title + " - " + ActualProject;
				f.Size = new Size(800, 500);
				f.Controls.Add(viewer);
				f.Show(this);
			}
			catch (System.Exception ex) {
				ShowError("Error preparing the " + title, ex);
			}
		}

		// Description and unit price of each part from the price list, the line totals and the grand total
		private void PriceBill(DataSet ds)
		{
			// The bill's only filled table, BillOfMaterials, is at index 0.
			DataTable bill = ds.Tables[0];
			bill.Columns.Add("Description", typeof(string));
			bill.Columns.Add("UnitPrice", typeof(decimal));
			bill.Columns.Add("Total", typeof(decimal));
			decimal grandTotal = 0;
			foreach (DataRow r in bill.Rows) {
				// One price-list lookup per part. Column 0 is read as the description and column 1
				// as the price.
				cmdSelectPriceList.Parameters[0].Value = r["PartNumber"];
				OleDbDataReader dr = cmdSelectPriceList.ExecuteReader();
				bool listed = dr.Read();
				r["Description"] = listed ? Convert.ToString(dr.GetValue(0)) : "Not in the price list";
				// A part missing from the list is priced at 0, so it adds nothing to the totals.
				r["UnitPrice"]   = listed ? Convert.ToDecimal(dr.GetValue(1)) : 0;
				dr.Close();
				// For example, Quantity 3 at UnitPrice 12.50 gives Total 37.50.
				r["Total"] = Convert.ToInt32(r["Quantity"]) * (decimal)r["UnitPrice"];
				grandTotal += (decimal)r["Total"];
			}
			// The grand total goes in its own one-row table, GrandTotal.
			ds.Tables.Add("GrandTotal").Columns.Add("GrandTotal", typeof(decimal));
			ds.Tables["GrandTotal"].Rows.Add(grandTotal);
		}
	}
}
