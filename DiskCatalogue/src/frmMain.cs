/*
 * Provides the program's entry point and the main window of a disk catalogue. Main handles
 * command-line switches first; otherwise it brings an already running copy of the same process to
 * the front, or sets the UI culture, installs global exception handlers and runs the form. The
 * constructor builds docked tab panes for item properties, custom attributes and comments, a
 * search and duplicate-files pane, and the disk tree with its filter panel, and hooks their events
 * to this form's handlers. Log and Config expose UserConfig's shared logger and settings. Dispose
 * writes window and pane layout back to Config before it releases data access and filters.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace DiskCatalogue 
{
  public partial class frmMain : Form 
  {
    #region Constants
    private const string FileTypeFieldName = "FileType";
    private const string FileIDFieldName = "FileID";
    private const string FileTypeNameFieldName = "FileTypeName";
    private const int IconColumnWidth = 20;
    private const int trial2 = 2;
    #endregion

    #region Designer variables
    private System.ComponentModel.IContainer components;
    private MainMenu mnuMain;
    private Panel pnlLeft;
    private GroupBox gbxTree;
    private Panel pnlBody;
    private StatusBar sbarMain;
    private Panel pnlRight;
    private GroupBox gbxFiles;
    private DataGrid grdFiles;
    private MenuItem mnuFile;
    private MenuItem mnuExit;
    private ToolBar tbarMain;
    private Splitter splitterMain;
    private TreeView treeDisks;
    private ToolTip tipProvider;
    private MenuItem menuItem1;
    private MenuItem mnuFileAddDisk;
    private MenuItem menuItem3;
    private MenuItem mnuAdvanced;
    private MenuItem mnuAdvancedNewProvider;
    private MenuItem MnuHelp;
    private MenuItem mnuHelpAbout;
    private MenuItem mnuFileProperties;
    private Panel pnlFiles;
    private Panel pnlSearch;
    private DataGridTableStyle dgTableStyleFiles;
    private Controls.DataGridImageColumn dgFileTypeImage;
    private Controls.DataGridLabelColumn dgTextBoxName;
    private Controls.DataGridLabelColumn dgTextBoxFileType;
    private Controls.DataGridLabelColumn dgTextBoxFileSize;
    private Controls.DataGridLabelColumn dgTextBoxDateCreated;
    private Controls.DataGridLabelColumn dgTextBoxLastWriteTime;
    private Controls.DataGridLabelColumn dgTextBoxAttrText;
    private Controls.DataGridImageColumn dgSearchIcon;
    private Controls.DataGridLabelColumn dgSearchDiskLabel;
    private Controls.DataGridLabelColumn dgSearchFolderName;
    private Controls.DataGridLabelColumn dgSearchFileName;
    private Controls.DataGridLabelColumn dgSearchFileSize;
    private Controls.DataGridLabelColumn dgSearchFileType;
    private Controls.DataGridLabelColumn dgSearchFullFolderName;
    private ImageList imlToolbar;
    private MenuItem menuItem2;
    private MenuItem mnuViewToolbar;
    private MenuItem mnuViewStatusbar;
    private ToolBarButton btnAddDisk;
    private ToolBarButton btnProperties;
    private ToolBarButton toolBarSeparator1;
    private ToolBarButton btnDeleteDisk;
    private MenuItem mnuFileDeleteDisk;
    private ToolBarButton btnDatabaseProperties;
    private ToolBarButton btnManageUsers;
    private ToolBarButton toolBarSeparator2;
    private ToolBarButton btnAbout;
    private Panel panel1;
    private MenuItem mnuViewSearchPane;
    private ToolBarButton toolBarSeparator3;
    private ToolBarButton btnExit;
    private ToolBarButton btnSearch;
    private MenuItem mnuFileNewDatabase;
    private MenuItem menuFileOpenDatabase;
    private MenuItem menuItem4;
    private MenuItem mnuFileChangePassword;
    private MenuItem mnuFileRelogin;
    private ComboBox cbxSearchWhat;
    private ComboBox cbxSearchType;
    private Controls.HistoryTextBox edtSearch;
    private Button btnGoSearch;
    private DataGrid grdSearchResults;
    private DataGridTableStyle grdSearchResultsTableStyle1;
    private StatusBarPanel sbpFolderInfo;
    private StatusBarPanel sbpFileInfo;
    private StatusBarPanel sbpUserInfo;
    private Common.DisksData dsDisks;
    private Common.SearchResults dsSearchResults;
    private ToolTip tipAttr;
    private ImageList imlTabs;
    private MenuItem mnuViewItemProps;
    private MenuItem mnuViewCustomFileAttributes;
    private MenuItem mnuTools;
    private MenuItem mnuToolsOptions;
    private NotifyIcon trayIcon;
    private ToolBarButton btnOptions;
    private ContextMenu pmnuTree;
    private ContextMenu pmenuFile;
    private MenuItem pmenuTreeSearch;
    private MenuItem pmenuTreeProperties;
    private MenuItem menuItem7;
    private MenuItem pmenuTreeExit;
    private MenuItem pmenuFileSearch;
    private MenuItem pmenuFileProperties;
    private MenuItem menuItem9;
    private MenuItem pmenuFileExit;
    private ContextMenu pmnuTray;
    private MenuItem pmnuTrayRestore;
    private MenuItem pmnuTrayMinimize;
    private MenuItem menuItem8;
    private MenuItem pmnuTrayExit;
    private MenuItem pmenuTreeCustomAttrs;
    private MenuItem pmenuFileCustomAttrs;
    private MenuItem pmenuTreeSharing;
    private MenuItem mnuFileSharing;
    private MenuItem mnuViewItemComments;
    private MenuItem mnuViewDatabaseProperties;
    private MenuItem mnuToolsManageUsers;
    private MenuItem mnuToolsManageCategories;
    private Common.DiskSharingData dsSharing;
    private StatusBarPanel sbpDiskInfo;
    private MenuItem menuItem5;
    private MenuItem mnuFileOpen;
    private MenuItem mnuFileChangePersonalInfo;
    private MenuItem mnuViewDatabaseStats;
    private MenuItem mnuFileOpenConnection;
    private MenuItem mnuFileSaveConnection;
    private MenuItem mnuHelpIndex;
    private MenuItem menuItem10;
    private MenuItem mnuViewDuplicatesPane;
    private ToolBarButton btnDuplicates;
    private Panel pnlSearchStats;
    private Label lblSearchStats;
    private ToolBarButton toolBarSeparator5;
    private MenuItem menuItem6;
    private MenuItem mnuFileUpdateListing;
    private MenuItem pmenuTreeUpdateListing;
    private MenuItem mnuToolsManageContacts;
    private MenuItem mnuViewLentOutDisks;
    private MenuItem menuItem11;
    private MenuItem pmenuTreePluginCmds;
    private MenuItem menuItem12;
    private MenuItem pmenuFilePluginCmds;
    private MenuItem menuItem13;
    private MenuItem mnuViewPluginCommands;
    private MenuItem mnuHelpRegistration;
    private MenuItem menuItem15;
    #endregion

    #region Entry point
    /// <summary>
    /// Windows Forms needs a single-threaded apartment on the UI thread for COM-based features such
    /// as the clipboard, drag and drop and common dialogs.
    /// </summary>
    [STAThread]
    static void Main(string[] args) 
    {
      try 
      {
        // Set when any recognised switch is handled, which skips normal startup. For example,
        // "/clearlogs" runs RemoveLogs and exits without opening the main window. Arguments that
        // match no switch leave it false, so the catalogue opens as usual.
        bool ret = false;
        if (args.Length > 0) 
        {
          // Every argument is checked in order, so "clearlogs register" first removes the logs and
          // then runs the second form.
          foreach (string arg in args) 
          {
            // TrimStart strips any leading mix of '/', '-' and '\\', so "/register", "--Register"
            // and "\\register" all match below, because the comparison ignores case.
            string a = arg.TrimStart('/', '-', '\\');
            if (String.Compare(a, "clearlogs", true) == 0) 
            {
              ret = true;
              RemoveLogs();
            }
            else if (String.Compare(a, "register", true) == 0) 
            {
              ret = true;
              // The form runs its own message loop and is shown in the taskbar, because no main
              // window exists to own it.
              fLc f = new fLc();
              f.ShowInTaskbar = true;
              Application.Run(f);
            }
          }
        }
        if (!ret) 
        {
          // Becomes true once another process with the same name is found. That copy is then
          // activated and this one exits without showing a window.
          bool otherInstance = false;
          try
          {
            // Activate the other instance
            Process[] ps = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            // The lookup matches by process name only, so the current process is always in the
            // array. More than one entry therefore means another copy is running.
            if (ps.Length > 1)
            {
              foreach (Process p in ps)
              {
                // The current process is skipped by Id. Because of the break below, only the first
                // other copy found is activated.
                if (p.Id != Process.GetCurrentProcess().Id)
                {
                  otherInstance = true;
                  IntPtr handle = p.MainWindowHandle;
                  // GetLastActivePopup is taken so that focus goes to an open dialog of the other
                  // copy, not to the window behind it. When no handle is available it stays zero,
                  // and the main window itself gets focus.
                  IntPtr hPopup = (handle != IntPtr.Zero) ? Common.WindowsFunc.GetLastActivePopup(handle) : IntPtr.Zero;
                  // A zero MainWindowHandle means the process reports no main window. Nothing is
                  // restored in that case, but otherInstance is already true, so this copy still
                  // quits.
                  if (handle != IntPtr.Zero)
                  {
                    // A minimized window is restored and a maximized one is re-shown maximized, so
                    // its previous size state is kept. A normal visible window is simply shown. A
                    // hidden window that is not minimized is left hidden.
                    if (Common.WindowsFunc.IsIconic(handle))
                      Common.WindowsFunc.ShowWindow(handle, (int) Common.WindowsFunc.WindowShowStyle.Restore);
                    else if (Common.WindowsFunc.IsZoomed(handle))
                      Common.WindowsFunc.ShowWindow(handle, (int) Common.WindowsFunc.WindowShowStyle.ShowMaximized);
                    else if (Common.WindowsFunc.IsWindowVisible(handle))
                      Common.WindowsFunc.ShowWindow(handle, (int) Common.WindowsFunc.WindowShowStyle.ShowNormal);
                    // The window is brought to the front only if it is visible after the restore
                    // step above.
                    if (Common.WindowsFunc.IsWindowVisible(handle))
                      Common.WindowsFunc.SetForegroundWindow((hPopup == IntPtr.Zero) ? handle : hPopup);
                  }
                  break;
                }
              }
            }
          }
          catch {}
          // Any error while enumerating processes is swallowed. otherInstance keeps whatever value
          // it had reached, so startup goes ahead unless another copy had already been found.
          if (!otherInstance)
          {
            try 
            {
              // The culture must be set before the form is created, because the constructor loads
              // its captions from UserConfig.Resources. An invalid language name throws and is
              // ignored. A culture whose name is empty is not applied. In both cases the thread
              // keeps its current UI culture.
              CultureInfo ci = new CultureInfo(Config.UILanguage);
              if (ci.Name.Length > 0)
                Thread.CurrentThread.CurrentUICulture = ci;
            }
            catch (Exception) {}
            // Both handlers are attached before Application.Run, so they cover exceptions from the
            // form's constructor and message loop. ThreadException covers UI-thread exceptions,
            // and UnhandledException covers the rest.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            Application.Run(new frmMain());
          }
        }
      } 
      catch (Exception e) 
      {
        // Last-resort report for failures the handlers above did not catch. The stack trace is the
        // message text and the exception message is the caption.
        MessageBox.Show(e.StackTrace, e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }
    #endregion

    #region Global properties
    /// <summary>
    /// Static shortcuts let code reach the shared logger and configuration without a form instance.
    /// Main already reads Config before any frmMain exists.
    /// </summary>
    public static Common.Logger Log 
    {
      get 
      {
        return UserConfig.Log;
      }
    }

    /// <summary>
    /// Each read returns UserConfig.Cfg, so changes made here land in the same object that Dispose
    /// saves with SaveConfig.
    /// </summary>
    public static UserConfig Config 
    {
      get 
      {
        return UserConfig.Cfg;
      }
    }
    #endregion

    #region Private variables
    // Storage
    private Common.IDataAccessor dataAccessor = null;

    // Disk tree
    private string UNREAD_NODE = ("<Loading content, please wait...>");      // Node text which signals that no child nodes have yet been read and displayed
    private int EXPANDED_IMAGE_INDEX = 9;
    private int COLLAPSED_IMAGE_INDEX = 10;
    private bool trackSizeChanges = false;                                   // Flag to mark if sizes of panes have changed
    private bool clearingTree = false;

    // Main window
    private Controls.DockingTabs propTabs = new Controls.DockingTabs();

    // Custom attributes managing
    private Controls.ExpandableControlContainer filtersContainer = new Controls.ExpandableControlContainer();
    /// <summary>
    /// One set of filter display controls for each catalogue level: files, folders and disks.
    /// </summary>
    private Common.FilterDisplayControls fileFilterControls = new Common.FilterDisplayControls();
    private Common.FilterDisplayControls folderFilterControls = new Common.FilterDisplayControls();
    private Common.FilterDisplayControls diskFilterControls = new Common.FilterDisplayControls();
    private FiltersManager filtersManager = new FiltersManager();
    /// <summary>
    /// These stay -1 until the constructor stores the index returned by propTabs.AddPage for each
    /// tab.
    /// </summary>
    private int itemPropsPageIndex = -1;
    private int attrsPageIndex = -1;
    private int commentsPageIndex = -1;

    // Item properties
    private Controls.ExpandableControlContainer propsContainer = new Controls.ExpandableControlContainer();
    /// <summary>
    /// One display control for each item kind, created once and reused. They are hidden after being
    /// added, and each is shown only when an item of that kind is displayed.
    /// </summary>
    private ctlDiskProps diskPropsCtrl = new ctlDiskProps();
    private ctlFolderProps folderPropsCtrl = new ctlFolderProps();
    private ctlFileProps filePropsCtrl = new ctlFileProps();

    // Item comments
    private Controls.ExpandableControlContainer commentsContainer = new Controls.ExpandableControlContainer();
    /// <summary>
    /// Comment editors for disks, folders and files. Like the property displays, they are single
    /// reused instances that start hidden.
    /// </summary>
    private ctlComment diskCommentCtrl = new ctlComment();
    private ctlComment folderCommentCtrl = new ctlComment();
    private ctlComment fileCommentCtrl = new ctlComment();

    // Search & duplicate files finding
    private Controls.DockingTabs searchTabs = new Controls.DockingTabs();
    /// <summary>
    /// Both stay null until the constructor creates the search and duplicates pages.
    /// </summary>
    private Controls.DockingTabPage searchPage = null;
    private Controls.DockingTabPage duplicatesPage = null;
    /// <summary>
    /// Created in the constructor and subscribed to for selection changes and filter searches
    /// raised from the duplicates pane.
    /// </summary>
    private ctlDuplicateFiles duplicatesCtrl = null;

    // Common
    private Common.DisksData.Disk selectedDisk = null;
    /// <summary>
    /// Selections start as null, meaning nothing is selected.
    /// </summary>
    private Common.DisksData.Folder selectedFolder = null;
    private Common.DisksData.File selectedFile = null;

    // Disk tree filters
    private Controls.ExpandableControlContainer treeFiltersContainer = new Controls.ExpandableControlContainer();
    private ctlDiskFilters diskFiltersCtrl = new ctlDiskFilters();
    /// <summary>
    /// These stay -1 until the constructor adds the filter panel and disk list to
    /// treeFiltersContainer. Dispose checks diskFiltersCtrlIndex before using it.
    /// </summary>
    private int diskFiltersCtrlIndex = -1;
    private int diskListingCtrlIndex = -1;

    private bool isRgdRetrieved = false;
    private bool isRgd = false;
    private DateTime instDt = DateTime.MinValue;
    private bool isInstDtRetrieved = false;

    // Demo version
    private int trialDaysLeft = 0;                              // The number of days left until expiration 
    private System.Windows.Forms.Timer tmrLc;
    private bool trialTimerStarted = false;

    // Attributes
    private int lastAttrTooltipRow = -1;
    private int lastAttrTooltipCol = -1;
    #endregion

    #region Main window
    /// <summary>
    /// Everything below wires controls that InitializeComponent creates, so it must run first.
    /// </summary>
    public frmMain() 
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // Tree node FullPath values are then joined with the platform's directory separator, so they
      // read like file system paths.
      this.treeDisks.PathSeparator = Path.DirectorySeparatorChar.ToString();
      // Both icon columns share the shell's small image list. Their OnPaintRow handlers choose the
      // image to draw for each row.
      this.dgFileTypeImage.ImageList = ShellFileInfos.Infos.SmallImages;
      this.dgFileTypeImage.OnPaintRow += new Controls.DataGridImageColumn.PaintRowEventHandler(dgFileTypeImage_OnPaintRow);
      this.dgSearchIcon.ImageList = ShellFileInfos.Infos.SmallImages;
      this.dgSearchIcon.OnPaintRow += new Controls.DataGridImageColumn.PaintRowEventHandler(dgSearchIcon_OnPaintRow);

      // Create the item properties tab
      this.itemPropsPageIndex = this.propTabs.AddPage(UserConfig.Resources.GetString("propTabs.Properties"), this.imlTabs.Images[0]);
      // propTabs is indexed by the value AddPage returned. The stored indices are how this tab is
      // found again later.
      this.propTabs[this.itemPropsPageIndex].Controls.Add(this.propsContainer);
      this.propsContainer.Dock = DockStyle.Top;

      // Create item property displays
      this.diskPropsCtrl.VerticalLayout = true;
      // Only the disk display is made read-only here. The folder and file displays keep their
      // default setting.
      this.diskPropsCtrl.ReadOnly = true;
      this.propsContainer.AddControl(this.diskPropsCtrl, 
        UserConfig.Resources.GetString("propsContainer.DiskProperties"));

      this.folderPropsCtrl.VerticalLayout = true;
      this.propsContainer.AddControl(this.folderPropsCtrl, 
        UserConfig.Resources.GetString("propsContainer.FolderProperties"));

      this.filePropsCtrl.VerticalLayout = true;
      this.propsContainer.AddControl(this.filePropsCtrl, 
        UserConfig.Resources.GetString("propsContainer.FileProperties"));

      // All three displays are added and then hidden at once, so the properties tab starts empty
      // until an item is selected.
      this.propsContainer.ShowControl(this.diskPropsCtrl, false);
      this.propsContainer.ShowControl(this.folderPropsCtrl, false);
      this.propsContainer.ShowControl(this.filePropsCtrl, false);

      // Create the custom attribute tab
      this.attrsPageIndex = this.propTabs.AddPage(UserConfig.Resources.GetString("propTabs.CustomAttributes"), this.imlTabs.Images[1]);
      // The custom attributes tab gets its container here, but no controls are added to it in the
      // constructor.
      this.propTabs[this.attrsPageIndex].Controls.Add(this.filtersContainer);
      this.filtersContainer.Dock = DockStyle.Top;

      // Create the comments tab
      this.commentsPageIndex = this.propTabs.AddPage(UserConfig.Resources.GetString("propTabs.Comments"), this.imlTabs.Images[3]);
      this.propTabs[this.commentsPageIndex].Controls.Add(this.commentsContainer);
      this.commentsContainer.Dock = DockStyle.Top;

      // Create item comment displays
      this.commentsContainer.AddControl(this.diskCommentCtrl, 
        UserConfig.Resources.GetString("propTabs.DiskComment"));

      this.commentsContainer.AddControl(this.folderCommentCtrl, 
        UserConfig.Resources.GetString("propTabs.FolderComment"));

      this.commentsContainer.AddControl(this.fileCommentCtrl, 
        UserConfig.Resources.GetString("propTabs.FileComment"));

      // Like the property displays, the comment editors start hidden.
      this.commentsContainer.ShowControl(this.diskCommentCtrl, false);
      this.commentsContainer.ShowControl(this.folderCommentCtrl, false);
      this.commentsContainer.ShowControl(this.fileCommentCtrl, false);

      // Add tab panes
      this.pnlRight.Controls.Add(this.propTabs);

      // Add search and duplicates tabs
      this.searchTabs.Dock = DockStyle.Bottom;
      // ndx is reused for the second page, and each page is fetched right after it is added.
      int ndx = this.searchTabs.AddPage(UserConfig.Resources.GetString("searchTabs.Search"), this.imlTabs.Images[2]);
      this.searchPage = this.searchTabs[ndx];
      // The designer-built search panel is moved into the search page and filled across it.
      this.searchPage.Controls.Add(this.pnlSearch);
      this.pnlSearch.Dock = DockStyle.Fill;

      // The duplicates control is created here in code, not by the designer.
      ndx = this.searchTabs.AddPage(UserConfig.Resources.GetString("searchTabs.DuplicateFiles"), this.imlTabs.Images[4]);
      this.duplicatesPage = this.searchTabs[ndx];
      this.duplicatesCtrl = new ctlDuplicateFiles();
      this.duplicatesPage.Controls.Add(this.duplicatesCtrl);
      this.duplicatesCtrl.Dock = DockStyle.Fill;
      this.duplicatesCtrl.SelectedFileChanged += new ctlDuplicateFiles.SelectedFileChangedHandler(duplicatesCtrl_SelectedFileChanged);
      this.duplicatesCtrl.SearchFileFilter += new ctlDuplicateFiles.SearchFileFilterHandler(duplicatesCtrl_SearchFileFilter);

      // The search and duplicates tabs dock at the bottom of the file list panel.
      this.pnlFiles.Controls.Add(this.searchTabs);

      // Trap events of the tab pane
      propTabs.OnPagesVisibleChanged += new Controls.DockingTabs.PagesVisibleChanged(PropTabs_VisibleChanged);
      propTabs.OnActivePageChanged += new Controls.DockingTabs.ActivePageChanged(PropTabs_ActivePageChanged);
      searchTabs.OnPagesVisibleChanged += new Controls.DockingTabs.PagesVisibleChanged(SearchTabs_VisibleChanged);
      searchTabs.OnActivePageChanged += new Controls.DockingTabs.ActivePageChanged(SearchTabs_ActivePageChanged);
 
      // Add disk tree and disk filters
      this.gbxTree.Controls.Add(treeFiltersContainer);
      // With resizing and swapping turned off, the filter panel and the disk list keep fixed
      // positions in the tree pane.
      treeFiltersContainer.EnableControlResizing = false;
      treeFiltersContainer.EnableControlSwapping = false;
      treeFiltersContainer.Dock = DockStyle.Fill;

      // The disk filter panel docks at the bottom and starts both hidden and collapsed.
      diskFiltersCtrlIndex = this.treeFiltersContainer.AddControl(this.diskFiltersCtrl, 
        UserConfig.Resources.GetString("treeFiltersContainer.DiskFilters"));
      this.treeFiltersContainer.GetExpandableControl(diskFiltersCtrlIndex).Dock = DockStyle.Bottom;
      this.treeFiltersContainer.ShowControl(this.diskFiltersCtrl, false);
      this.treeFiltersContainer.GetExpandableControl(diskFiltersCtrlIndex).IsExpanded = false;
      // The disk tree fills the rest of the pane.
      diskListingCtrlIndex = this.treeFiltersContainer.AddControl(this.treeDisks, 
        UserConfig.Resources.GetString("treeFiltersContainer.DiskList"));
      this.treeFiltersContainer.GetExpandableControl(diskListingCtrlIndex).Dock = DockStyle.Fill;
      // The listing cannot be collapsed, so the disk tree is always reachable.
      this.treeFiltersContainer.GetExpandableControl(diskListingCtrlIndex).EnableControlCollapse = false;

      // Trap events of the category and owner filters
      diskFiltersCtrl.CategoryChanged += new ctlDiskFilters.FilterChangedEventHandler(diskFiltersCtrl_CategoryChanged);
      diskFiltersCtrl.OwnerChanged += new ctlDiskFilters.FilterChangedEventHandler(diskFiltersCtrl_OwnerChanged);

      // Enable context-sensitive help
      UserConfig.EnableHelpFor(this, HelpNavigator.TableOfContents, "");
    }

    /// <summary>
    /// Settings are saved only during explicit disposal and only when isExpired is false. Layout
    /// values are written only when trackSizeChanges is set, so sizes left untouched in this
    /// session keep their stored values.
    /// </summary>
    protected override void Dispose( bool disposing ) 
    {
      if (disposing) 
      {
        try
        {
          // The inner finally releases data access, filters and components even if saving settings
          // throws. The outer catch swallows that exception, so base.Dispose still runs.
          try
          {
            if (!isExpired)
            {
              Config.MainFormMaximized = (this.WindowState == FormWindowState.Maximized);
              Config.IsToolBarVisible = tbarMain.Visible;
              Config.IsStatusBarVisible = sbarMain.Visible;

              if (trackSizeChanges)
              {
                Config.DiskTreeWidth = pnlLeft.Width;
                // The guard skips the filter panel's collapsed state if the constructor never
                // assigned its index.
                if (diskFiltersCtrlIndex > -1)
                  Config.IsDiskFilterCollapsed = !treeFiltersContainer.GetExpandableControl(this.diskFiltersCtrlIndex).IsExpanded;
                Config.ItemPropsActivePage = propTabs.ActivePageIndex;
                Config.IsItemPropsFloating = propTabs.IsFloating;
                Config.ItemPropsWidth = propTabs.SlidingSize;
                Config.IsSearchPaneFloating = searchTabs.IsFloating;
                Config.SearchPaneHeight = searchTabs.SlidingSize;
              }

              // Called after every value above is assigned, so one save captures the whole layout.
              Config.SaveConfig();
            }
          }
          finally
          {
            DataInterface.DoneDataAccess();
            this.filtersManager.DoneFilters();
            if(components != null) 
              components.Dispose();
          }
        }
        catch(Exception) {}
      }
      base.Dispose( disposing );
    }
    #endregion
  }
}
