/*
 * Handles the main window's menu, tray, tree, grid and keyboard events for the disk catalogue.
 * Most command handlers first call ChLc, then open a modal dialog with the user's appearance
 * settings applied, and afterwards refresh whatever the dialog could have changed: the attributes
 * panel, the disk properties control, the category filter or the tree. The handlers share the
 * selection state kept in SelectedDisk, SelectedFolder, SelectedFile and treeDisks.SelectedNode,
 * and the cached datasets in DataCache.Cache. Which disks appear is decided by combining the
 * filter control's user and category choice with ownership, the public sharing flag and the
 * dsSharing share list. Two static handlers show an error form for unhandled exceptions unless
 * isExpired is set.
 */
namespace DiskCatalogue
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using System.Data;
	using System.Security.Cryptography;
	using System.Text;
	using System.Diagnostics;
	using System.IO;
	using System.Resources;
	using System.Threading;
	using System.Runtime.Remoting.Channels;
	using System.Runtime.Remoting.Channels.Tcp;

	using DiskCatalogue.Common;
	using DiskCatalogue.Controls;

	/// <summary>
	/// Main Form
	/// </summary>
	public partial class frmMain: System.Windows.Forms.Form
	{
		/// <summary>
		/// When true, both static unhandled-exception handlers below skip showing the error form;
		/// nothing in this part of the class sets it.
		/// </summary>
		internal static bool isExpired = false;

		/// <summary>
		/// Tag object of top-level disk nodes in treeDisks, pairing the disk row with its root
		/// folder row; child nodes carry a Folder row directly as their Tag, which is how the
		/// handlers tell the two levels apart.
		/// </summary>
		private class RootNodeData
		{
			public DiskCatalogue.Common.DisksData.Disk disk = null;
			/// <summary>
			/// May be null. The listing update returns early in that case, and it is replaced with
			/// the freshly merged root folder after an update.
			/// </summary>
			public DiskCatalogue.Common.DisksData.Folder rootFolder = null;

			public RootNodeData(DiskCatalogue.Common.DisksData.Disk disk, DiskCatalogue.Common.DisksData.Folder rootFolder)
			{
				this.disk = disk;
				this.rootFolder = rootFolder;
			}
		}

		/// <summary>
		/// Expects a node to be selected. A top-level node edits the selected disk's attributes,
		/// and any deeper node edits the attributes of the folder held in its Tag.
		/// </summary>
		private void pmenuTreeCustomAttrs_Click(object sender, System.EventArgs e)
		{
			// Automatic registration
			ChLc();

			if (treeDisks.SelectedNode.Parent == null)
			{
				RootNodeData data = (RootNodeData)treeDisks.SelectedNode.Tag;
				// A disk node whose pair has no disk row opens nothing; the dialog is given
				// this.SelectedDisk rather than data.disk.
				if (data.disk != null)
				{
					using (frmCustomAttributes frm = new frmCustomAttributes(this.DataAccessor, this.SelectedDisk, filtersManager))
					{
						UserConfig.AppearanceSettings.ApplyAppearance(frm);
						frm.ShowDialog(this);
						// Only the disk slot of ShowAttributes is filled, so the panel shows the
						// re-read disk attributes after the dialog closes, whatever its result.
						this.ShowAttributes(this.SelectedDisk.GetDiskAttributes(), null, null);
					}
				}
			}
			else
			{
				// Below the root, the Tag is the Folder row itself, so the cast relies on
				// PopulateFoldersTree storing folders that way.
				DiskCatalogue.Common.DisksData.Folder folder = (DiskCatalogue.Common.DisksData.Folder)treeDisks.SelectedNode.Tag;
				if (folder != null)
				{
					using (frmCustomAttributes frm = new frmCustomAttributes(this.DataAccessor, folder, filtersManager))
					{
						UserConfig.AppearanceSettings.ApplyAppearance(frm);
						frm.ShowDialog();
						this.ShowAttributes(null, folder.GetFolderAttributes(), null);
					}
				}
			}
		}
		private void pmenuFileCustomAttrs_Click(object sender, System.EventArgs e)
		{
			// Automatic registration
			ChLc();

			if (SelectedFile != null)
			{
				using (frmCustomAttributes frm = new frmCustomAttributes(this.DataAccessor, SelectedFile, filtersManager))
				{
					UserConfig.AppearanceSettings.ApplyAppearance(frm);
					frm.ShowDialog(this);
					// The attributes are re-read from the file row after the dialog so edits made
					// in it are shown.
					this.ShowAttributes(null, null, SelectedFile.GetFileAttributes());
				}
			}
		}
		private void pmnuTray_Popup(object sender, System.EventArgs e)
		{
			// Exactly one of Minimize and Restore is visible, chosen by the current window state.
			pmnuTrayMinimize.Visible = this.WindowState != FormWindowState.Minimized;
			pmnuTrayRestore.Visible = !pmnuTrayMinimize.Visible;
			// All three tray commands are disabled while the form cannot take focus, such as while
			// it is disabled by an open modal dialog.
			pmnuTrayMinimize.Enabled = this.CanFocus;
			pmnuTrayRestore.Enabled = this.CanFocus;
			pmnuTrayExit.Enabled = this.CanFocus;
		}

		private void pmnuTrayMinimize_Click(object sender, System.EventArgs e)
		{
			// Automatic registration
			ChLc();

			if (this.CanFocus)
			{
				this.WindowState = FormWindowState.Minimized;
			}
		}

		private void mnuFileSharing_Click(object sender, System.EventArgs e)
		{
			// Automatic registration
			ChLc();

			// No disk selected, or a disk owned by another user, means the command silently does
			// nothing.
			if (this.SelectedDisk != null)
			{
				// Only the owner of the disk can manage sharings
				if (this.SelectedDisk.UserID == DataCache.Cache.LoggedInUser.UserID)
				{
					using (frmDiskSharing frm = new frmDiskSharing(this.DataAccessor, this.SelectedDisk))
					{
						UserConfig.AppearanceSettings.ApplyAppearance(frm);
						frm.ShowDialog(this);
					}
				}
			}
		}
		private void pmenuTreeSharing_Click(object sender, System.EventArgs e)
		{
			// Automatic registration
			ChLc();

			// Raising the menu item's Click reuses its owner check, so ChLc runs a second time
			// through mnuFileSharing_Click.
			mnuFileSharing.PerformClick();
		}
		private void treeDisks_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			const MouseButtons RightButton = System.Windows.Forms.MouseButtons.Right;

			if (e.Button == RightButton)
			{
				// Right-clicking selects the node under the pointer so context menu commands act
				// on it; clicking empty space gives null, which clears the selection.
				TreeNode node = treeDisks.GetNodeAt(e.X, e.Y);
				if (treeDisks.SelectedNode != node)
				{
					treeDisks.SelectedNode = node;
				}
			}
		}

		private void mnuToolsManageCategories_Click(object sender, System.EventArgs e)
		{
			// Automatic registration
			ChLc();

			using (frmManageCategories frm = new frmManageCategories(this.DataAccessor))
			{
				UserConfig.AppearanceSettings.ApplyAppearance(frm);
				// The views and the cache are only touched when the dialog returns OK; cancelling
				// leaves them as they were.
				if (frm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					if (this.diskPropsCtrl != null)
					{
						this.diskPropsCtrl.SetDisk(DataAccessor, this.SelectedDisk);
					}
					if (this.diskFiltersCtrl != null)
					{
						this.diskFiltersCtrl.RebindCategories();
					}

					// Remove links of deleted categories from cache
					DiskCatalogue.Common.DiskCategoriesData dsDiskCategories = DataCache.Cache.DiskCategories;
					if (dsDiskCategories != null)
					{
						DiskCatalogue.Common.CategoriesData dsCategories = DataCache.Cache.Categories;
						if (dsCategories != null)
						{
							// Accepting first turns every link row Unchanged, so Delete below only
							// marks rows Deleted instead of removing Added rows from the
							// collection while it is being enumerated.
							DataCache.Cache.DiskCategories.AcceptChanges();

							foreach (DiskCatalogue.Common.DiskCategoriesData.DiskCategory row in DataCache.Cache.DiskCategories.DiskCategories)
							{
								// A link is stale when its CategoryID is no longer in the cached
								// categories; for example a link to category 5 is dropped after
								// category 5 was deleted in the dialog.
								if (dsCategories.Categories.FindByCategoryID(row.CategoryID) == null)
								{
									row.Delete();
								}
							}

							// The second AcceptChanges physically removes the rows marked Deleted
							// above.
							DataCache.Cache.DiskCategories.AcceptChanges();
						}
					}
				}
			}
		}

		private void diskFiltersCtrl_CategoryChanged(object sender, ctlDiskFilters.FilterChangedEventArgs e)
		{
			// Category changes rebind with both flags false, while owner changes below use the
			// parameterless overload.
			this.BindTree(false, false);
		}

		private void diskFiltersCtrl_OwnerChanged(object sender, ctlDiskFilters.FilterChangedEventArgs e)
		{
			this.BindTree();
		}

		/// <summary>
		/// Returns true if disk should be visible in disks tree
		/// </summary>
		private bool ConformsToDiskFilters(DiskCatalogue.Common.DisksData.Disk disk)
		{
			// The user filter is checked first. Then "all categories" passes every disk,
			// "uncategorized" passes disks with no cached category links, and a specific category
			// needs a link row for the pair. For example, disk 7 owned by user 3, with user 3 and
			// category 5 selected, shows only if DiskCategories holds the row (7, 5).
			bool passUserFilter = diskFiltersCtrl.IsAllUsersSelected || (diskFiltersCtrl.SelectedUser == disk.UserID);
			if (!passUserFilter)
			{
				return false;
			}

			if (diskFiltersCtrl.IsAllCategoriesSelected)
			{
				return true;
			}
			else if (diskFiltersCtrl.IsUncategorizedSelected)
			{
				DiskCategoriesData.DiskCategory[] diskCategoryIDs = DataCache.GetDiskCategories(disk.DiskID);
				return (diskCategoryIDs.Length == 0);
			}
			else
			{
				return DataCache.Cache.DiskCategories.DiskCategories.FindByDiskIDCategoryID(disk.DiskID, diskFiltersCtrl.SelectedCategory) != null;
			}
		}

		/// <summary>
		/// A disk is visible to its owner, to everyone when the Public bit is set in its sharing
		/// flags, and otherwise only to users that have a share row for (userID, diskID). When
		/// dsSharing is null, only the first two cases can grant visibility.
		/// </summary>
		private bool IsDiskVisibleToUser(int diskID, int diskOwner, int diskSharingFlags, int userID)
		{
			if (userID == diskOwner)
			{
				return true;
			}
			
			// If the disk is public it's visible
			if ((diskSharingFlags & (int)DiskSharingFlags.Public) != 0)
			{
				return true;
			}

			// If logged user is in sharing list and sharing is granted than disk is visible
			return this.dsSharing != null && this.dsSharing.DiskShares.FindByUserIDDiskID(userID, diskID) != null;
		}
		private bool IsDiskVisibleToUser(DiskCatalogue.Common.DisksData.Disk disk, int userID)
		{
			// A null SharingFlags column counts as 0, so such a disk is visible only to its owner
			// or through the share list.
			return this.IsDiskVisibleToUser(disk.DiskID, disk.UserID, disk.IsSharingFlagsNull() ? 0 : disk.SharingFlags, userID);
		}

		private void mnuFileOpen_Click(object sender, System.EventArgs e)
		{
			// Automatic registration
			ChLc();

			// Builds the path from the disk root, the folder's full name and the file name, and
			// launches it through the shell only when it both exists and can be reached.
			Common.DisksData.File file = this.GetSelectedFile();
			if (file != null)
			{
				// By default filename is relative to this disk's root
				string selectedFilename = MiscFunc.FormatFileName(file.Folder.Disk.DiskRoot, file.Folder.FullName, file.Name);

				bool flgFileExists = File.Exists(selectedFilename);
				bool flgFilePresent = flgFileExists;

				// The try is the body of the if, so the probe and its catch clauses run only when
				// File.Exists returned false. If the probe does not throw, the file is reported as
				// missing below.
				if (!flgFileExists) try
				{
					File.GetCreationTime(selectedFilename);
				}
				catch (System.UnauthorizedAccessException)
				{
					// UnauthorizedAccessException can be raised by check for existance in NET framework 1.0 instead of returning false
					flgFileExists = true; // To ignore the following if (!flgFileExists) block
					flgFilePresent = false; // apparently the file is not ready to be used
					// The connection to the file's directory is cancelled and then re-added with
					// CONNECT_INTERACTIVE | CONNECT_PROMPT (0x08 | 0x10 = 0x18), so the user can
					// be asked for access. An error code of 0 means success.
					WNet wnet = new WNet();
					const uint CONNECT_INTERACTIVE = 0x00000008;
					const uint CONNECT_PROMPT = 0x00000010;
					const uint FLAGS = CONNECT_INTERACTIVE | CONNECT_PROMPT;

					string drive = Path.GetDirectoryName(selectedFilename);
					wnet.CancelConnection(drive, 0, false);
					uint err = wnet.AddConnection(this.Handle, string.Empty, drive, null, null, FLAGS);
					const uint ERROR_CANCELLED = 1223; // The operation was canceled by the user. 
					if (err != 0)
					{
						// A cancelled prompt is reported as access denied; any other error code
						// shows WNet's own error text.
						if (err == ERROR_CANCELLED)
						{
							this.ShowErrorWithHelp(UserConfig.Resources.GetString("messages.AccessIsDenied"), string.Empty, "/Errors/AccessDeined.htm");
						}
						else
						{
							this.ShowErrorWithHelp(wnet.LastError, string.Empty, "/Errors/FileAccessError.htm");
						}
					}
					else try
					{
						// After a successful connection the probe is repeated; only if it passes
						// does the file count as present and get opened.
						File.GetCreationTime(selectedFilename);
						flgFilePresent = true;
					}
					catch (System.UnauthorizedAccessException)
					{
						this.ShowErrorWithHelp(UserConfig.Resources.GetString("messages.AccessIsDenied"), string.Empty, "/Errors/AccessDeined.htm");
					}
					catch (System.Exception ex)
					{
						this.ShowErrorWithHelp(ex.Message, string.Empty, "/Errors/FileAccessError.htm");
					}
				}
				catch (System.Exception)
				{
					// Any other probe failure is treated as the file not existing.
					flgFileExists = false;
				}

				// Outcomes: the file exists, or it is reachable after reconnecting, and is opened;
				// access failed and an error was already shown, so nothing more happens; or it is
				// missing and the not-found message is shown.
				if (flgFileExists && flgFilePresent)
				{
					System.Diagnostics.ProcessStartInfo psiProcInfo = new ProcessStartInfo(selectedFilename);
					psiProcInfo.UseShellExecute = true;

					// Shellexecute dictates the value of the working folder if the given folder name is "empty"
					psiProcInfo.WorkingDirectory = Path.GetDirectoryName(selectedFilename);

					try
					{
						System.Diagnostics.Process proc = System.Diagnostics.Process.Start(psiProcInfo);
						if (proc != null)
						{
							try
							{
								// Waits at most 5000 ms for the started program to become idle,
								// then Close releases the process handle without ending the
								// program.
								proc.WaitForInputIdle(5000);
							}
							finally
							{
								proc.Close();
								proc = null;
							}
						}
					}
					catch (System.Exception ex)
					{
						MiscFunc.ShowError(this, ex.Message, false);
					}
				}
				else if (!flgFileExists)
				{
					this.ShowErrorWithHelp(string.Format(UserConfig.Resources.GetString("messages.TheFileDoesNotExist"), selectedFilename), string.Empty, "/Errors/FileDoesNotExist.htm");
				}
			}
		}
		
		private void mnuFileChangePersonalInfo_Click(object sender, System.EventArgs e)
		{
			if (this.DataAccessor != null)
			{
				Common.UsersData.User user = DataCache.Cache.LoggedInUser;
				using (frmChangePersonalInfo frm = new frmChangePersonalInfo())
				{
					UserConfig.AppearanceSettings.ApplyAppearance(frm);
					// The dialog edits the cached logged-in user row, passed by ref.
					if (frm.ShowDialog(this, ref user) == DialogResult.OK)
					{
						// The whole UsersData dataset that owns the row is sent for update. On
						// failure RejectChanges rolls the edits back in the cache before
						// CheckError reports the error code.
						DiskCatalogue.Common.UsersData usrData = (DiskCatalogue.Common.UsersData)user.Table.DataSet;
						DiskCatalogue.Common.ErrorCodes err = this.DataAccessor.UpdateUsers(ref usrData);
						if (err != ErrorCodes.Success)
						{
							usrData.RejectChanges();
							CheckError(err);
						}
					}
				}
			}
		}
		
		private void mnuViewDatabaseStats_Click(object sender, System.EventArgs e)
		{
			// Automatic registration
			ChLc();

			using (frmStatistics frm = new frmStatistics(this.DataAccessor))
			{
				UserConfig.AppearanceSettings.ApplyAppearance(frm);
				frm.ShowDialog(this);
			}
		}

		private void mnuFileOpenConnection_Click(object sender, System.EventArgs e)
		{
			// Automatic registration
			ChLc();

			using (OpenFileDialog openDlg = new OpenFileDialog())
			{
				openDlg.Filter = UserConfig.Resources.GetString("frmMain.ConnectionInfoFilter");
				if (openDlg.ShowDialog(this) == DialogResult.OK)
				{
					try
					{
						using (Stream fs = openDlg.OpenFile())
						{
							ConnectionInfo connInfo = new ConnectionInfo();
							// When the file cannot be loaded, LoadFromStream returns false and
							// nothing further happens.
							if (connInfo.LoadFromStream(fs))
							{
								string connStr = connInfo.ConnectionString;
								string secretKey = connInfo.SecretKey;
								UserConfig.DataProviderRecord providerRec = connInfo.ProviderRecord;

								// Prevent problems with connecting via local machine
								Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
								IDataAccessor dataAccessor = DataInterface.GetNewDataAccessorInstance(this, providerRec, true);
								if (dataAccessor != null)
								{
									// The connection string is assigned only to a local accessor;
									// a remote object is left with its own settings before login.
									if (!RemotingRoutines.IsRemoteObject(dataAccessor))
									{
										dataAccessor.ConnectionString = connStr;
									}

									LoginDataAccessor(dataAccessor, providerRec);
								}
							}
						}
					}
					catch (System.Exception ex)
					{
						MiscFunc.ShowError(this, ex.Message, false);
					}
				}
			}
		}

		private void mnuFileSaveConnection_Click(object sender, System.EventArgs e)
		{
			// Automatic registration
			ChLc();

			using (SaveFileDialog saveDlg = new SaveFileDialog())
			{
				saveDlg.Filter = UserConfig.Resources.GetString("frmMain.ConnectionInfoFilter");
				if (saveDlg.ShowDialog(this) == DialogResult.OK)
				{
					string secretKey = string.Empty;
					DialogResult res = DialogResult.Yes;
					System.Windows.Forms.HelpNavigator helpNavigator;
					string helpKeyword;
					// The form's current help navigator and keyword are saved so the prompt can
					// show its own help topic, and the finally block restores them even if the
					// prompt throws.
					UserConfig.GetHelpParamsFor(this, out helpNavigator, out helpKeyword);
					UserConfig.EnableHelpFor(this, HelpNavigator.Topic, "/Errors/ProtectWithSecretKey.htm");
					try
					{
						res = MiscFunc.ShowYesNo(this, UserConfig.Resources.GetString("frmMain.UseSecretKeyPrompt"), MessageBoxDefaultButton.Button1, true);
					}
					finally
					{
						UserConfig.EnableHelpFor(this, helpNavigator, helpKeyword);
					}

					#region Switch Statement
					// Yes asks for a secret key and continues only if that dialog returns OK; No
					// continues with an empty key; any other answer cancels the save.
					switch (res)
					{
						case System.Windows.Forms.DialogResult.Yes:
							using (frmSecretKey frm = new frmSecretKey())
							{
								UserConfig.AppearanceSettings.ApplyAppearance(frm);
								res = frm.ShowDialog();
								if (res == DialogResult.OK)
								{
									secretKey = frm.SecretKey;
								}
							}
							break;
						case System.Windows.Forms.DialogResult.No:
							res = DialogResult.OK;
							break;
						default:
							res = DialogResult.Cancel;
							break;
					} 
					#endregion

					if (res == DialogResult.OK)
					{
						try
						{
							using (Stream fs = saveDlg.OpenFile())
							{
								ConnectionInfo connInfo = new ConnectionInfo();
								// Saves the active connection string, the chosen key (possibly
								// empty) and the active data provider.
								connInfo.ConnectionString = Config.ActiveConnectionString;
								connInfo.SecretKey = secretKey;
								connInfo.ProviderRecord = Config.ActiveDataProvider;
								connInfo.SaveToStream(fs);
								MiscFunc.ShowInfo(this, string.Format(UserConfig.Resources.GetString("frmMain.ConnectionInfoSavedText"), saveDlg.FileName), UserConfig.Resources.GetString("frmMain.ConnectionInfoSavedCaption"), false);
							}
						}
						catch (System.Exception ex)
						{
							MiscFunc.ShowError(this, ex.Message, false);
						}
					}
				}
			}
		}

		private void mnuHelpIndex_Click(object sender, System.EventArgs e)
		{
			UserConfig.ShowHelp(this);
		}

		private void duplicatesCtrl_SelectedFileChanged(object sender, ctlDuplicateFiles.FileChangedEventArgs e)
		{
			// Selecting a duplicate navigates the tree and the file grid to that file by its disk,
			// folder and file IDs.
			GotoFile(e.Row.DiskID, e.Row.FolderID, e.Row.FileID);
		}

		private void duplicatesCtrl_SearchFileFilter(object sender, ctlDuplicateFiles.FileFilterEventArgs e)
		{
			// Administrators see every duplicate row; other users only see rows on disks that
			// IsDiskVisibleToUser allows for the logged-in user.
			bool isVisibleToUser = MiscFunc.IsUserInAdminRole || IsDiskVisibleToUser(e.Row.DiskID, e.Row.UserID, e.Row.DiskSharingFlags, DataCache.Cache.LoggedInUser.UserID);
			e.IgnoreRow = !isVisibleToUser;
		}

		/// <summary>
		/// Reads a column from a DataRow or DataRowView by name and returns defValue when the item
		/// is null, is of any other type, or has no such column.
		/// </summary>
		private object GetItemValue(object item, string fieldName, object defValue)
		{
			object res = defValue;
			if (item != null)
			{
				if (item is DataRow)
				{
					if ((item as DataRow).Table.Columns.Contains(fieldName))
					{
						res = (item as DataRow)[fieldName];
					}
				}
				else if (item is DataRowView)
				{
					if ((item as DataRowView).Row.Table.Columns.Contains(fieldName))
					{
						res = (item as DataRowView)[fieldName];
					}
				}
			}
			return res;
		}

		private void dgFileTypeImage_OnPaintRow(object sender, DataGridImageColumn.PaintRowEventArgs e)
		{
			string fileType = MiscFunc.SafeToString(GetItemValue(e.Item, FileTypeFieldName, string.Empty), string.Empty);
			// Icons are looked up by lower-case file type; when there is no entry, the index is
			// -1.
			ShellFileInfos.FileInfoItem fI = ShellFileInfos.Infos[fileType.ToLower()];
			e.ImageIndex = fI != null ? fI.ImageIndex : -1;
		}

		private void grdSearchResults_MouseMove(object sender, MouseEventArgs e)
		{
			// Each mouse move over the grid resets the icon column to IconColumnWidth, so resizing
			// it by hand does not last.
			if (this.dgSearchIcon.Width != IconColumnWidth)
			{
				this.dgSearchIcon.Width = IconColumnWidth;
			}
		}

		private void dgSearchIcon_OnPaintRow(object sender, DataGridImageColumn.PaintRowEventArgs e)
		{
			string fileType = MiscFunc.SafeToString(GetItemValue(e.Item, FileTypeFieldName, string.Empty), string.Empty);
			// A row counts as a folder when its FileID converts to 0. When the column is absent,
			// GetItemValue supplies string.Empty, which is passed with the fallback 0, so such
			// rows also get the folder icon.
			bool isFolder = MiscFunc.Str2IntDef(GetItemValue(e.Item, FileIDFieldName, string.Empty), 0) == 0;

			ShellFileInfos.FileInfoItem fI = isFolder ? ShellFileInfos.Infos.GetFolderInfoItem() : ShellFileInfos.Infos[fileType.ToLower()];
			e.ImageIndex = fI != null ? fI.ImageIndex : -1;
		}
		private void grdFiles_DataSourceChanged(object sender, System.EventArgs e)
		{
			// Show file type names when the files table provides them
			if (this.grdFiles.DataSource == this.dsDisks.Files)
			{
				// The file type column switches to the type-name field only when the files table
				// is bound and has that column; otherwise its mapping is left unchanged.
				if (this.dsDisks.Files.Columns.Contains(FileTypeNameFieldName))
				{
					this.dgTextBoxFileType.MappingName = FileTypeNameFieldName;
				}
			}
		}
		private void grdFiles_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Insert) && (SelectedFile != null) && e.Modifiers == Keys.Control)
			{
				// Ctrl+Insert copies only the file's name, without its path.
				Clipboard.SetDataObject(SelectedFile.Name, true);
				e.Handled = true;
			}
		}

		private void treeDisks_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Insert && SelectedFolder != null)
			{
				if (e.Modifiers == Keys.Control)
				{
					// Ctrl+Insert copies the folder path built from the disk root and the folder's
					// full name with an empty file part.
					Clipboard.SetDataObject(MiscFunc.FormatFileName(SelectedDisk.DiskRoot, MiscFunc.SafeToString(SelectedFolder.FullName, string.Empty), string.Empty), true);
					e.Handled = true;
					return;
				}
			}
			else if (e.KeyCode == Keys.F5 && e.Modifiers == Keys.None)
			{
				// F5 records the current disk, folder and file IDs (0 when nothing is selected),
				// rebinds the tree and then navigates back to them.
				int diskID = SelectedDisk != null ? SelectedDisk.DiskID : 0;
				int folderID = SelectedFolder != null ? SelectedFolder.FolderID : 0;
				int fileID = SelectedFile != null ? SelectedFile.FileID : 0;
				this.BindTree(false, true);
				GotoFile(diskID, folderID, fileID);
			}
		}

		private void grdSearchResults_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Insert && grdSearchResults.CurrentRowIndex > -1 && e.Modifiers == Keys.Control)
			{
				// The grid's current row index is resolved through Results.DefaultView.
				Common.SearchResults.Result rowView = (Common.SearchResults.Result)((DataRowView)dsSearchResults.Results.DefaultView[grdSearchResults.CurrentRowIndex]).Row;
				if (rowView != null)
				{
					// The copied path has an empty root, so it consists only of the folder's full
					// name and the file name.
					Clipboard.SetDataObject(MiscFunc.FormatFileName(string.Empty, MiscFunc.SafeToString(rowView.FolderFullName, string.Empty), MiscFunc.SafeToString(rowView.FileName, string.Empty)), true);
					e.Handled = true;
				}
			}
		}

		private void mnuFileUpdateListing_Click(object sender, System.EventArgs e)
		{
			// Automatic registration
			ChLc();

			if (SelectedDisk != null)
			{
				TreeNode selectedNode = this.treeDisks.SelectedNode;
				// The disk node is the selected node when a disk is selected; otherwise it is
				// looked up by the selected disk's ID.
				TreeNode diskNode = IsDiskSelected ? selectedNode : this.GetDiskNode(SelectedDisk.DiskID);
				RootNodeData diskNodeData = (RootNodeData)diskNode.Tag;
				// A disk without a root folder (none stored, or not read) has nothing to update.
				if (diskNodeData.rootFolder == null) return;
				// The update covers the selected folder, or the whole disk from its root when no
				// folder is selected.
				DiskCatalogue.Common.DisksData.Folder folder = SelectedFolder == null ? diskNodeData.rootFolder : SelectedFolder;

				// Both IDs are kept because the tree is rebuilt below: the root ID finds the new
				// root row and the selected ID restores the selection.
				int prevDiskRootID = diskNodeData.rootFolder.FolderID;
				int selectedFolderID = folder.FolderID;

				using (frmUpdateDisk frm = new frmUpdateDisk(this.DataAccessor, SelectedDisk, folder))
				{
					UserConfig.AppearanceSettings.ApplyAppearance(frm);
					DiskCatalogue.Common.DisksData dsDiskUpdates = null;
					if (frm.ShowDialog(this, out dsDiskUpdates) == DialogResult.OK)
					{
						// Clear useless data (to speed up the process)
						dsDiskUpdates.DiskAttributes.Clear();
						// File and attribute rows are discarded, so only the updated folder rows
						// are merged into dsDisks.
						dsDiskUpdates.FolderAttributes.Clear();
						dsDiskUpdates.FileAttributes.Clear();
						dsDiskUpdates.Files.Clear();
						dsDiskUpdates.AcceptChanges();

						// The old folder subtree is removed from dsDisks and the disk node's
						// children are cleared before merging, so the tree is rebuilt from the
						// updated data alone.
						MiscFunc.DeleteFolder(diskNodeData.rootFolder, true, true);
						diskNodeData.rootFolder = null;
						diskNode.Nodes.Clear();
						dsDisks.Merge(dsDiskUpdates.Folders, false, MissingSchemaAction.AddWithKey);
						// Do not affect changes made in UI layer
						try
						{
							// Accepting commits the merged and deleted rows;
							// RowNotInTableException is ignored here.
							dsDisks.AcceptChanges();
						}
						catch (System.Data.RowNotInTableException)
						{
						}

						// Cancel selected node
						treeDisks.SelectedNode = null;
						// The selection is cleared first so that no handler works on rows that
						// were just deleted.
						SelectedDisk = null;
						SelectedFolder = null;
						DiskCatalogue.Common.DisksData.Folder newRootFolder = dsDisks.Folders.FindByFolderID(prevDiskRootID);
						// The new root is found by the previous root's FolderID. If the merge does
						// not contain that ID, rootFolder becomes null and later updates of this
						// disk return early.
						diskNodeData.rootFolder = newRootFolder;
						PopulateFoldersTree(diskNode, newRootFolder);
						
						// Try to reselect node
						if (prevDiskRootID != selectedFolderID)
						{
							// A previously selected subfolder is reselected only if it still
							// exists; the disk node is the fallback, so the root or a vanished
							// folder ends with the disk node selected.
							treeDisks.SelectedNode = FindFolderNode(diskNode, selectedFolderID);
						}
						else
						{
							treeDisks.SelectedNode = null;
						}

						// Ensure some node is selected
						if (treeDisks.SelectedNode == null)
						{
							treeDisks.SelectedNode = diskNode;
						}
					}
				}
			}
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// Every exception raised while reporting is swallowed so the handler itself never
			// throws; unlike the thread handler, it does not log.
			try
			{
				if (!frmMain.isExpired)
				{
					using (frmUnhandledError frm = new frmUnhandledError())
					{
						frm.ShowError(sender, e);
					}
				}
			}
			catch (System.Exception)
			{
			}
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			try
			{
				// Exceptions on the UI thread are logged before the error form is shown, so they
				// are recorded even when isExpired suppresses the form.
				frmMain.Log.error(e.Exception);
				if (!frmMain.isExpired)
				{
					using (frmUnhandledError frm = new frmUnhandledError())
					{
						frm.ShowError(sender, e);
					}
				}
			}
			catch (System.Exception)
			{
			}
		}

		private void mnuToolsManageContacts_Click(object sender, System.EventArgs e)
		{
			// Automatic registration
			ChLc();

			using (frmManageContacts frm = new frmManageContacts(this.DataAccessor, false, null))
			{
				UserConfig.AppearanceSettings.ApplyAppearance(frm);
				frm.ShowDialog(this);
				// The disk properties are refreshed whatever the dialog returned, since contacts
				// shown there may have changed.
				if (this.diskPropsCtrl != null)
				{
					this.diskPropsCtrl.SetDisk(DataAccessor, this.SelectedDisk);
				}
			}
		}
		
		private void mnuViewLentOutDisks_Click(object sender, System.EventArgs e)
		{
			// Automatic registration
			ChLc();

			using (frmLentOutDisks frm = new frmLentOutDisks(this.DataAccessor, this.dsDisks))
			{
				UserConfig.AppearanceSettings.ApplyAppearance(frm);
				// The properties refresh is skipped only when the dialog returns Ignore.
				if (frm.ShowDialog(this, true) != DialogResult.Ignore)
				{
					if (this.diskPropsCtrl != null)
					{
						this.diskPropsCtrl.SetDisk(DataAccessor, this.SelectedDisk);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds parenItem's submenus from the enabled attribute filters. Menu items come from
		/// the file, disk or folder variant depending on whether the file grid has focus and
		/// whether a disk is selected.
		/// </summary>
		private void PopulateFilterMenus(System.Windows.Forms.MenuItem parenItem)
		{
			// Remove old items
			parenItem.MenuItems.Clear();
			
			// Accept all changes for later overal check for this changes
			dsDisks.AcceptChanges();

			Hashtable enabledFilters = DataCache.Cache.EnabledFilters;
			foreach (IAttributeFilter attrFilter in enabledFilters.Keys)
			{
				try
				{
					// Each enabled filter maps to its FilterRecord array. Hashtable order is not
					// fixed, so the order of the submenus is not fixed either.
					FilterRecord[] filterRecs = (FilterRecord[])enabledFilters[attrFilter];

					// It should be performed depending on what was clicked
					MenuItem[] menuItems = this.grdFiles.ContainsFocus ? attrFilter.GetFileMenus(filterRecs, SelectedFile) : (this.IsDiskSelected ? attrFilter.GetDiskMenus(filterRecs, SelectedDisk) : attrFilter.GetFolderMenus(filterRecs, SelectedFolder));
		
					if (menuItems != null && menuItems.Length > 0)
					{
						foreach (MenuItem menuItem in menuItems)
						{
							// Every plugin item is routed to the one shared click handler.
							menuItem.Click += new EventHandler(pmnu_FilterItem_Click);
						}
						parenItem.MenuItems.Add(attrFilter.LocalizedFilterName, menuItems);
					}
				}
				catch (Exception)
				{
				}
			}
			
			// Plugin commands are enabled only if there is at least one command
			parenItem.Enabled = parenItem.MenuItems.Count > 0;
		}

		private void frmMain_MenuStart(object sender, System.EventArgs e)
		{
			// Plugin commands are rebuilt each time the menu opens, and only when
			// mnuFileDeleteDisk is enabled; otherwise the cleared menu ends up disabled.
			mnuViewPluginCommands.MenuItems.Clear();
			if (this.mnuFileDeleteDisk.Enabled)
			{
				PopulateFilterMenus(mnuViewPluginCommands);
			}
			this.mnuViewPluginCommands.Enabled = this.mnuViewPluginCommands.MenuItems.Count > 0;
		}

		private void mnuHelpRegistration_Click(object sender, System.EventArgs e)
		{
			using(fLc frm = new fLc())
			{
				// ChLc runs again after the dialog closes.
				frm.ShowDialog(this);
				ChLc();
			}
		}

		private void tmrLc_Tick(object sender, System.EventArgs e)
		{
			// The timer is stopped while the message box is open so ticks cannot pile up behind
			// it, then restarted with the longer interval, 10,800,000 ms.
			tmrLc.Enabled = false;

			MiscFunc.MsgBox(this, string.Format(UserConfig.Resources.GetString("frmMain.msgLc"), trialDaysLeft), UserConfig.Resources.GetString("frmMain.msgLcCap"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, false);

			tmrLc.Interval = 10800000; // Every 3 hours more
			tmrLc.Enabled = true;
		}
	}
}
