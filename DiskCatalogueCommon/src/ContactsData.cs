/*
 * Defines a serializable typed data set with a contacts table and a lending table joined on
 * ContactID. Each nested table creates its own typed rows, so lookups and child or parent
 * navigation return Contact and LendDiskAssignment objects directly. A contact's lendings and a
 * lending's contact are both reached through the one named relation.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// A user's contacts and the disks lent to them.
	/// </summary>
	[Serializable]
	public class ContactsData : TypedDataSet
	{
		public ContactsData()
		{
		}

		/// <summary>
		/// Lets deserialization rebuild the set; the nested tables have matching constructors for
		/// the same purpose.
		/// </summary>
		protected ContactsData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override void InitClass()
		{
			Tables.Add(new ContactsDataTable());
			Tables.Add(new LendDiskAssignmentsDataTable());
			// Added after both tables, which it needs to exist; its name must match the one used
			// by GetLendDiskAssignments and the Contact property.
			AddRelation("ContactsLendDiskAssignments", Contacts, "ContactID", LendDiskAssignments, "ContactID");
		}

		public ContactsDataTable Contacts { get { return (ContactsDataTable)Tables["Contacts"]; } }
		public LendDiskAssignmentsDataTable LendDiskAssignments { get { return (LendDiskAssignmentsDataTable)Tables["LendDiskAssignments"]; } }

		[Serializable]
		public class ContactsDataTable : TypedTable
		{
			public ContactsDataTable() : base("Contacts")
			{
				AddColumns("ContactID", typeof(int), "UserID", typeof(int), "NickName", typeof(string),
					"FirstName", typeof(string), "LastName", typeof(string), "Email", typeof(string),
					"Phone", typeof(string), "Notes", typeof(string));
				SetKey(true, "ContactID");
			}

			protected ContactsDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public Contact this[int index] { get { return (Contact)Rows[index]; } }
			public Contact NewContact() { return (Contact)NewRow(); }
			public void AddContact(Contact row) { Rows.Add(row); }

			public Contact AddContact(int UserID, string NickName, string FirstName, string LastName, string Email, string Phone, string Notes)
			{
				// Values go in AddColumns order; the leading null for ContactID works only if the
				// key column generates its own values.
				return (Contact)Rows.Add(new object[] { null, UserID, NickName, FirstName, LastName, Email, Phone, Notes });
			}

			/// <summary>
			/// Returns null when no contact has that ID.
			/// </summary>
			public Contact FindByContactID(int ContactID) { return (Contact)Rows.Find(ContactID); }
			protected override Type GetRowType() { return typeof(Contact); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Contact(builder); }
		}

		public class Contact : TypedRow
		{
			internal Contact(DataRowBuilder builder) : base(builder) { }

			public int ContactID { get { return (int)Get("ContactID"); } set { this["ContactID"] = value; } }
			public int UserID { get { return (int)Get("UserID"); } set { this["UserID"] = value; } }
			public string NickName { get { return (string)Get("NickName"); } set { this["NickName"] = value; } }
			public string FirstName { get { return (string)Get("FirstName"); } set { this["FirstName"] = value; } }
			public string LastName { get { return (string)Get("LastName"); } set { this["LastName"] = value; } }
			public string Email { get { return (string)Get("Email"); } set { this["Email"] = value; } }
			public string Phone { get { return (string)Get("Phone"); } set { this["Phone"] = value; } }
			public string Notes { get { return (string)Get("Notes"); } set { this["Notes"] = value; } }

			/// <summary>
			/// Every column except ContactID and UserID has a null test, so callers can check a
			/// text field before reading its typed property.
			/// </summary>
			public bool IsNickNameNull() { return IsNull("NickName"); }
			public bool IsFirstNameNull() { return IsNull("FirstName"); }
			public bool IsLastNameNull() { return IsNull("LastName"); }
			public bool IsEmailNull() { return IsNull("Email"); }
			public bool IsPhoneNull() { return IsNull("Phone"); }
			public bool IsNotesNull() { return IsNull("Notes"); }

			/// <summary>
			/// The cast holds because GetRowType on the lending table makes the framework build its
			/// row arrays with that element type; a contact with no lendings gets an empty array.
			/// </summary>
			public LendDiskAssignment[] GetLendDiskAssignments() { return (LendDiskAssignment[])GetChildRows("ContactsLendDiskAssignments"); }
		}

		[Serializable]
		public class LendDiskAssignmentsDataTable : TypedTable
		{
			public LendDiskAssignmentsDataTable() : base("LendDiskAssignments")
			{
				AddColumns("ContactID", typeof(int), "DiskID", typeof(int), "LendDate", typeof(DateTime));
				// The key is the pair of IDs in this order; FindByContactIDDiskID passes its
				// values in the same order.
				SetKey(false, "ContactID", "DiskID");
			}

			protected LendDiskAssignmentsDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public LendDiskAssignment this[int index] { get { return (LendDiskAssignment)Rows[index]; } }
			public LendDiskAssignment NewLendDiskAssignment() { return (LendDiskAssignment)NewRow(); }
			public void AddLendDiskAssignment(LendDiskAssignment row) { Rows.Add(row); }
			public LendDiskAssignment FindByContactIDDiskID(int ContactID, int DiskID) { return (LendDiskAssignment)Rows.Find(new object[] { ContactID, DiskID }); }
			protected override Type GetRowType() { return typeof(LendDiskAssignment); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new LendDiskAssignment(builder); }
		}

		public class LendDiskAssignment : TypedRow
		{
			internal LendDiskAssignment(DataRowBuilder builder) : base(builder) { }

			public int ContactID { get { return (int)Get("ContactID"); } set { this["ContactID"] = value; } }
			public int DiskID { get { return (int)Get("DiskID"); } set { this["DiskID"] = value; } }
			public DateTime LendDate { get { return (DateTime)Get("LendDate"); } set { this["LendDate"] = value; } }
			/// <summary>
			/// Test this before reading LendDate when the date may be missing.
			/// </summary>
			public bool IsLendDateNull() { return IsNull("LendDate"); }
			/// <summary>
			/// Null when the row's ContactID matches no contact.
			/// </summary>
			public Contact Contact { get { return (Contact)GetParentRow("ContactsLendDiskAssignments"); } }
		}
	}
}
