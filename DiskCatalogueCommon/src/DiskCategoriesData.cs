/*
 * Defines a serializable typed data set whose single table links disk IDs to category IDs, one row
 * per pairing; its helpers create, add and find typed DiskCategory rows by that pair.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// Which disk belongs to which category.
	/// </summary>
	[Serializable]
	public class DiskCategoriesData : TypedDataSet
	{
		public DiskCategoriesData()
		{
		}

		protected DiskCategoriesData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override void InitClass()
		{
			Tables.Add(new DiskCategoriesDataTable());
		}

		public DiskCategoriesDataTable DiskCategories { get { return (DiskCategoriesDataTable)Tables["DiskCategories"]; } }

		[Serializable]
		public class DiskCategoriesDataTable : TypedTable
		{
			public DiskCategoriesDataTable() : base("DiskCategories")
			{
				AddColumns("DiskID", typeof(int), "CategoryID", typeof(int));
				// Both IDs form the key in DiskID, CategoryID order; FindByDiskIDCategoryID must
				// pass its values in the same order.
				SetKey(false, "DiskID", "CategoryID");
			}

			protected DiskCategoriesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public DiskCategory this[int index] { get { return (DiskCategory)Rows[index]; } }
			public DiskCategory NewDiskCategory() { return (DiskCategory)NewRow(); }
			public void AddDiskCategory(DiskCategory row) { Rows.Add(row); }
			/// <summary>
			/// Both key values come from the caller, e.g. (5, 2) puts disk 5 in category 2.
			/// </summary>
			public DiskCategory AddDiskCategory(int DiskID, int CategoryID) { return (DiskCategory)Rows.Add(new object[] { DiskID, CategoryID }); }
			/// <summary>
			/// Returns null when the disk is not in that category.
			/// </summary>
			public DiskCategory FindByDiskIDCategoryID(int DiskID, int CategoryID) { return (DiskCategory)Rows.Find(new object[] { DiskID, CategoryID }); }
			protected override Type GetRowType() { return typeof(DiskCategory); }
			/// <summary>
			/// Makes new and found rows DiskCategory instances, so the casts in the helpers above
			/// hold.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DiskCategory(builder); }
		}

		public class DiskCategory : TypedRow
		{
			internal DiskCategory(DataRowBuilder builder) : base(builder) { }

			public int DiskID { get { return (int)Get("DiskID"); } set { this["DiskID"] = value; } }
			public int CategoryID { get { return (int)Get("CategoryID"); } set { this["CategoryID"] = value; } }
		}
	}
}
