// Plain stand-in for Crystal Reports (CrystalDecisions.*), the report renderer the configurator's reports were made with;
// it is not served. It holds only what the configurator calls. No report engine: the layout in the .rpt file is not read
// (a missing file does not matter) and the viewer shows the tables handed to the report as plain rows of text.
namespace CrystalDecisions.CrystalReports.Engine
{
	using System.Data;

	public class ReportDocument
	{
		internal string FileName = "";
		internal DataSet Data = new DataSet();

		public void Load(string filename)
		{
			FileName = filename;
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
	using System;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;
	using CrystalDecisions.CrystalReports.Engine;

	public class CrystalReportViewer : UserControl
	{
		readonly TextBox text = new TextBox { Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both,
			Dock = DockStyle.Fill, BackColor = Color.White, Font = new Font(FontFamily.GenericMonospace, 9) };
		object source;

		public CrystalReportViewer()
		{
			Controls.Add(text);
		}

		// Each table of the report's data: its name, the column names and one line a row, in columns
		public object ReportSource
		{
			get { return source; }
			set {
				source = value;
				ReportDocument doc = (ReportDocument)value;
				StringBuilder sb = new StringBuilder(Path.GetFileNameWithoutExtension(doc.FileName) + Environment.NewLine);
				foreach (DataTable t in doc.Data.Tables) {
					int[] width = new int[t.Columns.Count];
					foreach (DataColumn c in t.Columns) {
						width[c.Ordinal] = c.ColumnName.Length;
						foreach (DataRow r in t.Rows)
							width[c.Ordinal] = Math.Max(width[c.Ordinal], Convert.ToString(r[c]).Length);
					}
					sb.Append(Environment.NewLine + t.TableName + Environment.NewLine);
					sb.Append(Line(t.Columns, width, c => ((DataColumn)c).ColumnName));
					foreach (DataRow r in t.Rows)
						sb.Append(Line(r.ItemArray, width, Convert.ToString));
				}
				text.Text = sb.ToString();
			}
		}

		static string Line(System.Collections.IEnumerable cells, int[] width, Func<object, string> show)
		{
			StringBuilder sb = new StringBuilder();
			int i = 0;
			foreach (object c in cells) {
				sb.Append(show(c).PadRight(width[i++] + 2));
			}
			return sb.ToString().TrimEnd() + Environment.NewLine;
		}
	}
}
