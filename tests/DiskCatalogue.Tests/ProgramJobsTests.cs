/*
 * Runs the program's own jobs (provider lookup, plug-in registration, connection files, options,
 * log clearing, disk visibility, duplicate search, delete, update listing, users, lending) against
 * the shared MySqlCatalogue. DialogAnswers hooks Application.Idle and clicks through whatever
 * dialog is on top, so modal steps finish without a person. InProgram is created in a separate
 * AppDomain based on the program's bin folder, so config and provider statics start fresh on each
 * Restart. The test class points XDG_DATA_HOME and XDG_CONFIG_HOME at a temporary folder, makes
 * bin the current directory, and puts all of it back in Dispose. Several tests reach frmMain's
 * private members through reflection, and tests that give DataCache an accessor clear it in
 * finally.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using DiskCatalogue.Common;
using Xunit;

namespace DiskCatalogue.Tests
{
	/// <summary>
	/// Answers the dialogs the program opens while a test waits (on Application.Idle): the secret
	/// key prompt gets Key, a message box its first button (Yes or OK), the contact picker picks
	/// Ann, the lend details are taken as shown, and the lent-out disks list takes its disk back
	/// and is closed.
	/// </summary>
	public class DialogAnswers
	{
		/// <summary>
		/// The text put into the secret key prompt each time it appears.
		/// </summary>
		public string Key = "";
		/// <summary>
		/// Counts every secret key prompt answered; ConnectionFile reports it.
		/// </summary>
		public int KeyPrompts;
		/// <summary>
		/// Forms whose button has been clicked and that are still shown, used as a set.
		/// </summary>
		private Hashtable busy = new Hashtable();

		/// <summary>
		/// Answering starts here, and Application.Idle is static, so every creator must call Stop
		/// (the tests do so in finally) or dialogs of later tests would be answered too.
		/// </summary>
		public DialogAnswers()
		{
			Application.Idle += new EventHandler(Answer);
		}

		/// <summary>
		/// A new delegate instance still unsubscribes, because delegates compare equal by target
		/// and method.
		/// </summary>
		public void Stop()
		{
			Application.Idle -= new EventHandler(Answer);
		}

		/// <summary>
		/// Searches nested controls too; with no control of that name the empty result's [0] throws
		/// IndexOutOfRangeException.
		/// </summary>
		private static Control Find(Form form, string name)
		{
			return form.Controls.Find(name, true)[0];
		}

		private void Answer(object sender, EventArgs e)
		{
			// The last visible form in Application.OpenForms order is taken as the one on top.
			Form top = null;
			foreach (Form f in new ArrayList(Application.OpenForms))
				if (f.Visible)
					top = f;
			// A form is answered once while it is shown, and not while its button is at work.
			if (top == null || busy.Contains(top))
				return;
			// The key prompt, the contact picker and the lend details are all closed with btnOK.
			string button = "btnOK";
			switch (top.GetType().Name)
			{
				case "frmSecretKey":
					KeyPrompts++;
					((frmSecretKey)top).SecretKey = Key;
					break;
				case "MessageBoxForm":
					// The message box's first Button child is renamed "first" so Find below can
					// reach it by name; the order of its Controls decides which answer is given.
					foreach (Control c in top.Controls)
						if (c is Button)
						{
							button = c.Name = "first";
							break;
						}
					break;
				case "frmManageContacts":
					ListBox list = (ListBox)Find(top, "lbxContacts");
					// If no "Ann" is listed, FindStringExact gives -1 and the selection is
					// cleared.
					list.SelectedIndex = list.FindStringExact("Ann");
					break;
				case "frmLendToDetails":
					break;
				case "frmLentOutDisks":
					// A modeless list is driven by its test.
					if (!top.Modal)
						return;
					// Take back while that button is enabled; on a later idle pass, with it
					// disabled, btnClose ends the dialog.
					button = Find(top, "btnTakeBack").Enabled ? "btnTakeBack" : "btnClose";
					break;
				default:
					return;
			}
			// Marked before clicking: the click can open a nested modal dialog whose own loop
			// raises Idle again, and without the mark this form would be clicked a second time.
			busy[top] = true;
			// Removing first keeps a single Hidden handler when the same form is answered more
			// than once.
			top.VisibleChanged -= new EventHandler(Hidden);
			top.VisibleChanged += new EventHandler(Hidden);
			// Reset so a result left from an earlier showing is not taken for this click's result.
			top.DialogResult = DialogResult.None;
			((Button)Find(top, button)).PerformClick();
			// A click that set no result leaves the form open, so it is let go to be answered
			// again on the next pass.
			if (top.DialogResult == DialogResult.None)
				busy.Remove(top);
		}

		/// <summary>
		/// Frees a form once it hides, so a dialog shown again later is answered anew.
		/// </summary>
		private void Hidden(object sender, EventArgs e)
		{
			if (!((Form)sender).Visible)
				busy.Remove(sender);
		}
	}

	/// <summary>
	/// The program in a domain of its own whose base folder is the program's bin, so that its
	/// providers (bin/DataProviders), plug-ins (bin/Plugins) and settings are found as on a start.
	/// </summary>
	public class InProgram : MarshalByRefObject
	{
		/// <summary>
		/// Matched against the ClassName of each configured provider record.
		/// </summary>
		public const string MySql = "DiskCatalogue.MySqlDataAccessor.MySqlDataAccessor";
		/// <summary>
		/// Kept between Connect and RegisterFilters; it lives in the program's domain.
		/// </summary>
		private IDataAccessor accessor;

		/// <summary>
		/// CreateInstanceFromAndUnwrap loads this test assembly into the new domain and, since
		/// InProgram is a MarshalByRefObject, hands back a proxy; each call then runs against that
		/// domain's own UserConfig and DataInterface statics. Example: ProgramBin "/repo/bin" gives
		/// ApplicationBase "/repo/bin/".
		/// </summary>
		public static InProgram Start(out AppDomain domain)
		{
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = ProgramJobsTests.ProgramBin + Path.DirectorySeparatorChar;
			domain = AppDomain.CreateDomain("DiskCatalogue", null, setup);
			return (InProgram)domain.CreateInstanceFromAndUnwrap(typeof(InProgram).Assembly.Location, typeof(InProgram).FullName);
		}

		/// <summary>
		/// Linear scan of the configured providers; the first record with that class name wins,
		/// null if none has it.
		/// </summary>
		private static UserConfig.DataProviderRecord Provider(string className)
		{
			for (int i = 0; i < UserConfig.Cfg.DataProviderCount; i++)
				if (UserConfig.Cfg.GetProvider(i).ClassName == className)
					return UserConfig.Cfg.GetProvider(i);
			return null;
		}

		/// <summary>As frmMain_Load: the provider record's accessor, its connection string, the login.</summary>
		private static IDataAccessor Connect(UserConfig.DataProviderRecord provider, string connectionString, out ErrorCodes login)
		{
			// Logs in as "Admin" with an empty password.
			IDataAccessor acc = DataInterface.GetNewDataAccessorInstance(null, provider, false);
			acc.ConnectionString = connectionString;
			login = acc.Login("Admin", "");
			return acc;
		}

		/// <summary>Connects through the found provider; returns its stored path and the login result.</summary>
		public string Connect(string connectionString)
		{
			// The result reads e.g. "DataProviders/DiskCatalogue.MySqlDataAccessor.dll Success",
			// the record's stored path and the login code.
			UserConfig.DataProviderRecord provider = Provider(MySql);
			ErrorCodes login;
			accessor = Connect(provider, connectionString, out login);
			return provider.AsmName + " " + login;
		}

		/// <summary>A filters manager as frmMain has it once logged in: installed, available, attribute names.</summary>
		public int[] RegisterFilters()
		{
			// Returns {installed count, available count, attribute names summed over installed
			// filters}; the test compares the third with the rows in the Filters table.
			FiltersManager filters = new FiltersManager();
			filters.DataAccessor = accessor;
			int attrs = 0;
			for (int i = 0; i < filters.InstalledFilterCount; i++)
				attrs += filters.GetInstalledFilter(i).Filter.AttributeNames.Length;
			return new int[] { filters.InstalledFilterCount, filters.AvailableFilterCount, attrs };
		}

		/// <summary>
		/// File > Save connection with the secret key given, then File > Open connection typing
		/// typedKey at each prompt; returns the prompts and the login through the file's provider.
		/// </summary>
		public string ConnectionFile(string connectionString, string key, string typedKey)
		{
			// The active provider and connection string are set first, as the Save command has
			// them, and then copied into the ConnectionInfo.
			UserConfig.Cfg.ActiveDataProvider = Provider(MySql);
			UserConfig.Cfg.ActiveConnectionString = connectionString;
			ConnectionInfo saved = new ConnectionInfo();
			saved.ConnectionString = UserConfig.Cfg.ActiveConnectionString;
			saved.SecretKey = key;
			saved.ProviderRecord = UserConfig.Cfg.ActiveDataProvider;
			// The file is kept in memory and rewound to position 0 so LoadFromStream reads it from
			// the start.
			MemoryStream file = new MemoryStream();
			saved.SaveToStream(file);
			file.Position = 0;

			ConnectionInfo read = new ConnectionInfo();
			// Created before loading because the key prompt is modal; Stop in finally unhooks it
			// even if loading throws.
			DialogAnswers answers = new DialogAnswers();
			answers.Key = typedKey;
			try
			{
				// A refused file returns the prompt count, e.g. "refused after 4" for a wrong key.
				if (!read.LoadFromStream(file))
					return "refused after " + answers.KeyPrompts;
			}
			finally
			{
				answers.Stop();
			}
			ErrorCodes login;
			// The new accessor is not kept; only the login result is reported, e.g. "1 Success".
			Connect(read.ProviderRecord, read.ConnectionString, out login);
			return answers.KeyPrompts + " " + login;
		}

		/// <summary>As the main window closes: every accessor released.</summary>
		public void Exit()
		{
			// Called by ProgramJobsTests.Exit before the domain is unloaded.
			DataInterface.DoneDataAccess();
		}

		/// <summary>The general options page changed and accepted, the settings saved as on exit.</summary>
		public void SaveOptions()
		{
			// RejectChanges loads the current settings into the page before it is edited;
			// AcceptChanges then writes the edited values back into UserConfig.Cfg.
			ctlOptionsGeneral page = new ctlOptionsGeneral();
			page.RejectChanges();
			((CheckBox)page.Controls.Find("chkMinimizeToTray", true)[0]).Checked = true;
			((ComboBox)page.Controls.Find("cbxDoubleClickAction", true)[0]).SelectedIndex = (int)UserConfig.DblClickAction.DisplayCustomAttributes;
			page.AcceptChanges();
			UserConfig.Cfg.LastLoginName = "Bob";
			// The test expects DiskCatalogue.xml under the temporary home folder that the XDG
			// variables point to.
			UserConfig.Cfg.SaveConfig();
		}

		/// <summary>The options page and the last login as a new start reads them.</summary>
		public string ReadOptions()
		{
			// A fresh page filled from the settings as read on this start.
			ctlOptionsGeneral page = new ctlOptionsGeneral();
			page.RejectChanges();
			// Space-joined result, e.g. "True DisplayCustomAttributes Bob en English - English";
			// the combo's index cast back to the enum yields its name.
			return ((CheckBox)page.Controls.Find("chkMinimizeToTray", true)[0]).Checked + " "
				+ (UserConfig.DblClickAction)((ComboBox)page.Controls.Find("cbxDoubleClickAction", true)[0]).SelectedIndex
				+ " " + UserConfig.Cfg.LastLoginName + " " + UserConfig.Cfg.UILanguage + " " + page.Controls.Find("cbxLanguage", true)[0].Text;
		}
	}

	/// <summary>
	/// The program's own jobs as frmMain joins them, against a catalogue on the MariaDB server
	/// (MySqlCatalogue). Each test keeps the user's settings in a folder of its own.
	/// </summary>
	public class ProgramJobsTests : IClassFixture<MySqlCatalogue>, IDisposable
	{
		private MySqlCatalogue db;
		private IDataAccessor acc;
		private AppDomain program;
		private InProgram running;
		/// <summary>
		/// xUnit makes a new instance per test, so each test gets its own unique folder.
		/// </summary>
		private string home = Path.Combine(Path.GetTempPath(), "dcjobs" + Guid.NewGuid().ToString("N"));
		private string[] homeVars = { "XDG_DATA_HOME", "XDG_CONFIG_HOME" };
		/// <summary>
		/// Parallel to homeVars; holds the prior values for Dispose.
		/// </summary>
		private string[] savedHome = new string[2];
		/// <summary>
		/// Captured by the field initializer, before the constructor moves the current directory to
		/// bin.
		/// </summary>
		private string savedDir = Environment.CurrentDirectory;

		/// <summary>
		/// The variables are set before any program domain starts, so the program's settings
		/// resolve under home.
		/// </summary>
		public ProgramJobsTests(MySqlCatalogue db)
		{
			for (int i = 0; i < homeVars.Length; i++)
			{
				savedHome[i] = Environment.GetEnvironmentVariable(homeVars[i]);
				Environment.SetEnvironmentVariable(homeVars[i], home);
			}
			// The program is started from its folder (README), where its provider paths point.
			Environment.CurrentDirectory = ProgramBin;
			this.db = db;
			acc = db.Accessor;
			Assert.Equal(ErrorCodes.Success, acc.Login("Admin", ""));
		}

		/// <summary>
		/// Exit runs first so the program domain is released before the environment is put back.
		/// </summary>
		public void Dispose()
		{
			Exit();
			for (int i = 0; i < homeVars.Length; i++)
				Environment.SetEnvironmentVariable(homeVars[i], savedHome[i]);
			Environment.CurrentDirectory = savedDir;
			if (Directory.Exists(home))
				Directory.Delete(home, true);
		}

		/// <summary>The program's bin folder, beside the repository's Directory.Build.props.</summary>
		public static string ProgramBin
		{
			get
			{
				// Walks up from the test's base directory to the first ancestor holding
				// Directory.Build.props. Example: /repo/tests/X/bin/Debug gives /repo/bin. With no
				// such ancestor it throws.
				for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
					if (File.Exists(Path.Combine(d.FullName, "Directory.Build.props")))
						return Path.Combine(d.FullName, "bin");
				throw new DirectoryNotFoundException("bin");
			}
		}

		/// <summary>
		/// Accessors are released inside the domain before it is unloaded.
		/// </summary>
		private void Exit()
		{
			if (program != null)
			{
				running.Exit();
				AppDomain.Unload(program);
			}
		}

		/// <summary>
		/// Each call starts a fresh domain, so settings are read again as on a new start of the
		/// program.
		/// </summary>
		private InProgram Restart()
		{
			Exit();
			running = InProgram.Start(out program);
			return running;
		}

		[Fact]
		public void ProviderFoundInDataProvidersIsCreatedThroughDataInterface()
		{
			// Path.Combine makes the expected separator match the platform.
			Assert.Equal(Path.Combine("DataProviders", "DiskCatalogue.MySqlDataAccessor.dll") + " Success",
				Restart().Connect(acc.ConnectionString));
		}

		[Fact]
		public void PluginsRegisterTheirAttributeRowsOnce()
		{
			InProgram p = Restart();
			p.Connect(acc.ConnectionString);
			int[] counts = p.RegisterFilters();
			// One installed filter is expected per DiskCatalogue.Filters.*.dll in Plugins.
			Assert.Equal(Directory.GetFiles(Path.Combine(ProgramBin, "Plugins"), "DiskCatalogue.Filters.*.dll").Length, counts[0]);
			Assert.Equal(counts[0], counts[1]);
			Assert.Equal(counts[2], db.Count("select count(*) from Filters"));
			// A second registration against the same catalogue must leave the Filters row count
			// unchanged.
			p.RegisterFilters();
			Assert.Equal(counts[2], db.Count("select count(*) from Filters"));
		}

		[Fact]
		public void ConnectionFileOpensWithAndWithoutSecretKeyAndRefusesAWrongKey()
		{
			InProgram p = Restart();
			// No key means no prompt; the right key takes one prompt; a wrong key is asked for
			// four times before the file is refused.
			Assert.Equal("0 Success", p.ConnectionFile(acc.ConnectionString, "", ""));
			Assert.Equal("1 Success", p.ConnectionFile(acc.ConnectionString, "s3cret", "s3cret"));
			Assert.Equal("refused after 4", p.ConnectionFile(acc.ConnectionString, "s3cret", "wrong"));
		}

		[Fact]
		public void OptionsAreReadBackOnTheNextStart()
		{
			// Two Restarts, so the read happens in a domain that never saw the writes; the
			// language parts are defaults that SaveOptions does not touch.
			Restart().SaveOptions();
			Assert.Equal("True DisplayCustomAttributes Bob en English - English", Restart().ReadOptions());
			Assert.NotEmpty(Directory.GetFiles(home, "DiskCatalogue.xml", SearchOption.AllDirectories));
		}

		[Fact]
		public void ClearLogsSwitchDeletesTheLogsBesideTheProgram()
		{
			// Bin is copied without its .log files into home/prog, so /ClearLogs works on the copy
			// and not the real bin.
			string dir = Path.Combine(home, "prog");
			Directory.CreateDirectory(dir);
			foreach (string f in Directory.GetFiles(ProgramBin))
				if (!f.EndsWith(".log"))
					File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
			File.WriteAllText(Path.Combine(dir, "App.log"), "x");
			File.WriteAllText(Path.Combine(dir, "keep.txt"), "x");
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "DiskCatalogue.exe") + "\" /ClearLogs");
			psi.UseShellExecute = false;
			Process run = Process.Start(psi);
			// Waits up to 60000 ms (60 s) and kills the process if it has not exited, so none is
			// left running.
			bool exited = run.WaitForExit(60000);
			if (!exited)
				run.Kill();
			Assert.True(exited);
			Assert.Empty(Directory.GetFiles(dir, "*.log"));
			// Only the log goes; other files next to the program stay.
			Assert.True(File.Exists(Path.Combine(dir, "keep.txt")));
		}

		private DisksData.Disk SaveDisk(int userID, string label, int sharingFlags)
		{
			// A disk for the user with a root folder (no parent) holding one file, seen.txt;
			// UpdateDisks stores it and fills in the IDs, so the returned row carries its DiskID.
			DisksData data = frmAddDisk.CreateDiskData(userID, home, label);
			DisksData.Disk disk = data.Disks[0];
			disk.SharingFlags = sharingFlags;
			DisksData.Folder root = data.Folders.AddFolder(null, disk, "", 16, DateTime.Now, "", DateTime.Now, DateTime.Now, 1, 1L, "");
			data.Files.AddFile(root, "seen.txt", 32, DateTime.Now, DateTime.Now, DateTime.Now, ".txt", 1L, "");
			Assert.Equal(ErrorCodes.Success, acc.UpdateDisks(ref data));
			return disk;
		}

		[Fact]
		public void OthersSeeOnlyPublicAndSharedDisksInTreeAndSearch()
		{
			int admin = MiscFunc.GetLoggedInUser(acc).UserID;
			UsersData users = new UsersData();
			users.Users.AddUser("Bob", "", "", "", DateTime.Now, false, DateTime.Now, "", "", "", "");
			Assert.Equal(ErrorCodes.Success, acc.UpdateUsers(ref users));
			int bob = users.Users[0].UserID;
			// Of the admin's Private, Public and Shared disks plus Bob's Own, Bob should see Own,
			// Public and Shared (shared to him below).
			SaveDisk(admin, "Private", 0);
			SaveDisk(admin, "Public", (int)DiskSharingFlags.Public);
			int shared = SaveDisk(admin, "Shared", 0).DiskID;
			SaveDisk(bob, "Own", 0);
			DiskSharingData shares = new DiskSharingData();
			shares.DiskShares.AddDiskShare(bob, shared);
			Assert.Equal(ErrorCodes.Success, acc.UpdateShareAssignments(ref shares));

			// The main window as Bob has it after BindTree: his share assignments.
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
			// An frmMain with no constructor run, so no window is made; only dsSharing is set
			// before the visibility checks run.
			object main = FormatterServices.GetUninitializedObject(typeof(frmMain));
			DiskSharingData sharing;
			Assert.Equal(ErrorCodes.Success, acc.GetUserShareAssignments(bob, out sharing));
			typeof(frmMain).GetField("dsSharing", flags).SetValue(main, sharing);
			// Two overloads picked by parameter types: a Disk row with a user ID for the tree, and
			// disk ID, owner, sharing flags and user for a search row.
			MethodInfo diskVisible = typeof(frmMain).GetMethod("IsDiskVisibleToUser", flags, null,
				new Type[] { typeof(DisksData.Disk), typeof(int) }, null);
			MethodInfo rowVisible = typeof(frmMain).GetMethod("IsDiskVisibleToUser", flags, null,
				new Type[] { typeof(int), typeof(int), typeof(int), typeof(int) }, null);

			// The disk tree (AddDisks) and the search results (btnGoSearch_Click) of all users.
			DisksData disks;
			Assert.Equal(ErrorCodes.Success, acc.GetDisks(0, out disks));
			ArrayList tree = new ArrayList();
			foreach (DisksData.Disk disk in disks.Disks)
				if ((bool)diskVisible.Invoke(main, new object[] { disk, bob }))
					tree.Add(disk.Label);
			SearchResults results = new SearchResults();
			Assert.Equal(ErrorCodes.Success, acc.Search(SearchSource.FilesOnly, SearchType.ExactMatch, "seen.txt", 0, 999, ref results));
			ArrayList found = new ArrayList();
			foreach (SearchResults.Result row in results.Results)
				if ((bool)rowVisible.Invoke(main, new object[] { row.DiskID, row.UserID, row.DiskSharingFlags, bob }))
					found.Add(row.DiskLabel);
			// Both lists are sorted so read order does not matter; the search must agree with the
			// tree.
			tree.Sort();
			found.Sort();
			Assert.Equal(new string[] { "Own", "Public", "Shared" }, tree.ToArray(typeof(string)));
			Assert.Equal(tree, found);
		}

		[Fact]
		public void DuplicatesOfAllUsersListTheLocationsOfAllUsers()
		{
			UsersData users = new UsersData();
			users.Users.AddUser("Eve", "", "", "", DateTime.Now, false, DateTime.Now, "", "", "", "");
			Assert.Equal(ErrorCodes.Success, acc.UpdateUsers(ref users));
			// Three disks with seen.txt, two the administrator's; the expected counts come from
			// the database, so rows stored by other tests in the shared catalogue are counted too.
			SaveDisk(MiscFunc.GetLoggedInUser(acc).UserID, "Mine", 0);
			SaveDisk(MiscFunc.GetLoggedInUser(acc).UserID, "Mine too", 0);
			SaveDisk(users.Users[0].UserID, "Eve's", 0);

			// The administrator logged in (as frmMain's login sets the principal), owner box on all users.
			IPrincipal saved = Thread.CurrentPrincipal;
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("Admin"), new string[] { "Administrator" });
			DataCache.Cache.DataAccessor = acc;
			try
			{
				// The control sits on a shown form so it has a handle and a binding context before
				// it is driven.
				using (Form form = new Form())
				{
					ctlDuplicateFiles ctl = new ctlDuplicateFiles();
					form.Controls.Add(ctl);
					form.Show();
					ctl.DataAccessor = acc;
					((ComboBox)ctl.Controls.Find("cbxOwner", true)[0]).SelectedIndex = 1;
					ctl.Controls.Find("edtFilePattern", true)[0].Text = "seen.txt";
					((Button)ctl.Controls.Find("btnGo", true)[0]).PerformClick();
					DataGrid files = (DataGrid)ctl.Controls.Find("grdFiles", true)[0];
					// Rows the grid shows, counted through its binding context.
					Assert.Equal(db.Count("select count(*) from Files where Name = 'seen.txt'"), files.BindingContext[files.DataSource].Count);
					// Searched again on the administrator's own disks: only the own locations are left.
					((ComboBox)ctl.Controls.Find("cbxOwner", true)[0]).SelectedIndex = 0;
					((Button)ctl.Controls.Find("btnGo", true)[0]).PerformClick();
					// Joins file to folder to disk and keeps only disks owned by the Admin login.
					Assert.Equal(db.Count("select count(*) from Files f, Folders o, Disks d where f.Name = 'seen.txt' and o.FolderID = f.FolderID"
						+ " and d.DiskID = o.DiskID and d.UserID = (select UserID from Users where Login = 'Admin')"), files.BindingContext[files.DataSource].Count);
				}
			}
			finally
			{
				Thread.CurrentPrincipal = saved;
				DataCache.Cache.DataAccessor = null;
			}
		}

		// The main window logged in with the tree bound, as frmMain_Load leaves it.
		private frmMain ShowMain()
		{
			// Sets the private DataAccessor and calls BindTree, as after the login, without the
			// login dialog; callers clear DataCache.Cache.DataAccessor in finally.
			frmMain main = new frmMain();
			main.Show();
			typeof(frmMain).GetProperty("DataAccessor", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, acc, null);
			typeof(frmMain).GetMethod("BindTree", BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(main, null);
			return main;
		}

		private static object Field(frmMain main, string name)
		{
			// GetField gives null for an unknown name, and GetValue on it then throws.
			return typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
		}

		[Fact]
		public void NoFileStaysSelectedAfterTheFoldersLastFileIsDeleted()
		{
			// DialogAnswers answers Yes to the delete question.
			SaveDisk(MiscFunc.GetLoggedInUser(acc).UserID, "Last", 0);
			DialogAnswers answers = new DialogAnswers();
			try
			{
				using (frmMain main = ShowMain())
				{
					TreeView tree = (TreeView)Field(main, "treeDisks");
					DataGrid files = (DataGrid)Field(main, "grdFiles");
					foreach (TreeNode node in tree.Nodes)
						if (node.Text == "Last")
							tree.SelectedNode = node;

					// The disk's only file current in the grid; File > Delete, Yes.
					files.Focus();
					// The grid gets focus first, so the delete targets the current file row.
					files.CurrentRowIndex = 0;
					((MenuItem)Field(main, "mnuFileDeleteDisk")).PerformClick();
					Assert.Equal(0, files.BindingContext[files.DataSource].Count);
					Assert.Null(Field(main, "selectedFile"));
				}
			}
			finally
			{
				answers.Stop();
				DataCache.Cache.DataAccessor = null;
			}
		}

		[Fact]
		public void DeleteActsOnTheSelectedFolderThenDiskNotTheFileGridsRow()
		{
			// A disk with a root folder and a "music" folder holding lyrics.txt.
			DisksData data = frmAddDisk.CreateDiskData(MiscFunc.GetLoggedInUser(acc).UserID, home, "Del");
			DisksData.Disk disk = data.Disks[0];
			DisksData.Folder root = data.Folders.AddFolder(null, disk, "", 16, DateTime.Now, "", DateTime.Now, DateTime.Now, 0, 0L, "");
			DisksData.Folder music = data.Folders.AddFolder(root, disk, "music", 16, DateTime.Now, "", DateTime.Now, DateTime.Now, 1, 1L, "");
			data.Files.AddFile(music, "lyrics.txt", 32, DateTime.Now, DateTime.Now, DateTime.Now, ".txt", 1L, "");
			Assert.Equal(ErrorCodes.Success, acc.UpdateDisks(ref data));
			// Built after UpdateDisks, so the FileID is the stored one.
			string file = "select count(*) from Files where FileID = " + data.Files[0].FileID;

			DialogAnswers answers = new DialogAnswers();
			try
			{
				using (frmMain main = ShowMain())
				{
					TreeView tree = (TreeView)Field(main, "treeDisks");
					DataGrid files = (DataGrid)Field(main, "grdFiles");
					MenuItem delete = (MenuItem)Field(main, "mnuFileDeleteDisk");
					TreeNode diskNode = null;
					foreach (TreeNode node in tree.Nodes)
						if (node.Text == "Del")
							diskNode = node;

					// The folder selected in the tree, its file the grid's current row; File > Delete, Yes.
					tree.SelectedNode = diskNode;
					tree.SelectedNode = diskNode.Nodes[0];
					files.CurrentRowIndex = 0;
					// The tree has focus, so the delete acts on the selected folder, not the
					// grid's current row.
					tree.Focus();
					delete.PerformClick();
					Assert.Equal(0, db.Count("select count(*) from Folders where FolderID = " + music.FolderID));
					Assert.Equal(0, db.Count(file));
					// The folder, its file and its tree node are all gone.
					Assert.Equal(0, diskNode.Nodes.Count);

					tree.SelectedNode = diskNode;
					tree.Focus();
					delete.PerformClick();
					Assert.Equal(0, db.Count("select count(*) from Disks where DiskID = " + disk.DiskID));
				}
			}
			finally
			{
				answers.Stop();
				DataCache.Cache.DataAccessor = null;
			}
		}

		[Fact]
		public void UpdateListingOfADiskWithoutFoldersDoesNothing()
		{
			// A disk stored without any folder.
			DisksData data = frmAddDisk.CreateDiskData(MiscFunc.GetLoggedInUser(acc).UserID, home, "No folders");
			Assert.Equal(ErrorCodes.Success, acc.UpdateDisks(ref data));
			DialogAnswers answers = new DialogAnswers();
			try
			{
				using (frmMain main = ShowMain())
				{
					TreeView tree = (TreeView)Field(main, "treeDisks");
					foreach (TreeNode node in tree.Nodes)
						if (node.Text == "No folders")
							tree.SelectedNode = node;

					// The disk selected (its folders read: none, so no root folder); File > Update listing.
					((MenuItem)Field(main, "mnuFileUpdateListing")).PerformClick();
				}
			}
			finally
			{
				answers.Stop();
				DataCache.Cache.DataAccessor = null;
			}
		}

		[Fact]
		public void DeletingAUserInManageUsersRemovesExactlyThatUser()
		{
			UsersData users = new UsersData();
			foreach (string login in new string[] { "Cy", "Dee" })
				users.UserRoleAssignments.AddUserRoleAssignment(users.Users.AddUser(login, "", "", "", DateTime.Now, false, DateTime.Now, "", "", "", ""), 2);
			Assert.Equal(ErrorCodes.Success, acc.UpdateUsers(ref users));
			// A user's row and role assignment.
			string rows = "select (select count(*) from Users where UserID = {0}) + (select count(*) from UserRoleAssignments where UserID = {0})";

			DialogAnswers answers = new DialogAnswers();
			try
			{
				using (frmManageUsers dlg = new frmManageUsers(acc))
				{
					// Delete only marks the user; OK then commits.
					dlg.Show();
					ListBox list = (ListBox)dlg.Controls.Find("lbxUsers", true)[0];
					list.SelectedIndex = list.FindStringExact("Cy");
					((Button)dlg.Controls.Find("btnDelete", true)[0]).PerformClick();
					((Button)dlg.Controls.Find("btnOK", true)[0]).PerformClick();
				}
			}
			finally
			{
				answers.Stop();
			}
			Assert.Equal(0, db.Count(string.Format(rows, users.Users[0].UserID)));
			Assert.Equal(2, db.Count(string.Format(rows, users.Users[1].UserID)));
		}

		[Fact]
		public void DiskIsLentToAContactAndTakenBack()
		{
			DisksData disks = frmAddDisk.CreateDiskData(MiscFunc.GetLoggedInUser(acc).UserID, home, "Lent");
			Assert.Equal(ErrorCodes.Success, acc.UpdateDisks(ref disks));
			int diskID = disks.Disks[0].DiskID;
			ContactsData contacts = new ContactsData();
			contacts.Contacts.AddContact(MiscFunc.GetLoggedInUser(acc).UserID, "Ann", "", "", "", "", "");
			Assert.Equal(ErrorCodes.Success, acc.UpdateContacts(ref contacts));
			// The catalogue has no categories yet: the owner's disk properties list none.
			string lent = "select count(*) from LendDiskAssignments where DiskID = " + diskID;

			// Set before the control is made; DialogAnswers picks Ann and accepts the lend
			// details.
			DataCache.Cache.DataAccessor = acc;
			DialogAnswers answers = new DialogAnswers();
			try
			{
				// Lend out from the disk's properties, saved as frmMain saves them.
				using (Form props = new Form())
				{
					ctlDiskProps ctl = new ctlDiskProps();
					props.Controls.Add(ctl);
					props.Show();
					ctl.SetDisk(acc, disks.Disks[0]);
					((MenuItem)typeof(ctlDiskProps).GetField("mnuLendOut", BindingFlags.NonPublic | BindingFlags.Instance)
						.GetValue(ctl)).PerformClick();
				}
				// The lend is held in the cached contacts until UpdateContacts stores it, as
				// frmMain does.
				contacts = DataCache.Cache.UserContacts;
				Assert.True(contacts.HasChanges());
				Assert.Equal(ErrorCodes.Success, acc.UpdateContacts(ref contacts));
				Assert.Equal(1, db.Count(lent));

				// Take back from View > Lent-out disks.
				using (frmLentOutDisks list = new frmLentOutDisks(acc, disks))
					list.ShowDialog(null, true);
				Assert.Equal(0, db.Count(lent));
			}
			finally
			{
				answers.Stop();
				DataCache.Cache.DataAccessor = null;
			}
		}

		[Fact]
		public void TakeBackActsOnTheSelectedSecondDisk()
		{
			int admin = MiscFunc.GetLoggedInUser(acc).UserID;
			int first = SaveDisk(admin, "First", 0).DiskID, second = SaveDisk(admin, "Second", 0).DiskID;
			ContactsData contacts = new ContactsData();
			// Stored first, so cat has its ContactID before the assignments refer to it.
			ContactsData.Contact cat = contacts.Contacts.AddContact(admin, "Cat", "", "", "", "", "");
			Assert.Equal(ErrorCodes.Success, acc.UpdateContacts(ref contacts));
			foreach (int diskID in new int[] { first, second })
			{
				ContactsData.LendDiskAssignment asg = contacts.LendDiskAssignments.NewLendDiskAssignment();
				asg.ContactID = cat.ContactID;
				asg.DiskID = diskID;
				asg.LendDate = DateTime.Now;
				contacts.LendDiskAssignments.AddLendDiskAssignment(asg);
			}
			Assert.Equal(ErrorCodes.Success, acc.UpdateContacts(ref contacts));
			DisksData disks;
			// All users' disks, as the list is given them.
			Assert.Equal(ErrorCodes.Success, acc.GetDisks(0, out disks));

			DataCache.Cache.DataAccessor = acc;
			DialogAnswers answers = new DialogAnswers();
			try
			{
				// The second row selected, then Take back (its question answered Yes).
				using (frmLentOutDisks list = new frmLentOutDisks(acc, disks))
				{
					// Shown modeless, so DialogAnswers leaves the list alone and only answers the
					// take back question.
					list.Show();
					DataGrid grid = (DataGrid)list.Controls.Find("grdDisks", true)[0];
					int row = 0;
					// Finds the row whose first cell is "Second"; with no such row the index runs
					// past the end and the grid throws.
					while (!"Second".Equals(grid[row, 0]))
						row++;
					grid.CurrentRowIndex = row;
					((Button)list.Controls.Find("btnTakeBack", true)[0]).PerformClick();
				}
			}
			finally
			{
				answers.Stop();
				DataCache.Cache.DataAccessor = null;
			}
			// Only the selected disk is taken back; the first stays lent.
			Assert.Equal(1, db.Count("select count(*) from LendDiskAssignments where DiskID = " + first));
			Assert.Equal(0, db.Count("select count(*) from LendDiskAssignments where DiskID = " + second));
		}
	}
}
