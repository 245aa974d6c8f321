using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// Shared base of the typed DataSets (DisksData, UsersData, ...): what a generated typed
	/// DataSet does for every set, written once. The sets travel by value through .NET Remoting.
	/// </summary>
	[Serializable]
	public abstract class TypedDataSet : DataSet
	{
		protected TypedDataSet()
		{
			InitSchema();
		}

		/// <summary>
		/// Serialization constructor. The binary format rebuilds the typed tables and relations in
		/// the base class; the XML format (the default) builds the typed schema here, adds the
		/// columns added at run time, then reads the rows.
		/// </summary>
		protected TypedDataSet(SerializationInfo info, StreamingContext context) : base(info, context, false)
		{
			if (IsBinarySerialized(info, context))
				return;
			InitSchema();
			DataSet schema = new DataSet();
			schema.ReadXmlSchema(new StringReader(info.GetString("XmlSchema")));
			Merge(schema, false, MissingSchemaAction.Add);
			GetSerializationData(info, context);
		}

		private void InitSchema()
		{
			DataSetName = GetType().Name;
			Locale = new CultureInfo("en-US");
			InitClass();
		}

		/// <summary>Adds the typed tables and the relations between them.</summary>
		protected abstract void InitClass();

		/// <summary>Adds a relation whose foreign-key constraint cascades updates and deletes.</summary>
		protected void AddRelation(string name, DataTable parent, string parentColumn, DataTable child, string childColumn)
		{
			Relations.Add(name, parent.Columns[parentColumn], child.Columns[childColumn]);
		}
	}

	/// <summary>
	/// Shared base of the typed tables: row count, foreach over the rows, column and key set-up.
	/// </summary>
	[Serializable]
	public abstract class TypedTable : DataTable, IEnumerable
	{
		protected TypedTable(string tableName) : base(tableName)
		{
		}

		protected TypedTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public int Count
		{
			get { return Rows.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return Rows.GetEnumerator();
		}

		/// <summary>Adds columns given as name, type, name, type, ...</summary>
		protected void AddColumns(params object[] nameTypePairs)
		{
			for (int i = 0; i < nameTypePairs.Length; i += 2)
				Columns.Add((string)nameTypePairs[i], (Type)nameTypePairs[i + 1]);
		}

		/// <summary>
		/// Makes the primary key. A single auto-increment key counts down from -1, so new rows
		/// never take a stored key before the database gives them theirs.
		/// </summary>
		protected void SetKey(bool autoIncrement, params string[] columnNames)
		{
			DataColumn[] key = new DataColumn[columnNames.Length];
			for (int i = 0; i < key.Length; i++)
			{
				key[i] = Columns[columnNames[i]];
				key[i].AllowDBNull = false;
			}
			if (autoIncrement)
			{
				key[0].AutoIncrement = true;
				key[0].AutoIncrementSeed = -1;
				key[0].AutoIncrementStep = -1;
			}
			PrimaryKey = key;
		}
	}

	/// <summary>Shared base of the typed rows.</summary>
	public abstract class TypedRow : DataRow
	{
		protected TypedRow(DataRowBuilder builder) : base(builder)
		{
		}

		/// <summary>The value of a column; DBNull throws, as in a generated typed row.</summary>
		protected object Get(string column)
		{
			object value = this[column];
			if (value == DBNull.Value)
				throw new StrongTypingException(string.Format("The value for column '{0}' in table '{1}' is DBNull.", column, Table.TableName), null);
			return value;
		}

		/// <summary>The value of a column, or a default when it is DBNull.</summary>
		protected object Get(string column, object nullValue)
		{
			object value = this[column];
			return value == DBNull.Value ? nullValue : value;
		}

		protected void SetNull(string column)
		{
			this[column] = DBNull.Value;
		}
	}
}
