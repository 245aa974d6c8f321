/*
 * Holds the role list as a data set with one UserRoles table of an int RoleID key and a RoleName
 * string. The table's GetRowType and NewRowFromBuilder overrides make every row a UserRole, so the
 * indexer, NewUserRole and FindByRoleID can cast rows directly.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// The user roles.
	/// </summary>
	[Serializable]
	public class RolesData : TypedDataSet
	{
		public RolesData()
		{
		}

		protected RolesData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// The UserRoles property looks the table up by the name given to the table's base
		/// constructor, so the two strings must stay equal or the property returns null.
		/// </summary>
		protected override void InitClass()
		{
			Tables.Add(new UserRolesDataTable());
		}

		public UserRolesDataTable UserRoles { get { return (UserRolesDataTable)Tables["UserRoles"]; } }

		[Serializable]
		public class UserRolesDataTable : TypedTable
		{
			public UserRolesDataTable() : base("UserRoles")
			{
				AddColumns("RoleID", typeof(int), "RoleName", typeof(string));
				SetKey(true, "RoleID");
			}

			protected UserRolesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public UserRole this[int index] { get { return (UserRole)Rows[index]; } }
			public UserRole NewUserRole() { return (UserRole)NewRow(); }
			public void AddUserRole(UserRole row) { Rows.Add(row); }
			/// <summary>
			/// Null in the RoleID slot lets DataTable fill that column from its default or
			/// auto-increment setting, so callers give only the name.
			/// </summary>
			public UserRole AddUserRole(string RoleName) { return (UserRole)Rows.Add(new object[] { null, RoleName }); }
			/// <summary>
			/// Returns null when no row has the ID.
			/// </summary>
			public UserRole FindByRoleID(int RoleID) { return (UserRole)Rows.Find(RoleID); }
			protected override Type GetRowType() { return typeof(UserRole); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UserRole(builder); }
		}

		public class UserRole : TypedRow
		{
			internal UserRole(DataRowBuilder builder) : base(builder) { }

			public int RoleID { get { return (int)Get("RoleID"); } set { this["RoleID"] = value; } }
			public string RoleName { get { return (string)Get("RoleName"); } set { this["RoleName"] = value; } }
			public bool IsRoleNameNull() { return IsNull("RoleName"); }
		}
	}
}
