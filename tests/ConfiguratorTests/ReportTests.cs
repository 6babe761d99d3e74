/*
 * Builds a small project through the main form's menus and dialogs, opens each report from its
 * menu item, and compares the rows of the data set given to the report viewer with expected text.
 * Project calls StructureTests.Build by reflection and fills dialogs through StructureTests.Menu.
 * It links loads to switches and circuits by running the form's own DbCommands through Run, and
 * sets prices with plain SQL through Sql. Report must follow Project, and it takes the newest open
 * form as the viewer. It closes the main form unless told not to, so one project can serve several
 * reports.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CALROREX;
using CrystalDecisions.Windows.Forms;
using Xunit;

// The reports, each through its menu item, checked on the data set that the report receives
public class ReportTests
{
	/// <summary>
	/// Build is a private static method of StructureTests, so it can only be found with NonPublic
	/// together with Static.
	/// </summary>
	const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static;

	// A project built through the form: Floor 1/Room 1 with stations 1 (label Lobby, White, Ivory) and 2 (PSC-08, face plate FCP04)
	// and 3 (DCI16), loads Downlights (300 W, dimmable; on switch Sw1:1) and Fan (100 W; on Sw1:2); unless none, power packs PD404
	// (its circuit 1, breaker 12 A, drives Downlights) and PD804. Assigning loads to switches and circuits is done with the form's
	// own commands (no user path yet). Prices: PSC-08 95, FCP04 12.5, DCI16 140, PD404 310, PD804 520
	static frmMenuPpal Project(bool powerPacks = true)
	{
		// Build returns the room through an out parameter; Invoke writes it back into this
		// one-element array, so room[0] is read after the call.
		object[] room = { null };
		frmMenuPpal f = (frmMenuPpal)typeof(StructureTests).GetMethod("Build", Hidden).Invoke(null, room);
		TreeNode rm = (TreeNode)room[0];
		StructureTests.Menu<frmStationProperties>(f, rm, "menuItem5", d => { d.st_FieldLabel = "Lobby"; d.st_PlateColor = "White"; d.st_ButtonColor = "Ivory"; });
		StructureTests.Menu<frmStationProperties>(f, rm, "menuItem5");
		StructureTests.Menu<frmStationProperties>(f, rm, "mnu_DCI16");
		StructureTests.Menu<frmLoadProp>(f, rm, "mnuRm_AddLoad", d => { d.ld_NameText = "Downlights"; d.ld_PowerText = "300"; d.ld_TypeText = "Incandescent"; d.ld_DimmableChecked = true; });
		StructureTests.Menu<frmLoadProp>(f, rm, "mnuRm_AddLoad", d => { d.ld_NameText = "Fan"; d.ld_PowerText = "100"; d.ld_TypeText = "Motor"; });
		// Values go to the command's parameters by position, so their order must match the
		// command's own parameter order. Ids 1 and 2 are the rows created above, in the order they
		// were inserted.
		Run(f, "cmdInsertSwitchLoad", 1, 1);
		Run(f, "cmdInsertSwitchLoad", 2, 2);
		if (powerPacks) {
			TreeView hard = Ui.Get<TreeView>(f, "tvHard");
			// PD404 is added first, so it becomes the first child of the hardware root, and its
			// first child is the circuit edited next.
			StructureTests.Menu<frmPowerPackProperties>(f, hard.Nodes[0], "mnu_Add_PD404");
			StructureTests.Menu<frmPowerPackProperties>(f, hard.Nodes[0], "mnu_Add_PD804");
			// Editing an existing circuit is confirmed with Update, not Menu's default Add.
			StructureTests.Menu<frmCircuitProperties>(f, hard.Nodes[0].Nodes[0].Nodes[0], "mnuOut_Properties", d => { d.cp_BreakerNum = 12; d.cp_BreakerPhase = "A"; d.cp_Comment = "Lobby ceiling"; }, "Update");
			Run(f, "cmdInsertLoadOutp", 1, 1);
		}
		// These prices give the bill of materials total: 2 x 95 + 2 x 12.5 + 140 + 310 + 520 =
		// 1185.
		Sql(f, "UPDATE PriceList SET Price = 95 WHERE PartNumber = 'PSC-08'", "UPDATE PriceList SET Price = 12.5 WHERE PartNumber = 'FCP04'",
			"UPDATE PriceList SET Price = 140 WHERE PartNumber = 'DCI16'", "UPDATE PriceList SET Price = 310 WHERE PartNumber = 'PD404'",
			"UPDATE PriceList SET Price = 520 WHERE PartNumber = 'PD804'");
		return f;
	}

	// Runs one of the form's commands with the values given
	static void Run(frmMenuPpal f, string command, params object[] values)
	{
		// The command is a field of the form fetched by name. A value past the command's parameter
		// count fails on the index.
		DbCommand c = Ui.Get<DbCommand>(f, command);
		for (int i = 0; i < values.Length; i++)
			c.Parameters[i].Value = values[i];
		c.ExecuteNonQuery();
	}

	static void Sql(frmMenuPpal f, params string[] sql)
	{
		foreach (string s in sql) {
			// Each statement gets a new command on the form's own connection, so the change lands
			// in the open project that the reports read.
			DbCommand c = Ui.Get<DbConnection>(f, "oleDbConnection1").CreateCommand();
			c.CommandText = s;
			c.ExecuteNonQuery();
		}
	}

	// Opens the report through its menu item; the data set its viewer shows
	static DataSet Report(frmMenuPpal f, string menuItem, bool close = true)
	{
		Ui.Click(f, menuItem);
		// The newest open form is taken as the viewer; the next assertion fails if some other form
		// was opened last.
		Form viewer = Application.OpenForms.Cast<Form>().Last();
		Assert.IsType<CrystalReportViewer>(viewer.Controls[0]);
		// The data set is read from the report source's member named Data, which holds what the
		// report was given.
		DataSet ds = Ui.Get<DataSet>(((CrystalReportViewer)viewer.Controls[0]).ReportSource, "Data");
		// The viewer is closed before returning, so the next Report call again finds its own
		// viewer last.
		viewer.Close();
		if (close)
			f.Close();
		return ds;
	}

	static string Row(DataRow r)
	{
		// Joins the columns with '|'. Null and DBNull give empty text, so the unassigned Fan row
		// ends in an empty field.
		return string.Join("|", r.ItemArray.Select(Convert.ToString));
	}

	[Fact]
	public void BillOfMaterialsCountsAndPricesEveryPart()
	{
		DataSet ds = Report(Project(), "mnu_BillOfMaterials");
		// Both PSC-08 stations carry an FCP04 plate, giving 2 x 12.5 = 25.0 for the plates and 2 x
		// 95 = 190 for the stations. The DCI16 has no plate.
		Assert.Equal(new[] { "DCI16|1|DCI16 station, 16 inputs|140|140", "FCP04|2|Face plate, 4 buttons|12.5|25.0",
			"PD404|1|PD404 power pack, 4 circuits, 500 W each|310|310", "PD804|1|PD804 power pack, 8 circuits in two boxes, 500 W each|520|520",
			"PSC-08|2|PSC-08 station, 8 inputs|95|190" }, ds.Tables["BillOfMaterials"].Rows.Cast<DataRow>().Select(Row));
		Assert.Equal(1185m, ds.Tables["GrandTotal"].Rows[0]["GrandTotal"]);
	}

	[Fact]
	public void LoadsReportShowsWhereEachLoadIsAndWhatDrivesIt()
	{
		DataSet ds = Report(Project(), "mnuLoadsReport");
		// Fan is linked to a switch but to no circuit, so it shows Unassigned and an empty
		// circuit.
		Assert.Equal(new[] { "Floor 1|Room 1|Downlights|300|Incandescent|True|PD404:(01)|Circuit :1", "Floor 1|Room 1|Fan|100|Motor|False|Unassigned|" },
			ds.Tables["Loads"].Rows.Cast<DataRow>().Select(Row));
	}

	[Fact]
	public void PanelReportListsEachPowerPacksCircuitsAndTheirLoads()
	{
		DataRow[] rows = Report(Project(), "mnuPanelReport").Tables["Panel"].Select();
		// 12 rows are the 4 circuits of the PD404 plus the 8 of the PD804.
		Assert.Equal(12, rows.Length);
		Assert.Equal("PD404:(01)|PD404|1|1|Circuit :1|12|A|Lobby ceiling|Downlights|300", Row(rows[0]));
		// The last PD804 circuit was never edited, so it keeps breaker 1, phase A and no comment
		// or load.
		Assert.Equal("PD804:(02)_(03)|PD804|2|8|Circuit :8|1|A|||", Row(rows[11]));
		Assert.Single(rows, r => r["LoadName"] != DBNull.Value);
	}

	[Fact]
	public void StationReportShowsEachStationAndItsSwitchesProgramming()
	{
		DataSet ds = Report(Project(), "mnuStationReport");
		Assert.Equal(new[] { "1|FCP04:(01)|Room 1|PSC-08|Lobby|White|Ivory|FCP04", "2|FCP04:(02)|Room 1|PSC-08||||FCP04", "3|DCI16:(03)|Room 1|DCI16||||" },
			ds.Tables["Stations"].Rows.Cast<DataRow>().Select(Row));
		DataRow[] switches = ds.Tables["Switches"].Select();
		// Each PSC-08 with an FCP04 has 4 switches and the DCI16 has 16, so index 23 is the
		// DCI16's last switch.
		Assert.Equal(4 + 4 + 16, switches.Length);
		Assert.Equal("1|1|Sw1:1|0|True|False|False|False|3|9|254|100|Downlights", Row(switches[0]));
		Assert.Equal("1|2|Sw1:2|0|True|False|False|False|3|9|254|100|Fan", Row(switches[1]));
		Assert.Equal("3|16|Sw3:16|0|True|False|False|False|3|9|254|100|", Row(switches[23]));
	}

	[Fact]
	public void APartMissingFromThePriceListIsListedWithoutPrice()
	{
		frmMenuPpal f = Project();
		Sql(f, "DELETE FROM PriceList WHERE PartNumber = 'DCI16'");
		DataSet ds = Report(f, "mnu_BillOfMaterials");
		// With its price row gone, DCI16 still sorts first and counts 0, so the total drops by
		// 140: 1185 - 140 = 1045.
		Assert.Equal("DCI16|1|Not in the price list|0|0", Row(ds.Tables["BillOfMaterials"].Rows[0]));
		Assert.Equal(1045m, ds.Tables["GrandTotal"].Rows[0]["GrandTotal"]);
	}

	[Fact]
	public void AProjectWithNoPowerPacksHasAnEmptyPanelAndUnassignedLoads()
	{
		frmMenuPpal f = Project(false);
		// close is false for the first two reports, so the same main form serves the next call;
		// the last report closes it.
		Assert.Empty(Report(f, "mnuPanelReport", false).Tables["Panel"].Rows);
		Assert.All(Report(f, "mnuLoadsReport", false).Tables["Loads"].Select(), r => Assert.Equal("Unassigned", r["PowerPackName"]));
		// Without power packs only the stations and plates are priced: 190 + 25 + 140 = 355.
		Assert.Equal(355m, Report(f, "mnu_BillOfMaterials").Tables["GrandTotal"].Rows[0]["GrandTotal"]);
	}
}
