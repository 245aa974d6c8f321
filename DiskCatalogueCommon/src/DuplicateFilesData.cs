/*
 * Holds the result of a duplicate-file lookup as one table of name, count and size rows; the data
 * accessor's FindDuplicateFiles fills it through its ref parameter.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// File names (with sizes, or -1 when sizes are ignored) found more than once, with their count.
	/// </summary>
	[Serializable]
	public class DuplicateFilesData : TypedDataSet
	{
		public DuplicateFilesData()
		{
		}

		protected DuplicateFilesData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override void InitClass()
		{
			Tables.Add(new DuplicateFilesDataTable());
		}

		public DuplicateFilesDataTable DuplicateFiles { get { return (DuplicateFilesDataTable)Tables["DuplicateFiles"]; } }

		[Serializable]
		public class DuplicateFilesDataTable : TypedTable
		{
			public DuplicateFilesDataTable() : base("DuplicateFiles")
			{
				// FileSize is -1 in rows produced with sizes ignored, so test for that before
				// treating it as a byte count; Cnt is how many times the entry was found.
				AddColumns("Name", typeof(string), "Cnt", typeof(int), "FileSize", typeof(long));
			}

			protected DuplicateFilesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			/// <summary>
			/// No key is set, so rows are reached by position only; there is no Find method.
			/// </summary>
			public DuplicateFile this[int index] { get { return (DuplicateFile)Rows[index]; } }
			public DuplicateFile NewDuplicateFile() { return (DuplicateFile)NewRow(); }
			public void AddDuplicateFile(DuplicateFile row) { Rows.Add(row); }
			protected override Type GetRowType() { return typeof(DuplicateFile); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DuplicateFile(builder); }
		}

		public class DuplicateFile : TypedRow
		{
			internal DuplicateFile(DataRowBuilder builder) : base(builder) { }

			public string Name { get { return (string)Get("Name"); } set { this["Name"] = value; } }
			public int Cnt { get { return (int)Get("Cnt"); } set { this["Cnt"] = value; } }
			public long FileSize { get { return (long)Get("FileSize"); } set { this["FileSize"] = value; } }
			public bool IsNameNull() { return IsNull("Name"); }
			public bool IsCntNull() { return IsNull("Cnt"); }
			public bool IsFileSizeNull() { return IsNull("FileSize"); }
		}
	}
}
