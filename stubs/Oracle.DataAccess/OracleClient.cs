// STAND-IN for Oracle's ODP.NET client (Oracle.DataAccess.dll), which no package registry serves.
// It holds only the types and members that the ODP provider (ODPOraDataAccessor.cs,
// ODPParamsCache.cs) calls, so that the provider builds and loads. It cannot reach an Oracle
// server: opening a connection fails with a clear message. Parameters, commands and adapters
// work as plain ADO.NET objects on the System.Data.Common base classes.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace Oracle.DataAccess.Client
{
	/// <summary>
	/// ODP.NET's OracleDbType has many more members and numbers them from 101. Here only these
	/// seven exist, numbered from 0.
	/// </summary>
	public enum OracleDbType { Blob, Date, Int32, Int64, LongRaw, NVarchar2, RefCursor }

	public sealed class OracleParameter : DbParameter
	{
		private OracleDbType oraType = OracleDbType.NVarchar2;
		private string name = String.Empty, sourceColumn = String.Empty;
		private ParameterDirection direction = ParameterDirection.Input;
		private DataRowVersion sourceVersion = DataRowVersion.Current;
		private int size;
		private object value;
		private bool nullable, sourceColumnNullMapping;

		public OracleParameter() {}
		public OracleParameter(string name, OracleDbType type) { this.name = name; oraType = type; }
		public OracleParameter(string name, OracleDbType type, ParameterDirection direction) : this(name, type) { this.direction = direction; }
		public OracleParameter(string name, OracleDbType type, int size, string srcColumn) : this(name, type) { this.size = size; sourceColumn = srcColumn; }

		public OracleDbType OracleDbType { get { return oraType; } set { oraType = value; } }
		public override DbType DbType {
			get {
				switch (oraType) {
					case OracleDbType.Int32: return DbType.Int32;
					case OracleDbType.Int64: return DbType.Int64;
					case OracleDbType.Date: return DbType.DateTime;
					case OracleDbType.Blob: case OracleDbType.LongRaw: return DbType.Binary;
					case OracleDbType.RefCursor: return DbType.Object;
					default: return DbType.String;
				}
			}
			set {
				switch (value) {
					case DbType.Int32: oraType = OracleDbType.Int32; break;
					case DbType.Int64: oraType = OracleDbType.Int64; break;
					case DbType.Date: case DbType.DateTime: oraType = OracleDbType.Date; break;
					case DbType.Binary: oraType = OracleDbType.Blob; break;
					default: oraType = OracleDbType.NVarchar2; break;
				}
			}
		}
		public override void ResetDbType() { oraType = OracleDbType.NVarchar2; }
		public override ParameterDirection Direction { get { return direction; } set { direction = value; } }
		public override bool IsNullable { get { return nullable; } set { nullable = value; } }
		public override string ParameterName { get { return name; } set { name = value; } }
		public override int Size { get { return size; } set { size = value; } }
		public override string SourceColumn { get { return sourceColumn; } set { sourceColumn = value; } }
		public override bool SourceColumnNullMapping { get { return sourceColumnNullMapping; } set { sourceColumnNullMapping = value; } }
		public override DataRowVersion SourceVersion { get { return sourceVersion; } set { sourceVersion = value; } }
		public override object Value { get { return value; } set { this.value = value; } }
	}

	public sealed class OracleParameterCollection : DbParameterCollection
	{
		private ArrayList items = new ArrayList();

		public OracleParameter Add(OracleParameter param) { items.Add(param); return param; }
		public OracleParameter Add(string name, OracleDbType type) { return Add(new OracleParameter(name, type)); }
		public OracleParameter Add(string name, OracleDbType type, int size, string srcColumn) { return Add(new OracleParameter(name, type, size, srcColumn)); }
		public new OracleParameter this[string name] { get { return (OracleParameter)GetParameter(name); } set { SetParameter(name, value); } }
		public new OracleParameter this[int index] { get { return (OracleParameter)items[index]; } set { items[index] = value; } }

		public override int Add(object value) { return items.Add((OracleParameter)value); }
		public override void AddRange(Array values) { foreach (object o in values) Add(o); }
		public override void Clear() { items.Clear(); }
		public override bool Contains(object value) { return items.Contains(value); }
		public override bool Contains(string value) { return IndexOf(value) >= 0; }
		public override void CopyTo(Array array, int index) { items.CopyTo(array, index); }
		public override int Count { get { return items.Count; } }
		public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
		protected override DbParameter GetParameter(int index) { return (DbParameter)items[index]; }
		protected override DbParameter GetParameter(string name) {
			int i = IndexOf(name);
			if (i < 0) throw new IndexOutOfRangeException(name);
			return (DbParameter)items[i];
		}
		public override int IndexOf(object value) { return items.IndexOf(value); }
		public override int IndexOf(string name) {
			for (int i = 0; i < items.Count; i++)
				if (String.Compare(((OracleParameter)items[i]).ParameterName, name, true) == 0) return i;
			return -1;
		}
		public override void Insert(int index, object value) { items.Insert(index, (OracleParameter)value); }
		public override bool IsFixedSize { get { return false; } }
		public override bool IsReadOnly { get { return false; } }
		public override bool IsSynchronized { get { return false; } }
		public override void Remove(object value) { items.Remove(value); }
		public override void RemoveAt(int index) { items.RemoveAt(index); }
		public override void RemoveAt(string name) { items.RemoveAt(IndexOf(name)); }
		protected override void SetParameter(int index, DbParameter value) { items[index] = value; }
		protected override void SetParameter(string name, DbParameter value) { items[IndexOf(name)] = value; }
		public override object SyncRoot { get { return items.SyncRoot; } }
	}

	public sealed class OracleConnection : DbConnection
	{
		internal const string NoServer = "Oracle.DataAccess stand-in: ODP.NET and an Oracle server are not available on this machine.";
		private string connectionString = String.Empty;

		public OracleConnection() {}
		public OracleConnection(string connectionString) { this.connectionString = connectionString; }

		public override string ConnectionString { get { return connectionString; } set { connectionString = value; } }
		public override string Database { get { return String.Empty; } }
		/// <summary>
		/// Always empty, while ODP.NET returns the data source named in the connection string, so a
		/// form that shows DataSource shows nothing.
		/// </summary>
		public override string DataSource { get { return String.Empty; } }
		public override string ServerVersion { get { throw new InvalidOperationException(NoServer); } }
		public override ConnectionState State { get { return ConnectionState.Closed; } }
		/// <summary>
		/// State is always Closed and Open always throws the NoServer message, so a caller that
		/// opens before use never gets a connection, whereas ODP.NET would connect to the server.
		/// </summary>
		public override void Open() { throw new InvalidOperationException(NoServer); }
		public override void Close() {}
		public override void ChangeDatabase(string databaseName) { throw new InvalidOperationException(NoServer); }
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new InvalidOperationException(NoServer); }
		public new OracleCommand CreateCommand() { return new OracleCommand(String.Empty, this); }
		protected override DbCommand CreateDbCommand() { return CreateCommand(); }
	}

	public sealed class OracleCommand : DbCommand
	{
		private OracleParameterCollection parameters = new OracleParameterCollection();
		private string text;
		/// <summary>
		/// ODP.NET starts CommandTimeout at 0, which means no limit; this stub starts it at 30.
		/// </summary>
		private int timeout = 30;
		private CommandType type = CommandType.Text;
		private DbConnection connection;
		private DbTransaction transaction;
		private UpdateRowSource updatedRowSource = UpdateRowSource.Both;
		private bool designTimeVisible;
		/// <summary>
		/// A plain public field that nothing here reads; in ODP.NET it is a property that sets how
		/// much LONG data is fetched with each row.
		/// </summary>
		public int InitialLONGFetchSize;

		public OracleCommand() {}
		public OracleCommand(string text, OracleConnection connection) { this.text = text; this.connection = connection; }

		public new OracleParameterCollection Parameters { get { return parameters; } }
		protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
		public override string CommandText { get { return text; } set { text = value; } }
		public override int CommandTimeout { get { return timeout; } set { timeout = value; } }
		public override CommandType CommandType { get { return type; } set { type = value; } }
		protected override DbConnection DbConnection { get { return connection; } set { connection = value; } }
		protected override DbTransaction DbTransaction { get { return transaction; } set { transaction = value; } }
		public override bool DesignTimeVisible { get { return designTimeVisible; } set { designTimeVisible = value; } }
		public override UpdateRowSource UpdatedRowSource { get { return updatedRowSource; } set { updatedRowSource = value; } }
		public override void Cancel() {}
		public override void Prepare() {}
		protected override DbParameter CreateDbParameter() { return new OracleParameter(); }
		/// <summary>
		/// Every execute method throws the NoServer message instead of running the command.
		/// </summary>
		public new OracleDataReader ExecuteReader() { throw new InvalidOperationException(OracleConnection.NoServer); }
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { throw new InvalidOperationException(OracleConnection.NoServer); }
		public override int ExecuteNonQuery() { throw new InvalidOperationException(OracleConnection.NoServer); }
		public override object ExecuteScalar() { throw new InvalidOperationException(OracleConnection.NoServer); }
	}

	// Never handed out: ExecuteReader fails before a reader could exist.
	public sealed class OracleDataReader
	{
		/// <summary>
		/// Unlike ODP.NET's reader, which derives from DbDataReader, this class has no base class
		/// and only a private constructor. IsClosed is always true and FieldCount is always 0.
		/// </summary>
		private OracleDataReader() {}
		public bool IsClosed { get { return true; } }
		public int FieldCount { get { return 0; } }
		public string GetDataTypeName(int i) { throw new InvalidOperationException(OracleConnection.NoServer); }
	}

	public delegate void OracleRowUpdatedEventHandler(object sender, OracleRowUpdatedEventArgs e);

	public sealed class OracleRowUpdatedEventArgs : RowUpdatedEventArgs
	{
		public OracleRowUpdatedEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(row, command, statementType, tableMapping) {}
	}

	public sealed class OracleDataAdapter : DbDataAdapter
	{
		/// <summary>
		/// ODP.NET's adapter also has a RowUpdating event and constructors that take a command or
		/// select text. This one has only the parameterless constructor and this event.
		/// </summary>
		public event OracleRowUpdatedEventHandler RowUpdated;

		protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new OracleRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
		}
		protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new RowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
		}
		protected override void OnRowUpdated(RowUpdatedEventArgs value)
		{
			if (RowUpdated != null) RowUpdated(this, (OracleRowUpdatedEventArgs)value);
		}
	}
}
