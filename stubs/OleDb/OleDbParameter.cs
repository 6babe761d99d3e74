// Stands in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0): parameters of the configurator's commands.
// As with Jet, a value is converted to the parameter's type, a parameter left without a value is an error, and
// names are looked up ignoring case.
namespace System.Data.OleDb
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Data.Common;

	/// <summary>
	/// This stub keeps only four of the many real OleDbType members; types such as Double or Date
	/// are absent.
	/// </summary>
	public enum OleDbType
	{
		Integer = 3,
		Boolean = 11,
		UnsignedTinyInt = 17,
		VarWChar = 202
	}

	public sealed class OleDbParameter : DbParameter
	{
		readonly OleDbType type;

		public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn)
		{
			ParameterName = name;
			type = dataType;
			Size = size;
			SourceColumn = srcColumn;
			Direction = ParameterDirection.Input;
			SourceVersion = DataRowVersion.Current;
		}

		public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction, bool isNullable,
			byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object value)
			: this(parameterName, dbType, size, srcColumn)
		{
			Direction = direction;
			IsNullable = isNullable;
			SourceVersion = srcVersion;
			Value = value;
		}

		internal object JetValue()
		{
			object v = Value;
			if (v == null)
				throw new InvalidOperationException("Parameter " + ParameterName + " has no default value.");
			if (v is DBNull)
				return v;
			switch (type)
			{
				case OleDbType.Integer: return Convert.ToInt32(v);
				case OleDbType.Boolean: return Convert.ToBoolean(v);
				case OleDbType.UnsignedTinyInt: return Convert.ToByte(v);
				default: return Convert.ToString(v);
			}
		}

		/// <summary>
		/// DbType is a plain property in this stub, unconnected to the OleDbType given to the
		/// constructor, and ResetDbType does nothing; in the real class, setting either type
		/// changes the other.
		/// </summary>
		public override DbType DbType { get; set; }
		public override ParameterDirection Direction { get; set; }
		public override bool IsNullable { get; set; }
		public override string ParameterName { get; set; }
		public override int Size { get; set; }
		public override string SourceColumn { get; set; }
		public override bool SourceColumnNullMapping { get; set; }
		public override DataRowVersion SourceVersion { get; set; }
		public override object Value { get; set; }
		public override void ResetDbType() { }
	}

	public sealed class OleDbParameterCollection : DbParameterCollection
	{
		readonly List<OleDbParameter> items = new List<OleDbParameter>();

		public override int Count { get { return items.Count; } }
		public override object SyncRoot { get { return items; } }
		public override bool IsFixedSize { get { return false; } }
		public override bool IsReadOnly { get { return false; } }
		public override bool IsSynchronized { get { return false; } }

		/// <summary>
		/// This stub stores a null as it is, where the real collection throws
		/// ArgumentNullException.
		/// </summary>
		public override int Add(object value) { items.Add((OleDbParameter)value); return items.Count - 1; }
		public override void AddRange(Array values) { foreach (object v in values) Add(v); }
		public override void Clear() { items.Clear(); }
		public override bool Contains(object value) { return items.Contains(value as OleDbParameter); }
		public override bool Contains(string value) { return IndexOf(value) >= 0; }
		public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
		public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
		public override int IndexOf(object value) { return items.IndexOf(value as OleDbParameter); }
		public override int IndexOf(string parameterName)
		{
			return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
		}
		public override void Insert(int index, object value) { items.Insert(index, (OleDbParameter)value); }
		public override void Remove(object value) { items.Remove((OleDbParameter)value); }
		public override void RemoveAt(int index) { items.RemoveAt(index); }
		public override void RemoveAt(string parameterName) { items.RemoveAt(Find(parameterName)); }
		protected override DbParameter GetParameter(int index) { return items[index]; }
		protected override DbParameter GetParameter(string parameterName) { return items[Find(parameterName)]; }
		protected override void SetParameter(int index, DbParameter value) { items[index] = (OleDbParameter)value; }
		protected override void SetParameter(string parameterName, DbParameter value) { items[Find(parameterName)] = (OleDbParameter)value; }

		int Find(string parameterName)
		{
			int i = IndexOf(parameterName);
			if (i < 0)
				throw new IndexOutOfRangeException("An OleDbParameter with ParameterName '" + parameterName + "' is not contained by this OleDbParameterCollection.");
			return i;
		}
	}
}
