/*
 * Keeps the filters table: each row pairs a FilterID with an attribute name and the AsmName and
 * ClassName strings stored for it, and the attribute tables of DisksData point at these rows by
 * FilterID.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// The filters registered in the database; attribute rows refer to them by FilterID.
	/// </summary>
	[Serializable]
	public class FiltersData : TypedDataSet
	{
		public FiltersData()
		{
		}

		protected FiltersData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override void InitClass()
		{
			Tables.Add(new FiltersDataTable());
		}

		public FiltersDataTable Filters { get { return (FiltersDataTable)Tables["Filters"]; } }

		[Serializable]
		public class FiltersDataTable : TypedTable
		{
			public FiltersDataTable() : base("Filters")
			{
				// FilterID is the key, so FindByFilterID resolves the FilterID held in an
				// attribute row back to its filter, or returns null when none matches.
				AddColumns("FilterID", typeof(int), "AttributeName", typeof(string), "AsmName", typeof(string), "ClassName", typeof(string));
				SetKey(true, "FilterID");
			}

			protected FiltersDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public Filter this[int index] { get { return (Filter)Rows[index]; } }
			public Filter NewFilter() { return (Filter)NewRow(); }
			public void AddFilter(Filter row) { Rows.Add(row); }

			/// <summary>
			/// The FilterID slot is passed as null so its value comes from the column's own
			/// setting; read it from the returned row.
			/// </summary>
			public Filter AddFilter(string AttributeName, string AsmName, string ClassName)
			{
				return (Filter)Rows.Add(new object[] { null, AttributeName, AsmName, ClassName });
			}

			public Filter FindByFilterID(int FilterID) { return (Filter)Rows.Find(FilterID); }
			protected override Type GetRowType() { return typeof(Filter); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Filter(builder); }
		}

		public class Filter : TypedRow
		{
			internal Filter(DataRowBuilder builder) : base(builder) { }

			public int FilterID { get { return (int)Get("FilterID"); } set { this["FilterID"] = value; } }
			public string AttributeName { get { return (string)Get("AttributeName"); } set { this["AttributeName"] = value; } }
			public string AsmName { get { return (string)Get("AsmName"); } set { this["AsmName"] = value; } }
			public string ClassName { get { return (string)Get("ClassName"); } set { this["ClassName"] = value; } }
			public bool IsAttributeNameNull() { return IsNull("AttributeName"); }
			public bool IsAsmNameNull() { return IsNull("AsmName"); }
			public bool IsClassNameNull() { return IsNull("ClassName"); }
		}
	}
}
