/*
 * Loads and displays the disk catalogue in the main form. On load it creates a data accessor, logs
 * in and restores the saved layout. BindTree then fetches disks and sharing data into dsDisks and
 * dsSharing, and AddDisks adds one sorted root node per visible, filtered disk, each holding a
 * placeholder child until PopulateDiskFolders reads its folders once. Selecting a node refills
 * dsDisks.Files for that folder and rebinds grdFiles. CheckControls recomputes menu and button
 * states from the login, role and selection, and the Goto methods find and select nodes by ID,
 * reading a disk's folders first when needed.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using DiskCatalogue.Common;
using DiskCatalogue.Controls;

namespace DiskCatalogue
{
	/// <summary>
	/// Main form class
	/// </summary>
	public partial class frmMain : System.Windows.Forms.Form
	{	
		#region Private instance fields
		/// <summary>
		/// Setting the accessor passes it to the filters manager, the shared data cache and the
		/// duplicates control, and switches the relogin menu text between its login and relogin
		/// resources. Assigning the same accessor again refreshes all of these.
		/// </summary>
		private DiskCatalogue.Common.IDataAccessor DataAccessor
		{
			get { return dataAccessor; }
			set
			{
				dataAccessor = value;
				if (value != null && value.IsLoggedIn)
					mnuFileRelogin.Text = UserConfig.Resources.GetString("frmMain.mnuFileReloginRelogin");
				else
					mnuFileRelogin.Text = UserConfig.Resources.GetString("frmMain.mnuFileReloginLogin");

				filtersManager.DataAccessor = value;
				DataCache.Cache.DataAccessor = value;
				duplicatesCtrl.DataAccessor = value;
				// A non-negative index means the disk filter control was registered in the
				// container; it is shown only while an accessor exists.
				if (diskFiltersCtrlIndex > -1)
					treeFiltersContainer.ShowControl(diskFiltersCtrl,
						(value != null)
						);
					
				if (diskFiltersCtrl != null) 
				{
					// Notifications are switched off while categories and users are rebound, and
					// the finally block turns them back on even if rebinding throws.
					diskFiltersCtrl.NotificationsEnabled = false;
					try 
					{
						diskFiltersCtrl.RebindCategories();
						diskFiltersCtrl.RebindUsers(value);
					} 
					finally 
					{
						diskFiltersCtrl.NotificationsEnabled = true;
					}
				}
			}
		} 
		#endregion

		#region Licencing
		/// <summary>
		/// Registration state and install date are cached in fields after the first call, so later
		/// calls, such as from tmrLc, only redo the day arithmetic.
		/// </summary>
		void ChLc()
		{
			try
			{
				string regUsName = string.Empty, regProdID = string.Empty, regProdName = string.Empty;
				long regTrialDays;
				int trialDays;
				if (!isRgdRetrieved)
				{
					isRgd = fLc.IsRgd(out regUsName, out regTrialDays, out regProdID, out regProdName);
					isRgdRetrieved = true;
				}
				if (!isRgd)
				{
					if (!isInstDtRetrieved)
					{
						instDt = fLc.InsDT;
						isInstDtRetrieved = true;
					}
					// A missing install date (MinValue) or one that is not in the past counts as
					// expired.
					isExpired = (instDt == DateTime.MinValue || instDt >= DateTime.Now);
					if (!isExpired)
					{
						trialDays = 44 + 1;
						// TotalDays is truncated before subtracting. For example, 10.7 days since
						// install gives 45 - 10 = 35 days left. At exactly 45 days the result is
						// 0, which is still valid; only a negative result expires.
						trialDaysLeft = trialDays - (int) (DateTime.Now - instDt).TotalDays;
						isExpired = (trialDaysLeft < 0);
						if (!isExpired && !trialTimerStarted)
						{
							trialTimerStarted = true;
							tmrLc.Enabled = true;
						}
					}
				}
				else
					tmrLc.Enabled = false;
			}
			catch { }
			if (isExpired) Close();
		}

		/// <summary>
		/// Deletes every *.log file in the executable's directory. Each delete has its own try, so
		/// one locked file does not stop the rest, and a failed directory listing is ignored.
		/// </summary>
		public static void RemoveLogs()
		{
			try
			{
				string[] logFiles = Directory.GetFiles(Path.GetDirectoryName(Application.ExecutablePath),"*.log");
				foreach (string fileName in logFiles)
				{
					try {File.Delete(fileName);} catch {}
				}
			}
			catch {}
		}
		#endregion

		/// <summary>
		/// The accessor's own LastError is preferred over the generic message for the code; Success
		/// shows nothing.
		/// </summary>
		public void CheckError(DiskCatalogue.Common.ErrorCodes errorCode)
		{
			string errDescr = string.Empty;
			if (errorCode != ErrorCodes.Success)
			{
				if (DataAccessor != null)
					errDescr = DataAccessor.LastError;
				if (errDescr.Length == 0)
					errDescr = Errors.GetMessage(errorCode);
			}

			// Nothing is shown when the code is Success, because errDescr stays empty.
			if (errDescr.Length > 0)
				MiscFunc.ShowError(this, errDescr, false);
		}

		#region IsDiskOrFolderSelected, IsDiskSelected and IsFileSelected
		/// <summary>
		/// Focus is required, so tree-based commands apply only while the user is working in the
		/// tree rather than in the file grid.
		/// </summary>
		private bool IsDiskOrFolderSelected
		{
			get { return treeDisks.ContainsFocus && treeDisks.SelectedNode != null; }
		}

		private bool IsDiskSelected
		{
			// A disk is a root node, that is, one with no parent.
			get { return IsDiskOrFolderSelected && treeDisks.SelectedNode.Parent == null; }
		}

		private bool IsFileSelected
		{
			get { return grdFiles.ContainsFocus && SelectedFile != null; }
		}
		#endregion

		#region CheckControls and related methods
		/// <summary>
		/// Checks all controls, possibly toggling their visibility 
		/// according to some business rules
		/// </summary>
		private void CheckControls()
		{
			// Both role flags below are forced false when nobody is logged in, and the user ID
			// becomes 0.
			bool anythingIsLoggedIn = DataAccessor != null && DataCache.Cache.LoggedInUser != null;
			bool loggedInUserIsAdmin = anythingIsLoggedIn && MiscFunc.IsUserInAdminRole;
			bool loggedInUserIsGuest = anythingIsLoggedIn && MiscFunc.IsUserGuest;
			int loggedInUserID = anythingIsLoggedIn ? DataCache.Cache.LoggedInUser.UserID : 0;

			mnuToolsManageContacts.Enabled = anythingIsLoggedIn && !loggedInUserIsGuest;

			// Determine disk the user has selected (if any)
			DisksData.Disk selectedDisk = null;
			// Root node tags are RootNodeData and deeper node tags are DisksData.Folder, so the
			// disk is reached differently for each.
			if (IsDiskOrFolderSelected)
				selectedDisk = IsDiskSelected ? ((RootNodeData) treeDisks.SelectedNode.Tag).disk : ((DisksData.Folder) treeDisks.SelectedNode.Tag).Disk;
			else if (SelectedFile != null && SelectedFile.RowState != DataRowState.Deleted && SelectedFile.RowState != DataRowState.Detached)
				selectedDisk = SelectedFile.Folder.Disk;

			bool userOwnsSelection = selectedDisk != null && 
				selectedDisk.RowState != DataRowState.Deleted && 
				selectedDisk.RowState != DataRowState.Detached && 
				selectedDisk.UserID == loggedInUserID;

			mnuFileDeleteDisk.Enabled = mnuFileProperties.Enabled = 
				anythingIsLoggedIn && (IsFileSelected || IsDiskOrFolderSelected);

			// Non-admins may delete only a disk they own. Admins keep the broader rule from the
			// line above.
			if (!loggedInUserIsAdmin && mnuFileDeleteDisk.Enabled)
				mnuFileDeleteDisk.Enabled = 
					selectedDisk == null ? false : userOwnsSelection;

			// Sharing needs a root node selected and owned by the user, but unlike the other
			// checks it does not require the tree to have focus.
			mnuFileSharing.Enabled = anythingIsLoggedIn && treeDisks.SelectedNode != null && 
				treeDisks.SelectedNode.Parent == null && 
				SelectedDisk != null && 
				loggedInUserID == SelectedDisk.UserID;

			mnuFileOpen.Enabled = SelectedFile != null;
			mnuFileSaveConnection.Enabled = loggedInUserIsAdmin;

			mnuViewDatabaseStats.Enabled = anythingIsLoggedIn;
			mnuViewLentOutDisks.Enabled = anythingIsLoggedIn && !loggedInUserIsGuest;

			btnProperties.Enabled = mnuFileProperties.Enabled;
			btnDeleteDisk.Enabled = mnuFileDeleteDisk.Enabled;

			// Updating a listing needs a focused tree selection on a live disk owned by the
			// current user. This applies to admins too.
			mnuFileUpdateListing.Enabled = 
				!anythingIsLoggedIn || 
				!IsDiskOrFolderSelected || 
				selectedDisk == null || 
				selectedDisk.RowState == DataRowState.Detached || 
				selectedDisk.RowState == DataRowState.Deleted ? false :	userOwnsSelection;

			mnuFileAddDisk.Enabled = anythingIsLoggedIn && !loggedInUserIsGuest;
			btnAddDisk.Enabled = mnuFileAddDisk.Enabled;

			mnuFileChangePassword.Enabled = anythingIsLoggedIn && !loggedInUserIsGuest;
			mnuFileChangePersonalInfo.Enabled = anythingIsLoggedIn && !loggedInUserIsGuest;

			mnuFileRelogin.Enabled = DataAccessor != null;

			mnuViewDatabaseProperties.Enabled = anythingIsLoggedIn && !loggedInUserIsGuest;
			btnDatabaseProperties.Enabled = mnuViewDatabaseProperties.Enabled;

			mnuToolsManageUsers.Enabled = 
				!anythingIsLoggedIn ? false : loggedInUserIsAdmin;
			mnuToolsManageCategories.Enabled = 
				!anythingIsLoggedIn ? false : loggedInUserIsAdmin;
			btnManageUsers.Enabled = mnuToolsManageUsers.Enabled;

			// Searching needs a login, non-blank text and a choice in both combo boxes.
			btnGoSearch.Enabled = anythingIsLoggedIn && 
				edtSearch.Text.Trim().Length > 0 && 
				cbxSearchWhat.SelectedIndex > -1 &&
				cbxSearchType.SelectedIndex > -1;

			duplicatesCtrl.CheckControls();
		}
		#endregion

		#region ShowErrorWithHelp and ShowInfoWithHelp

		/// <summary>
		/// Temporarily points the form's help at helpKeyword while the error is shown, then
		/// restores the previous navigator and keyword in finally, even if showing the dialog
		/// throws.
		/// </summary>
		private void ShowErrorWithHelp(string message, string caption, string helpKeyword)
		{
			HelpNavigator navigator = HelpNavigator.Topic;
			string keyword = null;
			UserConfig.GetHelpParamsFor(this, out navigator, out keyword);
			UserConfig.EnableHelpFor(this, HelpNavigator.Topic, helpKeyword);
			try
			{
				MiscFunc.ShowError(this, message, caption, true);
			} 
			finally
			{
				UserConfig.EnableHelpFor(this, navigator, keyword);
			}
		}

		/// <summary>
		/// Same as ShowErrorWithHelp, but it shows an information message instead of an error.
		/// </summary>
		private void ShowInfoWithHelp(string message, string caption, string helpKeyword)
		{
			HelpNavigator navigator = HelpNavigator.Topic;
			string keyword = null;
			UserConfig.GetHelpParamsFor(this, out navigator, out keyword);
			UserConfig.EnableHelpFor(this, HelpNavigator.Topic, helpKeyword);
			try
			{
				MiscFunc.ShowInfo(this, message, caption, true);
			} 
			finally
			{
				UserConfig.EnableHelpFor(this, navigator, keyword);
			}
		}
		#endregion

		#region Handling form events
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			try
			{
				int providerCount;
				providerCount = Config.DataProviderCount;
				Log.trace("Configured data provider count: {0}", providerCount);
				// Clears any principal on the UI thread before Login runs.
				Thread.CurrentPrincipal = null;
				cbxSearchWhat.SelectedIndex = 0;
				cbxSearchType.SelectedIndex = 0;

				if (Config.ActiveDataProvider.HasNecessaryInfo)
				{
					// Assigning through the property runs the setter, so dependent controls
					// receive the new accessor before login.
					DataAccessor = 
						DataInterface.GetNewDataAccessorInstance(this, Config.ActiveDataProvider, true);
					if (dataAccessor != null)
					{
						ErrorCodes errCode = ErrorCodes.Success;
						// Only local providers take a connection string from configuration; remote
						// providers do not.
						if (!Config.ActiveDataProvider.IsRemoteProvider)
							DataAccessor.ConnectionString = Config.ActiveConnectionString;
						if (errCode == ErrorCodes.Success) 
						{
							errCode = Login(DataAccessor, Config.ActiveDataProvider, false, string.Empty, string.Empty);
							if (errCode == ErrorCodes.Success)
							{
								// Reassigning after a successful login reruns the setter, so the
								// relogin menu text and the filter users reflect the logged-in
								// state.
								DataAccessor = dataAccessor;
								// A remote accessor's connection string is not saved back to
								// configuration.
								if (RemotingRoutines.IsRemoteObject(DataAccessor))
								{
									Config.ActiveConnectionString = String.Empty;
								} else {
									Config.ActiveConnectionString = DataAccessor.ConnectionString;
								}
								BindTree();
							}
						}

						// NotFound, LoginWithEmptyPassword and LoginInitialized are not reported
						// to the user after a failed login.
						if (errCode != ErrorCodes.Success && errCode != ErrorCodes.NotFound &&
							errCode != ErrorCodes.LoginWithEmptyPassword && errCode != ErrorCodes.LoginInitialized)
							CheckError(errCode);
					}
				}
				else
					ShowInfoWithHelp(
						UserConfig.Resources.GetString("messages.NoDefaultDataAccessorSpecified"), 
						string.Empty, 
						"/Errors/NoDefaultDataAccessorSpecified.htm");
			}
			finally
			{
				// The layout is restored in finally, so it happens even when login fails or
				// throws, but only if the trial has not expired.
				if (!isExpired)
				{
					if (Config.SaveMainFormPos)
					{
						Bounds = Config.MainFormBounds;
						if (Config.MainFormMaximized)
							WindowState = FormWindowState.Maximized;
						tbarMain.Visible = mnuViewToolbar.Checked = Config.IsToolBarVisible;
						sbarMain.Visible = mnuViewStatusbar.Checked = Config.IsStatusBarVisible;
						int width = Config.DiskTreeWidth;
						// The saved width is clamped to 100..300. For example, 50 becomes 100 and
						// 450 becomes 300.
						pnlLeft.Width = Math.Min(Math.Max(width, 100), 300);
						bool boolVal = Config.IsDiskFilterCollapsed;
						if (diskFiltersCtrlIndex > -1) 
						{
							ExpandableControl xCtrl = treeFiltersContainer.GetExpandableControl(diskFiltersCtrlIndex);
							if (xCtrl != null) 
								xCtrl.IsExpanded = !boolVal;
						}
						int intVal = Config.ItemPropsActivePage;
						// An out-of-range saved page falls back to the first page.
						propTabs.ActivePageIndex = 
							(intVal >= 0 && intVal < propTabs.PageCount) ? intVal : 0;
						width = Config.ItemPropsWidth;
						propTabs.SlidingSize = Math.Min(Math.Max(width, 50), 300);
						boolVal = Config.IsItemPropsFloating;
						propTabs.IsFloating = boolVal;
						width = Config.SearchPaneHeight;
						searchTabs.SlidingSize = Math.Min(Math.Max(width, 70), 200);
						boolVal = Config.IsSearchPaneFloating;
						searchTabs.IsFloating = boolVal;
					}
					else
					{
						// Without saved bounds, the form fills the working area of its screen,
						// inset by 10 pixels on every side.
						Screen activeScreen = Screen.FromHandle(Handle);
						if (activeScreen != null)
							Bounds = new Rectangle(
								activeScreen.WorkingArea.Left + 10, 
								activeScreen.WorkingArea.Top + 10, 
								activeScreen.WorkingArea.Width - 20, 
								activeScreen.WorkingArea.Height - 20);
					}
				}

				// trackSizeChanges follows the same setting, so size changes are tracked only when
				// positions are saved.
				trackSizeChanges = Config.SaveMainFormPos;
				trayIcon.Visible = Config.DisplayNotifyIcon;
				CheckControls();
				UserConfig.AppearanceSettings.ApplyAppearance(this);
				propTabs.WindowAnimationTime = searchTabs.WindowAnimationTime = Config.WindowAnimationTime;
				propTabs.WindowAnimationEnabled = searchTabs.WindowAnimationEnabled = Config.EnableWindowAnimation;
			}
		}

		/// <summary>
		/// Seeds a new database with three roles and an Admin user assigned to the first role, then
		/// tells the user the user was created. It returns the first failing code, and the user is
		/// created only if the roles update succeeds.
		/// </summary>
		private ErrorCodes FillDatabaseInitialParams(IDataAccessor acc)
		{
			// Starts as GENERAL_ERROR so a failure before any accessor call is reported.
			ErrorCodes errCode = ErrorCodes.GENERAL_ERROR;
			string message = string.Empty;
			try
			{
				RolesData roles = new RolesData();
				roles.UserRoles.AddUserRole("Administrator");
				roles.UserRoles.AddUserRole("User");
				roles.UserRoles.AddUserRole("Guest");
				// Create roles
				if ((errCode = acc.UpdateRoles(ref roles)) == ErrorCodes.Success)
				{
					UsersData users = new UsersData();
					users.Users.AddUser("Admin", "Admin", "Admin", 
						string.Empty, DateTime.Now, false, DateTime.Now, 
						string.Empty, string.Empty, string.Empty, string.Empty);
					// roles is passed by ref, so the RoleID read here is whatever the accessor
					// left in the first role after UpdateRoles.
					users.UserRoleAssignments.AddUserRoleAssignment(users.Users[0], roles.UserRoles[0].RoleID);
					// Create admin user -- Admin
					if ((errCode = acc.UpdateUsers(ref users)) == ErrorCodes.Success)
					{
						ShowInfoWithHelp(
							string.Format(UserConfig.Resources.GetString("messages.AdminUserCreatedText"), "Admin"),
							string.Format(UserConfig.Resources.GetString("messages.AdminUserCreatedCaption"), "Admin"), 
							"/Errors/AdminCreated.htm");
					}
				}
			}
			catch (Exception x)
			{
				Log.error(x);
				errCode = ErrorCodes.GENERAL_ERROR;
				message = x.Message;
			}

			// An exception's own message is preferred. Otherwise the generic text for the failing
			// code is shown.
			if (errCode != ErrorCodes.Success)
			{
				if (message.Length == 0)
					message = Errors.GetMessage(errCode);
				MiscFunc.ShowError(this, message, false);
			}

			return errCode;
		}

		/// <summary>
		/// Logs off before disposing, and only if an accessor was ever created.
		/// </summary>
		private void frmMain_Closed(object sender, System.EventArgs e)
		{
			if (dataAccessor != null)
			{
				dataAccessor.Logoff();
				dataAccessor.Dispose();
			}
		}

		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		#endregion

		#region Binding tree to data
		/// <summary>
		/// Binds tree (with specific filter filled in) and grid control with file listing 
		/// to the data already read from the database
		/// </summary>
		private void BindTree()
		{
			BindTree(true, true);
		}

		/// <summary>
		/// Binds tree (with specific filter filled in) and grid control with file listing 
		/// to the data already read from the database
		/// </summary>
		/// <param name="clearSearch">Does form need to clear its search results info</param>
		private void BindTree(bool clearSearch, bool rereadDisks)
		{
			// clearingTree makes the tree event handlers return at once while nodes are being
			// removed. It is reset in finally even if Clear throws.
			clearingTree = true;
			try
			{
				treeDisks.Nodes.Clear();
			}
			finally
			{
				clearingTree = false;
			}
			SelectedDisk = null;
			SelectedFolder = null;
			SelectedFile = null;

			// Clear ds*s and leave them in such state
			if (dsDisks == null)
				dsDisks = new DisksData();
			// When disks are not reread, the disk and folder tables are kept and only file rows
			// are cleared, so already-read folders stay in memory.
			if (rereadDisks)
				dsDisks.Clear();
			else
			{
				dsDisks.FileAttributes.Clear();
				dsDisks.Files.Clear();
				if (tipAttr != null && tipAttr.Active)
					tipAttr.Active = false;
			}

			if (dsSharing == null)
				dsSharing = new DiskSharingData();
			if (rereadDisks)
				dsSharing.Clear();

			if (clearSearch)
				ClearSearchResults();

			// A logged-in user is required here, because LoggedInUser is dereferenced without a
			// check.
			int loggedInUserId = DataCache.Cache.LoggedInUser.UserID;

			if (DataAccessor != null)
			{
				ErrorCodes err = 
					rereadDisks ? 
					DataAccessor.GetDisks(diskFiltersCtrl.IsAllUsersSelected ? 0 : diskFiltersCtrl.SelectedUser, out dsDisks) :
					ErrorCodes.Success;
				// The out argument may come back null, so an empty dataset is substituted before
				// the grid is bound.
				if (dsDisks == null)
					dsDisks = new DisksData();
				// NotFound from GetDisks means no disks and is treated as an empty result.
				if (err == ErrorCodes.NotFound)
					err = ErrorCodes.Success;

				// The grid is bound before any disk nodes exist, so it shows an empty file table
				// until a folder is selected.
				grdFiles.DataSource = dsDisks.Files;

				if (err == ErrorCodes.Success)
				{
					if (rereadDisks)
					{
						err = DataAccessor.GetUserShareAssignments(loggedInUserId, out dsSharing);
						if (err == ErrorCodes.NotFound)
							err = ErrorCodes.Success;
					}
					// A null sharing result is replaced with an empty set.
					if (dsSharing == null)
						dsSharing = new DiskSharingData();

					AddDisks(dsDisks);
				} 
				else CheckError(err);
			}
		}

		/// <summary>
		/// Recursively adds child nodes depth-first, inserting each at its case-insensitive sorted
		/// position, with each node's Tag set to its folder row.
		/// </summary>
		private void PopulateFoldersTree(TreeNode parentNode, DisksData.Folder parentFolder)
		{
			DisksData.Folder[] folders = parentFolder.GetFolders();
			if (folders != null)
				foreach (DisksData.Folder f in folders)
				{
					TreeNode n = new TreeNode(f.Name);
					n.Tag = f;
					parentNode.Nodes.Insert(GetInsertFolderIndex(parentNode, f.Name), n);
					PopulateFoldersTree(n, f);
				}
		}

		private bool IsDiskTreeRead(TreeNode diskNode)
		{
			// A disk counts as unread only while it has exactly one child whose Tag is null, which
			// is the placeholder AddDisks creates.
			return diskNode.Nodes.Count != 1 || diskNode.Nodes[0].Tag != null;
		}

		/// <summary>
		/// Reads a disk's folders the first time only, marking the disk read by setting rootFolder.
		/// It returns true for success and for NotFound, and shows a wait cursor meanwhile.
		/// </summary>
		private bool PopulateDiskFolders(TreeNode diskNode)
		{
			ErrorCodes err = ErrorCodes.Success;
			this.Cursor = Cursors.WaitCursor;
			try
			{
				RootNodeData rootNodeData = (RootNodeData) diskNode.Tag;
				if (rootNodeData.rootFolder == null)
				{
					DisksData newDsDisks = dsDisks;
					err = DataAccessor.GetDiskFolders(ref newDsDisks, rootNodeData.disk.DiskID);
					if (err == ErrorCodes.Success || err == ErrorCodes.NotFound)
					{
						// With a remote accessor the returned folders are merged into dsDisks;
						// otherwise they are taken to be in dsDisks through the ref argument.
						if (err == ErrorCodes.Success && RemotingRoutines.IsRemoteObject(DataAccessor))
							dsDisks.Merge(newDsDisks.Folders, false, MissingSchemaAction.Ignore);
						TreeNode unreadChildNode = null;
						// The placeholder is found by its UNREAD_NODE text and removed only after
						// the real folders have been added.
						if (diskNode.Nodes.Count == 1 && diskNode.Nodes[0].Text == UNREAD_NODE)
							unreadChildNode = diskNode.Nodes[0];
						DisksData.Folder rootFolder = MiscFunc.GetDiskRootFolder(rootNodeData.disk, dsDisks);
						if (rootFolder != null)
							PopulateFoldersTree(diskNode, rootFolder);
						else
							err = ErrorCodes.NotFound;
						// NotFound still marks the disk as read, so an empty disk is not
						// fetched again on every expand.
						if (err == ErrorCodes.Success || err == ErrorCodes.NotFound)
						{
							rootNodeData.rootFolder = rootFolder;
							if (unreadChildNode != null)
								diskNode.Nodes.Remove(unreadChildNode);
						}
					}
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}

			return err == ErrorCodes.Success || err == ErrorCodes.NotFound;
		}

		/// <summary>
		/// Returns the first index whose text sorts after nodeText, ignoring case, so equal labels
		/// go after existing ones. For example, with nodes A and C, inserting b gives index 1.
		/// </summary>
		private int GetInsertDiskIndex(string nodeText)
		{
			for (int i = 0; i < treeDisks.Nodes.Count; i++)
			{
				if (string.Compare(treeDisks.Nodes[i].Text, nodeText, true) > 0)
					return i;
			}
			return treeDisks.Nodes.Count;
		}

		/// <summary>
		/// Same ordering rule as GetInsertDiskIndex, applied to a parent node's children.
		/// </summary>
		private int GetInsertFolderIndex(TreeNode parentNode, string nodeText)
		{
			for (int i = 0; i < parentNode.Nodes.Count; i++)
			{
				if (string.Compare(parentNode.Nodes[i].Text, nodeText, true) > 0)
					return i;
			}
			return parentNode.Nodes.Count;
		}
		#endregion

		#region AddDisks and related methods
		/// <summary>
		/// Adds a root node for each disk the user may see that passes the disk filters. Admins see
		/// all disks. A disk whose ID already has a node is skipped, so calling this again does not
		/// duplicate nodes. BeginUpdate and EndUpdate stop redrawing during the batch.
		/// </summary>
		private void AddDisks(DisksData newDisks)
		{
			bool inAdminRole;
			int userID;
			bool isDiskVisibleToUser, conformsToFilters;
			if (newDisks != null)
			{
				treeDisks.BeginUpdate();
				try
				{
					inAdminRole = MiscFunc.IsUserInAdminRole;
					userID = DataCache.Cache.LoggedInUser.UserID;
					foreach (DisksData.Disk disk in newDisks.Disks)
					{
						isDiskVisibleToUser = 
							inAdminRole || IsDiskVisibleToUser(disk, userID);
						conformsToFilters = ConformsToDiskFilters(disk);
						if (isDiskVisibleToUser)
						{
							if (conformsToFilters)
							{
								bool alreadyExists = GetDiskNode(disk.DiskID) != null;
								if (!alreadyExists)
								{
									// The placeholder child makes the tree show an expand glyph
									// before the folders are read.
									TreeNode diskNode =
										new TreeNode(
										disk.Label, COLLAPSED_IMAGE_INDEX, 
										COLLAPSED_IMAGE_INDEX, new TreeNode[] {new TreeNode(UNREAD_NODE)});
									diskNode.Tag = new RootNodeData(disk, null);
									treeDisks.Nodes.Insert(
										GetInsertDiskIndex(diskNode.Text), diskNode);
								}
							}
						}
					}
				}
				finally
				{
					treeDisks.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Walks parent links up to the disk node at the top.
		/// </summary>
		private TreeNode GetRootNode(TreeNode node)
		{
			TreeNode res = node;
			while (res.Parent != null)
				res = res.Parent;
			return res;
		}

		/// <summary>
		/// Adds a computed AttrText column once per Files table, building one text expression from
		/// the Attributes value.
		/// </summary>
		private void AddAttrTextColumn()
		{
			if (!dsDisks.Files.Columns.Contains("AttrText"))
			{
				// Each term divides Attributes by one flag value and tests the result for odd,
				// yielding that flag's letter or a dash. The terms are joined with +, so the
				// column shows one character per flag, or two for Rp and Sf, in the order appended
				// below.
				string ratingTemplate = "IIF(Convert(Attributes / {0}, 'System.Int32') % 2 = 1, '{1}', '-')";
				StringBuilder sb = new StringBuilder();
				sb.AppendFormat(ratingTemplate, 1, 'R');
				sb.Append(" + ");
				sb.AppendFormat(ratingTemplate, 2, 'H');
				sb.Append(" + ");
				sb.AppendFormat(ratingTemplate, 4, 'S');
				sb.Append(" + ");
				sb.AppendFormat(ratingTemplate, 16, 'D');
				sb.Append(" + ");
				sb.AppendFormat(ratingTemplate, 128, 'N');
				sb.Append(" + ");
				sb.AppendFormat(ratingTemplate, 256, 'T');
				sb.Append(" + ");
				sb.AppendFormat(ratingTemplate, 16384, 'E');
				sb.Append(" + ");
				sb.AppendFormat(ratingTemplate, 2048, 'C');
				sb.Append(" + ");
				sb.AppendFormat(ratingTemplate, 4096, 'O');
				sb.Append(" + ");
				sb.AppendFormat(ratingTemplate, 32, 'A');
				sb.Append(" + ");
				sb.AppendFormat(ratingTemplate, 1024, "Rp");
				sb.Append(" + ");
				sb.AppendFormat(ratingTemplate, 512, "Sf");
				string expression = sb.ToString();
				Log.trace("AttrText expression: {0}", expression);
				dsDisks.Files.Columns.Add("AttrText", typeof(string), expression);
			}
		}
		#endregion

		#region Handling tree events
		private void treeDisks_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Ignored while BindTree clears the tree, since there is nothing to load then.
			if (clearingTree) return;

			sbpFileInfo.Text = UNREAD_NODE;
			// Selection is cancelled by default and allowed only once a disk's folders load or the
			// folder's files load without error.
			e.Cancel = true;
			DisksData.Folder currentFolder = null;
			// Every node resolves to its disk node's RootNodeData, whether a disk or a folder was
			// clicked.
			RootNodeData rootNodeData = (RootNodeData) GetRootNode(e.Node).Tag;
			if (rootNodeData != null)
			{
				if (e.Node.Parent == null)
				{
					if (PopulateDiskFolders(e.Node))
					{
						currentFolder = rootNodeData.rootFolder;
						e.Cancel = false;
					}
					else
						e.Cancel = true;
				}
				else
					currentFolder = (DisksData.Folder) e.Node.Tag;
			}
			
			// Old file rows and the attribute tooltip are cleared even when the selection ends up
			// cancelled.
			dsDisks.FileAttributes.Clear();
			dsDisks.Files.Clear();
			if (tipAttr != null && tipAttr.Active)
				tipAttr.Active = false;
            if (rootNodeData != null && rootNodeData.disk != null && currentFolder != null)
			{
				this.Cursor = Cursors.WaitCursor;
				try
				{
					// Mono's DataGrid fails while its bound table is refilled; the grid is rebound below.
					grdFiles.DataSource = null;
					dsDisks.FileAttributes.Clear();
					dsDisks.Files.Clear();
					DisksData newDsDisks = dsDisks;
					ErrorCodes err = DataAccessor.GetFolderFiles(ref newDsDisks, currentFolder.FolderID);
					if (newDsDisks != null)
						dsDisks.Merge(newDsDisks.Files, false, MissingSchemaAction.Ignore);
					// The type-name column is added on first use, and only rows still lacking a
					// name are looked up below.
					if (!dsDisks.Files.Columns.Contains(FileTypeNameFieldName))
						dsDisks.Files.Columns.Add(FileTypeNameFieldName, typeof(string));
					DisksData.File[] rows = dsDisks.Files.Select(
						string.Format("{0} is null", FileTypeNameFieldName)) as DisksData.File[];
					if (rows != null)
						foreach (DisksData.File file in rows)
						{
							// The lookup key is the lowercased FileType, or an empty string when
							// it is null. Rows with no match keep a null type name.
							string fileType = file.IsFileTypeNull() ? string.Empty : 
								MiscFunc.SafeToString(file.FileType, string.Empty).ToLower();
							ShellFileInfos.FileInfoItem submappingInfo = ShellFileInfos.Infos[fileType];
							if (submappingInfo != null)
								file[FileTypeNameFieldName] = submappingInfo.TypeName;
						}
					grdFiles.DataSource = dsDisks.Files;
					// An empty folder (NotFound) still lets the node be selected.
					if (err == ErrorCodes.NotFound)
						err = ErrorCodes.Success;
					AddAttrTextColumn();
					e.Cancel = err != ErrorCodes.Success;
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Records the selected disk and folder, clears the selected file, expands the node and
		/// refreshes command states.
		/// </summary>
		private void treeDisks_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (clearingTree) return;

			if (e.Node.Parent == null)
			{
				RootNodeData rootNodeData = (RootNodeData) e.Node.Tag;
				SelectedDisk = rootNodeData.disk;
				SelectedFolder = rootNodeData.rootFolder;
			}
			else
			{
				DisksData.Folder folder = (DisksData.Folder) e.Node.Tag;
				SelectedDisk = folder.Disk;
				SelectedFolder = folder;
			}
			SelectedFile = null;
			if (e.Node.Tag != null)
				e.Node.Expand();
			CheckControls();
		}

		/// <summary>
		/// Only disk nodes need reading before they expand. A failed read cancels the expand and
		/// shows the accessor's last error.
		/// </summary>
		private void treeDisks_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			if (clearingTree) return;

			// Root node of the tree
			if (e.Node.Parent == null)
			{
				RootNodeData rootNodeData = (RootNodeData) GetRootNode(e.Node).Tag;
				if (rootNodeData != null)
				{
					sbpFileInfo.Text = 
						string.Format(UserConfig.Resources.GetString("messages.ReadingContentOf"), e.Node.FullPath);
					e.Cancel = !PopulateDiskFolders(e.Node);
					if (e.Cancel)
						MiscFunc.ShowError(this, DataAccessor.LastError, false);
				}
			}
		}

		/// <summary>
		/// Clears the reading message set in BeforeExpand and switches the node to the expanded
		/// icon.
		/// </summary>
		private void treeDisks_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			sbpFileInfo.Text = string.Empty;
			e.Node.ImageIndex = e.Node.SelectedImageIndex = EXPANDED_IMAGE_INDEX;
		}
		#endregion

		#region Goto* methods
		/// <summary>
		/// Gets treeview node representing a disk
		/// </summary>
		/// <param name="diskID">ID of disk which node needs to be retrieved</param>
		/// <returns>Treeview node representing specfied disk, null if it is not found</returns>
		private TreeNode GetDiskNode(int diskID)
		{
			TreeNode res = null;
			foreach (TreeNode diskNode in treeDisks.Nodes)
			{
				// Every root node is expected to carry RootNodeData with a disk, since that is how
				// AddDisks creates them.
				RootNodeData rootNodeData = (RootNodeData) diskNode.Tag;
				if (rootNodeData.disk.DiskID == diskID)
				{
					res = diskNode;
					break;
				}
			}
			return res;
		}

		/// <summary>
		/// Checks the disk node's root folder first, then searches the children depth-first and
		/// returns the first node whose folder ID matches, or null.
		/// </summary>
		private TreeNode FindFolderNode(TreeNode parent, int folderID)
		{
			TreeNode foundNode = null;
			if (parent.Parent == null)
			{
				RootNodeData rootNodeData = (RootNodeData) parent.Tag;
				if (rootNodeData != null && rootNodeData.rootFolder.FolderID == folderID)
					return parent;
			}

			foreach (TreeNode node in parent.Nodes)
			{
				DisksData.Folder folder = (DisksData.Folder) node.Tag;
				if (folder.FolderID == folderID)
				{
					foundNode = node;
					break;
				}
				else
				{
					foundNode = FindFolderNode(node, folderID);
					if (foundNode != null)
						break;
				}
			}

			return foundNode;
		}

		/// <summary>
		/// Gets treeview node representing a folder
		/// </summary>
		/// <param name="diskID">ID of disk which contains queried folder</param>
		/// <param name="folderID">ID of folder which node needs to be retrieved</param>
		/// <returns>Treeview node representing specfied folder, null if it is not found</returns>
		private TreeNode GetFolderNode(int diskID, int folderID)
		{
			TreeNode folderNode = null;
			TreeNode diskNode = GetDiskNode(diskID);

			if (diskNode != null)
			{
				// Folders are read first if the disk still holds its placeholder, so a folder that
				// is not yet in the tree can be found.
				if (!IsDiskTreeRead(diskNode))
					PopulateDiskFolders(diskNode);
				folderNode = FindFolderNode(diskNode, folderID);
			}
			return folderNode;
		}

		/// <summary>
		/// Selects specified folder node
		/// </summary>
		/// <param name="diskID">ID of disk which contains specified folder</param>
		/// <param name="folderID">ID of folder to be selected</param>
		/// <returns>true if operation was successfull, false otherwise</returns>
		private bool GotoFolder(int diskID, int folderID)
		{
			bool res = false;
			// A folderID of 0 or less selects the disk node itself. That branch returns false even
			// when the node is found, so true means only that a folder node was selected.
			if (folderID > 0)
			{
				TreeNode folderNode = GetFolderNode(diskID, folderID);
				res = folderNode != null;
				if (res)
					treeDisks.SelectedNode = folderNode;
			}
			else
			{
				TreeNode diskNode = GetDiskNode(diskID);
				if (diskNode != null)
					treeDisks.SelectedNode = diskNode;
			}
			return res;
		}
		#endregion
	}
}
