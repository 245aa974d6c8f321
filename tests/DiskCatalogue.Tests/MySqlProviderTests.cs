/*
 * Runs the catalogue's MySQL data accessor against a real server. MySqlCatalogue creates one fresh
 * database through the provider's own dialog, filled in by an Application.Idle handler while the
 * dialog waits, then adds the three roles and an Admin user with an empty password as the program
 * does; Dispose drops the database. MySqlProviderTests logs in as Admin before each test and
 * checks login rules, saving and reading disks, search, duplicates, lend assignments, dialogs
 * retried after errors and cascading deletes, counting rows directly over ODBC where the accessor
 * has no query for it.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using DiskCatalogue.Common;
using Xunit;

namespace DiskCatalogue.Tests
{
	/// <summary>
	/// A catalogue created on the MariaDB/MySQL server named by DC_MYSQL_SERVER, DC_MYSQL_PORT,
	/// DC_MYSQL_USER and DC_MYSQL_PASSWORD (defaults 127.0.0.1, 3306, dc, dc), through the
	/// provider's own New database dialog, with the roles and the Admin user the program adds.
	/// </summary>
	public class MySqlCatalogue : IDisposable
	{
		/// <summary>
		/// Each setting falls back to its default when the variable is unset or empty.
		/// </summary>
		public readonly string Server = Env("DC_MYSQL_SERVER", "127.0.0.1");
		public readonly string Port = Env("DC_MYSQL_PORT", "3306");
		public readonly string User = Env("DC_MYSQL_USER", "dc");
		public readonly string Password = Env("DC_MYSQL_PASSWORD", "dc");
		/// <summary>
		/// Ticks give each run a database name of its own.
		/// </summary>
		public readonly string Database = "dctest" + DateTime.Now.Ticks;
		public MySqlDataAccessor.MySqlDataAccessor Accessor = new MySqlDataAccessor.MySqlDataAccessor();
		/// <summary>
		/// Result of the creating dialog, checked by CreatedDatabaseLogsInAdminAsAdministrator
		/// rather than in the constructor.
		/// </summary>
		public ErrorCodes CreateResult;

		private static string Env(string name, string def)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return value == null || value.Length == 0 ? def : value;
		}

		// The database names typed into the provider's dialog, one each time it shows; then it is cancelled.
		private Queue names;
		/// <summary>
		/// The last form handled; it holds only one form, so a dialog shown again after a message
		/// box counts as new.
		/// </summary>
		private Form answered;

		public MySqlCatalogue()
		{
			// Answers the New database dialog with Database; a second showing of the dialog would
			// be cancelled.
			CreateResult = Answering(Accessor, true, new string[] { Database });
			// What the program does next (frmMain.FillDatabaseInitialParams).
			RolesData roles = new RolesData();
			// Administrator is the first row, and Admin is assigned to it below.
			roles.UserRoles.AddUserRole("Administrator");
			roles.UserRoles.AddUserRole("User");
			roles.UserRoles.AddUserRole("Guest");
			Assert.Equal(ErrorCodes.Success, Accessor.UpdateRoles(ref roles));
			UsersData users = new UsersData();
			// The fourth argument is the password, left empty here, which is why the tests log in
			// with "".
			users.Users.AddUser("Admin", "Admin", "Admin", string.Empty, DateTime.Now, false, DateTime.Now,
				string.Empty, string.Empty, string.Empty, string.Empty);
			users.UserRoleAssignments.AddUserRoleAssignment(users.Users[0], roles.UserRoles[0].RoleID);
			Assert.Equal(ErrorCodes.Success, Accessor.UpdateUsers(ref users));
		}

		// File > New or Open database on the accessor with the names typed in turn; error boxes are closed.
		public ErrorCodes Answering(MySqlDataAccessor.MySqlDataAccessor accessor, bool create, string[] typed)
		{
			// The queue is refilled on every call, so each name is used once and a further showing
			// is cancelled.
			names = new Queue(typed);
			answered = null;
			// The handler is attached only around the call, so it answers just the forms this call
			// opens; Idle keeps firing while those forms wait for input.
			Application.Idle += new EventHandler(FillNewDatabaseDialog);
			try
			{
				return create ? accessor.CreateDatabase(false) : accessor.OpenDatabase(false);
			}
			finally
			{
				// A new delegate removes the subscription because delegates to the same method on
				// the same target compare equal.
				Application.Idle -= new EventHandler(FillNewDatabaseDialog);
			}
		}

		private void FillNewDatabaseDialog(object sender, EventArgs e)
		{
			// Application.OpenForms is read on each Idle event, so a form that has just appeared
			// is found on the next one.
			foreach (Form form in Application.OpenForms)
			{
				// A form is answered once; the dialog shows again only after an error box.
				if (!form.Visible || form == answered)
					continue;
				// Marked before clicking so later Idle events do not answer the same form again.
				answered = form;
				// Message boxes are matched by type name and closed with their first button, after
				// which the provider can show its dialog again.
				if (form.GetType().Name == "MessageBoxForm")
					foreach (Control c in form.Controls)
						if (c is Button)
						{
							((Button)c).PerformClick();
							return;
						}
				if (form is MySqlDataAccessor.frmNewDatabase)
				{
					// Once the names are used up the dialog is cancelled, ending the call with
					// whatever code the provider returns.
					if (names.Count == 0)
					{
						((Button)form.Controls["btnCancel"]).PerformClick();
						return;
					}
					form.Controls["edtServer"].Text = Server;
					((NumericUpDown)form.Controls["nudPort"]).Value = int.Parse(Port);
					// Dequeue moves on to the next name for the next showing.
					form.Controls["edtDatabase"].Text = (string)names.Dequeue();
					form.Controls["edtUserName"].Text = User;
					form.Controls["edtPassword"].Text = Password;
					((Button)form.Controls["btnOK"]).PerformClick();
					return;
				}
			}
		}

		public int Count(string sql)
		{
			// A separate ODBC connection with the accessor's connection string, opened and closed
			// on each call.
			OdbcCommand cmd = new OdbcCommand(sql, new OdbcConnection(Accessor.ConnectionString));
			cmd.Connection.Open();
			try
			{
				// ExecuteScalar returns null for statements without a result, such as the drop in
				// one test, and Convert.ToInt32 turns that into 0.
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
			finally
			{
				cmd.Connection.Close();
			}
		}

		public void Dispose()
		{
			// Closes the accessor first, then drops the test database over a new connection.
			Accessor.Dispose();
			OdbcCommand cmd = new OdbcCommand("DROP DATABASE " + Database, new OdbcConnection(Accessor.ConnectionString));
			cmd.Connection.Open();
			cmd.ExecuteNonQuery();
			cmd.Connection.Close();
		}
	}

	/// <summary>
	/// IClassFixture shares one MySqlCatalogue, and so one database, among all tests of the class;
	/// each test uses its own disk label and file names so their rows do not mix.
	/// </summary>
	public class MySqlProviderTests : IClassFixture<MySqlCatalogue>
	{
		private MySqlCatalogue db;
		private IDataAccessor acc;

		public MySqlProviderTests(MySqlCatalogue db)
		{
			this.db = db;
			this.acc = db.Accessor;
			// Logs in before every test because a test may leave nobody logged in.
			Assert.Equal(ErrorCodes.Success, acc.Login("Admin", ""));
		}

		/// <summary>
		/// ID of the logged-in Admin, owner of every disk saved here.
		/// </summary>
		private int UserID { get { return acc.LoggedInUser.Users[0].UserID; } }

		// A disk with a root folder, a subfolder with two files, and an attribute on each level.
		private DisksData SaveDisk(string label, string fileName)
		{
			DisksData data = new DisksData();
			DisksData.Disk disk = data.Disks.NewDisk();
			disk.UserID = UserID;
			disk.Label = label;
			disk.Comment = "comment of " + label;
			disk.DateCreated = DateTime.Now;
			data.Disks.AddDisk(disk);
			// The root folder has the empty name; docs under it holds the two files, whose sizes
			// 10 and 20 give its FilesSize of 30.
			DisksData.Folder root = data.Folders.AddFolder(null, disk, "", 16, DateTime.Now, "", DateTime.Now, DateTime.Now, 0, 0L, "");
			DisksData.Folder sub = data.Folders.AddFolder(root, disk, "docs", 16, DateTime.Now, "docs", DateTime.Now, DateTime.Now, 2, 30L, "");
			DisksData.File file = data.Files.AddFile(sub, fileName, 32, DateTime.Now, DateTime.Now, DateTime.Now, ".txt", 10L, "");
			data.Files.AddFile(sub, "other.bin", 32, DateTime.Now, DateTime.Now, DateTime.Now, ".bin", 20L, "");
			// Attribute IDs 1, 2 and 3 sit on disk, folder and file level; the file value has two
			// bytes so the whole array must come back.
			data.DiskAttributes.AddDiskAttribute(disk, 1, new byte[] { 1 });
			data.FolderAttributes.AddFolderAttribute(sub, 2, new byte[] { 2 });
			data.FileAttributes.AddFileAttribute(file, 3, new byte[] { 3, 4 });
			// The saved rows come back with their database IDs, which the tests read from the
			// returned data.
			Assert.Equal(ErrorCodes.Success, acc.UpdateDisks(ref data));
			// Accepting the saved state makes later edits to data count as changes to existing
			// rows.
			data.AcceptChanges();
			return data;
		}

		[Fact]
		public void CreatedDatabaseLogsInAdminAsAdministrator()
		{
			Assert.Equal(ErrorCodes.Success, db.CreateResult);
			Assert.Equal("Admin", acc.LoggedInUser.Users[0].Login);
			RolesData roles;
			Assert.Equal(ErrorCodes.Success, acc.GetRoles(out roles));
			// The role is looked up by the ID assigned to Admin, not by position.
			int roleID = acc.LoggedInUser.Users[0].GetUserRoleAssignments()[0].RoleID;
			Assert.Equal("Administrator", roles.UserRoles.FindByRoleID(roleID).RoleName);
		}

		[Fact]
		public void LoginRefusesUnknownUserWrongPasswordAndDisabledUser()
		{
			UsersData users = new UsersData();
			// A user created disabled (the sixth argument) with password "pw", so only the
			// disabled check can refuse it.
			users.Users.AddUser("Off", "", "", "pw", DateTime.Now, true, DateTime.Now, "", "", "", "");
			Assert.Equal(ErrorCodes.Success, acc.UpdateUsers(ref users));

			Assert.Equal(ErrorCodes.UserNotFound, acc.Login("Nobody", ""));
			Assert.Equal(ErrorCodes.WrongPassword, acc.Login("Admin", "x"));
			Assert.Equal(ErrorCodes.UserDisabled, acc.Login("Off", "pw"));
			// A refused login leaves nobody logged in.
			Assert.False(acc.IsLoggedIn);
		}

		[Fact]
		public void StoredDiskReadsBackWithFoldersFilesAndAttributes()
		{
			DisksData saved = SaveDisk("Backup 1", "read.txt");
			int diskID = saved.Disks[0].DiskID;
			Assert.True(diskID > 0);

			DisksData data;
			// Disks come first; folders, files and attributes are loaded into the same data set by
			// later calls, level by level.
			Assert.Equal(ErrorCodes.Success, acc.GetDisks(UserID, out data));
			DisksData.Disk disk = data.Disks.FindByDiskID(diskID);
			Assert.Equal("Backup 1", disk.Label);
			Assert.Equal(ErrorCodes.Success, acc.GetDiskFolders(ref data, diskID));
			Assert.Equal(ErrorCodes.Success, acc.GetDiskAttributes(ref data, diskID));
			DisksData.Folder sub = (DisksData.Folder)data.Folders.Select("Name = 'docs'")[0];
			// The parent relation is rebuilt from the loaded rows.
			Assert.Equal("", sub.FolderParent.Name);
			Assert.Equal(ErrorCodes.Success, acc.GetFolderFiles(ref data, sub.FolderID));
			Assert.Equal(ErrorCodes.Success, acc.GetFolderAttributes(ref data, sub.FolderID));
			DisksData.File file = (DisksData.File)data.Files.Select("Name = 'read.txt'")[0];
			Assert.Equal(ErrorCodes.Success, acc.GetFileAttributes(ref data, file.FileID));

			Assert.Equal(2, sub.GetFiles().Length);
			Assert.Equal(30L, sub.FilesSize);
			Assert.Equal(new byte[] { 1 }, disk.GetDiskAttributes()[0].AttributeValue);
			Assert.Equal(new byte[] { 2 }, sub.GetFolderAttributes()[0].AttributeValue);
			Assert.Equal(new byte[] { 3, 4 }, file.GetFileAttributes()[0].AttributeValue);
		}

		[Fact]
		public void SearchFindsFilesByNameAndDisksByComment()
		{
			SaveDisk("Search disk", "needle.txt");
			SearchResults results = new SearchResults();
			// A result limit of 100; the folder's full name given in SaveDisk is "docs".
			Assert.Equal(ErrorCodes.Success, acc.Search(SearchSource.FilesOnly, SearchType.StartsWith, "needle", UserID, 100, ref results));
			Assert.Equal(1, results.Results.Count);
			Assert.Equal("docs", results.Results[0].FolderFullName);

			Assert.Equal(ErrorCodes.Success, acc.Search(SearchSource.Comments, SearchType.ExactMatch, "comment of Search disk", UserID, 100, ref results));
			Assert.Equal("Search disk", results.Results[0].DiskLabel);
			// No match is reported as NotFound, not as Success with no rows.
			Assert.Equal(ErrorCodes.NotFound, acc.Search(SearchSource.FilesAndFolders, SearchType.Contains, "no such name", UserID, 100, ref results));
		}

		[Fact]
		public void FindDuplicateFilesCountsSameNameAndSize()
		{
			SaveDisk("Dup 1", "twice.txt");
			SaveDisk("Dup 2", "twice.txt");
			DuplicateFilesData dups = new DuplicateFilesData();
			// The same name and size on two disks make one group of two; the .bin files do not
			// match the pattern.
			Assert.Equal(ErrorCodes.Success, acc.FindDuplicateFiles(UserID, "twice*", false, ref dups));
			Assert.Equal(1, dups.DuplicateFiles.Count);
			Assert.Equal(2, dups.DuplicateFiles[0].Cnt);
			Assert.Equal(10L, dups.DuplicateFiles[0].FileSize);
		}

		[Fact]
		public void ContactKeepsItsLendAssignment()
		{
			int diskID = SaveDisk("Lent disk", "lent.txt").Disks[0].DiskID;
			ContactsData contacts = new ContactsData();
			ContactsData.Contact contact = contacts.Contacts.AddContact(UserID, "Bob", "", "", "", "", "");
			ContactsData.LendDiskAssignment lend = contacts.LendDiskAssignments.NewLendDiskAssignment();
			lend.ContactID = contact.ContactID;
			lend.DiskID = diskID;
			lend.LendDate = DateTime.Now;
			// The assignment refers to the contact row added just before and to the saved disk.
			contacts.LendDiskAssignments.Rows.Add(lend);
			Assert.Equal(ErrorCodes.Success, acc.UpdateContacts(ref contacts));

			ContactsData read;
			Assert.Equal(ErrorCodes.Success, acc.GetUserContacts(UserID, out read));
			ContactsData.Contact bob = (ContactsData.Contact)read.Contacts.Select("NickName = 'Bob'")[0];
			Assert.Equal(diskID, bob.GetLendDiskAssignments()[0].DiskID);
		}

		[Fact]
		public void FolderRowsWhoseStoredValuesStayTheSameAreUpdated()
		{
			int diskID = SaveDisk("Rewritten disk", "same.txt").Disks[0].DiskID;
			DisksData data;
			Assert.Equal(ErrorCodes.Success, acc.GetDisks(UserID, out data));
			Assert.Equal(ErrorCodes.Success, acc.GetDiskFolders(ref data, diskID));
			// Update listing sets the dates of folders that did not change from the disk (DiskComparer.SetFolderDates),
			// finer than the column's microseconds: the row changes, the stored values do not.
			foreach (DisksData.Folder folder in data.Folders)
				folder.LastWriteTime = folder.LastWriteTime.AddTicks(1);
			// Only Success is checked: an update whose values the database sees as unchanged must
			// not be reported as a failure.
			Assert.Equal(ErrorCodes.Success, acc.UpdateDisks(ref data));
		}

		[Fact]
		public void NewAndOpenDatabaseSucceedWhenTriedAgainAfterAnError()
		{
			// A name that does not exist first, then the catalogue's own.
			MySqlDataAccessor.MySqlDataAccessor other = new MySqlDataAccessor.MySqlDataAccessor();
			// Opening the missing name fails, the error box is closed, and the dialog shown again
			// gets the existing database.
			Assert.Equal(ErrorCodes.Success, db.Answering(other, false, new string[] { "no" + db.Database, db.Database }));
			other.Dispose();
			// A name that is taken first, then a new one.
			other = new MySqlDataAccessor.MySqlDataAccessor();
			// Creating under the taken name fails first; the second name then gets a full
			// catalogue, checked by its users table.
			Assert.Equal(ErrorCodes.Success, db.Answering(other, true, new string[] { db.Database, db.Database + "b" }));
			other.Dispose();
			Assert.Equal(1, db.Count("select count(*) from information_schema.tables where table_name = 'users' and table_schema = '" + db.Database + "b'"));
			// Count also runs statements that return no value, here to drop the extra database.
			db.Count("drop database " + db.Database + "b");
		}

		[Fact]
		public void DeletedDiskTakesItsChildrenAlong()
		{
			DisksData data = SaveDisk("Deleted disk", "gone.txt");
			DisksData.Disk disk = data.Disks[0];
			int diskID = disk.DiskID;
			// As File > Delete disk does (frmMain.FileAndDatabaseCommands.cs).
			MiscFunc.DeleteFolder(MiscFunc.GetDiskRootFolder(disk, data), true, true);
			disk.Delete();
			Assert.Equal(ErrorCodes.Success, acc.UpdateDisks(ref data));

			Assert.Equal(0, db.Count("select count(*) from Folders where DiskID = " + diskID));
			Assert.Equal(0, db.Count("select count(*) from Files where Name = 'gone.txt'"));
			Assert.Equal(0, db.Count("select count(*) from DiskAttributes where DiskID = " + diskID));
		}

		[Fact]
		public void DeletedFolderTakesItsSubtreeAlong()
		{
			DisksData data = SaveDisk("Folder deleted", "below.txt");
			DisksData.Folder docs = (DisksData.Folder)data.Folders.Select("Name = 'docs'")[0];
			DisksData.Folder old = data.Folders.AddFolder(docs, data.Disks[0], "old", 16, DateTime.Now, "docs/old", DateTime.Now, DateTime.Now, 1, 5L, "");
			// A deeper level with its own file, file attribute and folder attribute, so the delete
			// must reach more than one level down.
			data.FileAttributes.AddFileAttribute(data.Files.AddFile(old, "deeper.txt", 32, DateTime.Now, DateTime.Now, DateTime.Now, ".txt", 5L, ""), 3, new byte[] { 5 });
			data.FolderAttributes.AddFolderAttribute(old, 2, new byte[] { 6 });
			Assert.Equal(ErrorCodes.Success, acc.UpdateDisks(ref data));
			// Accepting here makes the delete below go out as a delete of stored rows.
			data.AcceptChanges();
			// As File > Delete on a folder does (frmMain.FileAndDatabaseCommands.cs).
			MiscFunc.DeleteFolder(docs, false, true);
			docs.Delete();
			Assert.Equal(ErrorCodes.Success, acc.UpdateDisks(ref data));

			Assert.Equal(0, db.Count("select count(*) from Folders where Name in ('docs', 'old') and DiskID = " + data.Disks[0].DiskID));
			// Checks for orphans across the whole database, not only this disk.
			Assert.Equal(0, db.Count("select count(*) from Files where FolderID not in (select FolderID from Folders)"));
			Assert.Equal(0, db.Count("select count(*) from FolderAttributes where FolderID not in (select FolderID from Folders)"));
			Assert.Equal(0, db.Count("select count(*) from FileAttributes where FileID not in (select FileID from Files)"));
		}
	}
}
