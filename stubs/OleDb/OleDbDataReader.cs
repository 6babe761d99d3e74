// Stands in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0): reads rows from the SQLite project file with
// Jet's types: AutoNumber, Long and COUNT values as Int32 (Jet has no 64-bit integers), Yes/No as Boolean, Byte as
// Byte, Text and Memo as String, Currency as Decimal. The Get methods cast as strictly as Jet's. Closing a reader
// leaves its connection open.
namespace System.Data.OleDb
{
	using System.Collections;
	using System.Data.Common;
	using Mono.Data.Sqlite;

	public sealed class OleDbDataReader : DbDataReader
	{
		readonly SqliteDataReader r;
		readonly SqliteCommand command;

		internal OleDbDataReader(SqliteDataReader reader, SqliteCommand cmd)
		{
			r = reader;
			command = cmd;
		}

		public override object GetValue(int ordinal)
		{
			object v = r.GetValue(ordinal);
			if (v is long || v is int || v is short)
			{
				string declared = r.GetDataTypeName(ordinal) ?? "";
				if (declared.StartsWith("BYTE", StringComparison.OrdinalIgnoreCase))
					return Convert.ToByte(v);
				return Convert.ToInt32(v);
			}
			return v;
		}

		public override bool Read() { return r.Read(); }
		public override bool HasRows { get { return r.HasRows; } }
		public override bool IsClosed { get { return r.IsClosed; } }
		public override void Close()
		{
			if (!r.IsClosed)
				r.Close();
			command.Dispose();
		}

		public override string GetString(int ordinal) { return (string)GetValue(ordinal); }
		public override int GetInt32(int ordinal) { return (int)GetValue(ordinal); }
		public override bool GetBoolean(int ordinal) { return (bool)GetValue(ordinal); }
		public override byte GetByte(int ordinal) { return (byte)GetValue(ordinal); }
		public override object this[int ordinal] { get { return GetValue(ordinal); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
		public override bool IsDBNull(int ordinal) { return GetValue(ordinal) is DBNull; }
		public override int FieldCount { get { return r.FieldCount; } }
		public override string GetName(int ordinal) { return r.GetName(ordinal); }
		public override int GetOrdinal(string name) { return r.GetOrdinal(name); }

		public override int Depth { get { return 0; } }
		public override int RecordsAffected { get { return r.RecordsAffected; } }
		public override bool NextResult() { return r.NextResult(); }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
		public override string GetDataTypeName(int ordinal) { return r.GetDataTypeName(ordinal); }
		public override Type GetFieldType(int ordinal) { return r.GetFieldType(ordinal); }
		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < n; i++)
				values[i] = GetValue(i);
			return n;
		}
		public override short GetInt16(int ordinal) { return (short)GetValue(ordinal); }
		public override long GetInt64(int ordinal) { return (long)GetValue(ordinal); }
		public override float GetFloat(int ordinal) { return (float)GetValue(ordinal); }
		public override double GetDouble(int ordinal) { return (double)GetValue(ordinal); }
		public override decimal GetDecimal(int ordinal) { return (decimal)GetValue(ordinal); }
		public override DateTime GetDateTime(int ordinal) { return (DateTime)GetValue(ordinal); }
		public override Guid GetGuid(int ordinal) { return (Guid)GetValue(ordinal); }
		public override char GetChar(int ordinal) { return (char)GetValue(ordinal); }
		/// <summary>
		/// Both throw NotSupportedException in this stub, unlike the real reader, which copies a
		/// column's bytes or characters into the buffer starting at the given offset.
		/// </summary>
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { throw new NotSupportedException(); }
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { throw new NotSupportedException(); }
	}
}
