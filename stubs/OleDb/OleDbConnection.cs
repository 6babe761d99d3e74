// Stands in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0), which Mono lacks: the configurator's project
// file NAME.calrorex is an SQLite database here, reached through Mono.Data.Sqlite (the system's libsqlite3).
// Jet's rules that the configurator relies on are kept: the file is the connection string's Data Source and must
// exist; relationships (foreign keys, with their cascades) are enforced.
namespace System.Data.OleDb
{
	using System.Data.Common;
	using System.IO;
	using Mono.Data.Sqlite;

	public sealed class OleDbConnection : DbConnection
	{
		string connectionString = "";
		internal SqliteConnection Sqlite;

		public override string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value ?? ""; }
		}

		// Data Source=... out of a Jet connection string; the other Jet keys mean nothing here
		public override string DataSource
		{
			get
			{
				foreach (string part in connectionString.Split(';'))
				{
					int eq = part.IndexOf('=');
					if (eq > 0 && string.Equals(part.Substring(0, eq).Trim(), "Data Source", StringComparison.OrdinalIgnoreCase))
						return part.Substring(eq + 1).Trim().Trim('"', '\'');
				}
				return "";
			}
		}

		public override string Database { get { return ""; } }
		public override string ServerVersion { get { return "04.00.0000"; } }
		public override ConnectionState State { get { return Sqlite == null ? ConnectionState.Closed : ConnectionState.Open; } }

		public override void Open()
		{
			if (Sqlite != null)
				throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
			string file = DataSource;
			if (!File.Exists(file))
				throw new FileNotFoundException("Could not find file '" + file + "'.", file);
			SqliteConnection c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file }.ToString());
			c.Open();
			using (SqliteCommand pragma = c.CreateCommand())
			{
				pragma.CommandText = "PRAGMA foreign_keys = ON";
				pragma.ExecuteNonQuery();
			}
			Sqlite = c;
		}

		public override void Close()
		{
			if (Sqlite != null)
			{
				Sqlite.Dispose();
				Sqlite = null;
			}
		}

		// Jet refreshes State after a broken link; an SQLite file has none
		public void ResetState() { }

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
		public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
		protected override DbCommand CreateDbCommand() { return new OleDbCommand { Connection = this }; }
	}
}
