/*
 * Holds per-user file totals in a single table, DisksStats, whose rows are read by position
 * through its indexer.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// Per user: the number and the total size of the catalogued files.
	/// </summary>
	[Serializable]
	public class DisksStatsData : TypedDataSet
	{
		public DisksStatsData()
		{
		}

		protected DisksStatsData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override void InitClass()
		{
			Tables.Add(new DisksStatsDataTable());
		}

		public DisksStatsDataTable DisksStats { get { return (DisksStatsDataTable)Tables["DisksStats"]; } }

		[Serializable]
		public class DisksStatsDataTable : TypedTable
		{
			public DisksStatsDataTable() : base("DisksStats")
			{
				// FileCount is a long here while a folder's FileCount is an int, so a per-user
				// count past the int range still fits.
				AddColumns("UserID", typeof(int), "FileCount", typeof(long), "FilesSize", typeof(long));
			}

			protected DisksStatsDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			/// <summary>
			/// No key is set and no add methods are offered; rows are reached by position, e.g.
			/// this[0] is the first row held.
			/// </summary>
			public DisksStat this[int index] { get { return (DisksStat)Rows[index]; } }
			protected override Type GetRowType() { return typeof(DisksStat); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DisksStat(builder); }
		}

		public class DisksStat : TypedRow
		{
			internal DisksStat(DataRowBuilder builder) : base(builder) { }

			public int UserID { get { return (int)Get("UserID"); } set { this["UserID"] = value; } }
			public long FileCount { get { return (long)Get("FileCount"); } set { this["FileCount"] = value; } }
			public long FilesSize { get { return (long)Get("FilesSize"); } set { this["FilesSize"] = value; } }
		}
	}
}
