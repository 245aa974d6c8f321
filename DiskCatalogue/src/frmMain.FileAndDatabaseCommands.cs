/*
 * Handles the main form's file, database, view and toolbar commands for the disk catalogue: adding
 * a disk, showing disk, folder and file properties, deleting items, creating or opening a
 * database, logging in, and toggling panes. The commands share the form's `dsDisks` data set and
 * the current `DataAccessor`; edits go into `dsDisks` and are then passed to
 * `DataAccessor.UpdateDisks`, and `RejectChanges` restores the set when that update fails. When
 * the accessor is a remote object, changes are also accepted locally after an update, and some
 * operations are refused. Switching databases creates a new accessor, logs in through `Login`,
 * releases the old accessor and rebinds the tree. Most handlers start with `ChLc` and end with
 * `CheckControls`.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Diagnostics;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Threading;
using System.Security.Principal;
using System.IO;
using DiskCatalogue.Common;
using Disk = DiskCatalogue.Common.DisksData.Disk;
using Folder = DiskCatalogue.Common.DisksData.Folder;
using File = DiskCatalogue.Common.DisksData.File;


namespace DiskCatalogue
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Keeps the item-visibility flags of the view menu in step when the property pane's active
		/// page changes.
		/// </summary>
		private void PropTabs_ActivePageChanged(object sender, System.EventArgs e)
		{
			SetPropsPaneChecks();
		}

		private void PropTabs_VisibleChanged(object sender, System.EventArgs e)
		{
			SetPropsPaneChecks();
		}

		private void mnuViewSearchPane_Click(object sender, System.EventArgs e)
		{
			ChLc();

			// The menu item's current check state is inverted: an unchecked item means the pane
			// should be shown. Showing a page also docks the tab host.
			bool async = !((sender as MenuItem).Checked);
			if(async)
			{
				searchTabs.DisplayPage(searchPage);
				searchTabs.IsFloating = false;
			}
			else
			{
				searchTabs.HidePages();
			}
			// Focus is moved only if the tab host really ended up visible.
			if(searchTabs.IsVisible)
			{
				edtSearch.Focus();
			}
		}

		private void mnuViewDuplicatesPane_Click(object sender, System.EventArgs e)
		{
			ChLc();

			bool async = !((sender as MenuItem).Checked);
			if(async)
			{
				searchTabs.DisplayPage(duplicatesPage);
				searchTabs.IsFloating = false;
			}
			else
			{
				searchTabs.HidePages();
			}
			if(searchTabs.IsVisible)
			{
				duplicatesCtrl.Focus();
			}
		}

		private void mnuFileAddDisk_Click(object sender, System.EventArgs e)
		{			
			// `ShowDialog` returns the scanned disk as a `DisksData` set through an out parameter.
			using(frmAddDisk dlgAdd = new frmAddDisk(DataAccessor))
			{
				ChLc();

				UserConfig.AppearanceSettings.ApplyAppearance(dlgAdd);

				DisksData ds = null;
				// A scan is kept only if it produced at least one disk and the first disk passes
				// the active disk filters; otherwise nothing is merged.
				if(dlgAdd.ShowDialog(this, out ds)==System.Windows.Forms.DialogResult.OK
					&& ds != null && ds.Disks.Count > 0 && ConformsToDiskFilters(ds.Disks[0]))
				{
					// Folder attributes, file attributes and file rows are dropped before merging,
					// so only the disk, folder and other tables of the scan enter `dsDisks`. The
					// grid's files are loaded separately.
					ds.FolderAttributes.Clear();
					ds.FileAttributes.Clear();
					ds.Files.Clear();
					// Merge overwrites existing rows and adds missing schema with keys.
					// `AcceptChanges` then marks the merged rows unchanged, so a later
					// `UpdateDisks` does not send them again.
					dsDisks.Merge(ds, false, MissingSchemaAction.AddWithKey);
					dsDisks.AcceptChanges();
					AddDisks(dsDisks);
					GotoDisk(ds.Disks[0].DiskID);
				}
			}
		}

		private File GetGridFile(int rowNumber)
		{
			File file = null;
			// A row number outside the view (-1 for no current row, 0 on Mono's empty grid) gives null.
			if(rowNumber > -1 && rowNumber < dsDisks.Files.DefaultView.Count)
			{
				// The index is a position in the sorted and filtered view, not in the table. For
				// example, with 5 rows in the view, row 4 returns the last visible file and row 5
				// returns null.
				file = (File)dsDisks.Files.DefaultView[rowNumber].Row;
			}
			return file;
		}

		private File GetSelectedFile()
		{
			return GetGridFile(grdFiles.CurrentRowIndex);
		}

		private void mnuFileProperties_Click(object sender, System.EventArgs e)
		{
			ChLc();

			// Which properties dialog opens depends on the focused control: a root tree node opens
			// disk properties, any other tree node opens folder properties, and the grid opens
			// file properties.
			if(treeDisks.ContainsFocus)
			{
				if(treeDisks.SelectedNode.Parent == null)
				{
					Disk disk = ((RootNodeData)treeDisks.SelectedNode.Tag).disk;

					if(DataCache.Cache.UserContacts != null)
					{
                        // Pending contact and category edits are accepted before the dialog, so
                        // `HasChanges` afterwards reflects only what the dialog changed.
                        DataCache.Cache.UserContacts.AcceptChanges();
					}
					
					using(frmDiskProps dlg = new frmDiskProps(DataAccessor, filtersManager, disk))
					{
						DiskCategoriesData catData = DataCache.Cache.DiskCategories;
						if (catData != null && catData.HasChanges() == true)
						{
							catData.AcceptChanges();
						}
				
						UserConfig.AppearanceSettings.ApplyAppearance(dlg);

						// With every row accepted here, a `Modified` row state after the dialog
						// means the dialog itself edited this disk.
						dsDisks.AcceptChanges();
						if(dlg.ShowDialog() == DialogResult.OK)
						{
							if(disk.RowState == DataRowState.Modified)
							{
								DisksData changes = dsDisks;

								// The whole `dsDisks` set is passed by reference as the change
								// set.
								DataAccessor.UpdateDisks(ref changes);

								if(ConformsToDiskFilters(disk))
								{
									// With a remote accessor, the local set is accepted explicitly
									// after the update.
									if(RemotingRoutines.IsRemoteObject(DataAccessor))
									{
										dsDisks.AcceptChanges();
									}
									treeDisks.SelectedNode.Text = disk.Label;
								}
								else
								{
									// A disk that no longer matches the filters is removed from
									// the tree, and a neighbour is selected. For example, with 3
									// root nodes and index 2 removed, 2 nodes remain and the index
									// is clamped to 1.
									int oldIndex = treeDisks.Nodes.IndexOf(treeDisks.SelectedNode);
									treeDisks.Nodes.Remove(treeDisks.SelectedNode);
									if(treeDisks.Nodes.Count == 0)
									{
										// With no disks left, the selection and the file grid's
										// data are cleared.
										SelectedDisk = null;
										SelectedFolder = null;
										SelectedFile = null;
										dsDisks.FileAttributes.Clear();
										dsDisks.Files.Clear();
									}
									else
									{
										if(oldIndex >= treeDisks.Nodes.Count)
										{
											oldIndex = treeDisks.Nodes.Count-1;
										}
										RootNodeData nodeTag = (RootNodeData)treeDisks.Nodes[oldIndex].Tag;
										if(nodeTag != null)
										{
											GotoDisk(nodeTag.disk.DiskID);
										}
									}
								}
							}
							if (catData != null && catData.HasChanges() == true)
							{
								DataAccessor.UpdateDiskCategories(ref catData);
							}
							if(DataCache.Cache.UserContacts != null && DataCache.Cache.UserContacts.HasChanges())
							{
								ContactsData contacts = DataCache.Cache.UserContacts;
								DataAccessor.UpdateContacts(ref contacts);
								if(RemotingRoutines.IsRemoteObject(DataAccessor))
								{
									// For a remote accessor, local pending contact edits are
									// discarded and replaced by the contacts returned from the
									// update.
									DataCache.Cache.UserContacts.RejectChanges();
									DataCache.Cache.UserContacts.Merge(contacts);
								}
							}
							if(ConformsToDiskFilters(disk) && diskPropsCtrl != null)
							{
								diskPropsCtrl.SetDisk(DataAccessor, disk);

								// The lend-to field is shown only when the logged-in user owns the
								// disk, and it is left read-only in the pane.
								diskPropsCtrl.DisplayLendTo = (DataCache.Cache.LoggedInUser != null
									&& disk.UserID == DataCache.Cache.LoggedInUser.UserID);
							
								diskPropsCtrl.EnableLendTo = false;
							}
						}

						// The attribute pane is refreshed even if the dialog was cancelled.
						ShowAttributes(disk.GetDiskAttributes(), null, null);
					}
				}
				else
				{
					Folder folder = (Folder)treeDisks.SelectedNode.Tag;
					if(folder != null)
					{
						using(frmFolderProps dlg = new frmFolderProps(DataAccessor, filtersManager, folder))
						{
							UserConfig.AppearanceSettings.ApplyAppearance(dlg);

							dlg.ShowDialog();

							ShowAttributes(null, folder.GetFolderAttributes(), null);
						}
					}
				}
			}
			else if(grdFiles.ContainsFocus)
			{
				File file = GetSelectedFile();

				if(file != null)
				{
					using(frmFileProps dlg = new frmFileProps(DataAccessor, filtersManager, file))
					{
						UserConfig.AppearanceSettings.ApplyAppearance(dlg);

						dlg.ShowDialog();
					
						ShowAttributes(null, null, file.GetFileAttributes());
					}
				}
			}

			CheckControls();
		}

		private void NotSupportedWithRemote()
		{
			MiscFunc.ShowInfo(this,
				UserConfig.Resources.GetString("messages.OpNotSupportedWithRemote")
				, "Disk Catalogue", false);
		}

		private void mnuFileNewDatabase_Click(object sender, System.EventArgs e)
		{
			using(frmDataProviders dlg = new frmDataProviders())
			{
				UserConfig.AppearanceSettings.ApplyAppearance(dlg);

				if(dlg.ShowDialog(this) == DialogResult.OK)
				{
					// Alloc accessor
					IDataAccessor newAccessor =
						DataInterface.GetNewDataAccessorInstance(this, dlg.SelectedProvider, true);
					if(newAccessor != null)
					{
						ErrorCodes ecode = ErrorCodes.GENERAL_ERROR;

						// Creating a database is refused for remote accessors.
						if(RemotingRoutines.IsRemoteObject(newAccessor))
						{
							DataInterface.DoneDataAccessor(newAccessor);

							NotSupportedWithRemote();

							ecode = ErrorCodes.RemoteNotSupported;
						}
						else
						{
							// A new database is created, given its initial parameters, and logged
							// into as "Admin" with an empty password without showing the login
							// dialog. Each step runs only if the previous one succeeded.
							ecode = newAccessor.CreateDatabase(false);

							if(ecode == ErrorCodes.Success)
							{
								ecode = FillDatabaseInitialParams(newAccessor);
							}

							if(ecode == ErrorCodes.Success)
							{
								ecode = Login(newAccessor,
									dlg.SelectedProvider, true, "Admin", "");
								if(ecode == ErrorCodes.Success)
								{
									Config.ActiveDataProvider = dlg.SelectedProvider;
									Config.ActiveConnectionString = newAccessor.ConnectionString;

									// The old accessor is released only after the new one has
									// logged in, so a failure leaves the current database in use.
									DataInterface.DoneDataAccessor(dataAccessor);
									DataAccessor = newAccessor;
									newAccessor = null;

									sbpUserInfo.Text = DataCache.Cache.LoggedInUser.Login;

									// Rebind tree
									BindTree();

                                    // A password change is requested at once, so the empty admin
                                    // password can be replaced.
                                    mnuFileChangePassword.PerformClick();
								}
							}

							if(ecode != ErrorCodes.Success)
							{
								// The accessor's own `LastError` text is shown first; the error
								// code is reported only when that text is empty. A user cancel
								// shows nothing.
								string lastError = string.Empty;

								if(newAccessor != null)
								{
									lastError = newAccessor.LastError;
									DataInterface.DoneDataAccessor(newAccessor);
								}

								if(ecode != ErrorCodes.UserCanceled)
								{
									if(lastError.Length > 0)
									{
										MiscFunc.ShowError(this, lastError, false);
									}
									else
									{
										CheckError(ecode);
									}
								}
							}
						}
					}
				}
			}

			CheckControls();
			ChLc();
		}

		/// <summary>
		/// Logs `accessor` in and, on success, installs a `GenericPrincipal` built from the user's
		/// role names on the current thread. The dialog is skipped only when `bypassDialog` is set
		/// and `login` is non-empty; a null password then becomes an empty string. Returns
		/// `UserCanceled` if the dialog is dismissed, and `GENERAL_ERROR` for a null accessor.
		/// </summary>
		private ErrorCodes Login(IDataAccessor accessor,
			UserConfig.DataProviderRecord provider, bool bypassDialog,
			string login, string password)
		{
			ChLc();

			ErrorCodes ecode = ErrorCodes.GENERAL_ERROR;

			if(accessor != null)
			{
				using(frmLogin dlg = new frmLogin(accessor, provider))
				{
					UserConfig.AppearanceSettings.ApplyAppearance(dlg);

					// When the main form cannot take focus (for example, before it is shown), the
					// login dialog gets its own taskbar entry and the form's icon.
					if(!this.CanFocus)
					{
						dlg.ShowInTaskbar = true;
						dlg.Icon = this.Icon;
					}

					if(login != null && login.Length > 0)
					{
						dlg.Login = login;
					}
					
					bool fbypass = (bypassDialog
						&& ( login != null && login.Length > 0));
					
					if(fbypass)
					{
						dlg.Password = (password == null ? "" : password);
					}

					if(fbypass || dlg.ShowDialog(this)==DialogResult.OK)
					{
						ecode = accessor.Login(dlg.Login, dlg.Password);

						if(ecode == ErrorCodes.Success)
						{
							UsersData.User user = MiscFunc.GetLoggedInUser(accessor);

							sbpUserInfo.Text = user.Login;

							//	Process roles

							GenericIdentity userIdentity = new GenericIdentity(user.Login);

							ArrayList arRoles = new ArrayList();

							RolesData roles = null;
							accessor.GetRoles(out roles);
							if(roles != null)
							{
								// Each role assignment is resolved to a role name through the
								// roles table. Assignments whose role ID is not found are skipped,
								// and if no roles table is returned the principal has no roles.
								UsersData.UserRoleAssignment[] ura
									= user.GetUserRoleAssignments();

								RolesData.UserRole urole;
								foreach(UsersData.UserRoleAssignment r in ura)
								{
									urole = roles.UserRoles.FindByRoleID(r.RoleID);
									if(urole != null)
									{
										arRoles.Add(urole.RoleName);
									}
								}
							}

							GenericPrincipal userPrincpal
								= new GenericPrincipal(userIdentity, (string[])arRoles.ToArray(typeof(string)));
							// Only the current thread's principal is replaced, so role checks on
							// this thread see the new user's roles.
							Thread.CurrentPrincipal = userPrincpal;
						}
					}
					else
					{
						ecode = ErrorCodes.UserCanceled;
					}
				}
			}

			CheckControls();

			return ecode;
		}

		/// <summary>
		/// Always shows the login dialog. On success, the new accessor becomes the active one and
		/// the tree is rebound. On failure, the accessor is released and the error is reported
		/// unless the user cancelled.
		/// </summary>
		private ErrorCodes LoginDataAccessor(IDataAccessor newAccessor,
			UserConfig.DataProviderRecord providerRecord)
		{
			ErrorCodes ecode = ErrorCodes.GENERAL_ERROR;

			if(newAccessor != null)
			{
				ecode = Login(newAccessor, providerRecord, false, string.Empty, string.Empty);

				if(ecode == ErrorCodes.Success)
				{
					Config.ActiveDataProvider = providerRecord;
					// A remote accessor stores no connection string in the configuration.
					if(RemotingRoutines.IsRemoteObject(newAccessor))
					{
						Config.ActiveConnectionString = string.Empty;
					}
					else
					{
						Config.ActiveConnectionString = newAccessor.ConnectionString;
					}

					// From this point `DataAccessor` owns the accessor, and the old one has been
					// released.
					DataInterface.DoneDataAccessor(dataAccessor);
					DataAccessor = newAccessor;
					newAccessor = null;

					sbpUserInfo.Text = DataCache.Cache.LoggedInUser.Login;

					// Rebind tree
					BindTree();
				}
			}

			if(ecode != ErrorCodes.Success)
			{
				string lastError = string.Empty;

				if(newAccessor != null)
				{
					lastError = newAccessor.LastError;
					DataInterface.DoneDataAccessor(newAccessor);
				}

				if(ecode != ErrorCodes.UserCanceled)
				{
					if(lastError.Length == 0)
					{
						CheckError(ecode);
					}
					else
					{
						MiscFunc.ShowError(this, lastError, false);
					}
				}
			}

			return ecode;
		}

		private void menuFileOpenDatabase_Click(object sender, System.EventArgs e)
		{
			ChLc();

			using(frmDataProviders dlg = new frmDataProviders())
			{
				UserConfig.AppearanceSettings.ApplyAppearance(dlg);

				if(dlg.ShowDialog(this) == DialogResult.OK)
				{
					// Alloc accessor
					IDataAccessor newAccessor =
						DataInterface.GetNewDataAccessorInstance(this, dlg.SelectedProvider, true);
					if(newAccessor != null)
					{
						ErrorCodes ecode = ErrorCodes.GENERAL_ERROR;

						// Remote accessors skip `OpenDatabase` and go straight to login.
						if(RemotingRoutines.IsRemoteObject(newAccessor))
						{
							ecode = ErrorCodes.Success;
						}
						else
						{
							ecode = newAccessor.OpenDatabase(false);
						}

						if(ecode == ErrorCodes.Success)
						{
							ecode = LoginDataAccessor(newAccessor, dlg.SelectedProvider);
						}
						else
						{
							// `LastError` is read before the accessor is released.
							string lastError = newAccessor.LastError;
							DataInterface.DoneDataAccessor(newAccessor);

							if(ecode != ErrorCodes.UserCanceled)
							{
								if(lastError.Length > 0)
								{
									MiscFunc.ShowError(this, lastError, false);
								}
								else
								{
									CheckError(ecode);
								}
							}
						}
					}
				}
			}

			CheckControls();
		}

		private void mnuViewDatabaseProperties_Click(object sender, System.EventArgs e)
		{
			ChLc();

			if(DataAccessor != null)
			{
				// Database properties are not available through a remote accessor.
				if(RemotingRoutines.IsRemoteObject(DataAccessor))
				{
					NotSupportedWithRemote();
					return;
				}
				DataAccessor.DisplayDatabaseProperties();
			}
		}

		private void mnuHelpAbout_Click(object sender, System.EventArgs e)
		{
			using(frmAbout dlg = new frmAbout(filtersManager))
			{
				UserConfig.AppearanceSettings.ApplyAppearance(dlg);

				dlg.ShowDialog(this);
			}
		}

		private void mnuViewToolbar_Click(object sender, System.EventArgs e)
		{
			ChLc();

			// The visibility is toggled from the menu check, and the check is then set from the
			// actual visibility, keeping the two in step.
			tbarMain.Visible = !((sender as MenuItem).Checked);
			(sender as MenuItem).Checked = tbarMain.Visible;
		}

		private void mnuViewStatusbar_Click(object sender, System.EventArgs e)
		{
			ChLc();

			sbarMain.Visible = !((sender as MenuItem).Checked);
			(sender as MenuItem).Checked = sbarMain.Visible;
		}

		/// <summary>
		/// Each toolbar button is routed through its menu item's `PerformClick`, so both share one
		/// handler.
		/// </summary>
		private void tbarMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button == btnAddDisk)
			{
				mnuFileAddDisk.PerformClick();
			}
			else if(e.Button == btnProperties)
			{
				mnuFileProperties.PerformClick();
			}
			else if(e.Button == btnDeleteDisk)
			{
				mnuFileDeleteDisk.PerformClick();
			}
			else if(e.Button == btnDatabaseProperties)
			{
				mnuViewDatabaseProperties.PerformClick();
			}
			else if(e.Button == btnManageUsers)
			{
				mnuToolsManageUsers.PerformClick();
			}
			else if(e.Button == btnAbout)
			{
				mnuHelpIndex.PerformClick();
			}
			else if(e.Button == btnSearch)
			{
				mnuViewSearchPane.PerformClick();
			}
			else if(e.Button == btnDuplicates)
			{
				mnuViewDuplicatesPane.PerformClick();
			}
			else if(e.Button == btnExit)
			{
				mnuExit.PerformClick();
			}
			else if(e.Button == btnOptions)
			{
				mnuToolsOptions.PerformClick();
			}
		}

		private void mnuFileDeleteDisk_Click(object sender, System.EventArgs e)
		{
			ChLc();

			// Does nothing unless a file, disk or folder is selected. A selected file takes
			// precedence over the tree selection.
			if(!IsFileSelected && !IsDiskOrFolderSelected)
				return;
			
			// The context help points to the delete-disk topic while the confirmation is open; the
			// `finally` block restores the help index.
			UserConfig.EnableHelpFor(this, HelpNavigator.Topic, "/Dialogs/DeleteDiskDialog.htm");

			try
			{
				string message = IsFileSelected ?
					UserConfig.Resources.GetString("messages.ConfirmDeleteFileText")
					: (IsDiskSelected ?
						UserConfig.Resources.GetString("messages.ConfirmDeleteDiskText")
						: UserConfig.Resources.GetString("messages.ConfirmDeleteFolderText"));
				string caption = IsFileSelected ?
					UserConfig.Resources.GetString("messages.ConfirmDeleteFileTextCaption")
					: (IsDiskSelected ?
						UserConfig.Resources.GetString("messages.ConfirmDeleteDiskTextCaption")
						: UserConfig.Resources.GetString("messages.ConfirmDeleteFolderTextCaption"));

				// Each confirmation text is a format string whose placeholder receives the file
				// name, disk label or folder name.
				if(IsFileSelected)
					message = string.Format(message, SelectedFile.Name);
				else if(IsDiskSelected)
					message = string.Format(message, (treeDisks.SelectedNode.Tag as RootNodeData).disk.Label);
				else
					message = string.Format(message, (treeDisks.SelectedNode.Tag as Folder).Name);

				// The second button is the default, so pressing Enter does not confirm the delete.
				DialogResult dr = MiscFunc.ShowYesNo(this, message, MessageBoxDefaultButton.Button2, caption, true);
				
				if(dr == DialogResult.Yes)
				{
					ErrorCodes ecode = ErrorCodes.Success;
					string lastError = string.Empty;

					// Accepting first makes the deletes below the only pending changes, so
					// `RejectChanges` on failure restores exactly what was deleted.
					dsDisks.AcceptChanges();

					if(IsDiskOrFolderSelected)
					{
						TreeNode selNode = treeDisks.SelectedNode;
						Folder folder = null;

						if(IsDiskSelected)
						{
							RootNodeData nodeTag = (RootNodeData)selNode.Tag;
							folder = nodeTag.rootFolder;

							// The disk's root folder is processed through `MiscFunc.DeleteFolder`
							// before the disk row itself is deleted and the set is sent to the
							// accessor.
							MiscFunc.DeleteFolder(folder, true, true);

							nodeTag.disk.Delete();

							DisksData changes = dsDisks;
							ecode = DataAccessor.UpdateDisks(ref changes);

							if(ecode == ErrorCodes.Success)
							{
								SelectedDisk = null;
								SelectedFolder = null;
								SelectedFile = null;

								treeDisks.Nodes.Remove(selNode);
							}
							else
							{
								lastError = DataAccessor.LastError;
								dsDisks.RejectChanges();

								// After a failed update, the cached root folder is dropped and the
								// disk's child nodes are rebuilt from the restored rows.
								nodeTag.rootFolder = null;
								selNode.Nodes.Clear();
								PopulateDiskFolders(selNode);
							}
						}
						else
						{
							folder = (Folder)selNode.Tag;

							MiscFunc.DeleteFolder(folder, false, true);

							folder.Delete();

							DisksData changes = dsDisks;
							ecode = DataAccessor.UpdateDisks(ref changes);

							if(ecode == ErrorCodes.Success)
							{
								SelectedFolder = null;
								SelectedFile = null;

								selNode.Remove();
							}
							else
							{
								lastError = DataAccessor.LastError;
								dsDisks.RejectChanges();

								// Reselect parent node
								int folderID = folder.FolderID;

								TreeNode diskNode = GetDiskNode(folder.DiskID);
								RootNodeData nodeTag = (RootNodeData)diskNode.Tag;

								MiscFunc.DeleteFolder(nodeTag.rootFolder, true, true);
								nodeTag.rootFolder = null;

								diskNode.Nodes.Clear();
								PopulateDiskFolders(diskNode);

								TreeNode folderNode = FindFolderNode(diskNode, folderID);
								if(folderNode != null)
								{
									treeDisks.SelectedNode = folderNode;
								}
							}
						}
					}
					else
					{
						// The folder's file statistics are reduced by this file's size and a count
						// of one before the file row is deleted.
						MiscFunc.AddFolderFilesStats(SelectedFile.Folder, -SelectedFile.FileSize, -1);

						SelectedFile.Delete();

						DisksData changes = dsDisks;
						ecode = DataAccessor.UpdateDisks(ref changes);

						if(ecode == ErrorCodes.Success)
						{
							sbpFileInfo.Text = string.Empty;

							// Mono's DataGrid keeps a stale current row after a delete; the grid is rebound.
							grdFiles.DataSource = null;
							grdFiles.DataSource = dsDisks.Files;
							// The current-cell handler is called by hand to refresh the
							// selection-dependent state for the rebound grid.
							grdFiles_CurrentCellChanged(grdFiles, EventArgs.Empty);

							UpdateFolderInfoStatusInfo();
						}
						else
						{
							lastError = DataAccessor.LastError;
							dsDisks.RejectChanges();
						}
					}

					if(ecode == ErrorCodes.Success)
					{
						// A remote accessor gets the successful change accepted locally.
						if(RemotingRoutines.IsRemoteObject(DataAccessor))
						{
							dsDisks.AcceptChanges();
						}
					}
					else
					{
						if(lastError.Length > 0)
						{
							MiscFunc.ShowError(this, lastError, false);
						}
						else
						{
							CheckError(ecode);
						}
					}
				}
			}
			catch(Exception ex)
			{
				Log.error(ex);
				MiscFunc.ShowError(this, ex.Message, false);
			}
			finally
			{
				UserConfig.EnableHelpFor(this, HelpNavigator.Index, string.Empty);
				CheckControls();
			}
		}
		
		/// <summary>
		/// Because of `Conditional("DEBUG")`, calls to this method are removed from non-debug
		/// builds.
		/// </summary>
		[Conditional("DEBUG")]
		private void NotImpl()
		{
			ShowErrorWithHelp("Not implemented yet.", string.Empty, "/Errors/NotImplemented.htm");
		}
		
		/// <summary>
		/// Selects the tree node of `diskID` and returns whether it exists. `SelectedDisk` is set
		/// only when the node carries `RootNodeData`.
		/// </summary>
		private bool GotoDisk(int diskID)
		{
			bool fFound = false;

			TreeNode diskNode = GetDiskNode(diskID);
			fFound = (diskNode != null);

			if(fFound)
			{
				treeDisks.SelectedNode = diskNode;
				if(diskNode.Tag != null && diskNode.Tag is RootNodeData)
				{
					SelectedDisk = ((RootNodeData)diskNode.Tag).disk;
				}
			}

			return fFound;
		}

		/// <summary>
		/// Clears the grid selection, opens the folder, and then selects the row whose `FileID`
		/// matches in the view. A `fileID` of 0 means the folder alone is the target. Returns false
		/// if the folder or file is not found.
		/// </summary>
		private bool GotoFile(int diskID, int folderID, int fileID)
		{
			bool fFound = false;

			for(int i=0; i<dsDisks.Files.Count; i++)
			{
				grdFiles.UnSelect(i);
			}

			if(GotoFolder(diskID, folderID))
			{
				if(fileID == 0)
				{
					fFound = true;
				}
				else
				{
					File file = null;
					for(int i=0; i<dsDisks.Files.DefaultView.Count; i++)
					{
						file = (File)dsDisks.Files.DefaultView[i].Row;
						if(file != null && file.FileID == fileID)
						{
							grdFiles.CurrentRowIndex = i;
							grdFiles.Select(i);

							fFound = true;
							break;
						}
					}
				}
			}

			return fFound;
		}

		private void treeDisks_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Both the normal and the selected image are set, so a collapsed node shows the
			// collapsed icon whether or not it is selected.
			e.Node.ImageIndex = e.Node.SelectedImageIndex = COLLAPSED_IMAGE_INDEX;
		}

		private void treeDisks_Enter(object sender, System.EventArgs e)
		{
			// Mono raises Enter and Leave before the focus moves: the checks of the focused
			// control run once it has moved.
			BeginInvoke(new MethodInvoker(CheckControls));
		}

		private void grdFiles_Enter(object sender, System.EventArgs e)
		{
			// Mono's DataGrid starts editing row 0 on entering an empty grid whose view allows new rows, and fails.
			dsDisks.Files.DefaultView.AllowNew = false;
			// With no current file, the handler is run once so that the file state is set up for
			// the grid's first row.
			if(SelectedFile == null)
			{
				grdFiles_CurrentCellChanged(grdFiles, EventArgs.Empty);
			}

			BeginInvoke(new MethodInvoker(CheckControls));
		}

		private void treeDisks_Leave(object sender, System.EventArgs e)
		{
			BeginInvoke(new MethodInvoker(CheckControls));
		}

		private void grdFiles_Leave(object sender, System.EventArgs e)
		{
			BeginInvoke(new MethodInvoker(CheckControls));
		}
		
		private void SetSearchPaneChecks()
		{
			// The chained assignment sets the menu check and the toolbar button state from the
			// same condition: the tab host is visible and that page is active.
			mnuViewSearchPane.Checked = btnSearch.Pushed = (searchTabs.IsVisible && searchTabs.IsPageActive(searchPage));
			mnuViewDuplicatesPane.Checked = btnDuplicates.Pushed = (searchTabs.IsVisible && searchTabs.IsPageActive(duplicatesPage));
		}

		private void SearchTabs_ActivePageChanged(object sender, System.EventArgs e)
		{
			SetSearchPaneChecks();
		}

		private void SearchTabs_VisibleChanged(object sender, System.EventArgs e)
		{
			SetSearchPaneChecks();
		}

		private void SetPropsPaneChecks()
		{
			// Each view item is hidden while its page is already the visible active page, and
			// shown otherwise.
			mnuViewItemProps.Visible = (!propTabs.IsVisible || !propTabs.IsPageActive(itemPropsPageIndex));
			mnuViewCustomFileAttributes.Visible = (!propTabs.IsVisible || !propTabs.IsPageActive(attrsPageIndex));
			mnuViewItemComments.Visible = (!propTabs.IsVisible || !propTabs.IsPageActive(commentsPageIndex));
		}
	}
}
