/*
 * Drives the main window's browsing, search and housekeeping handlers: selecting a disk, folder or
 * file in the tree or grid goes through the SelectedDisk, SelectedFolder and SelectedFile setters.
 * Each setter updates the property and comment panels and loads attribute rows into dsDisks when
 * the item has none, merging them in when DataAccessor is a remote object. It then re-finds the
 * item in dsDisks by ID and hands its attributes to ShowAttributes, which builds or reuses one
 * display control per filter and hides the rest. Search runs DataAccessor.Search into
 * dsSearchResults, drops rows the logged-in user may not see, and rebinds the results grid. The
 * remaining handlers cover user management, provider registration, the attribute tooltip, tray
 * behaviour and context-menu enabling.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using DiskCatalogue.Common;
using DiskCatalogue.Controls;
using DiskAttribute = DiskCatalogue.Common.DisksData.DiskAttribute;
using FolderAttribute = DiskCatalogue.Common.DisksData.FolderAttribute;
using FileAttribute = DiskCatalogue.Common.DisksData.FileAttribute;
using Filter = DiskCatalogue.Common.FiltersData.Filter;
using User = DiskCatalogue.Common.UsersData.User;

namespace DiskCatalogue
{
    public partial class frmMain : Form
    {
        #region User's data filters methods

        /// <summary>
        /// Joins the three attribute arrays into one list and shows each attribute through its
        /// filter's display control, then shows or hides every control of the given categories. A
        /// null array leaves that category's controls untouched, while an empty array clears and
        /// hides all of them. For example ShowAttributes(null, folderAttrs, null) only affects
        /// folder controls, so disk and file panels keep whatever they showed before.
        /// </summary>
        private void ShowAttributes(DiskCatalogue.Common.DisksData.DiskAttribute[] diskAttributes,
            DiskCatalogue.Common.DisksData.FolderAttribute[] folderAttributes,
            DiskCatalogue.Common.DisksData.FileAttribute[] fileAttributes)
        {
            // Paired with ResumeLayout in the finally block, so adding and hiding many controls
            // causes one relayout and the container is resumed even if a filter throws.
            filtersContainer.SuspendLayout();
            try
            {
                // These flags separate "category not passed" (null) from "category passed but
                // empty"; only passed categories get the visibility pass at the end.
                bool hasDiskAttributes = diskAttributes != null;
                bool hasFolderAttributes = folderAttributes != null;
                bool hasFileAttributes = fileAttributes != null;
                
                // Attributes are joined in disk, folder, file order; each element is cast to
                // DataRow by the loop below.
                ArrayList joinedAttributesData = new ArrayList();
                if (hasDiskAttributes)
                    foreach(DiskCatalogue.Common.DisksData.DiskAttribute da in diskAttributes)
                        joinedAttributesData.Add(da);
                if (hasFolderAttributes)
                    foreach(DiskCatalogue.Common.DisksData.FolderAttribute fda in folderAttributes)
                        joinedAttributesData.Add(fda);
                if (hasFileAttributes)
                    foreach(DiskCatalogue.Common.DisksData.FileAttribute fa in fileAttributes)
                        joinedAttributesData.Add(fa);

                // Filter IDs seen in this call; ArrayList.IndexOf compares the boxed ints by
                // value, so the visibility pass below can look IDs up directly.
                ArrayList filtersDisplayed = new ArrayList();

                foreach(DataRow attribute in joinedAttributesData)
                {
                    // Anything that is neither a DiskAttribute nor a FolderAttribute is handled as
                    // a FileAttribute.
                    int filterID = attribute is DiskAttribute ? (attribute as DiskAttribute).FilterID :
                        attribute is FolderAttribute ? (attribute as FolderAttribute).FilterID :
                        (attribute as FileAttribute).FilterID;
                    // Each category has its own control collection, so the same filter ID can have
                    // separate disk, folder and file controls.
                    FilterDisplayControls fdc = attribute is DiskAttribute ? diskFilterControls :
                        attribute is FolderAttribute ? folderFilterControls : fileFilterControls;
                    // Attributes whose filter is not available are skipped and not recorded, so an
                    // existing control for that filter ID is hidden by the visibility pass.
                    IAttributeFilter filterInstance = filtersManager.GetAvailableFilterByFilterID(filterID);
                    if (filterInstance == null)
                        continue;

                    // The ID is recorded even when no control ends up being created for it below.
                    filtersDisplayed.Add(filterID);
                    // Lookup keyed by filter instance and filter ID; null means this category has
                    // no control for that filter yet.
                    FilterDisplayControl fdicontrol = fdc[filterInstance, filterID];
                    Control filterControl = null;
                    if (fdicontrol != null)
                    {
                        // An existing control is reused and refilled; the cast picks the
                        // SetInfoControlData overload for the attribute's category.
                        filterControl = fdicontrol.displayControl;
                        // Apply attribute data to filter display control
                        if (attribute is DiskCatalogue.Common.DisksData.DiskAttribute)
                            filterInstance.SetInfoControlData(filterControl, attribute as DiskAttribute);
                        else if (attribute is DiskCatalogue.Common.DisksData.FolderAttribute)
                            filterInstance.SetInfoControlData(filterControl, attribute as FolderAttribute);
                        else
                            filterInstance.SetInfoControlData(filterControl, attribute as FileAttribute);
                    }
                    else
                    {
                        // First showing of this filter: its database record supplies the attribute
                        // name used to build the control. If the record is missing, nothing is
                        // shown for this attribute.
                        Filter filterData = filtersManager.GetDatabaseFilter(filterID);
                        if (filterData != null)
                        {
                            string attrName = filterData.AttributeName;
                            if (attribute is DiskCatalogue.Common.DisksData.DiskAttribute)
                                filterControl = filterInstance.GetShowInfoControl(attribute as DiskAttribute, attrName);
                            else if (attribute is DiskCatalogue.Common.DisksData.FolderAttribute)
                                filterControl = filterInstance.GetShowInfoControl(attribute as FolderAttribute, attrName);
                            else
                                filterControl = filterInstance.GetShowInfoControl(attribute as FileAttribute, attrName);

                            // It is expected that indices will not be missing. ArrayLists with several gaps are
                            // not supported... :)
                            int controlIndex = fdc.Add(filterInstance, filterControl, filterID);
                            // Add returns the new index or -1. On success the control is read back
                            // from the collection, so the container gets exactly what the
                            // collection stores, labelled with the localized attribute name.
                            if (controlIndex > -1)
                            {
                                filterControl = fdc[controlIndex].displayControl;
                                if (filterControl != null)
                                {
                                    filtersContainer.AddControl(filterControl,
                                        filtersManager.GetLocalizedAttrName(filterID));
                                    UserConfig.AppearanceSettings.ApplyAppearance(filterControl);
                                }
                            }
                            else
                                filterControl = null;
                        }
                    }
                }

                // Visibility pass: a control stays visible only if its filter ID came up in this
                // call. Others first get a null attribute of their category (the cast selects the
                // overload) and are then hidden. Example: a disk with attributes for filters 3 and
                // 7 leaves the control built for filter 5 on an earlier disk cleared and hidden.
                if (hasDiskAttributes)
                    foreach(FilterDisplayControl disk in diskFilterControls)
                    {
                        bool visible = filtersDisplayed.IndexOf(disk.filterID) >= 0;
                        if (!visible)
                            disk.filter.SetInfoControlData(disk.displayControl, (DiskAttribute)null);
                        filtersContainer.ShowControl(disk.displayControl, visible);
                    }

                // Same pass for folder controls, run only when folder attributes were passed.
                if (hasFolderAttributes)
                    foreach(FilterDisplayControl folder in folderFilterControls)
                    {
                        bool visible = filtersDisplayed.IndexOf(folder.filterID) >= 0;
                        if (!visible)
                            folder.filter.SetInfoControlData(folder.displayControl, (FolderAttribute)null);
                        filtersContainer.ShowControl(folder.displayControl, visible);
                    }

                // Same pass for file controls, run only when file attributes were passed.
                if (hasFileAttributes)
                    foreach(FilterDisplayControl fte in fileFilterControls)
                    {
                        bool visible = filtersDisplayed.IndexOf(fte.filterID) >= 0;
                        if (!visible)
                            fte.filter.SetInfoControlData(fte.displayControl, (FileAttribute)null);
                        filtersContainer.ShowControl(fte.displayControl, visible);
                    }
            }
            finally
            {
                filtersContainer.ResumeLayout();
            }
        }

        /// <summary>
        /// Assigning SelectedFile runs its setter, which refreshes the property, comment and
        /// attribute panels when the file changed. The row is then highlighted if the grid has not
        /// done so.
        /// </summary>
        private void grdFiles_CurrentCellChanged(object sender, EventArgs e)
        {
            SelectedFile = GetSelectedFile();

            // Only when a file row is current and not already highlighted; with no file the grid
            // selection is left alone.
            if (SelectedFile != null && !grdFiles.IsSelected(grdFiles.CurrentRowIndex))
            {
                grdFiles.Select(grdFiles.CurrentRowIndex);
                // Previous statement doesn't invoke data grid event handlers if it is explicitly disabled.
                // Therefore we invoke check controls separately.
                CheckControls();
            }
        }

        /// <summary>
        /// Routes a double-click to one of three menu items through PerformClick, so the same
        /// handlers run as for the menu. Any other configured value does nothing.
        /// </summary>
        private void grdFiles_DoubleClick(object sender, EventArgs e)
        {
            switch (Config.FileDoubleClickAction)
            {
                case UserConfig.DblClickAction.Open:
                    mnuFileOpen.PerformClick();
                    break;
                case UserConfig.DblClickAction.DisplayProperties:
                    mnuFileProperties.PerformClick();
                    break;
                case UserConfig.DblClickAction.DisplayCustomAttributes:
                    pmenuFileCustomAttrs.PerformClick();
                    break;
            }
        }

        /// <summary>
        /// Moves the selection up to the node being collapsed when the selected node lies inside
        /// it, so the selection does not stay on a hidden node. Example: with Disk/A/B selected,
        /// collapsing A finds B.Parent == A and selects A.
        /// </summary>
        private void treeDisks_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (clearingTree)
                return;

            // When we're cleaning up tree we do not need to reset selected node every item we remove.
            // When we're changing nodes, then we do.
            TreeNode retestComparison = treeDisks.SelectedNode;
            // Nothing is selected, so there is nothing to move.
            if (retestComparison == null)
                return;

            // Search for child node A in parent node B
            while (retestComparison.Parent != null)
            {
                // The walk starts at the selected node's parent, so collapsing the selected node
                // itself leaves the selection unchanged.
                if (retestComparison.Parent == e.Node)
                {
                    treeDisks.SelectedNode = e.Node;
                    break;
                }
                retestComparison = retestComparison.Parent;
            }
        }

        #endregion

        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers is compared for equality, so only Alt+Enter with no other modifier opens
            // properties.
            if (e.KeyCode == Keys.Return && e.Modifiers == Keys.Alt)
                mnuFileProperties.PerformClick();
        }

        #region User Management

        /// <summary>
        /// Lets the logged-in user change their password. The dialog edits the cached user row by
        /// ref, and on OK the whole UsersData dataset owning that row is sent to UpdateUsers.
        /// </summary>
        private void mnuFileChangePassword_Click(object sender, EventArgs e)
        {
            ChLc();
            if (DataAccessor == null) // paranoja
                return;

            User user = DataCache.Cache.LoggedInUser;
            using (frmChangePassword frmCp = new frmChangePassword())
            {
                UserConfig.AppearanceSettings.ApplyAppearance(frmCp);
                if (frmCp.ShowDialog(this, ref user) == DialogResult.OK)
                {
                    // The row's owning dataset is what the accessor updates.
                    DiskCatalogue.Common.UsersData users = (DiskCatalogue.Common.UsersData)user.Table.DataSet;
                    ErrorCodes err = DataAccessor.UpdateUsers(ref users);
                    if (err != ErrorCodes.Success)
                    {
                        // On failure the dataset's pending edits are rolled back so the cached
                        // user row returns to its previous values before the error is shown.
                        users.RejectChanges();
                        CheckError(err);
                    }
                }
            }
        }

        #endregion
        #region Relogin support
        /// <summary>
        /// Connects user to selected data provider using credentials given by user
        /// </summary>
        private void mnuRelogin_Click(object sender, EventArgs e)
        {
            ChLc();
            // Logs in again against the configured active provider.
            ErrorCodes err = Login(DataAccessor, Config.ActiveDataProvider, false, string.Empty, string.Empty);

            if (err == ErrorCodes.Success)
            {
                // force rebinding
                DataAccessor = DataAccessor;
                // Reloads the disk tree for the newly logged-in user.
                BindTree();
            }
            else if (err != ErrorCodes.UserCanceled)
                CheckError(err);
        }
        #endregion

        private void mnuToolsManageUsers_Click(object sender, EventArgs e)
        {
            ChLc();
            // The users dialog works on the current accessor directly.
            using (frmManageUsers frmMu = new frmManageUsers(DataAccessor))
            {
                UserConfig.AppearanceSettings.ApplyAppearance(frmMu);
                frmMu.ShowDialog();
                // The user list in the disk filters control is rebound after the dialog closes,
                // whatever its result, since users may have been added or removed.
                if (diskFiltersCtrl != null)
                    diskFiltersCtrl.RebindUsers(DataAccessor);
            }
        }

        private void edtSearch_TextChanged(object sender, EventArgs e)
        {
            // Typing only re-evaluates which controls are enabled; the search itself runs on the
            // button.
            CheckControls();
        }

        /// <summary>
        /// Refills the search-type combo from a localized resource string whose entries are
        /// separated by '^'. Existing items are overwritten in place, then items are added or
        /// removed to match the count. Example: 4 items and a 3-entry string with item 3 selected:
        /// the first 3 are replaced, item 3 is removed, and the selection becomes Math.Min(3, 2) =
        /// 2.
        /// </summary>
        private void RebindSearchTypes()
        {
            // Preserve current selection index
            int selIdx = cbxSearchType.SelectedIndex;
            try
            {
                // The source combo's index is cast straight to SearchSource, so its item order
                // must match the enum.
                SearchSource ss = (SearchSource)cbxSearchWhat.SelectedIndex;
                string srcKey = UserConfig.Resources.GetString(
                    ss == SearchSource.Comments ? "frmMain.SearchCommentsContainmentType" : "frmMain.SearchFilesContainmentType");

                // Get item count from localized resources
                string[] items = srcKey.Split('^');
                // Replacing entries in place keeps the item count and leaves common indices
                // unaffected.
                for (int x = 0; x < Math.Min(items.Length, cbxSearchType.Items.Count); x++)
                {
                    cbxSearchType.Items[x] = items[x];
                }

                // No need to change count? We're done!
                if (items.Length == cbxSearchType.Items.Count)
                    return;


                if (items.Length > cbxSearchType.Items.Count)
                {
                    // We need to add some new items
                    for (int x = cbxSearchType.Items.Count; x < items.Length; x++)
                        cbxSearchType.Items.Add(items[x]);
                }
                else
                {
                    // We need to remove some new items
                    for (int x = cbxSearchType.Items.Count - 1; x >= items.Length; x--)
                        cbxSearchType.Items.RemoveAt(x);
                }
            }
            finally
            {
                // Runs also after the early return above; the previous index is clamped to the
                // last remaining item.
                cbxSearchType.SelectedIndex = Math.Min(selIdx, cbxSearchType.Items.Count - 1);
            }
        }

        private void cbxSearchWhat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The type labels differ between comment and file searches, so they are rebuilt before
            // controls are rechecked.
            RebindSearchTypes();
            CheckControls();
        }

        private void cbxSearchType_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckControls();
        }

        private void edtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in any of the three search inputs starts the search through the button, so all
            // paths share btnGoSearch_Click.
            if (e.KeyCode == Keys.Enter)
                btnGoSearch.PerformClick();
        }

        private void cbxSearchWhat_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                btnGoSearch.PerformClick();
        }

        private void cbxSearchType_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                btnGoSearch.PerformClick();
        }

        private void ClearSearchResults()
        {
            // Clears the results dataset if it exists and blanks the stats label.
            if (dsSearchResults != null)
                dsSearchResults.Clear();
            lblSearchStats.Text = string.Empty;
        }

        private void btnGoSearch_Click(object sender, EventArgs e)
        {
            ChLc();
            ClearSearchResults();

            // Results are cleared before this check, so with no accessor the list simply stays
            // empty.
            if (DataAccessor == null)
                return;

            // Mono's DataGrid keeps a stale current row while its bound table is refilled; the grid is rebound below.
            grdSearchResults.DataSource = null;

            lblSearchStats.Text = string.Format(UserConfig.Resources.GetString("searchStats.Searching"), edtSearch.Text);
            // The search below runs on the UI thread, so the "searching" text is painted now
            // instead of after the handler returns.
            lblSearchStats.Refresh();

            // Paired with EndLoadData in the finally block, suspending notifications and index
            // upkeep while the results table is filled.
            dsSearchResults.Results.BeginLoadData();
            Cursor = Cursors.WaitCursor;
            try
            {
                // For a local accessor the loop below reads dsSearchResults directly, so results
                // must land in the instance passed by ref. For a remote accessor the returned
                // dataTable is merged in.
                SearchResults dataTable = dsSearchResults;
                dsSearchResults.Clear();

                SearchSource ss = (SearchSource)cbxSearchWhat.SelectedIndex;
                // Combo indices are cast straight to the enums, so item order in both combos must
                // match SearchSource and SearchType.
                SearchType st = (SearchType)cbxSearchType.SelectedIndex;

                // Because there isn't better container for comments than DisksData.Disks table
                // we need to emulate that type. 
                if (ss == SearchSource.Comments && st == SearchType.ExactMatch)
                    st = SearchType.DiskName;

                // 0 stands for "all users" here; otherwise the user chosen in the disk filters
                // control limits the search.
                int userID = diskFiltersCtrl.IsAllUsersSelected ? 0 : diskFiltersCtrl.SelectedUser;
                // Ignore disks searches sharing flags here. We're checking condition at loop below
                ErrorCodes ret = DataAccessor.Search(ss, st, edtSearch.Text, userID, Config.MaxSearchRecords, ref dataTable);
                // NotFound and TooManyMatches are treated as results, not errors; any other code
                // is reported and nothing more is done.
                if (ret != ErrorCodes.Success && ret != ErrorCodes.NotFound && ret != ErrorCodes.TooManyMatches)
                    CheckError(ret);
                else
                {
                    // Transfer records that we just received to client's DataTable
                    if (RemotingRoutines.IsRemoteObject(DataAccessor))
                        dsSearchResults.Merge(dataTable, false, MissingSchemaAction.Ignore);

                    // Check done below assume that disksharing info is known
                    // because otherwise we have to repeat query for each item returned
                    foreach(SearchResults.Result row in dsSearchResults.Results.Rows)
                        if (!IsDiskVisibleToUser(row.DiskID, row.UserID,
                            row.DiskSharingFlags, DataCache.Cache.LoggedInUser.UserID))
                                row.Delete();
                    // Makes the deletions final so Results.Count below counts only rows the user
                    // may see.
                    dsSearchResults.AcceptChanges();

                    if (dsSearchResults.Results.Count == 0)
                    {
                        // The form's current help navigation is saved so F1 can point to the
                        // empty-result topic while the message is up.
                        HelpNavigator nav;
                        string param;

                        UserConfig.GetHelpParamsFor(this, out nav, out param);
                        UserConfig.EnableHelpFor(this, HelpNavigator.Topic, "/Errors/EmptySearchResult.htm");
                        // Show a message
                        try
                        {
                            MiscFunc.ShowInfo(this, UserConfig.Resources.GetString("messages.NoItemsFoundText"),
                                UserConfig.Resources.GetString("messages.NoItemsFoundCaption"), true);
                        }
                        finally
                        {
                            // Restores the saved help target even if showing the message throws.
                            UserConfig.EnableHelpFor(this, nav, param);
                        }
                    }
                    else if (ret == ErrorCodes.TooManyMatches)
                    {
                        // The message reports the configured maximum and the number of rows left
                        // after the visibility filter.
                        MiscFunc.ShowInfo(this, string.Format(UserConfig.Resources.GetString("messages.MoreItemsFound"),
                            Config.MaxSearchRecords, dsSearchResults.Results.Count), false);
                    }
                }
            }
            finally
            {
                // Runs on every path, including errors, so the grid is always rebound and the
                // label always shows the final row count.
                Cursor = Cursors.Default;
                dsSearchResults.Results.EndLoadData();
                grdSearchResults.DataSource = dsSearchResults.Results;
                lblSearchStats.Text = string.Format(UserConfig.Resources.GetString("searchStats.FoundCount"), dsSearchResults.Results.Count);
            }
        }

        /// <summary>
        /// Follows the current search result in the tree and file list. The grid row index goes
        /// through DefaultView, so it maps to the right row when the view is sorted.
        /// </summary>
        private void grdSearchResults_CurrentCellChanged(object sender, EventArgs e)
        {
            if (grdSearchResults.CurrentRowIndex > -1)
            {
                if (!grdSearchResults.IsSelected(grdSearchResults.CurrentRowIndex))
                    grdSearchResults.Select(grdSearchResults.CurrentRowIndex);

                SearchResults.Result searchresult = (SearchResults.Result)dsSearchResults.Results.DefaultView[grdSearchResults.CurrentRowIndex].Row;
                if (searchresult != null)
                {
                    // Navigates to the disk, folder and file named by the result row.
                    GotoFile(searchresult.DiskID, searchresult.FolderID, searchresult.FileID);
                }
            }
            return;
        }

        /// <summary>
        /// Registers a new data provider from the dialog. Remote providers are added to the MRU
        /// list with their connection details; local ones with a file and class name.
        /// </summary>
        private void mnuAdvancedNewProvider_Click(object sender, EventArgs e)
        {
            ChLc();
            using(frmRegisterProvider frmRp = new frmRegisterProvider(Log))
            {
                UserConfig.AppearanceSettings.ApplyAppearance(frmRp);
                if (frmRp.ShowDialog(this) == DialogResult.OK)
                {
                    if (frmRp.IsRemoteProvider)
                    {
                        // Save this provider as a new in MRU list
                        int selectedItem = Config.AddRemoteDataProvider(frmRp.RemoteAsmName, frmRp.RemoteClassName,
                            frmRp.RemoteProtocol, frmRp.RemoteHost,
                            frmRp.RemotePort, frmRp.RemoteIISDir, frmRp.RemoteLabel);
                        // Store credentials eventually
                        if (selectedItem > -1 && frmRp.RemoteRequiresAuth)
                            Config.GetProvider(selectedItem).SetCredentials(frmRp.RemoteLogin, frmRp.RemoteDomain,
                                frmRp.RemotePassword, frmRp.RemoteRememberPassword);
                    }
                    else
                    {
                        Config.AddLocalDataProvider(frmRp.LocalFileName, frmRp.LocalClassName);
                    }
                }
            }
        }

        #region Attribute Tooltip stuff

        /// <summary>
        /// Shows a tooltip listing a file's attribute names while the mouse is over the attribute
        /// column. The last cell shown is cached in lastAttrTooltipRow and lastAttrTooltipCol, so
        /// the text is only rebuilt when the mouse enters a different cell.
        /// </summary>
        private void grdFiles_MouseMove(object sender, MouseEventArgs e)
        {
            // The image column width is forced back to IconColumnWidth on every move, which undoes any
            // width change made by the user.
            if (dgFileTypeImage.Width != IconColumnWidth)
                dgFileTypeImage.Width = IconColumnWidth;

            bool showTip = false;
            bool recheckNeeded = false;

            DataGrid.HitTestInfo hit = grdFiles.HitTest(e.X, e.Y);
            switch (hit.Type)
            {
                case DataGrid.HitTestType.Cell:
                    // Same cell as last time means no rebuild; the tip keeps whatever state it
                    // has.
                    recheckNeeded = lastAttrTooltipRow != hit.Row || lastAttrTooltipCol != hit.Column;
                    if (recheckNeeded)
                    {
                        // Display stats if needed
                        if (hit.Column == dgTableStyleFiles.GridColumnStyles.IndexOf(dgTextBoxAttrText))
                        {
                            // retrieve file this cell belongs to
                            DiskCatalogue.Common.DisksData.File currentFile = GetGridFile(hit.Row);
                            if (currentFile != null)
                            {
                                // A null Attributes value is treated as 0; each attribute name
                                // goes on its own tooltip line.
                                string[] attrNames = MiscFunc.GetFileAttributesArray(currentFile.IsAttributesNull() ? 0 : currentFile.Attributes);
                                tipAttr.SetToolTip(grdFiles, string.Join(Environment.NewLine, attrNames));
                                // Enforce tooltip text change
                                tipAttr.Active = false;
                                // Let's go!
                                tipAttr.Active = true;
                                showTip = true;

                                // Cached only after a tip was actually set, so a cell whose file
                                // lookup fails is retried on the next move.
                                lastAttrTooltipRow = hit.Row;
                                lastAttrTooltipCol = hit.Column;
                            }
                        }
                    }
                    else
                        showTip = tipAttr.Active;
                    break;

                default:
                    showTip = false;
                    break;
            }

            // Leaving the attribute column or the grid cells hides the tip and resets the cache to
            // -1, so returning to the same cell rebuilds it.
            if (!showTip && tipAttr.Active)
            {
                lastAttrTooltipRow = lastAttrTooltipCol = -1;
                tipAttr.SetToolTip(grdFiles, string.Empty);
                tipAttr.Active = false;
            }
        }

        #endregion

        #region Misc

        private void mnuViewItemProps_Click(object sender, EventArgs e)
        {
            ChLc();
            // Each view command brings its page forward, docks the panel by turning off floating,
            // and then runs PropTabs_VisibleChanged as if the panel's visibility had changed.
            propTabs.DisplayPage(itemPropsPageIndex);
            propTabs.IsFloating = false;
            PropTabs_VisibleChanged(propTabs, EventArgs.Empty);
        }

        private void mnuViewCustomFileAttributes_Click(object sender, EventArgs e)
        {
            ChLc();
            propTabs.DisplayPage(attrsPageIndex);
            propTabs.IsFloating = false;
            PropTabs_VisibleChanged(propTabs, EventArgs.Empty);
        }

        private void mnuViewItemComments_Click(object sender, EventArgs e)
        {
            ChLc();
            propTabs.DisplayPage(commentsPageIndex);
            propTabs.IsFloating = false;
            PropTabs_VisibleChanged(propTabs, EventArgs.Empty);
        }
        #endregion

        private void mnuToolsOptions_Click(object sender, EventArgs e)
        {
            ChLc();
            using (frmOptions frmOpt = new frmOptions())
            {
                // Only on OK are settings that are cached in fields and controls re-read from
                // Config.
                if (frmOpt.ShowDialog(this) == DialogResult.OK)
                {
                    // This flag decides whether OnMove and OnSizeChanged write the window bounds
                    // back to Config.
                    trackSizeChanges = Config.SaveMainFormPos;
                    trayIcon.Visible = Config.DisplayNotifyIcon;
                    propTabs.WindowAnimationTime = searchTabs.WindowAnimationTime = Config.WindowAnimationTime;
                    propTabs.WindowAnimationEnabled = searchTabs.WindowAnimationEnabled = Config.EnableWindowAnimation;
                    // Re-applies fonts and colours to the whole form and its children.
                    UserConfig.AppearanceSettings.ApplyAppearance(this);
                }
            }
        }

        private void trayIcon_DoubleClick(object sender, EventArgs e)
        {
            // Restores a minimized window before activating it, and activates only when the form
            // can take focus.
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            if (CanFocus)
                Activate();
        }
        #region Access nodes

        /// <summary>
        /// Tracks the selected disk and refreshes every panel that depends on it. The body runs
        /// when the value changes, and always for null, so clearing resets the panels again.
        /// </summary>
        private DiskCatalogue.Common.DisksData.Disk SelectedDisk
        {
            get
            {
                return selectedDisk;
            }
            set
            {
                // Stays empty when the owner cannot be found, so the status line then shows no
                // login.
                string diskOwner = string.Empty;
                // don't do anything when there is no change
                if (SelectedDisk != value || value == null)
                {
                    selectedDisk = value;

                    diskPropsCtrl.SetDisk(DataAccessor, SelectedDisk);
                    propsContainer.ShowControl(diskPropsCtrl, SelectedDisk != null);

                    commentsContainer.ShowControl(diskCommentCtrl, SelectedDisk != null);

                    if (SelectedDisk != null)
                    {
                        // We need to preserve DiskID before it'll be lost due service/client server communication.
                        int diskID = value.DiskID;
                        User loggedInUser = DataCache.Cache.LoggedInUser;

                        // Set current disk comments and user rights data now
                        diskCommentCtrl.SetData(DataAccessor, SelectedDisk);
                        // Comments are editable only on the logged-in user's own disks.
                        diskCommentCtrl.ReadOnly = SelectedDisk.UserID != loggedInUser.UserID;

                        // Query filters data from the database first
                        if (SelectedDisk.GetDiskAttributes().Length == 0)
                        {
                            dsDisks.DiskAttributes.Clear();
                            // A remote accessor fills a separate copy whose DiskAttributes table
                            // is merged into dsDisks; a local one fills dsDisks through the ref
                            // parameter.
                            if (RemotingRoutines.IsRemoteObject(DataAccessor))
                            {
                                DiskCatalogue.Common.DisksData dda = dsDisks;
                                DataAccessor.GetDiskAttributes(ref dda, diskID);
                                dsDisks.Merge(dda.DiskAttributes, false, MissingSchemaAction.Ignore);
                            }
                            else
                                DataAccessor.GetDiskAttributes(ref dsDisks, diskID);
                        }
                        // Find record according to disk ID because dsDisks is 
                        // local copy of data and selectedDisk value is different
                        // from it's copy in dsDisks after remoting serialization
                        selectedDisk = dsDisks.Disks.FindByDiskID(diskID);

                        // It is important to do that *after* disk filters data is queried
                        ShowAttributes(SelectedDisk.GetDiskAttributes(), null, null);

                        // The owner login comes from the logged-in user when it is their disk,
                        // otherwise from the user list held by the disk filters control.
                        if (loggedInUser.UserID == SelectedDisk.UserID)
                            diskOwner = loggedInUser.Login;
                        else
                        {
                            User diskOwnerUser = diskFiltersCtrl.FindUser(SelectedDisk.UserID);
                            if (diskOwnerUser != null)
                                diskOwner = diskOwnerUser.Login;
                        }
                    }
                    else
                    {
                        // An empty array, not null, so every disk filter control is cleared and
                        // hidden.
                        DiskCatalogue.Common.DisksData.DiskAttribute[] dda = new DiskAttribute[0];
                        ShowAttributes(dda, null, null);
                    }
                    sbpDiskInfo.Text = string.Format(UserConfig.Resources.GetString("status.DiskOwner"), diskOwner);
                }
                // A null selection ends with an empty status text instead of the owner line
                // formatted above with an empty name.
                if (value == null)
                    sbpDiskInfo.Text = string.Empty; // this is neccessary in the following check
            }
        }

        /// <summary>
        /// Writes the selected folder's name and recursive counts to the status bar. A folder with
        /// no master folder, or master ID 0, is the disk's root, so the disk label and whole-disk
        /// stats are shown instead.
        /// </summary>
        private void UpdateFolderInfoStatusInfo()
        {
            int folderCount;
            long bytes;
            int fileCount;
            string foldername = string.Empty;

            if (SelectedFolder.IsMasterFolderIDNull() || SelectedFolder.MasterFolderID == 0)
            {
                foldername = SelectedFolder.Disk.Label;
                MiscFunc.GetDiskStatsRecursive(SelectedFolder.Disk, out fileCount, out bytes, out folderCount);
            }
            else
            {
                foldername = SelectedFolder.Name;
                MiscFunc.GetFolderStatsRecursive(SelectedFolder, out fileCount, out bytes, out folderCount);
            }
            // Format arguments are name, file count, folder count and byte total, in that order.
            sbpFolderInfo.Text = string.Format(UserConfig.Resources.GetString("frmMain.DisplayFolderStats"),
                foldername, fileCount, folderCount, bytes);
        }

        /// <summary>
        /// Mirrors SelectedDisk for folders: panels and comments are updated, attributes loaded
        /// when missing, and the row re-found in dsDisks by ID.
        /// </summary>
        private DiskCatalogue.Common.DisksData.Folder SelectedFolder
        {
            get
            {
                return selectedFolder;
            }
            set
            {
                // don't do anything when there is no change
                if (SelectedFolder != value || value == null)
                {
                    selectedFolder = value;

                    folderPropsCtrl.SetFolder(SelectedFolder);
                    propsContainer.ShowControl(folderPropsCtrl, SelectedFolder != null);

                    commentsContainer.ShowControl(folderCommentCtrl, SelectedFolder != null);

                    if (SelectedFolder != null)
                    {
                        // We need to preserve FolderID before it'll be lost due service/client server communication.
                        int folderID = value.FolderID;

                        // Set current folder comments and user rights data now
                        folderCommentCtrl.SetData(DataAccessor, SelectedFolder);
                        // Folder comments are editable only when the folder's disk belongs to the
                        // logged-in user.
                        folderCommentCtrl.ReadOnly = SelectedFolder.Disk.UserID != DataCache.Cache.LoggedInUser.UserID;

                        if (SelectedFolder.GetFolderAttributes().Length == 0)
                        {
                            // Empties the whole FolderAttributes table before loading this
                            // folder's attributes, as the disk setter does for disks.
                            dsDisks.FolderAttributes.Clear();
                            if (RemotingRoutines.IsRemoteObject(DataAccessor))
                            {
                                DiskCatalogue.Common.DisksData dsda = dsDisks;
                                DataAccessor.GetFolderAttributes(ref dsda, folderID);
                                dsDisks.Merge(dsda.FolderAttributes, false, MissingSchemaAction.Ignore);
                            }
                            else
                                DataAccessor.GetFolderAttributes(ref dsDisks, folderID);
                        }
                        // Find record according to folder ID because dsDisks is 
                        // local copy of data and selectedFolder value is different
                        // from it's copy in dsDisks after remoting serialization
                        selectedFolder = dsDisks.Folders.FindByFolderID(folderID);

                        ShowAttributes(null, SelectedFolder.GetFolderAttributes(), null);
                        // Called after the row is re-found, so the statistics use the dsDisks
                        // copy.
                        UpdateFolderInfoStatusInfo();
                    }
                    else
                    {
                        DiskCatalogue.Common.DisksData.FolderAttribute[] dsda = new FolderAttribute[0];
                        // An empty array clears and hides all folder filter controls; the folder
                        // status text is blanked.
                        ShowAttributes(null, dsda, null);
                        sbpFolderInfo.Text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the disk and folder setters for files, and also updates the file status text and
        /// rechecks control states.
        /// </summary>
        private DiskCatalogue.Common.DisksData.File SelectedFile
        {
            get
            {
                return selectedFile;
            }
            set
            {
                // don't do anything when there is no change
                if (SelectedFile != value || value == null)
                {
                    selectedFile = value;

                    filePropsCtrl.SetFile(SelectedFile);
                    propsContainer.ShowControl(filePropsCtrl, SelectedFile != null);

                    commentsContainer.ShowControl(fileCommentCtrl, SelectedFile != null);

                    if (SelectedFile != null)
                    {
                        // We need to preserve FileID before it'll be lost due service/client server communication.
                        int fileID = value.FileID;

                        // Uses the incoming row before it is replaced below.
                        sbpFileInfo.Text = string.Format(UserConfig.Resources.GetString("frmMain.DisplayFileStats"),
                            SelectedFile.Name, SelectedFile.FileSize);

                        if (SelectedFile.GetFileAttributes().Length == 0)
                        {
                            dsDisks.FileAttributes.Clear();
                            if (RemotingRoutines.IsRemoteObject(DataAccessor))
                            {
                                DiskCatalogue.Common.DisksData dsda = dsDisks;
                                DataAccessor.GetFileAttributes(ref dsda, fileID);
                                dsDisks.Merge(dsda.FileAttributes, false, MissingSchemaAction.Ignore);
                            }
                            else
                                DataAccessor.GetFileAttributes(ref dsDisks, fileID);
                        }

                        // Find record according to file ID because dsDisks is 
                        // local copy of data and selectedFile value is different
                        // from it's copy in dsDisks after remoting serialization
                        selectedFile = dsDisks.Files.FindByFileID(fileID);

                        ShowAttributes(null, null, SelectedFile.GetFileAttributes());

                        // Set current file comments and user rights data now
                        fileCommentCtrl.SetData(DataAccessor, SelectedFile);
                        // File comments are editable only when the file's disk belongs to the
                        // logged-in user.
                        fileCommentCtrl.ReadOnly = SelectedFile.Folder.Disk.UserID != DataCache.Cache.LoggedInUser.UserID;
                    }
                    else
                    {
                        sbpFileInfo.Text = string.Empty;
                        DiskCatalogue.Common.DisksData.FileAttribute[] fda = new FileAttribute[0];
                        ShowAttributes(null, null, fda);
                    }

                    // Runs only when the setter did work, so menu and button states follow the new
                    // file.
                    CheckControls();
                }
            }
        }
        #endregion

        #region Minimize to tray

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);

            // Bounds are saved only in Normal state, so minimized or maximized positions never
            // overwrite the stored window size.
            if (this.trackSizeChanges && this.WindowState == FormWindowState.Normal)
            {
                Config.MainFormBounds = this.Bounds;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (this.trackSizeChanges && this.WindowState == FormWindowState.Normal)
            {
                Config.MainFormBounds = this.Bounds;
            }

            // The taskbar button is hidden only when minimizing to tray is enabled and the tray
            // icon is visible, so the window can always be reached. Every other state brings the
            // button back.
            if ((WindowState == FormWindowState.Minimized) && Config.MinimizeToTray && trayIcon.Visible)
            {
                // Hide from TaskBar after minimize
                if (ShowInTaskbar)
                    ShowInTaskbar = false;
            }
            else
            {
                ShowInTaskbar = true;
            }
        }

        #endregion

        /// <summary>
        /// Sends pending dsDisks changes through UpdateDisks before showing attributes, so filter
        /// plugins see current data. On failure the error is shown and the local changes are rolled
        /// back.
        /// </summary>
        private void pmnu_FilterItem_Click(object sender, EventArgs e)
        {
            ChLc();
            // ensure disks data tree isn't out of date (especially user's attributes changes)
            if (dsDisks.HasChanges())
            {
                DiskCatalogue.Common.DisksData dsdd = dsDisks;
                ErrorCodes err = DataAccessor.UpdateDisks(ref dsdd);
                if (err == ErrorCodes.Success)
                {
                    // Don't discard user's changes, because we're using readOnly access to DiskCatalogue here
                    if (RemotingRoutines.IsRemoteObject(DataAccessor))
                        dsDisks.AcceptChanges();
                }
                else
                {
                    CheckError(err);
                    dsDisks.RejectChanges();
                }
            }
            // The disk stays selected while its folders are browsed, so selecting it again does not
            // show its changed attributes: they are shown here.
            if (SelectedDisk != null)
                ShowAttributes(SelectedDisk.GetDiskAttributes(), null, null);
        }

        #region Context menu

        private void pmnuTree_Popup(object sender, EventArgs e)
        {
            // Mono shows a context menu before the clicked control has the focus that the checks read.
            treeDisks.Focus();
            // Control states are rechecked so the popup items copied from main-menu items below
            // are current.
            CheckControls();
            bool loggedIn = DataAccessor != null && DataAccessor.IsLoggedIn;

            // Enable properties item for disk or folder items only
            pmenuTreeProperties.Enabled = loggedIn && IsDiskOrFolderSelected;
            // Custom attributes menu item disk/folder item is selected and disk/folder actually has attributes
            pmenuTreeCustomAttrs.Enabled = loggedIn && IsDiskOrFolderSelected &&
                (IsDiskSelected ? (SelectedDisk.GetDiskAttributes().Length > 0) :
                (SelectedFolder.GetFolderAttributes().Length > 0));

            // Sharing can be edited only for a disk owned by the logged-in user.
            pmenuTreeSharing.Enabled = loggedIn && IsDiskSelected &&
                (DataCache.Cache.LoggedInUser.UserID == SelectedDisk.UserID);
            pmenuTreeUpdateListing.Enabled = mnuFileUpdateListing.Enabled;

            // Plugin commands are rebuilt on each popup and filled only when sharing or listing
            // updates are allowed; the submenu is disabled when it stays empty.
            pmenuTreePluginCmds.MenuItems.Clear();
            if (pmenuTreeSharing.Enabled || pmenuTreeUpdateListing.Enabled)
                PopulateFilterMenus(pmenuTreePluginCmds);
            pmenuTreePluginCmds.Enabled = pmenuTreePluginCmds.MenuItems.Count > 0;
        }

        private void pmenuFile_Popup(object sender, EventArgs e)
        {
            // Focus moves to the grid so the control checks read the file list's state.
            grdFiles.Focus();
            CheckControls();
            pmenuFileProperties.Enabled = this.SelectedFile != null;
            // Custom attributes are offered only for a selected file that has attribute rows.
            pmenuFileCustomAttrs.Enabled = pmenuFileProperties.Enabled && SelectedFile.GetFileAttributes().Length > 0;

            // Reload updatelisting menu
            pmenuFilePluginCmds.MenuItems.Clear();
            // Plugin commands are added only when deleting a disk is allowed, and the submenu is
            // enabled only if any were added.
            if (mnuFileDeleteDisk.Enabled)
                PopulateFilterMenus(pmenuFilePluginCmds);
            // Show menu if there are some items
            pmenuFilePluginCmds.Enabled = pmenuFilePluginCmds.MenuItems.Count > 0;
        }
        #endregion
    }
}
