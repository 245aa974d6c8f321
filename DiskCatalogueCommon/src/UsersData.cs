/*
 * Holds users and their role links as two tables joined by a relation on UserID: Users, keyed by
 * UserID, and UserRoleAssignments, keyed by the pair UserID and RoleID. InitClass must add both
 * tables before the relation, since AddRelation reaches them through the Users and
 * UserRoleAssignments properties. From a User, GetUserRoleAssignments walks to its child
 * assignments, and an assignment's User property walks back; both use the relation name, so that
 * string must stay the same in all three places.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// Users with their role assignments.
	/// </summary>
	[Serializable]
	public class UsersData : TypedDataSet
	{
		public UsersData()
		{
		}

		protected UsersData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override void InitClass()
		{
			Tables.Add(new UsersDataTable());
			Tables.Add(new UserRoleAssignmentsDataTable());
			AddRelation("UsersUserRoleAssignments", Users, "UserID", UserRoleAssignments, "UserID");
		}

		public UsersDataTable Users { get { return (UsersDataTable)Tables["Users"]; } }
		public UserRoleAssignmentsDataTable UserRoleAssignments { get { return (UserRoleAssignmentsDataTable)Tables["UserRoleAssignments"]; } }

		[Serializable]
		public class UsersDataTable : TypedTable
		{
			public UsersDataTable() : base("Users")
			{
				// Column order here is the order of the object array in AddUser below; inserting
				// or moving a column shifts every value after it.
				AddColumns("UserID", typeof(int), "Login", typeof(string), "FirstName", typeof(string),
					"LastName", typeof(string), "Pwd", typeof(string), "DateCreated", typeof(DateTime),
					"IsDisabled", typeof(bool), "LastLogin", typeof(DateTime), "Email", typeof(string),
					"Phone", typeof(string), "Address", typeof(string), "Notes", typeof(string));
				SetKey(true, "UserID");
			}

			protected UsersDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public User this[int index] { get { return (User)Rows[index]; } }
			public User NewUser() { return (User)NewRow(); }
			public void AddUser(User row) { Rows.Add(row); }

			public User AddUser(string Login, string FirstName, string LastName, string Pwd, DateTime DateCreated,
				bool IsDisabled, DateTime LastLogin, string Email, string Phone, string Address, string Notes)
			{
				// Null in the UserID slot lets DataTable supply the ID from the column's default
				// or auto-increment setting; the returned row holds the value it got.
				return (User)Rows.Add(new object[] { null, Login, FirstName, LastName, Pwd, DateCreated,
					IsDisabled, LastLogin, Email, Phone, Address, Notes });
			}

			/// <summary>
			/// Returns null when no user has the ID.
			/// </summary>
			public User FindByUserID(int UserID) { return (User)Rows.Find(UserID); }
			protected override Type GetRowType() { return typeof(User); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new User(builder); }
		}

		public class User : TypedRow
		{
			internal User(DataRowBuilder builder) : base(builder) { }

			public int UserID { get { return (int)Get("UserID"); } set { this["UserID"] = value; } }
			public string Login { get { return (string)Get("Login"); } set { this["Login"] = value; } }
			public string FirstName { get { return (string)Get("FirstName"); } set { this["FirstName"] = value; } }
			public string LastName { get { return (string)Get("LastName"); } set { this["LastName"] = value; } }
			public string Pwd { get { return (string)Get("Pwd"); } set { this["Pwd"] = value; } }
			public DateTime DateCreated { get { return (DateTime)Get("DateCreated"); } set { this["DateCreated"] = value; } }
			public bool IsDisabled { get { return (bool)Get("IsDisabled"); } set { this["IsDisabled"] = value; } }
			public DateTime LastLogin { get { return (DateTime)Get("LastLogin"); } set { this["LastLogin"] = value; } }
			public string Email { get { return (string)Get("Email"); } set { this["Email"] = value; } }
			public string Phone { get { return (string)Get("Phone"); } set { this["Phone"] = value; } }
			public string Address { get { return (string)Get("Address"); } set { this["Address"] = value; } }
			public string Notes { get { return (string)Get("Notes"); } set { this["Notes"] = value; } }

			public bool IsFirstNameNull() { return IsNull("FirstName"); }
			public bool IsLastNameNull() { return IsNull("LastName"); }
			public bool IsPwdNull() { return IsNull("Pwd"); }
			public bool IsDateCreatedNull() { return IsNull("DateCreated"); }
			public bool IsIsDisabledNull() { return IsNull("IsDisabled"); }
			public bool IsLastLoginNull() { return IsNull("LastLogin"); }
			public bool IsEmailNull() { return IsNull("Email"); }
			public bool IsPhoneNull() { return IsNull("Phone"); }
			public bool IsAddressNull() { return IsNull("Address"); }
			public bool IsNotesNull() { return IsNull("Notes"); }
			public void SetPwdNull() { SetNull("Pwd"); }
			public void SetLastLoginNull() { SetNull("LastLogin"); }

			/// <summary>
			/// The array cast holds because GetChildRows builds its array from the child table's
			/// GetRowType, which returns UserRoleAssignment; a user with no links gives an empty
			/// array.
			/// </summary>
			public UserRoleAssignment[] GetUserRoleAssignments() { return (UserRoleAssignment[])GetChildRows("UsersUserRoleAssignments"); }
		}

		[Serializable]
		public class UserRoleAssignmentsDataTable : TypedTable
		{
			public UserRoleAssignmentsDataTable() : base("UserRoleAssignments")
			{
				AddColumns("UserID", typeof(int), "RoleID", typeof(int));
				// The key is the pair, so a user can hold many roles but each role only once;
				// adding the same pair again breaks the key constraint.
				SetKey(false, "UserID", "RoleID");
			}

			protected UserRoleAssignmentsDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public UserRoleAssignment this[int index] { get { return (UserRoleAssignment)Rows[index]; } }
			public UserRoleAssignment NewUserRoleAssignment() { return (UserRoleAssignment)NewRow(); }
			public void AddUserRoleAssignment(UserRoleAssignment row) { Rows.Add(row); }

			public UserRoleAssignment AddUserRoleAssignment(User parentUserByUsersUserRoleAssignments, int RoleID)
			{
				// The UserID is read from the parent row, so the link follows that user's current
				// ID; a null parent puts null in UserID.
				return (UserRoleAssignment)Rows.Add(new object[] {
					parentUserByUsersUserRoleAssignments == null ? null : parentUserByUsersUserRoleAssignments["UserID"], RoleID });
			}

			/// <summary>
			/// Values go in key order, UserID then RoleID; swapping them looks up a different pair.
			/// </summary>
			public UserRoleAssignment FindByUserIDRoleID(int UserID, int RoleID) { return (UserRoleAssignment)Rows.Find(new object[] { UserID, RoleID }); }
			protected override Type GetRowType() { return typeof(UserRoleAssignment); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UserRoleAssignment(builder); }
		}

		public class UserRoleAssignment : TypedRow
		{
			internal UserRoleAssignment(DataRowBuilder builder) : base(builder) { }

			public int UserID { get { return (int)Get("UserID"); } set { this["UserID"] = value; } }
			public int RoleID { get { return (int)Get("RoleID"); } set { this["RoleID"] = value; } }
			/// <summary>
			/// Null when no Users row in the same data set has this UserID.
			/// </summary>
			public User User { get { return (User)GetParentRow("UsersUserRoleAssignments"); } }
		}
	}
}
