// Stands in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0): a command runs its Jet SQL on the SQLite file
// of its connection. '?' parameters bind in collection order. SQLite reads the Jet SQL that the configurator
// uses as it is (parenthesized joins, [Number], True/False, IIf, Is Null); only DDL's COUNTER, an AutoNumber
// key, is translated.
namespace System.Data.OleDb
{
	using System.Data.Common;
	using System.Text.RegularExpressions;
	using Mono.Data.Sqlite;

	public sealed class OleDbCommand : DbCommand
	{
		string commandText = "";
		OleDbConnection connection;
		readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

		public override string CommandText
		{
			get { return commandText; }
			set { commandText = value ?? ""; }
		}

		public new OleDbConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		public new OleDbParameterCollection Parameters { get { return parameters; } }

		public new OleDbDataReader ExecuteReader()
		{
			SqliteCommand c = Build("ExecuteReader");
			try { return new OleDbDataReader(c.ExecuteReader(), c); }
			catch { c.Dispose(); throw; }
		}

		public override int ExecuteNonQuery()
		{
			using (SqliteCommand c = Build("ExecuteNonQuery"))
				return c.ExecuteNonQuery();
		}

		// first column of the first row, null when there is no row
		public override object ExecuteScalar()
		{
			using (OleDbDataReader r = ExecuteReader())
				return r.Read() ? r.GetValue(0) : null;
		}

		SqliteCommand Build(string method)
		{
			if (connection == null || connection.State != ConnectionState.Open)
				throw new InvalidOperationException(method + " requires an open and available Connection. The connection's current state is closed.");
			SqliteCommand c = connection.Sqlite.CreateCommand();
			c.CommandText = Translate(commandText);
			foreach (OleDbParameter p in parameters)
				c.Parameters.Add(new SqliteParameter { Value = p.JetValue() });
			return c;
		}

		// Jet DDL: "id COUNTER [CONSTRAINT name] [PRIMARY KEY]" is an auto-numbered key
		static string Translate(string sql)
		{
			if (!sql.TrimStart().StartsWith("CREATE", StringComparison.OrdinalIgnoreCase))
				return sql;
			return Regex.Replace(sql, @"\bCOUNTER\b(\s+CONSTRAINT\s+\w+)?(\s+PRIMARY\s+KEY\b)?",
				"INTEGER$1 PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
		}

		public override int CommandTimeout { get; set; }
		public override CommandType CommandType { get; set; }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }
		protected override DbConnection DbConnection
		{
			get { return connection; }
			set { connection = (OleDbConnection)value; }
		}
		protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
		protected override DbTransaction DbTransaction { get; set; }
		public override void Cancel() { }
		public override void Prepare() { }
		protected override DbParameter CreateDbParameter() { throw new NotSupportedException(); }
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return ExecuteReader(); }
	}
}
