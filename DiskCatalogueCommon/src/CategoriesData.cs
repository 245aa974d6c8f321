/*
 * Defines a serializable typed data set holding one table of category IDs and names; the nested
 * table builds typed Category rows, and its helpers add and find rows by the CategoryID key.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// The disk categories.
	/// </summary>
	[Serializable]
	public class CategoriesData : TypedDataSet
	{
		public CategoriesData()
		{
		}

		protected CategoriesData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override void InitClass()
		{
			Tables.Add(new CategoriesDataTable());
		}

		/// <summary>
		/// Looks the table up by name, so this name must stay equal to the one given to the table's
		/// base constructor.
		/// </summary>
		public CategoriesDataTable Categories { get { return (CategoriesDataTable)Tables["Categories"]; } }

		[Serializable]
		public class CategoriesDataTable : TypedTable
		{
			public CategoriesDataTable() : base("Categories")
			{
				AddColumns("CategoryID", typeof(int), "CategoryName", typeof(string));
				SetKey(true, "CategoryID");
			}

			protected CategoriesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public Category this[int index] { get { return (Category)Rows[index]; } }
			public Category NewCategory() { return (Category)NewRow(); }
			public void AddCategory(Category row) { Rows.Add(row); }
			/// <summary>
			/// Passes null for CategoryID, so it works only when the key column generates its own
			/// values.
			/// </summary>
			public Category AddCategory(string CategoryName) { return (Category)Rows.Add(new object[] { null, CategoryName }); }
			public Category FindByCategoryID(int CategoryID) { return (Category)Rows.Find(CategoryID); }
			protected override Type GetRowType() { return typeof(Category); }
			/// <summary>
			/// Makes NewRow, Rows.Add and Find produce Category instances, which the casts in the
			/// helpers above rely on.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Category(builder); }
		}

		public class Category : TypedRow
		{
			internal Category(DataRowBuilder builder) : base(builder) { }

			public int CategoryID { get { return (int)Get("CategoryID"); } set { this["CategoryID"] = value; } }
			public string CategoryName { get { return (string)Get("CategoryName"); } set { this["CategoryName"] = value; } }
			public bool IsCategoryNameNull() { return IsNull("CategoryName"); }
		}
	}
}
