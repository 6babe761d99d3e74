using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALROREX;
using CrystalDecisions.Windows.Forms;
using Xunit;

// C21: the reports, each through its menu item, checked on the data set that the report receives
public class ReportTests
{
	// A new project through the form: floor Ground, rooms Hall and Office, stations 1 (PSC-08, FCP04, two switches),
	// 2 (PSC-08, FCP04) and 3 (DCI16, no face plate); loads Downlights (Hall, on circuit 1 of PP1) and Fan (Office);
	// power packs PP1 (PD404, circuits 1 and 2) and PP2 (PD804); prices PSC-08 95, FCP04 12.5, DCI16 140, PD404 310, PD804 520
	static frmMenuPpal Project(bool powerPacks = true)
	{
		frmMenuPpal f = ProjectTests.NewProject(Ui.Folder(), "Hotel");
		Run(f, "oleDbInsertCommand4", "Ground", "Hotel");
		Run(f, "oleDbInsertCommand7", 1, "Hall");
		Run(f, "oleDbInsertCommand7", 1, "Office");
		Run(f, "oleDbInsertCommand6", 1, "PS01", "Entrance", 1, "PSC-08", "01", 8, "Lobby", "White", "Ivory", "FCP04");
		Run(f, "oleDbInsertCommand6", 2, "PS02", "Door", 2, "PSC-08", "02", 8, "Office", "Black", "White", "FCP04");
		Run(f, "oleDbInsertCommand6", 1, "DC03", "Desk", 3, "DCI16", "03", 16, "Desk", "", "", "");
		Run(f, "oleDbInsertCommand3", 1, "PS01:1", 1, 1, true, true, false, false, 0, 0, 0, 0);
		Run(f, "oleDbInsertCommand3", 1, "PS01:2", 2, 2, true, false, false, false, 0, 0, 0, 0);
		Run(f, "oleDbInsertCommand2", 1, "Downlights", 300, "Incandescent", true, powerPacks, "");
		Run(f, "oleDbInsertCommand2", 2, "Fan", 100, "Motor", false, false, "");
		Run(f, "cmdInsertSwitchLoad", 1, 1);
		Run(f, "cmdInsertSwitchLoad", 1, 2);
		if (powerPacks) {
			Run(f, "oleDbInsertCommand8", "Hotel", "PP1", 1, 0, "01", "", "Panel A", "PD404");
			Run(f, "oleDbInsertCommand8", "Hotel", "PP2", 2, 3, "02", "03", "Panel A", "PD804");
			Run(f, "oleDbInsertCommand5", 1, "Circuit 1", "", 1, 12, "A", "Lobby ceiling", true);
			Run(f, "oleDbInsertCommand5", 1, "Circuit 2", "", 2, 14, "B", "", false);
			Run(f, "cmdInsertLoadOutp", 1, 1);
		}
		Sql(f, "UPDATE PriceList SET Price = 95 WHERE PartNumber = 'PSC-08'", "UPDATE PriceList SET Price = 12.5 WHERE PartNumber = 'FCP04'",
			"UPDATE PriceList SET Price = 140 WHERE PartNumber = 'DCI16'", "UPDATE PriceList SET Price = 310 WHERE PartNumber = 'PD404'",
			"UPDATE PriceList SET Price = 520 WHERE PartNumber = 'PD804'");
		return f;
	}

	// Runs one of the form's commands with the values given
	static void Run(frmMenuPpal f, string command, params object[] values)
	{
		DbCommand c = Ui.Get<DbCommand>(f, command);
		for (int i = 0; i < values.Length; i++)
			c.Parameters[i].Value = values[i];
		c.ExecuteNonQuery();
	}

	static void Sql(frmMenuPpal f, params string[] sql)
	{
		foreach (string s in sql) {
			DbCommand c = Ui.Get<DbConnection>(f, "oleDbConnection1").CreateCommand();
			c.CommandText = s;
			c.ExecuteNonQuery();
		}
	}

	// Opens the report through its menu item; the data set its viewer shows
	static DataSet Report(frmMenuPpal f, string menuItem)
	{
		Ui.Click(f, menuItem);
		Form viewer = Application.OpenForms.Cast<Form>().Last();
		Assert.IsType<CrystalReportViewer>(viewer.Controls[0]);
		DataSet ds = Ui.Get<DataSet>(((CrystalReportViewer)viewer.Controls[0]).ReportSource, "Data");
		viewer.Close();
		f.Close();
		return ds;
	}

	static string Row(DataRow r)
	{
		return string.Join("|", r.ItemArray.Select(Convert.ToString));
	}

	[Fact]
	public void BillOfMaterialsCountsAndPricesEveryPart()
	{
		DataSet ds = Report(Project(), "mnu_BillOfMaterials");
		Assert.Equal(new[] { "DCI16|1|DCI16 station, 16 inputs|140|140", "FCP04|2|Face plate, 4 buttons|12.5|25.0",
			"PD404|1|PD404 power pack, 4 circuits, 500 W each|310|310", "PD804|1|PD804 power pack, 8 circuits in two boxes, 500 W each|520|520",
			"PSC-08|2|PSC-08 station, 8 inputs|95|190" }, ds.Tables["BillOfMaterials"].Rows.Cast<DataRow>().Select(Row));
		Assert.Equal(1185m, ds.Tables["GrandTotal"].Rows[0]["GrandTotal"]);
	}

	[Fact]
	public void LoadsReportShowsWhereEachLoadIsAndWhatDrivesIt()
	{
		DataSet ds = Report(Project(), "mnuLoadsReport");
		Assert.Equal(new[] { "Ground|Hall|Downlights|300|Incandescent|True|PP1|Circuit 1", "Ground|Office|Fan|100|Motor|False|Unassigned|" },
			ds.Tables["Loads"].Rows.Cast<DataRow>().Select(Row));
	}

	[Fact]
	public void PanelReportListsEachPowerPacksCircuitsAndTheirLoads()
	{
		DataSet ds = Report(Project(), "mnuPanelReport");
		Assert.Equal(new[] { "PP1|PD404|1|1|Circuit 1|12|A|Lobby ceiling|Downlights|300", "PP1|PD404|1|2|Circuit 2|14|B|||", "PP2|PD804|2|||||||" },
			ds.Tables["Panel"].Rows.Cast<DataRow>().Select(Row));
	}

	[Fact]
	public void StationReportShowsEachStationAndItsSwitchesProgramming()
	{
		DataSet ds = Report(Project(), "mnuStationReport");
		Assert.Equal(new[] { "1|PS01|Entrance|PSC-08|Lobby|White|Ivory|FCP04", "2|PS02|Door|PSC-08|Office|Black|White|FCP04", "3|DC03|Desk|DCI16|Desk|||" },
			ds.Tables["Stations"].Rows.Cast<DataRow>().Select(Row));
		Assert.Equal(new[] { "1|1|PS01:1|1|True|True|False|False|0|0|0|0|Downlights", "1|2|PS01:2|2|True|False|False|False|0|0|0|0|Downlights" },
			ds.Tables["Switches"].Rows.Cast<DataRow>().Select(Row));
	}

	[Fact]
	public void APartMissingFromThePriceListIsListedWithoutPrice()
	{
		frmMenuPpal f = Project();
		Sql(f, "DELETE FROM PriceList WHERE PartNumber = 'DCI16'");
		DataSet ds = Report(f, "mnu_BillOfMaterials");
		Assert.Equal("DCI16|1|Not in the price list|0|0", Row(ds.Tables["BillOfMaterials"].Rows[0]));
		Assert.Equal(1045m, ds.Tables["GrandTotal"].Rows[0]["GrandTotal"]);
	}

	[Fact]
	public void AProjectWithNoPowerPacksHasAnEmptyPanelAndUnassignedLoads()
	{
		Assert.Empty(Report(Project(false), "mnuPanelReport").Tables["Panel"].Rows);
		Assert.All(Report(Project(false), "mnuLoadsReport").Tables["Loads"].Rows.Cast<DataRow>(), r => Assert.Equal("Unassigned", r["PowerPackName"]));
		Assert.Equal(355m, Report(Project(false), "mnu_BillOfMaterials").Tables["GrandTotal"].Rows[0]["GrandTotal"]);
	}
}
