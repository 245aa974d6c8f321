/*
 * Carries search hits in one Results table, each row describing a disk, folder or file together
 * with the columns of the disk and folder it lies in. Callers fill a Result from NewResult and
 * hand it to AddResult. The GetRowType and NewRowFromBuilder overrides make every row a Result,
 * which is what lets the indexer cast without checks. Because the table has no key, there is no
 * Find method and rows are only reached by position.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// The rows a search finds: disks, folders and files, one per row. No key: folder rows carry
	/// FileID 0 and disk rows FolderID 0.
	/// </summary>
	[Serializable]
	public class SearchResults : TypedDataSet
	{
		public SearchResults()
		{
		}

		protected SearchResults(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Results is looked up by the name given in ResultsDataTable's constructor; changing one
		/// string without the other makes the Results property return null.
		/// </summary>
		protected override void InitClass()
		{
			Tables.Add(new ResultsDataTable());
		}

		public ResultsDataTable Results { get { return (ResultsDataTable)Tables["Results"]; } }

		[Serializable]
		public class ResultsDataTable : TypedTable
		{
			public ResultsDataTable() : base("Results")
			{
				// Column types fix the casts in the Result getters: FileSize is long, so sizes
				// above 2,147,483,647 bytes fit, while the IDs and DiskSharingFlags are int.
				AddColumns("DiskID", typeof(int), "UserID", typeof(int), "DiskLabel", typeof(string),
					"DiskSharingFlags", typeof(int), "FolderID", typeof(int), "FolderName", typeof(string),
					"FolderFullName", typeof(string), "FileID", typeof(int), "FileName", typeof(string),
					"FileSize", typeof(long), "FileType", typeof(string));
			}

			protected ResultsDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public Result this[int index] { get { return (Result)Rows[index]; } }
			public Result NewResult() { return (Result)NewRow(); }
			public void AddResult(Result row) { Rows.Add(row); }
			protected override Type GetRowType() { return typeof(Result); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Result(builder); }
		}

		/// <summary>A found item; a disk without sharing flags reads as 0 (not shared).</summary>
		public class Result : TypedRow
		{
			internal Result(DataRowBuilder builder) : base(builder) { }

			/// <summary>
			/// Each getter casts straight to its column's type, so the type given to AddColumns for
			/// a column and the cast here must change together.
			/// </summary>
			public int DiskID { get { return (int)Get("DiskID"); } set { this["DiskID"] = value; } }
			public int UserID { get { return (int)Get("UserID"); } set { this["UserID"] = value; } }
			public string DiskLabel { get { return (string)Get("DiskLabel"); } set { this["DiskLabel"] = value; } }
			public int DiskSharingFlags { get { return (int)Get("DiskSharingFlags", 0); } set { this["DiskSharingFlags"] = value; } }
			public int FolderID { get { return (int)Get("FolderID"); } set { this["FolderID"] = value; } }
			public string FolderName { get { return (string)Get("FolderName"); } set { this["FolderName"] = value; } }
			public string FolderFullName { get { return (string)Get("FolderFullName"); } set { this["FolderFullName"] = value; } }
			public int FileID { get { return (int)Get("FileID"); } set { this["FileID"] = value; } }
			public string FileName { get { return (string)Get("FileName"); } set { this["FileName"] = value; } }
			public long FileSize { get { return (long)Get("FileSize"); } set { this["FileSize"] = value; } }
			public string FileType { get { return (string)Get("FileType"); } set { this["FileType"] = value; } }

			public bool IsDiskLabelNull() { return IsNull("DiskLabel"); }
			public bool IsFolderNameNull() { return IsNull("FolderName"); }
			public bool IsFolderFullNameNull() { return IsNull("FolderFullName"); }
			public bool IsFileNameNull() { return IsNull("FileName"); }
			/// <summary>
			/// FileSize is the only numeric column with a null test here.
			/// </summary>
			public bool IsFileSizeNull() { return IsNull("FileSize"); }
			public bool IsFileTypeNull() { return IsNull("FileType"); }
		}
	}
}
