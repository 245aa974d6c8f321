/*
 * Defines a serializable typed data set whose single table pairs user IDs with disk IDs, one row
 * per share; its helpers create, add and find typed DiskShare rows by that pair.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// Which disk is shared with which user.
	/// </summary>
	[Serializable]
	public class DiskSharingData : TypedDataSet
	{
		public DiskSharingData()
		{
		}

		protected DiskSharingData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override void InitClass()
		{
			Tables.Add(new DiskSharesDataTable());
		}

		public DiskSharesDataTable DiskShares { get { return (DiskSharesDataTable)Tables["DiskShares"]; } }

		[Serializable]
		public class DiskSharesDataTable : TypedTable
		{
			public DiskSharesDataTable() : base("DiskShares")
			{
				AddColumns("UserID", typeof(int), "DiskID", typeof(int));
				// The key is UserID then DiskID; FindByUserIDDiskID passes its values in the same
				// order.
				SetKey(false, "UserID", "DiskID");
			}

			protected DiskSharesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public DiskShare this[int index] { get { return (DiskShare)Rows[index]; } }
			public DiskShare NewDiskShare() { return (DiskShare)NewRow(); }
			public void AddDiskShare(DiskShare row) { Rows.Add(row); }
			/// <summary>
			/// Both key values come from the caller, e.g. (3, 8) shares disk 8 with user 3.
			/// </summary>
			public DiskShare AddDiskShare(int UserID, int DiskID) { return (DiskShare)Rows.Add(new object[] { UserID, DiskID }); }
			/// <summary>
			/// Returns null when that disk is not shared with that user.
			/// </summary>
			public DiskShare FindByUserIDDiskID(int UserID, int DiskID) { return (DiskShare)Rows.Find(new object[] { UserID, DiskID }); }
			protected override Type GetRowType() { return typeof(DiskShare); }
			/// <summary>
			/// Makes new and found rows DiskShare instances, so the casts in the helpers above
			/// hold.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DiskShare(builder); }
		}

		public class DiskShare : TypedRow
		{
			internal DiskShare(DataRowBuilder builder) : base(builder) { }

			public int UserID { get { return (int)Get("UserID"); } set { this["UserID"] = value; } }
			public int DiskID { get { return (int)Get("DiskID"); } set { this["DiskID"] = value; } }
		}
	}
}
