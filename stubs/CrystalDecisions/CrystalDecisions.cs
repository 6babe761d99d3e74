// Plain stand-in for Crystal Reports (CrystalDecisions.*), the report renderer the configurator's reports were made with;
// it is not served. It holds only what the configurator calls. No report engine: the layout in the .rpt file is not read
// (a missing file does not matter) and the viewer shows the tables handed to the report as plain rows in grids.
namespace CrystalDecisions.CrystalReports.Engine
{
	using System.Data;

	public class ReportDocument
	{
		internal DataSet Data = new DataSet();

		// The layout is not read
		public void Load(string filename)
		{
		}

		public void SetDataSource(DataSet dataSet)
		{
			Data = dataSet;
		}
	}
}

namespace CrystalDecisions.Shared
{
}

namespace CrystalDecisions.Windows.Forms
{
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using CrystalDecisions.CrystalReports.Engine;

	public class CrystalReportViewer : UserControl
	{
		object source;

		public CrystalReportViewer()
		{
			AutoScroll = true;
			BackColor = Color.White;
		}

		// Each table of the report's data under its name, in a grid of its rows
		public object ReportSource
		{
			get { return source; }
			set {
				source = value;
				int y = 4;
				foreach (DataTable t in ((ReportDocument)value).Data.Tables) {
					Label name = new Label { Text = t.TableName, Location = new Point(4, y), AutoSize = true };
					DataGridView grid = new DataGridView { DataSource = t, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
						BackgroundColor = Color.White, Location = new Point(4, y + 20),
						Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right, Width = ClientSize.Width - 8 };
					grid.Height = grid.ColumnHeadersHeight + t.Rows.Count * grid.RowTemplate.Height + 4;
					grid.DataBindingComplete += delegate { grid.AutoResizeColumns(); };
					Controls.Add(name);
					Controls.Add(grid);
					y = grid.Bottom + 12;
				}
			}
		}
	}
}
