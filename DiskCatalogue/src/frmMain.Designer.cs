#region Using Directives

using System;
using System.Resources;
using System.Windows.Forms;

#endregion Using Directives

namespace DiskCatalogue
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
	public partial class frmMain : System.Windows.Forms.Form
	{
		#region InitializeComponent

		/// <summary>
		/// Designer-built layout; most values come from localized resources, so edit them there,
		/// not here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ResourceManager resources = new ResourceManager( typeof(DiskCatalogue.frmMain) );
			this.mnuMain = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuFileNewDatabase = new System.Windows.Forms.MenuItem();
			this.menuFileOpenDatabase = new System.Windows.Forms.MenuItem();
			this.mnuFileOpenConnection = new System.Windows.Forms.MenuItem();
			this.mnuFileSaveConnection = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuFileAddDisk = new System.Windows.Forms.MenuItem();
			this.mnuFileSharing = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.mnuFileUpdateListing = new System.Windows.Forms.MenuItem();
			this.mnuFileDeleteDisk = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuFileChangePersonalInfo = new System.Windows.Forms.MenuItem();
			this.mnuFileChangePassword = new System.Windows.Forms.MenuItem();
			this.mnuFileRelogin = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuFileOpen = new System.Windows.Forms.MenuItem();
			this.mnuFileProperties = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuViewToolbar = new System.Windows.Forms.MenuItem();
			this.mnuViewStatusbar = new System.Windows.Forms.MenuItem();
			this.mnuViewSearchPane = new System.Windows.Forms.MenuItem();
			this.mnuViewDuplicatesPane = new System.Windows.Forms.MenuItem();
			this.mnuViewItemProps = new System.Windows.Forms.MenuItem();
			this.mnuViewCustomFileAttributes = new System.Windows.Forms.MenuItem();
			this.mnuViewItemComments = new System.Windows.Forms.MenuItem();
			this.mnuViewDatabaseProperties = new System.Windows.Forms.MenuItem();
			this.mnuViewDatabaseStats = new System.Windows.Forms.MenuItem();
			this.mnuViewLentOutDisks = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.mnuViewPluginCommands = new System.Windows.Forms.MenuItem();
			this.mnuTools = new System.Windows.Forms.MenuItem();
			this.mnuToolsOptions = new System.Windows.Forms.MenuItem();
			this.mnuToolsManageUsers = new System.Windows.Forms.MenuItem();
			this.mnuToolsManageCategories = new System.Windows.Forms.MenuItem();
			this.mnuToolsManageContacts = new System.Windows.Forms.MenuItem();
			this.mnuAdvanced = new System.Windows.Forms.MenuItem();
			this.mnuAdvancedNewProvider = new System.Windows.Forms.MenuItem();
			this.MnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuHelpIndex = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.mnuHelpRegistration = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.mnuHelpAbout = new System.Windows.Forms.MenuItem();
			this.sbarMain = new System.Windows.Forms.StatusBar();
			this.sbpDiskInfo = new System.Windows.Forms.StatusBarPanel();
			this.sbpFolderInfo = new System.Windows.Forms.StatusBarPanel();
			this.sbpFileInfo = new System.Windows.Forms.StatusBarPanel();
			this.sbpUserInfo = new System.Windows.Forms.StatusBarPanel();
			this.pnlLeft = new System.Windows.Forms.Panel();
			this.gbxTree = new System.Windows.Forms.GroupBox();
			this.treeDisks = new System.Windows.Forms.TreeView();
			this.pmnuTree = new System.Windows.Forms.ContextMenu();
			this.pmenuTreeSearch = new System.Windows.Forms.MenuItem();
			this.pmenuTreeCustomAttrs = new System.Windows.Forms.MenuItem();
			this.pmenuTreeSharing = new System.Windows.Forms.MenuItem();
			this.pmenuTreeUpdateListing = new System.Windows.Forms.MenuItem();
			this.pmenuTreeProperties = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.pmenuTreePluginCmds = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.pmenuTreeExit = new System.Windows.Forms.MenuItem();
			this.imlToolbar = new System.Windows.Forms.ImageList( this.components );
			this.pnlBody = new System.Windows.Forms.Panel();
			this.pnlRight = new System.Windows.Forms.Panel();
			this.pnlFiles = new System.Windows.Forms.Panel();
			this.gbxFiles = new System.Windows.Forms.GroupBox();
			this.grdFiles = new System.Windows.Forms.DataGrid();
			this.pmenuFile = new System.Windows.Forms.ContextMenu();
			this.pmenuFileSearch = new System.Windows.Forms.MenuItem();
			this.pmenuFileCustomAttrs = new System.Windows.Forms.MenuItem();
			this.pmenuFileProperties = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.pmenuFilePluginCmds = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.pmenuFileExit = new System.Windows.Forms.MenuItem();
			this.dsDisks = new DiskCatalogue.Common.DisksData();
			this.dgTableStyleFiles = new System.Windows.Forms.DataGridTableStyle();
			this.dgFileTypeImage = new DiskCatalogue.Controls.DataGridImageColumn();
			this.dgTextBoxName = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.dgTextBoxFileSize = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.dgTextBoxFileType = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.dgTextBoxDateCreated = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.dgTextBoxLastWriteTime = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.dgTextBoxAttrText = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.pnlSearch = new System.Windows.Forms.Panel();
			this.grdSearchResults = new System.Windows.Forms.DataGrid();
			this.dsSearchResults = new DiskCatalogue.Common.SearchResults();
			this.grdSearchResultsTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dgSearchIcon = new DiskCatalogue.Controls.DataGridImageColumn();
			this.dgSearchDiskLabel = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.dgSearchFolderName = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.dgSearchFileName = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.dgSearchFileSize = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.dgSearchFileType = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.dgSearchFullFolderName = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnGoSearch = new System.Windows.Forms.Button();
			this.edtSearch = new DiskCatalogue.Controls.HistoryTextBox();
			this.cbxSearchType = new System.Windows.Forms.ComboBox();
			this.cbxSearchWhat = new System.Windows.Forms.ComboBox();
			this.pnlSearchStats = new System.Windows.Forms.Panel();
			this.lblSearchStats = new System.Windows.Forms.Label();
			this.splitterMain = new System.Windows.Forms.Splitter();
			this.tbarMain = new System.Windows.Forms.ToolBar();
			this.btnAddDisk = new System.Windows.Forms.ToolBarButton();
			this.btnProperties = new System.Windows.Forms.ToolBarButton();
			this.btnDeleteDisk = new System.Windows.Forms.ToolBarButton();
			this.toolBarSeparator1 = new System.Windows.Forms.ToolBarButton();
			this.btnDatabaseProperties = new System.Windows.Forms.ToolBarButton();
			this.btnManageUsers = new System.Windows.Forms.ToolBarButton();
			this.toolBarSeparator2 = new System.Windows.Forms.ToolBarButton();
			this.btnSearch = new System.Windows.Forms.ToolBarButton();
			this.btnDuplicates = new System.Windows.Forms.ToolBarButton();
			this.toolBarSeparator5 = new System.Windows.Forms.ToolBarButton();
			this.btnOptions = new System.Windows.Forms.ToolBarButton();
			this.btnAbout = new System.Windows.Forms.ToolBarButton();
			this.toolBarSeparator3 = new System.Windows.Forms.ToolBarButton();
			this.btnExit = new System.Windows.Forms.ToolBarButton();
			this.tipProvider = new System.Windows.Forms.ToolTip( this.components );
			this.tipAttr = new System.Windows.Forms.ToolTip( this.components );
			this.imlTabs = new System.Windows.Forms.ImageList( this.components );
			this.trayIcon = new System.Windows.Forms.NotifyIcon( this.components );
			this.pmnuTray = new System.Windows.Forms.ContextMenu();
			this.pmnuTrayRestore = new System.Windows.Forms.MenuItem();
			this.pmnuTrayMinimize = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.pmnuTrayExit = new System.Windows.Forms.MenuItem();
			this.dsSharing = new DiskCatalogue.Common.DiskSharingData();
			this.tmrLc = new System.Windows.Forms.Timer( this.components );
			( (System.ComponentModel.ISupportInitialize)( this.sbpDiskInfo ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.sbpFolderInfo ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.sbpFileInfo ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.sbpUserInfo ) ).BeginInit();
			this.pnlLeft.SuspendLayout();
			this.gbxTree.SuspendLayout();
			this.pnlBody.SuspendLayout();
			this.pnlRight.SuspendLayout();
			this.pnlFiles.SuspendLayout();
			this.gbxFiles.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.grdFiles ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.dsDisks ) ).BeginInit();
			this.pnlSearch.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.grdSearchResults ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.dsSearchResults ) ).BeginInit();
			this.panel1.SuspendLayout();
			this.pnlSearchStats.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.dsSharing ) ).BeginInit();
			this.SuspendLayout();
			// 
			// mnuMain
			// 
			this.mnuMain.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
            this.mnuFile,
            this.menuItem2,
            this.mnuTools,
            this.mnuAdvanced,
            this.MnuHelp} );
			this.mnuMain.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "mnuMain.RightToLeft" ) ) );
			// 
			// mnuFile
			// 
			this.mnuFile.Enabled = ( (bool)( resources.GetObject( "mnuFile.Enabled" ) ) );
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
            this.mnuFileNewDatabase,
            this.menuFileOpenDatabase,
            this.mnuFileOpenConnection,
            this.mnuFileSaveConnection,
            this.menuItem1,
            this.mnuFileAddDisk,
            this.mnuFileSharing,
            this.menuItem6,
            this.mnuFileUpdateListing,
            this.mnuFileDeleteDisk,
            this.menuItem3,
            this.mnuFileChangePersonalInfo,
            this.mnuFileChangePassword,
            this.mnuFileRelogin,
            this.menuItem4,
            this.mnuFileOpen,
            this.mnuFileProperties,
            this.menuItem5,
            this.mnuExit} );
			this.mnuFile.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuFile.Shortcut" ) ) );
			this.mnuFile.ShowShortcut = ( (bool)( resources.GetObject( "mnuFile.ShowShortcut" ) ) );
			this.mnuFile.Text = resources.GetString( "mnuFile.Text" );
			this.mnuFile.Visible = ( (bool)( resources.GetObject( "mnuFile.Visible" ) ) );
			// 
			// mnuFileNewDatabase
			// 
			this.mnuFileNewDatabase.Enabled = ( (bool)( resources.GetObject( "mnuFileNewDatabase.Enabled" ) ) );
			this.mnuFileNewDatabase.Index = 0;
			this.mnuFileNewDatabase.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuFileNewDatabase.Shortcut" ) ) );
			this.mnuFileNewDatabase.ShowShortcut = ( (bool)( resources.GetObject( "mnuFileNewDatabase.ShowShortcut" ) ) );
			this.mnuFileNewDatabase.Text = resources.GetString( "mnuFileNewDatabase.Text" );
			this.mnuFileNewDatabase.Visible = ( (bool)( resources.GetObject( "mnuFileNewDatabase.Visible" ) ) );
			this.mnuFileNewDatabase.Click += new System.EventHandler( this.mnuFileNewDatabase_Click );
			// 
			// menuFileOpenDatabase
			// 
			this.menuFileOpenDatabase.Enabled = ( (bool)( resources.GetObject( "menuFileOpenDatabase.Enabled" ) ) );
			this.menuFileOpenDatabase.Index = 1;
			this.menuFileOpenDatabase.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuFileOpenDatabase.Shortcut" ) ) );
			this.menuFileOpenDatabase.ShowShortcut = ( (bool)( resources.GetObject( "menuFileOpenDatabase.ShowShortcut" ) ) );
			this.menuFileOpenDatabase.Text = resources.GetString( "menuFileOpenDatabase.Text" );
			this.menuFileOpenDatabase.Visible = ( (bool)( resources.GetObject( "menuFileOpenDatabase.Visible" ) ) );
			this.menuFileOpenDatabase.Click += new System.EventHandler( this.menuFileOpenDatabase_Click );
			// 
			// mnuFileOpenConnection
			// 
			this.mnuFileOpenConnection.Enabled = ( (bool)( resources.GetObject( "mnuFileOpenConnection.Enabled" ) ) );
			this.mnuFileOpenConnection.Index = 2;
			this.mnuFileOpenConnection.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuFileOpenConnection.Shortcut" ) ) );
			this.mnuFileOpenConnection.ShowShortcut = ( (bool)( resources.GetObject( "mnuFileOpenConnection.ShowShortcut" ) ) );
			this.mnuFileOpenConnection.Text = resources.GetString( "mnuFileOpenConnection.Text" );
			this.mnuFileOpenConnection.Visible = ( (bool)( resources.GetObject( "mnuFileOpenConnection.Visible" ) ) );
			this.mnuFileOpenConnection.Click += new System.EventHandler( this.mnuFileOpenConnection_Click );
			// 
			// mnuFileSaveConnection
			// 
			this.mnuFileSaveConnection.Enabled = ( (bool)( resources.GetObject( "mnuFileSaveConnection.Enabled" ) ) );
			this.mnuFileSaveConnection.Index = 3;
			this.mnuFileSaveConnection.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuFileSaveConnection.Shortcut" ) ) );
			this.mnuFileSaveConnection.ShowShortcut = ( (bool)( resources.GetObject( "mnuFileSaveConnection.ShowShortcut" ) ) );
			this.mnuFileSaveConnection.Text = resources.GetString( "mnuFileSaveConnection.Text" );
			this.mnuFileSaveConnection.Visible = ( (bool)( resources.GetObject( "mnuFileSaveConnection.Visible" ) ) );
			this.mnuFileSaveConnection.Click += new System.EventHandler( this.mnuFileSaveConnection_Click );
			// 
			// menuItem1
			// 
			this.menuItem1.Enabled = ( (bool)( resources.GetObject( "menuItem1.Enabled" ) ) );
			this.menuItem1.Index = 4;
			this.menuItem1.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem1.Shortcut" ) ) );
			this.menuItem1.ShowShortcut = ( (bool)( resources.GetObject( "menuItem1.ShowShortcut" ) ) );
			this.menuItem1.Text = resources.GetString( "menuItem1.Text" );
			this.menuItem1.Visible = ( (bool)( resources.GetObject( "menuItem1.Visible" ) ) );
			// 
			// mnuFileAddDisk
			// 
			this.mnuFileAddDisk.Enabled = ( (bool)( resources.GetObject( "mnuFileAddDisk.Enabled" ) ) );
			this.mnuFileAddDisk.Index = 5;
			this.mnuFileAddDisk.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuFileAddDisk.Shortcut" ) ) );
			this.mnuFileAddDisk.ShowShortcut = ( (bool)( resources.GetObject( "mnuFileAddDisk.ShowShortcut" ) ) );
			this.mnuFileAddDisk.Text = resources.GetString( "mnuFileAddDisk.Text" );
			this.mnuFileAddDisk.Visible = ( (bool)( resources.GetObject( "mnuFileAddDisk.Visible" ) ) );
			this.mnuFileAddDisk.Click += new System.EventHandler( this.mnuFileAddDisk_Click );
			// 
			// mnuFileSharing
			// 
			this.mnuFileSharing.Enabled = ( (bool)( resources.GetObject( "mnuFileSharing.Enabled" ) ) );
			this.mnuFileSharing.Index = 6;
			this.mnuFileSharing.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuFileSharing.Shortcut" ) ) );
			this.mnuFileSharing.ShowShortcut = ( (bool)( resources.GetObject( "mnuFileSharing.ShowShortcut" ) ) );
			this.mnuFileSharing.Text = resources.GetString( "mnuFileSharing.Text" );
			this.mnuFileSharing.Visible = ( (bool)( resources.GetObject( "mnuFileSharing.Visible" ) ) );
			this.mnuFileSharing.Click += new System.EventHandler( this.mnuFileSharing_Click );
			// 
			// menuItem6
			// 
			this.menuItem6.Enabled = ( (bool)( resources.GetObject( "menuItem6.Enabled" ) ) );
			this.menuItem6.Index = 7;
			this.menuItem6.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem6.Shortcut" ) ) );
			this.menuItem6.ShowShortcut = ( (bool)( resources.GetObject( "menuItem6.ShowShortcut" ) ) );
			this.menuItem6.Text = resources.GetString( "menuItem6.Text" );
			this.menuItem6.Visible = ( (bool)( resources.GetObject( "menuItem6.Visible" ) ) );
			// 
			// mnuFileUpdateListing
			// 
			this.mnuFileUpdateListing.Enabled = ( (bool)( resources.GetObject( "mnuFileUpdateListing.Enabled" ) ) );
			this.mnuFileUpdateListing.Index = 8;
			this.mnuFileUpdateListing.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuFileUpdateListing.Shortcut" ) ) );
			this.mnuFileUpdateListing.ShowShortcut = ( (bool)( resources.GetObject( "mnuFileUpdateListing.ShowShortcut" ) ) );
			this.mnuFileUpdateListing.Text = resources.GetString( "mnuFileUpdateListing.Text" );
			this.mnuFileUpdateListing.Visible = ( (bool)( resources.GetObject( "mnuFileUpdateListing.Visible" ) ) );
			this.mnuFileUpdateListing.Click += new System.EventHandler( this.mnuFileUpdateListing_Click );
			// 
			// mnuFileDeleteDisk
			// 
			this.mnuFileDeleteDisk.Enabled = ( (bool)( resources.GetObject( "mnuFileDeleteDisk.Enabled" ) ) );
			this.mnuFileDeleteDisk.Index = 9;
			this.mnuFileDeleteDisk.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuFileDeleteDisk.Shortcut" ) ) );
			this.mnuFileDeleteDisk.ShowShortcut = ( (bool)( resources.GetObject( "mnuFileDeleteDisk.ShowShortcut" ) ) );
			this.mnuFileDeleteDisk.Text = resources.GetString( "mnuFileDeleteDisk.Text" );
			this.mnuFileDeleteDisk.Visible = ( (bool)( resources.GetObject( "mnuFileDeleteDisk.Visible" ) ) );
			this.mnuFileDeleteDisk.Click += new System.EventHandler( this.mnuFileDeleteDisk_Click );
			// 
			// menuItem3
			// 
			this.menuItem3.Enabled = ( (bool)( resources.GetObject( "menuItem3.Enabled" ) ) );
			this.menuItem3.Index = 10;
			this.menuItem3.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem3.Shortcut" ) ) );
			this.menuItem3.ShowShortcut = ( (bool)( resources.GetObject( "menuItem3.ShowShortcut" ) ) );
			this.menuItem3.Text = resources.GetString( "menuItem3.Text" );
			this.menuItem3.Visible = ( (bool)( resources.GetObject( "menuItem3.Visible" ) ) );
			// 
			// mnuFileChangePersonalInfo
			// 
			this.mnuFileChangePersonalInfo.Enabled = ( (bool)( resources.GetObject( "mnuFileChangePersonalInfo.Enabled" ) ) );
			this.mnuFileChangePersonalInfo.Index = 11;
			this.mnuFileChangePersonalInfo.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuFileChangePersonalInfo.Shortcut" ) ) );
			this.mnuFileChangePersonalInfo.ShowShortcut = ( (bool)( resources.GetObject( "mnuFileChangePersonalInfo.ShowShortcut" ) ) );
			this.mnuFileChangePersonalInfo.Text = resources.GetString( "mnuFileChangePersonalInfo.Text" );
			this.mnuFileChangePersonalInfo.Visible = ( (bool)( resources.GetObject( "mnuFileChangePersonalInfo.Visible" ) ) );
			this.mnuFileChangePersonalInfo.Click += new System.EventHandler( this.mnuFileChangePersonalInfo_Click );
			// 
			// mnuFileChangePassword
			// 
			this.mnuFileChangePassword.Enabled = ( (bool)( resources.GetObject( "mnuFileChangePassword.Enabled" ) ) );
			this.mnuFileChangePassword.Index = 12;
			this.mnuFileChangePassword.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuFileChangePassword.Shortcut" ) ) );
			this.mnuFileChangePassword.ShowShortcut = ( (bool)( resources.GetObject( "mnuFileChangePassword.ShowShortcut" ) ) );
			this.mnuFileChangePassword.Text = resources.GetString( "mnuFileChangePassword.Text" );
			this.mnuFileChangePassword.Visible = ( (bool)( resources.GetObject( "mnuFileChangePassword.Visible" ) ) );
			this.mnuFileChangePassword.Click += new System.EventHandler( this.mnuFileChangePassword_Click );
			// 
			// mnuFileRelogin
			// 
			this.mnuFileRelogin.Enabled = ( (bool)( resources.GetObject( "mnuFileRelogin.Enabled" ) ) );
			this.mnuFileRelogin.Index = 13;
			this.mnuFileRelogin.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuFileRelogin.Shortcut" ) ) );
			this.mnuFileRelogin.ShowShortcut = ( (bool)( resources.GetObject( "mnuFileRelogin.ShowShortcut" ) ) );
			this.mnuFileRelogin.Text = resources.GetString( "mnuFileRelogin.Text" );
			this.mnuFileRelogin.Visible = ( (bool)( resources.GetObject( "mnuFileRelogin.Visible" ) ) );
			this.mnuFileRelogin.Click += new System.EventHandler( this.mnuRelogin_Click );
			// 
			// menuItem4
			// 
			this.menuItem4.Enabled = ( (bool)( resources.GetObject( "menuItem4.Enabled" ) ) );
			this.menuItem4.Index = 14;
			this.menuItem4.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem4.Shortcut" ) ) );
			this.menuItem4.ShowShortcut = ( (bool)( resources.GetObject( "menuItem4.ShowShortcut" ) ) );
			this.menuItem4.Text = resources.GetString( "menuItem4.Text" );
			this.menuItem4.Visible = ( (bool)( resources.GetObject( "menuItem4.Visible" ) ) );
			// 
			// mnuFileOpen
			// 
			this.mnuFileOpen.Enabled = ( (bool)( resources.GetObject( "mnuFileOpen.Enabled" ) ) );
			this.mnuFileOpen.Index = 15;
			this.mnuFileOpen.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuFileOpen.Shortcut" ) ) );
			this.mnuFileOpen.ShowShortcut = ( (bool)( resources.GetObject( "mnuFileOpen.ShowShortcut" ) ) );
			this.mnuFileOpen.Text = resources.GetString( "mnuFileOpen.Text" );
			this.mnuFileOpen.Visible = ( (bool)( resources.GetObject( "mnuFileOpen.Visible" ) ) );
			this.mnuFileOpen.Click += new System.EventHandler( this.mnuFileOpen_Click );
			// 
			// mnuFileProperties
			// 
			this.mnuFileProperties.Enabled = ( (bool)( resources.GetObject( "mnuFileProperties.Enabled" ) ) );
			this.mnuFileProperties.Index = 16;
			this.mnuFileProperties.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuFileProperties.Shortcut" ) ) );
			this.mnuFileProperties.ShowShortcut = ( (bool)( resources.GetObject( "mnuFileProperties.ShowShortcut" ) ) );
			this.mnuFileProperties.Text = resources.GetString( "mnuFileProperties.Text" );
			this.mnuFileProperties.Visible = ( (bool)( resources.GetObject( "mnuFileProperties.Visible" ) ) );
			this.mnuFileProperties.Click += new System.EventHandler( this.mnuFileProperties_Click );
			// 
			// menuItem5
			// 
			this.menuItem5.Enabled = ( (bool)( resources.GetObject( "menuItem5.Enabled" ) ) );
			this.menuItem5.Index = 17;
			this.menuItem5.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem5.Shortcut" ) ) );
			this.menuItem5.ShowShortcut = ( (bool)( resources.GetObject( "menuItem5.ShowShortcut" ) ) );
			this.menuItem5.Text = resources.GetString( "menuItem5.Text" );
			this.menuItem5.Visible = ( (bool)( resources.GetObject( "menuItem5.Visible" ) ) );
			// 
			// mnuExit
			// 
			this.mnuExit.Enabled = ( (bool)( resources.GetObject( "mnuExit.Enabled" ) ) );
			this.mnuExit.Index = 18;
			this.mnuExit.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuExit.Shortcut" ) ) );
			this.mnuExit.ShowShortcut = ( (bool)( resources.GetObject( "mnuExit.ShowShortcut" ) ) );
			this.mnuExit.Text = resources.GetString( "mnuExit.Text" );
			this.mnuExit.Visible = ( (bool)( resources.GetObject( "mnuExit.Visible" ) ) );
			this.mnuExit.Click += new System.EventHandler( this.mnuExit_Click );
			// 
			// menuItem2
			// 
			this.menuItem2.Enabled = ( (bool)( resources.GetObject( "menuItem2.Enabled" ) ) );
			this.menuItem2.Index = 1;
			this.menuItem2.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
            this.mnuViewToolbar,
            this.mnuViewStatusbar,
            this.mnuViewSearchPane,
            this.mnuViewDuplicatesPane,
            this.mnuViewItemProps,
            this.mnuViewCustomFileAttributes,
            this.mnuViewItemComments,
            this.mnuViewDatabaseProperties,
            this.mnuViewDatabaseStats,
            this.mnuViewLentOutDisks,
            this.menuItem13,
            this.mnuViewPluginCommands} );
			this.menuItem2.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem2.Shortcut" ) ) );
			this.menuItem2.ShowShortcut = ( (bool)( resources.GetObject( "menuItem2.ShowShortcut" ) ) );
			this.menuItem2.Text = resources.GetString( "menuItem2.Text" );
			this.menuItem2.Visible = ( (bool)( resources.GetObject( "menuItem2.Visible" ) ) );
			// Mono raises no Form.MenuStart; the View menu's Popup fills the plug-in commands there.
			this.menuItem2.Popup += new System.EventHandler( this.frmMain_MenuStart );
			// 
			// mnuViewToolbar
			// 
			this.mnuViewToolbar.Checked = true;
			this.mnuViewToolbar.Enabled = ( (bool)( resources.GetObject( "mnuViewToolbar.Enabled" ) ) );
			this.mnuViewToolbar.Index = 0;
			this.mnuViewToolbar.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuViewToolbar.Shortcut" ) ) );
			this.mnuViewToolbar.ShowShortcut = ( (bool)( resources.GetObject( "mnuViewToolbar.ShowShortcut" ) ) );
			this.mnuViewToolbar.Text = resources.GetString( "mnuViewToolbar.Text" );
			this.mnuViewToolbar.Visible = ( (bool)( resources.GetObject( "mnuViewToolbar.Visible" ) ) );
			this.mnuViewToolbar.Click += new System.EventHandler( this.mnuViewToolbar_Click );
			// 
			// mnuViewStatusbar
			// 
			this.mnuViewStatusbar.Checked = true;
			this.mnuViewStatusbar.Enabled = ( (bool)( resources.GetObject( "mnuViewStatusbar.Enabled" ) ) );
			this.mnuViewStatusbar.Index = 1;
			this.mnuViewStatusbar.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuViewStatusbar.Shortcut" ) ) );
			this.mnuViewStatusbar.ShowShortcut = ( (bool)( resources.GetObject( "mnuViewStatusbar.ShowShortcut" ) ) );
			this.mnuViewStatusbar.Text = resources.GetString( "mnuViewStatusbar.Text" );
			this.mnuViewStatusbar.Visible = ( (bool)( resources.GetObject( "mnuViewStatusbar.Visible" ) ) );
			this.mnuViewStatusbar.Click += new System.EventHandler( this.mnuViewStatusbar_Click );
			// 
			// mnuViewSearchPane
			// 
			this.mnuViewSearchPane.Enabled = ( (bool)( resources.GetObject( "mnuViewSearchPane.Enabled" ) ) );
			this.mnuViewSearchPane.Index = 2;
			this.mnuViewSearchPane.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuViewSearchPane.Shortcut" ) ) );
			this.mnuViewSearchPane.ShowShortcut = ( (bool)( resources.GetObject( "mnuViewSearchPane.ShowShortcut" ) ) );
			this.mnuViewSearchPane.Text = resources.GetString( "mnuViewSearchPane.Text" );
			this.mnuViewSearchPane.Visible = ( (bool)( resources.GetObject( "mnuViewSearchPane.Visible" ) ) );
			this.mnuViewSearchPane.Click += new System.EventHandler( this.mnuViewSearchPane_Click );
			// 
			// mnuViewDuplicatesPane
			// 
			this.mnuViewDuplicatesPane.Enabled = ( (bool)( resources.GetObject( "mnuViewDuplicatesPane.Enabled" ) ) );
			this.mnuViewDuplicatesPane.Index = 3;
			this.mnuViewDuplicatesPane.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuViewDuplicatesPane.Shortcut" ) ) );
			this.mnuViewDuplicatesPane.ShowShortcut = ( (bool)( resources.GetObject( "mnuViewDuplicatesPane.ShowShortcut" ) ) );
			this.mnuViewDuplicatesPane.Text = resources.GetString( "mnuViewDuplicatesPane.Text" );
			this.mnuViewDuplicatesPane.Visible = ( (bool)( resources.GetObject( "mnuViewDuplicatesPane.Visible" ) ) );
			this.mnuViewDuplicatesPane.Click += new System.EventHandler( this.mnuViewDuplicatesPane_Click );
			// 
			// mnuViewItemProps
			// 
			this.mnuViewItemProps.Enabled = ( (bool)( resources.GetObject( "mnuViewItemProps.Enabled" ) ) );
			this.mnuViewItemProps.Index = 4;
			this.mnuViewItemProps.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuViewItemProps.Shortcut" ) ) );
			this.mnuViewItemProps.ShowShortcut = ( (bool)( resources.GetObject( "mnuViewItemProps.ShowShortcut" ) ) );
			this.mnuViewItemProps.Text = resources.GetString( "mnuViewItemProps.Text" );
			this.mnuViewItemProps.Visible = ( (bool)( resources.GetObject( "mnuViewItemProps.Visible" ) ) );
			this.mnuViewItemProps.Click += new System.EventHandler( this.mnuViewItemProps_Click );
			// 
			// mnuViewCustomFileAttributes
			// 
			this.mnuViewCustomFileAttributes.Enabled = ( (bool)( resources.GetObject( "mnuViewCustomFileAttributes.Enabled" ) ) );
			this.mnuViewCustomFileAttributes.Index = 5;
			this.mnuViewCustomFileAttributes.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuViewCustomFileAttributes.Shortcut" ) ) );
			this.mnuViewCustomFileAttributes.ShowShortcut = ( (bool)( resources.GetObject( "mnuViewCustomFileAttributes.ShowShortcut" ) ) );
			this.mnuViewCustomFileAttributes.Text = resources.GetString( "mnuViewCustomFileAttributes.Text" );
			this.mnuViewCustomFileAttributes.Visible = ( (bool)( resources.GetObject( "mnuViewCustomFileAttributes.Visible" ) ) );
			this.mnuViewCustomFileAttributes.Click += new System.EventHandler( this.mnuViewCustomFileAttributes_Click );
			// 
			// mnuViewItemComments
			// 
			this.mnuViewItemComments.Enabled = ( (bool)( resources.GetObject( "mnuViewItemComments.Enabled" ) ) );
			this.mnuViewItemComments.Index = 6;
			this.mnuViewItemComments.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuViewItemComments.Shortcut" ) ) );
			this.mnuViewItemComments.ShowShortcut = ( (bool)( resources.GetObject( "mnuViewItemComments.ShowShortcut" ) ) );
			this.mnuViewItemComments.Text = resources.GetString( "mnuViewItemComments.Text" );
			this.mnuViewItemComments.Visible = ( (bool)( resources.GetObject( "mnuViewItemComments.Visible" ) ) );
			this.mnuViewItemComments.Click += new System.EventHandler( this.mnuViewItemComments_Click );
			// 
			// mnuViewDatabaseProperties
			// 
			this.mnuViewDatabaseProperties.Enabled = ( (bool)( resources.GetObject( "mnuViewDatabaseProperties.Enabled" ) ) );
			this.mnuViewDatabaseProperties.Index = 7;
			this.mnuViewDatabaseProperties.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuViewDatabaseProperties.Shortcut" ) ) );
			this.mnuViewDatabaseProperties.ShowShortcut = ( (bool)( resources.GetObject( "mnuViewDatabaseProperties.ShowShortcut" ) ) );
			this.mnuViewDatabaseProperties.Text = resources.GetString( "mnuViewDatabaseProperties.Text" );
			this.mnuViewDatabaseProperties.Visible = ( (bool)( resources.GetObject( "mnuViewDatabaseProperties.Visible" ) ) );
			this.mnuViewDatabaseProperties.Click += new System.EventHandler( this.mnuViewDatabaseProperties_Click );
			// 
			// mnuViewDatabaseStats
			// 
			this.mnuViewDatabaseStats.Enabled = ( (bool)( resources.GetObject( "mnuViewDatabaseStats.Enabled" ) ) );
			this.mnuViewDatabaseStats.Index = 8;
			this.mnuViewDatabaseStats.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuViewDatabaseStats.Shortcut" ) ) );
			this.mnuViewDatabaseStats.ShowShortcut = ( (bool)( resources.GetObject( "mnuViewDatabaseStats.ShowShortcut" ) ) );
			this.mnuViewDatabaseStats.Text = resources.GetString( "mnuViewDatabaseStats.Text" );
			this.mnuViewDatabaseStats.Visible = ( (bool)( resources.GetObject( "mnuViewDatabaseStats.Visible" ) ) );
			this.mnuViewDatabaseStats.Click += new System.EventHandler( this.mnuViewDatabaseStats_Click );
			// 
			// mnuViewLentOutDisks
			// 
			this.mnuViewLentOutDisks.Enabled = ( (bool)( resources.GetObject( "mnuViewLentOutDisks.Enabled" ) ) );
			this.mnuViewLentOutDisks.Index = 9;
			this.mnuViewLentOutDisks.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuViewLentOutDisks.Shortcut" ) ) );
			this.mnuViewLentOutDisks.ShowShortcut = ( (bool)( resources.GetObject( "mnuViewLentOutDisks.ShowShortcut" ) ) );
			this.mnuViewLentOutDisks.Text = resources.GetString( "mnuViewLentOutDisks.Text" );
			this.mnuViewLentOutDisks.Visible = ( (bool)( resources.GetObject( "mnuViewLentOutDisks.Visible" ) ) );
			this.mnuViewLentOutDisks.Click += new System.EventHandler( this.mnuViewLentOutDisks_Click );
			// 
			// menuItem13
			// 
			this.menuItem13.Enabled = ( (bool)( resources.GetObject( "menuItem13.Enabled" ) ) );
			this.menuItem13.Index = 10;
			this.menuItem13.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem13.Shortcut" ) ) );
			this.menuItem13.ShowShortcut = ( (bool)( resources.GetObject( "menuItem13.ShowShortcut" ) ) );
			this.menuItem13.Text = resources.GetString( "menuItem13.Text" );
			this.menuItem13.Visible = ( (bool)( resources.GetObject( "menuItem13.Visible" ) ) );
			// 
			// mnuViewPluginCommands
			// 
			this.mnuViewPluginCommands.Enabled = ( (bool)( resources.GetObject( "mnuViewPluginCommands.Enabled" ) ) );
			this.mnuViewPluginCommands.Index = 11;
			this.mnuViewPluginCommands.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuViewPluginCommands.Shortcut" ) ) );
			this.mnuViewPluginCommands.ShowShortcut = ( (bool)( resources.GetObject( "mnuViewPluginCommands.ShowShortcut" ) ) );
			this.mnuViewPluginCommands.Text = resources.GetString( "mnuViewPluginCommands.Text" );
			this.mnuViewPluginCommands.Visible = ( (bool)( resources.GetObject( "mnuViewPluginCommands.Visible" ) ) );
			// 
			// mnuTools
			// 
			this.mnuTools.Enabled = ( (bool)( resources.GetObject( "mnuTools.Enabled" ) ) );
			this.mnuTools.Index = 2;
			this.mnuTools.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
            this.mnuToolsOptions,
            this.mnuToolsManageUsers,
            this.mnuToolsManageCategories,
            this.mnuToolsManageContacts} );
			this.mnuTools.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuTools.Shortcut" ) ) );
			this.mnuTools.ShowShortcut = ( (bool)( resources.GetObject( "mnuTools.ShowShortcut" ) ) );
			this.mnuTools.Text = resources.GetString( "mnuTools.Text" );
			this.mnuTools.Visible = ( (bool)( resources.GetObject( "mnuTools.Visible" ) ) );
			// 
			// mnuToolsOptions
			// 
			this.mnuToolsOptions.Enabled = ( (bool)( resources.GetObject( "mnuToolsOptions.Enabled" ) ) );
			this.mnuToolsOptions.Index = 0;
			this.mnuToolsOptions.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuToolsOptions.Shortcut" ) ) );
			this.mnuToolsOptions.ShowShortcut = ( (bool)( resources.GetObject( "mnuToolsOptions.ShowShortcut" ) ) );
			this.mnuToolsOptions.Text = resources.GetString( "mnuToolsOptions.Text" );
			this.mnuToolsOptions.Visible = ( (bool)( resources.GetObject( "mnuToolsOptions.Visible" ) ) );
			this.mnuToolsOptions.Click += new System.EventHandler( this.mnuToolsOptions_Click );
			// 
			// mnuToolsManageUsers
			// 
			this.mnuToolsManageUsers.Enabled = ( (bool)( resources.GetObject( "mnuToolsManageUsers.Enabled" ) ) );
			this.mnuToolsManageUsers.Index = 1;
			this.mnuToolsManageUsers.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuToolsManageUsers.Shortcut" ) ) );
			this.mnuToolsManageUsers.ShowShortcut = ( (bool)( resources.GetObject( "mnuToolsManageUsers.ShowShortcut" ) ) );
			this.mnuToolsManageUsers.Text = resources.GetString( "mnuToolsManageUsers.Text" );
			this.mnuToolsManageUsers.Visible = ( (bool)( resources.GetObject( "mnuToolsManageUsers.Visible" ) ) );
			this.mnuToolsManageUsers.Click += new System.EventHandler( this.mnuToolsManageUsers_Click );
			// 
			// mnuToolsManageCategories
			// 
			this.mnuToolsManageCategories.Enabled = ( (bool)( resources.GetObject( "mnuToolsManageCategories.Enabled" ) ) );
			this.mnuToolsManageCategories.Index = 2;
			this.mnuToolsManageCategories.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuToolsManageCategories.Shortcut" ) ) );
			this.mnuToolsManageCategories.ShowShortcut = ( (bool)( resources.GetObject( "mnuToolsManageCategories.ShowShortcut" ) ) );
			this.mnuToolsManageCategories.Text = resources.GetString( "mnuToolsManageCategories.Text" );
			this.mnuToolsManageCategories.Visible = ( (bool)( resources.GetObject( "mnuToolsManageCategories.Visible" ) ) );
			this.mnuToolsManageCategories.Click += new System.EventHandler( this.mnuToolsManageCategories_Click );
			// 
			// mnuToolsManageContacts
			// 
			this.mnuToolsManageContacts.Enabled = ( (bool)( resources.GetObject( "mnuToolsManageContacts.Enabled" ) ) );
			this.mnuToolsManageContacts.Index = 3;
			this.mnuToolsManageContacts.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuToolsManageContacts.Shortcut" ) ) );
			this.mnuToolsManageContacts.ShowShortcut = ( (bool)( resources.GetObject( "mnuToolsManageContacts.ShowShortcut" ) ) );
			this.mnuToolsManageContacts.Text = resources.GetString( "mnuToolsManageContacts.Text" );
			this.mnuToolsManageContacts.Visible = ( (bool)( resources.GetObject( "mnuToolsManageContacts.Visible" ) ) );
			this.mnuToolsManageContacts.Click += new System.EventHandler( this.mnuToolsManageContacts_Click );
			// 
			// mnuAdvanced
			// 
			this.mnuAdvanced.Enabled = ( (bool)( resources.GetObject( "mnuAdvanced.Enabled" ) ) );
			this.mnuAdvanced.Index = 3;
			this.mnuAdvanced.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
            this.mnuAdvancedNewProvider} );
			this.mnuAdvanced.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuAdvanced.Shortcut" ) ) );
			this.mnuAdvanced.ShowShortcut = ( (bool)( resources.GetObject( "mnuAdvanced.ShowShortcut" ) ) );
			this.mnuAdvanced.Text = resources.GetString( "mnuAdvanced.Text" );
			this.mnuAdvanced.Visible = ( (bool)( resources.GetObject( "mnuAdvanced.Visible" ) ) );
			// 
			// mnuAdvancedNewProvider
			// 
			this.mnuAdvancedNewProvider.Enabled = ( (bool)( resources.GetObject( "mnuAdvancedNewProvider.Enabled" ) ) );
			this.mnuAdvancedNewProvider.Index = 0;
			this.mnuAdvancedNewProvider.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuAdvancedNewProvider.Shortcut" ) ) );
			this.mnuAdvancedNewProvider.ShowShortcut = ( (bool)( resources.GetObject( "mnuAdvancedNewProvider.ShowShortcut" ) ) );
			this.mnuAdvancedNewProvider.Text = resources.GetString( "mnuAdvancedNewProvider.Text" );
			this.mnuAdvancedNewProvider.Visible = ( (bool)( resources.GetObject( "mnuAdvancedNewProvider.Visible" ) ) );
			this.mnuAdvancedNewProvider.Click += new System.EventHandler( this.mnuAdvancedNewProvider_Click );
			// 
			// MnuHelp
			// 
			this.MnuHelp.Enabled = ( (bool)( resources.GetObject( "MnuHelp.Enabled" ) ) );
			this.MnuHelp.Index = 4;
			this.MnuHelp.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
            this.mnuHelpIndex,
            this.menuItem10,
            this.mnuHelpRegistration,
            this.menuItem15,
            this.mnuHelpAbout} );
			this.MnuHelp.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "MnuHelp.Shortcut" ) ) );
			this.MnuHelp.ShowShortcut = ( (bool)( resources.GetObject( "MnuHelp.ShowShortcut" ) ) );
			this.MnuHelp.Text = resources.GetString( "MnuHelp.Text" );
			this.MnuHelp.Visible = ( (bool)( resources.GetObject( "MnuHelp.Visible" ) ) );
			// 
			// mnuHelpIndex
			// 
			this.mnuHelpIndex.Enabled = ( (bool)( resources.GetObject( "mnuHelpIndex.Enabled" ) ) );
			this.mnuHelpIndex.Index = 0;
			this.mnuHelpIndex.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuHelpIndex.Shortcut" ) ) );
			this.mnuHelpIndex.ShowShortcut = ( (bool)( resources.GetObject( "mnuHelpIndex.ShowShortcut" ) ) );
			this.mnuHelpIndex.Text = resources.GetString( "mnuHelpIndex.Text" );
			this.mnuHelpIndex.Visible = ( (bool)( resources.GetObject( "mnuHelpIndex.Visible" ) ) );
			this.mnuHelpIndex.Click += new System.EventHandler( this.mnuHelpIndex_Click );
			// 
			// menuItem10
			// 
			this.menuItem10.Enabled = ( (bool)( resources.GetObject( "menuItem10.Enabled" ) ) );
			this.menuItem10.Index = 1;
			this.menuItem10.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem10.Shortcut" ) ) );
			this.menuItem10.ShowShortcut = ( (bool)( resources.GetObject( "menuItem10.ShowShortcut" ) ) );
			this.menuItem10.Text = resources.GetString( "menuItem10.Text" );
			this.menuItem10.Visible = ( (bool)( resources.GetObject( "menuItem10.Visible" ) ) );
			// 
			// mnuHelpRegistration
			// 
			this.mnuHelpRegistration.Enabled = ( (bool)( resources.GetObject( "mnuHelpRegistration.Enabled" ) ) );
			this.mnuHelpRegistration.Index = 2;
			this.mnuHelpRegistration.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuHelpRegistration.Shortcut" ) ) );
			this.mnuHelpRegistration.ShowShortcut = ( (bool)( resources.GetObject( "mnuHelpRegistration.ShowShortcut" ) ) );
			this.mnuHelpRegistration.Text = resources.GetString( "mnuHelpRegistration.Text" );
			this.mnuHelpRegistration.Visible = ( (bool)( resources.GetObject( "mnuHelpRegistration.Visible" ) ) );
			this.mnuHelpRegistration.Click += new System.EventHandler( this.mnuHelpRegistration_Click );
			// 
			// menuItem15
			// 
			this.menuItem15.Enabled = ( (bool)( resources.GetObject( "menuItem15.Enabled" ) ) );
			this.menuItem15.Index = 3;
			this.menuItem15.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem15.Shortcut" ) ) );
			this.menuItem15.ShowShortcut = ( (bool)( resources.GetObject( "menuItem15.ShowShortcut" ) ) );
			this.menuItem15.Text = resources.GetString( "menuItem15.Text" );
			this.menuItem15.Visible = ( (bool)( resources.GetObject( "menuItem15.Visible" ) ) );
			// 
			// mnuHelpAbout
			// 
			this.mnuHelpAbout.Enabled = ( (bool)( resources.GetObject( "mnuHelpAbout.Enabled" ) ) );
			this.mnuHelpAbout.Index = 4;
			this.mnuHelpAbout.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "mnuHelpAbout.Shortcut" ) ) );
			this.mnuHelpAbout.ShowShortcut = ( (bool)( resources.GetObject( "mnuHelpAbout.ShowShortcut" ) ) );
			this.mnuHelpAbout.Text = resources.GetString( "mnuHelpAbout.Text" );
			this.mnuHelpAbout.Visible = ( (bool)( resources.GetObject( "mnuHelpAbout.Visible" ) ) );
			this.mnuHelpAbout.Click += new System.EventHandler( this.mnuHelpAbout_Click );
			// 
			// sbarMain
			// 
			this.sbarMain.AccessibleDescription = resources.GetString( "sbarMain.AccessibleDescription" );
			this.sbarMain.AccessibleName = resources.GetString( "sbarMain.AccessibleName" );
			this.sbarMain.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "sbarMain.Anchor" ) ) );
			this.sbarMain.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "sbarMain.BackgroundImage" ) ) );
			this.sbarMain.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "sbarMain.Dock" ) ) );
			this.sbarMain.Enabled = ( (bool)( resources.GetObject( "sbarMain.Enabled" ) ) );
			this.sbarMain.Font = ( (System.Drawing.Font)( resources.GetObject( "sbarMain.Font" ) ) );
			this.sbarMain.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "sbarMain.ImeMode" ) ) );
			this.sbarMain.Location = ( (System.Drawing.Point)( resources.GetObject( "sbarMain.Location" ) ) );
			this.sbarMain.Name = "sbarMain";
			this.sbarMain.Panels.AddRange( new System.Windows.Forms.StatusBarPanel[] {
            this.sbpDiskInfo,
            this.sbpFolderInfo,
            this.sbpFileInfo,
            this.sbpUserInfo} );
			this.sbarMain.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "sbarMain.RightToLeft" ) ) );
			this.sbarMain.ShowPanels = true;
			this.sbarMain.Size = ( (System.Drawing.Size)( resources.GetObject( "sbarMain.Size" ) ) );
			this.sbarMain.TabIndex = ( (int)( resources.GetObject( "sbarMain.TabIndex" ) ) );
			this.sbarMain.Text = resources.GetString( "sbarMain.Text" );
			this.tipAttr.SetToolTip( this.sbarMain, resources.GetString( "sbarMain.ToolTip" ) );
			this.tipProvider.SetToolTip( this.sbarMain, resources.GetString( "sbarMain.ToolTip1" ) );
			this.sbarMain.Visible = ( (bool)( resources.GetObject( "sbarMain.Visible" ) ) );
			// 
			// sbpDiskInfo
			// 
			this.sbpDiskInfo.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "sbpDiskInfo.Alignment" ) ) );
			this.sbpDiskInfo.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sbpDiskInfo.Icon = ( (System.Drawing.Icon)( resources.GetObject( "sbpDiskInfo.Icon" ) ) );
			this.sbpDiskInfo.MinWidth = ( (int)( resources.GetObject( "sbpDiskInfo.MinWidth" ) ) );
			this.sbpDiskInfo.Text = resources.GetString( "sbpDiskInfo.Text" );
			this.sbpDiskInfo.ToolTipText = resources.GetString( "sbpDiskInfo.ToolTipText" );
			this.sbpDiskInfo.Width = ( (int)( resources.GetObject( "sbpDiskInfo.Width" ) ) );
			// 
			// sbpFolderInfo
			// 
			this.sbpFolderInfo.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "sbpFolderInfo.Alignment" ) ) );
			this.sbpFolderInfo.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sbpFolderInfo.Icon = ( (System.Drawing.Icon)( resources.GetObject( "sbpFolderInfo.Icon" ) ) );
			this.sbpFolderInfo.MinWidth = ( (int)( resources.GetObject( "sbpFolderInfo.MinWidth" ) ) );
			this.sbpFolderInfo.Text = resources.GetString( "sbpFolderInfo.Text" );
			this.sbpFolderInfo.ToolTipText = resources.GetString( "sbpFolderInfo.ToolTipText" );
			this.sbpFolderInfo.Width = ( (int)( resources.GetObject( "sbpFolderInfo.Width" ) ) );
			// 
			// sbpFileInfo
			// 
			this.sbpFileInfo.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "sbpFileInfo.Alignment" ) ) );
			this.sbpFileInfo.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.sbpFileInfo.Icon = ( (System.Drawing.Icon)( resources.GetObject( "sbpFileInfo.Icon" ) ) );
			this.sbpFileInfo.MinWidth = ( (int)( resources.GetObject( "sbpFileInfo.MinWidth" ) ) );
			this.sbpFileInfo.Text = resources.GetString( "sbpFileInfo.Text" );
			this.sbpFileInfo.ToolTipText = resources.GetString( "sbpFileInfo.ToolTipText" );
			this.sbpFileInfo.Width = ( (int)( resources.GetObject( "sbpFileInfo.Width" ) ) );
			// 
			// sbpUserInfo
			// 
			this.sbpUserInfo.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "sbpUserInfo.Alignment" ) ) );
			this.sbpUserInfo.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sbpUserInfo.Icon = ( (System.Drawing.Icon)( resources.GetObject( "sbpUserInfo.Icon" ) ) );
			this.sbpUserInfo.MinWidth = ( (int)( resources.GetObject( "sbpUserInfo.MinWidth" ) ) );
			this.sbpUserInfo.Text = resources.GetString( "sbpUserInfo.Text" );
			this.sbpUserInfo.ToolTipText = resources.GetString( "sbpUserInfo.ToolTipText" );
			this.sbpUserInfo.Width = ( (int)( resources.GetObject( "sbpUserInfo.Width" ) ) );
			// 
			// pnlLeft
			// 
			this.pnlLeft.AccessibleDescription = resources.GetString( "pnlLeft.AccessibleDescription" );
			this.pnlLeft.AccessibleName = resources.GetString( "pnlLeft.AccessibleName" );
			this.pnlLeft.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "pnlLeft.Anchor" ) ) );
			this.pnlLeft.AutoScroll = ( (bool)( resources.GetObject( "pnlLeft.AutoScroll" ) ) );
			this.pnlLeft.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "pnlLeft.AutoScrollMargin" ) ) );
			this.pnlLeft.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "pnlLeft.AutoScrollMinSize" ) ) );
			this.pnlLeft.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "pnlLeft.BackgroundImage" ) ) );
			this.pnlLeft.Controls.Add( this.gbxTree );
			this.pnlLeft.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "pnlLeft.Dock" ) ) );
			this.pnlLeft.DockPadding.All = 5;
			this.pnlLeft.Enabled = ( (bool)( resources.GetObject( "pnlLeft.Enabled" ) ) );
			this.pnlLeft.Font = ( (System.Drawing.Font)( resources.GetObject( "pnlLeft.Font" ) ) );
			this.pnlLeft.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "pnlLeft.ImeMode" ) ) );
			this.pnlLeft.Location = ( (System.Drawing.Point)( resources.GetObject( "pnlLeft.Location" ) ) );
			this.pnlLeft.Name = "pnlLeft";
			this.pnlLeft.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "pnlLeft.RightToLeft" ) ) );
			this.pnlLeft.Size = ( (System.Drawing.Size)( resources.GetObject( "pnlLeft.Size" ) ) );
			this.pnlLeft.TabIndex = ( (int)( resources.GetObject( "pnlLeft.TabIndex" ) ) );
			this.pnlLeft.Text = resources.GetString( "pnlLeft.Text" );
			this.tipAttr.SetToolTip( this.pnlLeft, resources.GetString( "pnlLeft.ToolTip" ) );
			this.tipProvider.SetToolTip( this.pnlLeft, resources.GetString( "pnlLeft.ToolTip1" ) );
			this.pnlLeft.Visible = ( (bool)( resources.GetObject( "pnlLeft.Visible" ) ) );
			// 
			// gbxTree
			// 
			this.gbxTree.AccessibleDescription = resources.GetString( "gbxTree.AccessibleDescription" );
			this.gbxTree.AccessibleName = resources.GetString( "gbxTree.AccessibleName" );
			this.gbxTree.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "gbxTree.Anchor" ) ) );
			this.gbxTree.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "gbxTree.BackgroundImage" ) ) );
			this.gbxTree.Controls.Add( this.treeDisks );
			this.gbxTree.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "gbxTree.Dock" ) ) );
			this.gbxTree.Enabled = ( (bool)( resources.GetObject( "gbxTree.Enabled" ) ) );
			this.gbxTree.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbxTree.Font = ( (System.Drawing.Font)( resources.GetObject( "gbxTree.Font" ) ) );
			this.gbxTree.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "gbxTree.ImeMode" ) ) );
			this.gbxTree.Location = ( (System.Drawing.Point)( resources.GetObject( "gbxTree.Location" ) ) );
			this.gbxTree.Name = "gbxTree";
			this.gbxTree.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "gbxTree.RightToLeft" ) ) );
			this.gbxTree.Size = ( (System.Drawing.Size)( resources.GetObject( "gbxTree.Size" ) ) );
			this.gbxTree.TabIndex = ( (int)( resources.GetObject( "gbxTree.TabIndex" ) ) );
			this.gbxTree.TabStop = false;
			this.gbxTree.Text = resources.GetString( "gbxTree.Text" );
			this.tipAttr.SetToolTip( this.gbxTree, resources.GetString( "gbxTree.ToolTip" ) );
			this.tipProvider.SetToolTip( this.gbxTree, resources.GetString( "gbxTree.ToolTip1" ) );
			this.gbxTree.Visible = ( (bool)( resources.GetObject( "gbxTree.Visible" ) ) );
			// 
			// treeDisks
			// 
			this.treeDisks.AccessibleDescription = resources.GetString( "treeDisks.AccessibleDescription" );
			this.treeDisks.AccessibleName = resources.GetString( "treeDisks.AccessibleName" );
			this.treeDisks.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "treeDisks.Anchor" ) ) );
			this.treeDisks.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "treeDisks.BackgroundImage" ) ) );
			this.treeDisks.ContextMenu = this.pmnuTree;
			this.treeDisks.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "treeDisks.Dock" ) ) );
			this.treeDisks.Enabled = ( (bool)( resources.GetObject( "treeDisks.Enabled" ) ) );
			this.treeDisks.Font = ( (System.Drawing.Font)( resources.GetObject( "treeDisks.Font" ) ) );
			this.treeDisks.FullRowSelect = true;
			this.treeDisks.HideSelection = false;
			this.treeDisks.HotTracking = true;
			this.treeDisks.ImageIndex = ( (int)( resources.GetObject( "treeDisks.ImageIndex" ) ) );
			this.treeDisks.ImageList = this.imlToolbar;
			this.treeDisks.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "treeDisks.ImeMode" ) ) );
			this.treeDisks.Indent = ( (int)( resources.GetObject( "treeDisks.Indent" ) ) );
			this.treeDisks.ItemHeight = ( (int)( resources.GetObject( "treeDisks.ItemHeight" ) ) );
			this.treeDisks.Location = ( (System.Drawing.Point)( resources.GetObject( "treeDisks.Location" ) ) );
			this.treeDisks.Name = "treeDisks";
			this.treeDisks.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "treeDisks.RightToLeft" ) ) );
			this.treeDisks.SelectedImageIndex = ( (int)( resources.GetObject( "treeDisks.SelectedImageIndex" ) ) );
			this.treeDisks.Size = ( (System.Drawing.Size)( resources.GetObject( "treeDisks.Size" ) ) );
			this.treeDisks.TabIndex = ( (int)( resources.GetObject( "treeDisks.TabIndex" ) ) );
			this.treeDisks.Text = resources.GetString( "treeDisks.Text" );
			this.tipAttr.SetToolTip( this.treeDisks, resources.GetString( "treeDisks.ToolTip" ) );
			this.tipProvider.SetToolTip( this.treeDisks, resources.GetString( "treeDisks.ToolTip1" ) );
			this.treeDisks.Visible = ( (bool)( resources.GetObject( "treeDisks.Visible" ) ) );
			this.treeDisks.KeyDown += new System.Windows.Forms.KeyEventHandler( this.treeDisks_KeyDown );
			this.treeDisks.AfterExpand += new System.Windows.Forms.TreeViewEventHandler( this.treeDisks_AfterExpand );
			this.treeDisks.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler( this.treeDisks_AfterCollapse );
			this.treeDisks.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.treeDisks_AfterSelect );
			this.treeDisks.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler( this.treeDisks_BeforeSelect );
			this.treeDisks.Leave += new System.EventHandler( this.treeDisks_Leave );
			this.treeDisks.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler( this.treeDisks_BeforeCollapse );
			this.treeDisks.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler( this.treeDisks_BeforeExpand );
			this.treeDisks.MouseDown += new System.Windows.Forms.MouseEventHandler( this.treeDisks_MouseDown );
			this.treeDisks.Enter += new System.EventHandler( this.treeDisks_Enter );
			// 
			// pmnuTree
			// 
			this.pmnuTree.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
            this.pmenuTreeSearch,
            this.pmenuTreeCustomAttrs,
            this.pmenuTreeSharing,
            this.pmenuTreeUpdateListing,
            this.pmenuTreeProperties,
            this.menuItem7,
            this.pmenuTreePluginCmds,
            this.menuItem11,
            this.pmenuTreeExit} );
			this.pmnuTree.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "pmnuTree.RightToLeft" ) ) );
			this.pmnuTree.Popup += new System.EventHandler( this.pmnuTree_Popup );
			// 
			// pmenuTreeSearch
			// 
			this.pmenuTreeSearch.Enabled = ( (bool)( resources.GetObject( "pmenuTreeSearch.Enabled" ) ) );
			this.pmenuTreeSearch.Index = 0;
			this.pmenuTreeSearch.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "pmenuTreeSearch.Shortcut" ) ) );
			this.pmenuTreeSearch.ShowShortcut = ( (bool)( resources.GetObject( "pmenuTreeSearch.ShowShortcut" ) ) );
			this.pmenuTreeSearch.Text = resources.GetString( "pmenuTreeSearch.Text" );
			this.pmenuTreeSearch.Visible = ( (bool)( resources.GetObject( "pmenuTreeSearch.Visible" ) ) );
			this.pmenuTreeSearch.Click += new System.EventHandler( this.mnuViewSearchPane_Click );
			// 
			// pmenuTreeCustomAttrs
			// 
			this.pmenuTreeCustomAttrs.Enabled = ( (bool)( resources.GetObject( "pmenuTreeCustomAttrs.Enabled" ) ) );
			this.pmenuTreeCustomAttrs.Index = 1;
			this.pmenuTreeCustomAttrs.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "pmenuTreeCustomAttrs.Shortcut" ) ) );
			this.pmenuTreeCustomAttrs.ShowShortcut = ( (bool)( resources.GetObject( "pmenuTreeCustomAttrs.ShowShortcut" ) ) );
			this.pmenuTreeCustomAttrs.Text = resources.GetString( "pmenuTreeCustomAttrs.Text" );
			this.pmenuTreeCustomAttrs.Visible = ( (bool)( resources.GetObject( "pmenuTreeCustomAttrs.Visible" ) ) );
			this.pmenuTreeCustomAttrs.Click += new System.EventHandler( this.pmenuTreeCustomAttrs_Click );
			// 
			// pmenuTreeSharing
			// 
			this.pmenuTreeSharing.Enabled = ( (bool)( resources.GetObject( "pmenuTreeSharing.Enabled" ) ) );
			this.pmenuTreeSharing.Index = 2;
			this.pmenuTreeSharing.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "pmenuTreeSharing.Shortcut" ) ) );
			this.pmenuTreeSharing.ShowShortcut = ( (bool)( resources.GetObject( "pmenuTreeSharing.ShowShortcut" ) ) );
			this.pmenuTreeSharing.Text = resources.GetString( "pmenuTreeSharing.Text" );
			this.pmenuTreeSharing.Visible = ( (bool)( resources.GetObject( "pmenuTreeSharing.Visible" ) ) );
			this.pmenuTreeSharing.Click += new System.EventHandler( this.pmenuTreeSharing_Click );
			// 
			// pmenuTreeUpdateListing
			// 
			this.pmenuTreeUpdateListing.Enabled = ( (bool)( resources.GetObject( "pmenuTreeUpdateListing.Enabled" ) ) );
			this.pmenuTreeUpdateListing.Index = 3;
			this.pmenuTreeUpdateListing.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "pmenuTreeUpdateListing.Shortcut" ) ) );
			this.pmenuTreeUpdateListing.ShowShortcut = ( (bool)( resources.GetObject( "pmenuTreeUpdateListing.ShowShortcut" ) ) );
			this.pmenuTreeUpdateListing.Text = resources.GetString( "pmenuTreeUpdateListing.Text" );
			this.pmenuTreeUpdateListing.Visible = ( (bool)( resources.GetObject( "pmenuTreeUpdateListing.Visible" ) ) );
			this.pmenuTreeUpdateListing.Click += new System.EventHandler( this.mnuFileUpdateListing_Click );
			// 
			// pmenuTreeProperties
			// 
			this.pmenuTreeProperties.Enabled = ( (bool)( resources.GetObject( "pmenuTreeProperties.Enabled" ) ) );
			this.pmenuTreeProperties.Index = 4;
			this.pmenuTreeProperties.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "pmenuTreeProperties.Shortcut" ) ) );
			this.pmenuTreeProperties.ShowShortcut = ( (bool)( resources.GetObject( "pmenuTreeProperties.ShowShortcut" ) ) );
			this.pmenuTreeProperties.Text = resources.GetString( "pmenuTreeProperties.Text" );
			this.pmenuTreeProperties.Visible = ( (bool)( resources.GetObject( "pmenuTreeProperties.Visible" ) ) );
			this.pmenuTreeProperties.Click += new System.EventHandler( this.mnuFileProperties_Click );
			// 
			// menuItem7
			// 
			this.menuItem7.Enabled = ( (bool)( resources.GetObject( "menuItem7.Enabled" ) ) );
			this.menuItem7.Index = 5;
			this.menuItem7.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem7.Shortcut" ) ) );
			this.menuItem7.ShowShortcut = ( (bool)( resources.GetObject( "menuItem7.ShowShortcut" ) ) );
			this.menuItem7.Text = resources.GetString( "menuItem7.Text" );
			this.menuItem7.Visible = ( (bool)( resources.GetObject( "menuItem7.Visible" ) ) );
			// 
			// pmenuTreePluginCmds
			// 
			this.pmenuTreePluginCmds.Enabled = ( (bool)( resources.GetObject( "pmenuTreePluginCmds.Enabled" ) ) );
			this.pmenuTreePluginCmds.Index = 6;
			this.pmenuTreePluginCmds.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "pmenuTreePluginCmds.Shortcut" ) ) );
			this.pmenuTreePluginCmds.ShowShortcut = ( (bool)( resources.GetObject( "pmenuTreePluginCmds.ShowShortcut" ) ) );
			this.pmenuTreePluginCmds.Text = resources.GetString( "pmenuTreePluginCmds.Text" );
			this.pmenuTreePluginCmds.Visible = ( (bool)( resources.GetObject( "pmenuTreePluginCmds.Visible" ) ) );
			// 
			// menuItem11
			// 
			this.menuItem11.Enabled = ( (bool)( resources.GetObject( "menuItem11.Enabled" ) ) );
			this.menuItem11.Index = 7;
			this.menuItem11.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem11.Shortcut" ) ) );
			this.menuItem11.ShowShortcut = ( (bool)( resources.GetObject( "menuItem11.ShowShortcut" ) ) );
			this.menuItem11.Text = resources.GetString( "menuItem11.Text" );
			this.menuItem11.Visible = ( (bool)( resources.GetObject( "menuItem11.Visible" ) ) );
			// 
			// pmenuTreeExit
			// 
			this.pmenuTreeExit.Enabled = ( (bool)( resources.GetObject( "pmenuTreeExit.Enabled" ) ) );
			this.pmenuTreeExit.Index = 8;
			this.pmenuTreeExit.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "pmenuTreeExit.Shortcut" ) ) );
			this.pmenuTreeExit.ShowShortcut = ( (bool)( resources.GetObject( "pmenuTreeExit.ShowShortcut" ) ) );
			this.pmenuTreeExit.Text = resources.GetString( "pmenuTreeExit.Text" );
			this.pmenuTreeExit.Visible = ( (bool)( resources.GetObject( "pmenuTreeExit.Visible" ) ) );
			this.pmenuTreeExit.Click += new System.EventHandler( this.mnuExit_Click );
			// 
			// imlToolbar
			// 
			this.imlToolbar.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
			this.imlToolbar.ImageSize = ( (System.Drawing.Size)( resources.GetObject( "imlToolbar.ImageSize" ) ) );
			this.imlToolbar.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imlToolbar.ImageStream" ) ) );
			this.imlToolbar.TransparentColor = System.Drawing.Color.Silver;
			// 
			// pnlBody
			// 
			this.pnlBody.AccessibleDescription = resources.GetString( "pnlBody.AccessibleDescription" );
			this.pnlBody.AccessibleName = resources.GetString( "pnlBody.AccessibleName" );
			this.pnlBody.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "pnlBody.Anchor" ) ) );
			this.pnlBody.AutoScroll = ( (bool)( resources.GetObject( "pnlBody.AutoScroll" ) ) );
			this.pnlBody.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "pnlBody.AutoScrollMargin" ) ) );
			this.pnlBody.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "pnlBody.AutoScrollMinSize" ) ) );
			this.pnlBody.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "pnlBody.BackgroundImage" ) ) );
			this.pnlBody.Controls.Add( this.pnlRight );
			this.pnlBody.Controls.Add( this.splitterMain );
			this.pnlBody.Controls.Add( this.pnlLeft );
			this.pnlBody.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "pnlBody.Dock" ) ) );
			this.pnlBody.Enabled = ( (bool)( resources.GetObject( "pnlBody.Enabled" ) ) );
			this.pnlBody.Font = ( (System.Drawing.Font)( resources.GetObject( "pnlBody.Font" ) ) );
			this.pnlBody.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "pnlBody.ImeMode" ) ) );
			this.pnlBody.Location = ( (System.Drawing.Point)( resources.GetObject( "pnlBody.Location" ) ) );
			this.pnlBody.Name = "pnlBody";
			this.pnlBody.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "pnlBody.RightToLeft" ) ) );
			this.pnlBody.Size = ( (System.Drawing.Size)( resources.GetObject( "pnlBody.Size" ) ) );
			this.pnlBody.TabIndex = ( (int)( resources.GetObject( "pnlBody.TabIndex" ) ) );
			this.pnlBody.Text = resources.GetString( "pnlBody.Text" );
			this.tipAttr.SetToolTip( this.pnlBody, resources.GetString( "pnlBody.ToolTip" ) );
			this.tipProvider.SetToolTip( this.pnlBody, resources.GetString( "pnlBody.ToolTip1" ) );
			this.pnlBody.Visible = ( (bool)( resources.GetObject( "pnlBody.Visible" ) ) );
			// 
			// pnlRight
			// 
			this.pnlRight.AccessibleDescription = resources.GetString( "pnlRight.AccessibleDescription" );
			this.pnlRight.AccessibleName = resources.GetString( "pnlRight.AccessibleName" );
			this.pnlRight.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "pnlRight.Anchor" ) ) );
			this.pnlRight.AutoScroll = ( (bool)( resources.GetObject( "pnlRight.AutoScroll" ) ) );
			this.pnlRight.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "pnlRight.AutoScrollMargin" ) ) );
			this.pnlRight.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "pnlRight.AutoScrollMinSize" ) ) );
			this.pnlRight.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "pnlRight.BackgroundImage" ) ) );
			this.pnlRight.Controls.Add( this.pnlFiles );
			this.pnlRight.Controls.Add( this.pnlSearch );
			this.pnlRight.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "pnlRight.Dock" ) ) );
			this.pnlRight.DockPadding.Bottom = 5;
			this.pnlRight.DockPadding.Left = 5;
			this.pnlRight.DockPadding.Top = 5;
			this.pnlRight.Enabled = ( (bool)( resources.GetObject( "pnlRight.Enabled" ) ) );
			this.pnlRight.Font = ( (System.Drawing.Font)( resources.GetObject( "pnlRight.Font" ) ) );
			this.pnlRight.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "pnlRight.ImeMode" ) ) );
			this.pnlRight.Location = ( (System.Drawing.Point)( resources.GetObject( "pnlRight.Location" ) ) );
			this.pnlRight.Name = "pnlRight";
			this.pnlRight.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "pnlRight.RightToLeft" ) ) );
			this.pnlRight.Size = ( (System.Drawing.Size)( resources.GetObject( "pnlRight.Size" ) ) );
			this.pnlRight.TabIndex = ( (int)( resources.GetObject( "pnlRight.TabIndex" ) ) );
			this.pnlRight.Text = resources.GetString( "pnlRight.Text" );
			this.tipAttr.SetToolTip( this.pnlRight, resources.GetString( "pnlRight.ToolTip" ) );
			this.tipProvider.SetToolTip( this.pnlRight, resources.GetString( "pnlRight.ToolTip1" ) );
			this.pnlRight.Visible = ( (bool)( resources.GetObject( "pnlRight.Visible" ) ) );
			// 
			// pnlFiles
			// 
			this.pnlFiles.AccessibleDescription = resources.GetString( "pnlFiles.AccessibleDescription" );
			this.pnlFiles.AccessibleName = resources.GetString( "pnlFiles.AccessibleName" );
			this.pnlFiles.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "pnlFiles.Anchor" ) ) );
			this.pnlFiles.AutoScroll = ( (bool)( resources.GetObject( "pnlFiles.AutoScroll" ) ) );
			this.pnlFiles.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "pnlFiles.AutoScrollMargin" ) ) );
			this.pnlFiles.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "pnlFiles.AutoScrollMinSize" ) ) );
			this.pnlFiles.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "pnlFiles.BackgroundImage" ) ) );
			this.pnlFiles.Controls.Add( this.gbxFiles );
			this.pnlFiles.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "pnlFiles.Dock" ) ) );
			this.pnlFiles.Enabled = ( (bool)( resources.GetObject( "pnlFiles.Enabled" ) ) );
			this.pnlFiles.Font = ( (System.Drawing.Font)( resources.GetObject( "pnlFiles.Font" ) ) );
			this.pnlFiles.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "pnlFiles.ImeMode" ) ) );
			this.pnlFiles.Location = ( (System.Drawing.Point)( resources.GetObject( "pnlFiles.Location" ) ) );
			this.pnlFiles.Name = "pnlFiles";
			this.pnlFiles.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "pnlFiles.RightToLeft" ) ) );
			this.pnlFiles.Size = ( (System.Drawing.Size)( resources.GetObject( "pnlFiles.Size" ) ) );
			this.pnlFiles.TabIndex = ( (int)( resources.GetObject( "pnlFiles.TabIndex" ) ) );
			this.pnlFiles.Text = resources.GetString( "pnlFiles.Text" );
			this.tipAttr.SetToolTip( this.pnlFiles, resources.GetString( "pnlFiles.ToolTip" ) );
			this.tipProvider.SetToolTip( this.pnlFiles, resources.GetString( "pnlFiles.ToolTip1" ) );
			this.pnlFiles.Visible = ( (bool)( resources.GetObject( "pnlFiles.Visible" ) ) );
			// 
			// gbxFiles
			// 
			this.gbxFiles.AccessibleDescription = resources.GetString( "gbxFiles.AccessibleDescription" );
			this.gbxFiles.AccessibleName = resources.GetString( "gbxFiles.AccessibleName" );
			this.gbxFiles.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "gbxFiles.Anchor" ) ) );
			this.gbxFiles.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "gbxFiles.BackgroundImage" ) ) );
			this.gbxFiles.Controls.Add( this.grdFiles );
			this.gbxFiles.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "gbxFiles.Dock" ) ) );
			this.gbxFiles.Enabled = ( (bool)( resources.GetObject( "gbxFiles.Enabled" ) ) );
			this.gbxFiles.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbxFiles.Font = ( (System.Drawing.Font)( resources.GetObject( "gbxFiles.Font" ) ) );
			this.gbxFiles.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "gbxFiles.ImeMode" ) ) );
			this.gbxFiles.Location = ( (System.Drawing.Point)( resources.GetObject( "gbxFiles.Location" ) ) );
			this.gbxFiles.Name = "gbxFiles";
			this.gbxFiles.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "gbxFiles.RightToLeft" ) ) );
			this.gbxFiles.Size = ( (System.Drawing.Size)( resources.GetObject( "gbxFiles.Size" ) ) );
			this.gbxFiles.TabIndex = ( (int)( resources.GetObject( "gbxFiles.TabIndex" ) ) );
			this.gbxFiles.TabStop = false;
			this.gbxFiles.Text = resources.GetString( "gbxFiles.Text" );
			this.tipAttr.SetToolTip( this.gbxFiles, resources.GetString( "gbxFiles.ToolTip" ) );
			this.tipProvider.SetToolTip( this.gbxFiles, resources.GetString( "gbxFiles.ToolTip1" ) );
			this.gbxFiles.Visible = ( (bool)( resources.GetObject( "gbxFiles.Visible" ) ) );
			// 
			// grdFiles
			// 
			this.grdFiles.AccessibleDescription = resources.GetString( "grdFiles.AccessibleDescription" );
			this.grdFiles.AccessibleName = resources.GetString( "grdFiles.AccessibleName" );
			this.grdFiles.AlternatingBackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 224 ) ) ) ), ( (int)( ( (byte)( 224 ) ) ) ), ( (int)( ( (byte)( 224 ) ) ) ) );
			this.grdFiles.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "grdFiles.Anchor" ) ) );
			this.grdFiles.BackgroundColor = System.Drawing.SystemColors.Window;
			this.grdFiles.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "grdFiles.BackgroundImage" ) ) );
			this.grdFiles.CaptionBackColor = System.Drawing.SystemColors.Control;
			this.grdFiles.CaptionFont = ( (System.Drawing.Font)( resources.GetObject( "grdFiles.CaptionFont" ) ) );
			this.grdFiles.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.grdFiles.CaptionText = resources.GetString( "grdFiles.CaptionText" );
			this.grdFiles.CaptionVisible = false;
			this.grdFiles.CausesValidation = false;
			this.grdFiles.ContextMenu = this.pmenuFile;
			this.grdFiles.DataMember = "";
			this.grdFiles.DataSource = this.dsDisks.Files;
			this.grdFiles.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "grdFiles.Dock" ) ) );
			this.grdFiles.Enabled = ( (bool)( resources.GetObject( "grdFiles.Enabled" ) ) );
			this.grdFiles.Font = ( (System.Drawing.Font)( resources.GetObject( "grdFiles.Font" ) ) );
			this.grdFiles.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.grdFiles.HeaderFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.grdFiles.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdFiles.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "grdFiles.ImeMode" ) ) );
			this.grdFiles.Location = ( (System.Drawing.Point)( resources.GetObject( "grdFiles.Location" ) ) );
			this.grdFiles.Name = "grdFiles";
			this.grdFiles.ReadOnly = true;
			this.grdFiles.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "grdFiles.RightToLeft" ) ) );
			this.grdFiles.RowHeadersVisible = false;
			this.grdFiles.Size = ( (System.Drawing.Size)( resources.GetObject( "grdFiles.Size" ) ) );
			this.grdFiles.TabIndex = ( (int)( resources.GetObject( "grdFiles.TabIndex" ) ) );
			this.grdFiles.TableStyles.AddRange( new System.Windows.Forms.DataGridTableStyle[] {
            this.dgTableStyleFiles} );
			this.tipAttr.SetToolTip( this.grdFiles, resources.GetString( "grdFiles.ToolTip" ) );
			this.tipProvider.SetToolTip( this.grdFiles, resources.GetString( "grdFiles.ToolTip1" ) );
			this.grdFiles.Visible = ( (bool)( resources.GetObject( "grdFiles.Visible" ) ) );
			this.grdFiles.KeyDown += new System.Windows.Forms.KeyEventHandler( this.grdFiles_KeyDown );
			this.grdFiles.DataSourceChanged += new System.EventHandler( this.grdFiles_DataSourceChanged );
			this.grdFiles.DoubleClick += new System.EventHandler( this.grdFiles_DoubleClick );
			this.grdFiles.CurrentCellChanged += new System.EventHandler( this.grdFiles_CurrentCellChanged );
			this.grdFiles.Leave += new System.EventHandler( this.grdFiles_Leave );
			this.grdFiles.MouseMove += new System.Windows.Forms.MouseEventHandler( this.grdFiles_MouseMove );
			this.grdFiles.Enter += new System.EventHandler( this.grdFiles_Enter );
			// 
			// pmenuFile
			// 
			this.pmenuFile.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
            this.pmenuFileSearch,
            this.pmenuFileCustomAttrs,
            this.pmenuFileProperties,
            this.menuItem12,
            this.pmenuFilePluginCmds,
            this.menuItem9,
            this.pmenuFileExit} );
			this.pmenuFile.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "pmenuFile.RightToLeft" ) ) );
			this.pmenuFile.Popup += new System.EventHandler( this.pmenuFile_Popup );
			// 
			// pmenuFileSearch
			// 
			this.pmenuFileSearch.Enabled = ( (bool)( resources.GetObject( "pmenuFileSearch.Enabled" ) ) );
			this.pmenuFileSearch.Index = 0;
			this.pmenuFileSearch.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "pmenuFileSearch.Shortcut" ) ) );
			this.pmenuFileSearch.ShowShortcut = ( (bool)( resources.GetObject( "pmenuFileSearch.ShowShortcut" ) ) );
			this.pmenuFileSearch.Text = resources.GetString( "pmenuFileSearch.Text" );
			this.pmenuFileSearch.Visible = ( (bool)( resources.GetObject( "pmenuFileSearch.Visible" ) ) );
			this.pmenuFileSearch.Click += new System.EventHandler( this.mnuViewSearchPane_Click );
			// 
			// pmenuFileCustomAttrs
			// 
			this.pmenuFileCustomAttrs.Enabled = ( (bool)( resources.GetObject( "pmenuFileCustomAttrs.Enabled" ) ) );
			this.pmenuFileCustomAttrs.Index = 1;
			this.pmenuFileCustomAttrs.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "pmenuFileCustomAttrs.Shortcut" ) ) );
			this.pmenuFileCustomAttrs.ShowShortcut = ( (bool)( resources.GetObject( "pmenuFileCustomAttrs.ShowShortcut" ) ) );
			this.pmenuFileCustomAttrs.Text = resources.GetString( "pmenuFileCustomAttrs.Text" );
			this.pmenuFileCustomAttrs.Visible = ( (bool)( resources.GetObject( "pmenuFileCustomAttrs.Visible" ) ) );
			this.pmenuFileCustomAttrs.Click += new System.EventHandler( this.pmenuFileCustomAttrs_Click );
			// 
			// pmenuFileProperties
			// 
			this.pmenuFileProperties.Enabled = ( (bool)( resources.GetObject( "pmenuFileProperties.Enabled" ) ) );
			this.pmenuFileProperties.Index = 2;
			this.pmenuFileProperties.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "pmenuFileProperties.Shortcut" ) ) );
			this.pmenuFileProperties.ShowShortcut = ( (bool)( resources.GetObject( "pmenuFileProperties.ShowShortcut" ) ) );
			this.pmenuFileProperties.Text = resources.GetString( "pmenuFileProperties.Text" );
			this.pmenuFileProperties.Visible = ( (bool)( resources.GetObject( "pmenuFileProperties.Visible" ) ) );
			this.pmenuFileProperties.Click += new System.EventHandler( this.mnuFileProperties_Click );
			// 
			// menuItem12
			// 
			this.menuItem12.Enabled = ( (bool)( resources.GetObject( "menuItem12.Enabled" ) ) );
			this.menuItem12.Index = 3;
			this.menuItem12.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem12.Shortcut" ) ) );
			this.menuItem12.ShowShortcut = ( (bool)( resources.GetObject( "menuItem12.ShowShortcut" ) ) );
			this.menuItem12.Text = resources.GetString( "menuItem12.Text" );
			this.menuItem12.Visible = ( (bool)( resources.GetObject( "menuItem12.Visible" ) ) );
			// 
			// pmenuFilePluginCmds
			// 
			this.pmenuFilePluginCmds.Enabled = ( (bool)( resources.GetObject( "pmenuFilePluginCmds.Enabled" ) ) );
			this.pmenuFilePluginCmds.Index = 4;
			this.pmenuFilePluginCmds.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "pmenuFilePluginCmds.Shortcut" ) ) );
			this.pmenuFilePluginCmds.ShowShortcut = ( (bool)( resources.GetObject( "pmenuFilePluginCmds.ShowShortcut" ) ) );
			this.pmenuFilePluginCmds.Text = resources.GetString( "pmenuFilePluginCmds.Text" );
			this.pmenuFilePluginCmds.Visible = ( (bool)( resources.GetObject( "pmenuFilePluginCmds.Visible" ) ) );
			// 
			// menuItem9
			// 
			this.menuItem9.Enabled = ( (bool)( resources.GetObject( "menuItem9.Enabled" ) ) );
			this.menuItem9.Index = 5;
			this.menuItem9.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem9.Shortcut" ) ) );
			this.menuItem9.ShowShortcut = ( (bool)( resources.GetObject( "menuItem9.ShowShortcut" ) ) );
			this.menuItem9.Text = resources.GetString( "menuItem9.Text" );
			this.menuItem9.Visible = ( (bool)( resources.GetObject( "menuItem9.Visible" ) ) );
			// 
			// pmenuFileExit
			// 
			this.pmenuFileExit.Enabled = ( (bool)( resources.GetObject( "pmenuFileExit.Enabled" ) ) );
			this.pmenuFileExit.Index = 6;
			this.pmenuFileExit.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "pmenuFileExit.Shortcut" ) ) );
			this.pmenuFileExit.ShowShortcut = ( (bool)( resources.GetObject( "pmenuFileExit.ShowShortcut" ) ) );
			this.pmenuFileExit.Text = resources.GetString( "pmenuFileExit.Text" );
			this.pmenuFileExit.Visible = ( (bool)( resources.GetObject( "pmenuFileExit.Visible" ) ) );
			this.pmenuFileExit.Click += new System.EventHandler( this.mnuExit_Click );
			// 
			// dsDisks
			// 
			this.dsDisks.DataSetName = "DisksData";
			this.dsDisks.Locale = new System.Globalization.CultureInfo( "en-US" );
			// 
			// dgTableStyleFiles
			// 
			this.dgTableStyleFiles.AlternatingBackColor = System.Drawing.Color.WhiteSmoke;
			this.dgTableStyleFiles.DataGrid = this.grdFiles;
			this.dgTableStyleFiles.GridColumnStyles.AddRange( new System.Windows.Forms.DataGridColumnStyle[] {
            this.dgFileTypeImage,
            this.dgTextBoxName,
            this.dgTextBoxFileSize,
            this.dgTextBoxFileType,
            this.dgTextBoxDateCreated,
            this.dgTextBoxLastWriteTime,
            this.dgTextBoxAttrText} );
			this.dgTableStyleFiles.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dgTableStyleFiles.HeaderFont = ( (System.Drawing.Font)( resources.GetObject( "dgTableStyleFiles.HeaderFont" ) ) );
			this.dgTableStyleFiles.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgTableStyleFiles.MappingName = "Files";
			this.dgTableStyleFiles.PreferredColumnWidth = ( (int)( resources.GetObject( "dgTableStyleFiles.PreferredColumnWidth" ) ) );
			this.dgTableStyleFiles.PreferredRowHeight = ( (int)( resources.GetObject( "dgTableStyleFiles.PreferredRowHeight" ) ) );
			this.dgTableStyleFiles.ReadOnly = true;
			this.dgTableStyleFiles.RowHeadersVisible = false;
			this.dgTableStyleFiles.RowHeaderWidth = ( (int)( resources.GetObject( "dgTableStyleFiles.RowHeaderWidth" ) ) );
			// 
			// dgFileTypeImage
			// 
			this.dgFileTypeImage.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "dgFileTypeImage.Alignment" ) ) );
			this.dgFileTypeImage.Format = "";
			this.dgFileTypeImage.FormatInfo = null;
			this.dgFileTypeImage.HeaderText = resources.GetString( "dgFileTypeImage.HeaderText" );
			this.dgFileTypeImage.ImageList = null;
			this.dgFileTypeImage.MappingName = resources.GetString( "dgFileTypeImage.MappingName" );
			this.dgFileTypeImage.NullText = resources.GetString( "dgFileTypeImage.NullText" );
			this.dgFileTypeImage.ReadOnly = true;
			this.dgFileTypeImage.Width = ( (int)( resources.GetObject( "dgFileTypeImage.Width" ) ) );
			// 
			// dgTextBoxName
			// 
			this.dgTextBoxName.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "dgTextBoxName.Alignment" ) ) );
			this.dgTextBoxName.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.dgTextBoxName.Format = "";
			this.dgTextBoxName.FormatInfo = null;
			this.dgTextBoxName.HeaderText = resources.GetString( "dgTextBoxName.HeaderText" );
			this.dgTextBoxName.MappingName = resources.GetString( "dgTextBoxName.MappingName" );
			this.dgTextBoxName.NullText = resources.GetString( "dgTextBoxName.NullText" );
			this.dgTextBoxName.ReadOnly = true;
			this.dgTextBoxName.Width = ( (int)( resources.GetObject( "dgTextBoxName.Width" ) ) );
			// 
			// dgTextBoxFileSize
			// 
			this.dgTextBoxFileSize.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "dgTextBoxFileSize.Alignment" ) ) );
			this.dgTextBoxFileSize.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.dgTextBoxFileSize.Format = "#,0";
			this.dgTextBoxFileSize.FormatInfo = null;
			this.dgTextBoxFileSize.HeaderText = resources.GetString( "dgTextBoxFileSize.HeaderText" );
			this.dgTextBoxFileSize.MappingName = resources.GetString( "dgTextBoxFileSize.MappingName" );
			this.dgTextBoxFileSize.NullText = resources.GetString( "dgTextBoxFileSize.NullText" );
			this.dgTextBoxFileSize.ReadOnly = true;
			this.dgTextBoxFileSize.Width = ( (int)( resources.GetObject( "dgTextBoxFileSize.Width" ) ) );
			// 
			// dgTextBoxFileType
			// 
			this.dgTextBoxFileType.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "dgTextBoxFileType.Alignment" ) ) );
			this.dgTextBoxFileType.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.dgTextBoxFileType.Format = "";
			this.dgTextBoxFileType.FormatInfo = null;
			this.dgTextBoxFileType.HeaderText = resources.GetString( "dgTextBoxFileType.HeaderText" );
			this.dgTextBoxFileType.MappingName = resources.GetString( "dgTextBoxFileType.MappingName" );
			this.dgTextBoxFileType.NullText = resources.GetString( "dgTextBoxFileType.NullText" );
			this.dgTextBoxFileType.ReadOnly = true;
			this.dgTextBoxFileType.Width = ( (int)( resources.GetObject( "dgTextBoxFileType.Width" ) ) );
			// 
			// dgTextBoxDateCreated
			// 
			this.dgTextBoxDateCreated.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "dgTextBoxDateCreated.Alignment" ) ) );
			this.dgTextBoxDateCreated.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.dgTextBoxDateCreated.Format = "";
			this.dgTextBoxDateCreated.FormatInfo = null;
			this.dgTextBoxDateCreated.HeaderText = resources.GetString( "dgTextBoxDateCreated.HeaderText" );
			this.dgTextBoxDateCreated.MappingName = resources.GetString( "dgTextBoxDateCreated.MappingName" );
			this.dgTextBoxDateCreated.NullText = resources.GetString( "dgTextBoxDateCreated.NullText" );
			this.dgTextBoxDateCreated.ReadOnly = true;
			this.dgTextBoxDateCreated.Width = ( (int)( resources.GetObject( "dgTextBoxDateCreated.Width" ) ) );
			// 
			// dgTextBoxLastWriteTime
			// 
			this.dgTextBoxLastWriteTime.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "dgTextBoxLastWriteTime.Alignment" ) ) );
			this.dgTextBoxLastWriteTime.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.dgTextBoxLastWriteTime.Format = "";
			this.dgTextBoxLastWriteTime.FormatInfo = null;
			this.dgTextBoxLastWriteTime.HeaderText = resources.GetString( "dgTextBoxLastWriteTime.HeaderText" );
			this.dgTextBoxLastWriteTime.MappingName = resources.GetString( "dgTextBoxLastWriteTime.MappingName" );
			this.dgTextBoxLastWriteTime.NullText = resources.GetString( "dgTextBoxLastWriteTime.NullText" );
			this.dgTextBoxLastWriteTime.ReadOnly = true;
			this.dgTextBoxLastWriteTime.Width = ( (int)( resources.GetObject( "dgTextBoxLastWriteTime.Width" ) ) );
			// 
			// dgTextBoxAttrText
			// 
			this.dgTextBoxAttrText.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "dgTextBoxAttrText.Alignment" ) ) );
			this.dgTextBoxAttrText.Font = new System.Drawing.Font( "Courier New", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.dgTextBoxAttrText.Format = "";
			this.dgTextBoxAttrText.FormatInfo = null;
			this.dgTextBoxAttrText.HeaderText = resources.GetString( "dgTextBoxAttrText.HeaderText" );
			this.dgTextBoxAttrText.MappingName = resources.GetString( "dgTextBoxAttrText.MappingName" );
			this.dgTextBoxAttrText.NullText = resources.GetString( "dgTextBoxAttrText.NullText" );
			this.dgTextBoxAttrText.ReadOnly = true;
			this.dgTextBoxAttrText.Width = ( (int)( resources.GetObject( "dgTextBoxAttrText.Width" ) ) );
			// 
			// pnlSearch
			// 
			this.pnlSearch.AccessibleDescription = resources.GetString( "pnlSearch.AccessibleDescription" );
			this.pnlSearch.AccessibleName = resources.GetString( "pnlSearch.AccessibleName" );
			this.pnlSearch.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "pnlSearch.Anchor" ) ) );
			this.pnlSearch.AutoScroll = ( (bool)( resources.GetObject( "pnlSearch.AutoScroll" ) ) );
			this.pnlSearch.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "pnlSearch.AutoScrollMargin" ) ) );
			this.pnlSearch.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "pnlSearch.AutoScrollMinSize" ) ) );
			this.pnlSearch.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "pnlSearch.BackgroundImage" ) ) );
			this.pnlSearch.Controls.Add( this.grdSearchResults );
			this.pnlSearch.Controls.Add( this.panel1 );
			this.pnlSearch.Controls.Add( this.pnlSearchStats );
			this.pnlSearch.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "pnlSearch.Dock" ) ) );
			this.pnlSearch.DockPadding.All = 3;
			this.pnlSearch.Enabled = ( (bool)( resources.GetObject( "pnlSearch.Enabled" ) ) );
			this.pnlSearch.Font = ( (System.Drawing.Font)( resources.GetObject( "pnlSearch.Font" ) ) );
			this.pnlSearch.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "pnlSearch.ImeMode" ) ) );
			this.pnlSearch.Location = ( (System.Drawing.Point)( resources.GetObject( "pnlSearch.Location" ) ) );
			this.pnlSearch.Name = "pnlSearch";
			this.pnlSearch.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "pnlSearch.RightToLeft" ) ) );
			this.pnlSearch.Size = ( (System.Drawing.Size)( resources.GetObject( "pnlSearch.Size" ) ) );
			this.pnlSearch.TabIndex = ( (int)( resources.GetObject( "pnlSearch.TabIndex" ) ) );
			this.pnlSearch.Text = resources.GetString( "pnlSearch.Text" );
			this.tipAttr.SetToolTip( this.pnlSearch, resources.GetString( "pnlSearch.ToolTip" ) );
			this.tipProvider.SetToolTip( this.pnlSearch, resources.GetString( "pnlSearch.ToolTip1" ) );
			this.pnlSearch.Visible = ( (bool)( resources.GetObject( "pnlSearch.Visible" ) ) );
			// 
			// grdSearchResults
			// 
			this.grdSearchResults.AccessibleDescription = resources.GetString( "grdSearchResults.AccessibleDescription" );
			this.grdSearchResults.AccessibleName = resources.GetString( "grdSearchResults.AccessibleName" );
			this.grdSearchResults.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "grdSearchResults.Anchor" ) ) );
			this.grdSearchResults.BackgroundColor = System.Drawing.SystemColors.Window;
			this.grdSearchResults.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "grdSearchResults.BackgroundImage" ) ) );
			this.grdSearchResults.CaptionFont = ( (System.Drawing.Font)( resources.GetObject( "grdSearchResults.CaptionFont" ) ) );
			this.grdSearchResults.CaptionText = resources.GetString( "grdSearchResults.CaptionText" );
			this.grdSearchResults.CaptionVisible = false;
			this.grdSearchResults.DataMember = "";
			this.grdSearchResults.DataSource = this.dsSearchResults.Results;
			this.grdSearchResults.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "grdSearchResults.Dock" ) ) );
			this.grdSearchResults.Enabled = ( (bool)( resources.GetObject( "grdSearchResults.Enabled" ) ) );
			this.grdSearchResults.Font = ( (System.Drawing.Font)( resources.GetObject( "grdSearchResults.Font" ) ) );
			this.grdSearchResults.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdSearchResults.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "grdSearchResults.ImeMode" ) ) );
			this.grdSearchResults.Location = ( (System.Drawing.Point)( resources.GetObject( "grdSearchResults.Location" ) ) );
			this.grdSearchResults.Name = "grdSearchResults";
			this.grdSearchResults.ReadOnly = true;
			this.grdSearchResults.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "grdSearchResults.RightToLeft" ) ) );
			this.grdSearchResults.Size = ( (System.Drawing.Size)( resources.GetObject( "grdSearchResults.Size" ) ) );
			this.grdSearchResults.TabIndex = ( (int)( resources.GetObject( "grdSearchResults.TabIndex" ) ) );
			this.grdSearchResults.TableStyles.AddRange( new System.Windows.Forms.DataGridTableStyle[] {
            this.grdSearchResultsTableStyle1} );
			this.tipAttr.SetToolTip( this.grdSearchResults, resources.GetString( "grdSearchResults.ToolTip" ) );
			this.tipProvider.SetToolTip( this.grdSearchResults, resources.GetString( "grdSearchResults.ToolTip1" ) );
			this.grdSearchResults.Visible = ( (bool)( resources.GetObject( "grdSearchResults.Visible" ) ) );
			this.grdSearchResults.KeyDown += new System.Windows.Forms.KeyEventHandler( this.grdSearchResults_KeyDown );
			this.grdSearchResults.CurrentCellChanged += new System.EventHandler( this.grdSearchResults_CurrentCellChanged );
			this.grdSearchResults.MouseMove += new System.Windows.Forms.MouseEventHandler( this.grdSearchResults_MouseMove );
			// 
			// dsSearchResults
			// 
			this.dsSearchResults.DataSetName = "SearchResults";
			this.dsSearchResults.Locale = new System.Globalization.CultureInfo( "en-US" );
			// 
			// grdSearchResultsTableStyle1
			// 
			this.grdSearchResultsTableStyle1.AlternatingBackColor = System.Drawing.Color.WhiteSmoke;
			this.grdSearchResultsTableStyle1.DataGrid = this.grdSearchResults;
			this.grdSearchResultsTableStyle1.GridColumnStyles.AddRange( new System.Windows.Forms.DataGridColumnStyle[] {
            this.dgSearchIcon,
            this.dgSearchDiskLabel,
            this.dgSearchFolderName,
            this.dgSearchFileName,
            this.dgSearchFileSize,
            this.dgSearchFileType,
            this.dgSearchFullFolderName} );
			this.grdSearchResultsTableStyle1.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.grdSearchResultsTableStyle1.HeaderFont = ( (System.Drawing.Font)( resources.GetObject( "grdSearchResultsTableStyle1.HeaderFont" ) ) );
			this.grdSearchResultsTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdSearchResultsTableStyle1.MappingName = "Results";
			this.grdSearchResultsTableStyle1.PreferredColumnWidth = ( (int)( resources.GetObject( "grdSearchResultsTableStyle1.PreferredColumnWidth" ) ) );
			this.grdSearchResultsTableStyle1.PreferredRowHeight = ( (int)( resources.GetObject( "grdSearchResultsTableStyle1.PreferredRowHeight" ) ) );
			this.grdSearchResultsTableStyle1.ReadOnly = true;
			this.grdSearchResultsTableStyle1.RowHeadersVisible = false;
			this.grdSearchResultsTableStyle1.RowHeaderWidth = ( (int)( resources.GetObject( "grdSearchResultsTableStyle1.RowHeaderWidth" ) ) );
			// 
			// dgSearchIcon
			// 
			this.dgSearchIcon.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "dgSearchIcon.Alignment" ) ) );
			this.dgSearchIcon.Format = "";
			this.dgSearchIcon.FormatInfo = null;
			this.dgSearchIcon.HeaderText = resources.GetString( "dgSearchIcon.HeaderText" );
			this.dgSearchIcon.ImageList = null;
			this.dgSearchIcon.MappingName = resources.GetString( "dgSearchIcon.MappingName" );
			this.dgSearchIcon.NullText = resources.GetString( "dgSearchIcon.NullText" );
			this.dgSearchIcon.Width = ( (int)( resources.GetObject( "dgSearchIcon.Width" ) ) );
			// 
			// dgSearchDiskLabel
			// 
			this.dgSearchDiskLabel.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "dgSearchDiskLabel.Alignment" ) ) );
			this.dgSearchDiskLabel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.dgSearchDiskLabel.Format = "";
			this.dgSearchDiskLabel.FormatInfo = null;
			this.dgSearchDiskLabel.HeaderText = resources.GetString( "dgSearchDiskLabel.HeaderText" );
			this.dgSearchDiskLabel.MappingName = resources.GetString( "dgSearchDiskLabel.MappingName" );
			this.dgSearchDiskLabel.NullText = resources.GetString( "dgSearchDiskLabel.NullText" );
			this.dgSearchDiskLabel.ReadOnly = true;
			this.dgSearchDiskLabel.Width = ( (int)( resources.GetObject( "dgSearchDiskLabel.Width" ) ) );
			// 
			// dgSearchFolderName
			// 
			this.dgSearchFolderName.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "dgSearchFolderName.Alignment" ) ) );
			this.dgSearchFolderName.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.dgSearchFolderName.Format = "";
			this.dgSearchFolderName.FormatInfo = null;
			this.dgSearchFolderName.HeaderText = resources.GetString( "dgSearchFolderName.HeaderText" );
			this.dgSearchFolderName.MappingName = resources.GetString( "dgSearchFolderName.MappingName" );
			this.dgSearchFolderName.NullText = resources.GetString( "dgSearchFolderName.NullText" );
			this.dgSearchFolderName.ReadOnly = true;
			this.dgSearchFolderName.Width = ( (int)( resources.GetObject( "dgSearchFolderName.Width" ) ) );
			// 
			// dgSearchFileName
			// 
			this.dgSearchFileName.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "dgSearchFileName.Alignment" ) ) );
			this.dgSearchFileName.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.dgSearchFileName.Format = "";
			this.dgSearchFileName.FormatInfo = null;
			this.dgSearchFileName.HeaderText = resources.GetString( "dgSearchFileName.HeaderText" );
			this.dgSearchFileName.MappingName = resources.GetString( "dgSearchFileName.MappingName" );
			this.dgSearchFileName.NullText = resources.GetString( "dgSearchFileName.NullText" );
			this.dgSearchFileName.ReadOnly = true;
			this.dgSearchFileName.Width = ( (int)( resources.GetObject( "dgSearchFileName.Width" ) ) );
			// 
			// dgSearchFileSize
			// 
			this.dgSearchFileSize.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "dgSearchFileSize.Alignment" ) ) );
			this.dgSearchFileSize.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.dgSearchFileSize.Format = "#,0";
			this.dgSearchFileSize.FormatInfo = null;
			this.dgSearchFileSize.HeaderText = resources.GetString( "dgSearchFileSize.HeaderText" );
			this.dgSearchFileSize.MappingName = resources.GetString( "dgSearchFileSize.MappingName" );
			this.dgSearchFileSize.NullText = resources.GetString( "dgSearchFileSize.NullText" );
			this.dgSearchFileSize.ReadOnly = true;
			this.dgSearchFileSize.Width = ( (int)( resources.GetObject( "dgSearchFileSize.Width" ) ) );
			// 
			// dgSearchFileType
			// 
			this.dgSearchFileType.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "dgSearchFileType.Alignment" ) ) );
			this.dgSearchFileType.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.dgSearchFileType.Format = "";
			this.dgSearchFileType.FormatInfo = null;
			this.dgSearchFileType.HeaderText = resources.GetString( "dgSearchFileType.HeaderText" );
			this.dgSearchFileType.MappingName = resources.GetString( "dgSearchFileType.MappingName" );
			this.dgSearchFileType.NullText = resources.GetString( "dgSearchFileType.NullText" );
			this.dgSearchFileType.ReadOnly = true;
			this.dgSearchFileType.Width = ( (int)( resources.GetObject( "dgSearchFileType.Width" ) ) );
			// 
			// dgSearchFullFolderName
			// 
			this.dgSearchFullFolderName.Alignment = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "dgSearchFullFolderName.Alignment" ) ) );
			this.dgSearchFullFolderName.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 204 ) ) );
			this.dgSearchFullFolderName.Format = "";
			this.dgSearchFullFolderName.FormatInfo = null;
			this.dgSearchFullFolderName.HeaderText = resources.GetString( "dgSearchFullFolderName.HeaderText" );
			this.dgSearchFullFolderName.MappingName = resources.GetString( "dgSearchFullFolderName.MappingName" );
			this.dgSearchFullFolderName.NullText = resources.GetString( "dgSearchFullFolderName.NullText" );
			this.dgSearchFullFolderName.ReadOnly = true;
			this.dgSearchFullFolderName.Width = ( (int)( resources.GetObject( "dgSearchFullFolderName.Width" ) ) );
			// 
			// panel1
			// 
			this.panel1.AccessibleDescription = resources.GetString( "panel1.AccessibleDescription" );
			this.panel1.AccessibleName = resources.GetString( "panel1.AccessibleName" );
			this.panel1.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "panel1.Anchor" ) ) );
			this.panel1.AutoScroll = ( (bool)( resources.GetObject( "panel1.AutoScroll" ) ) );
			this.panel1.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "panel1.AutoScrollMargin" ) ) );
			this.panel1.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "panel1.AutoScrollMinSize" ) ) );
			this.panel1.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "panel1.BackgroundImage" ) ) );
			this.panel1.Controls.Add( this.btnGoSearch );
			this.panel1.Controls.Add( this.edtSearch );
			this.panel1.Controls.Add( this.cbxSearchType );
			this.panel1.Controls.Add( this.cbxSearchWhat );
			this.panel1.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "panel1.Dock" ) ) );
			this.panel1.Enabled = ( (bool)( resources.GetObject( "panel1.Enabled" ) ) );
			this.panel1.Font = ( (System.Drawing.Font)( resources.GetObject( "panel1.Font" ) ) );
			this.panel1.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "panel1.ImeMode" ) ) );
			this.panel1.Location = ( (System.Drawing.Point)( resources.GetObject( "panel1.Location" ) ) );
			this.panel1.Name = "panel1";
			this.panel1.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "panel1.RightToLeft" ) ) );
			this.panel1.Size = ( (System.Drawing.Size)( resources.GetObject( "panel1.Size" ) ) );
			this.panel1.TabIndex = ( (int)( resources.GetObject( "panel1.TabIndex" ) ) );
			this.panel1.Text = resources.GetString( "panel1.Text" );
			this.tipAttr.SetToolTip( this.panel1, resources.GetString( "panel1.ToolTip" ) );
			this.tipProvider.SetToolTip( this.panel1, resources.GetString( "panel1.ToolTip1" ) );
			this.panel1.Visible = ( (bool)( resources.GetObject( "panel1.Visible" ) ) );
			// 
			// btnGoSearch
			// 
			this.btnGoSearch.AccessibleDescription = resources.GetString( "btnGoSearch.AccessibleDescription" );
			this.btnGoSearch.AccessibleName = resources.GetString( "btnGoSearch.AccessibleName" );
			this.btnGoSearch.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "btnGoSearch.Anchor" ) ) );
			this.btnGoSearch.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "btnGoSearch.BackgroundImage" ) ) );
			this.btnGoSearch.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "btnGoSearch.Dock" ) ) );
			this.btnGoSearch.Enabled = ( (bool)( resources.GetObject( "btnGoSearch.Enabled" ) ) );
			this.btnGoSearch.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "btnGoSearch.FlatStyle" ) ) );
			this.btnGoSearch.Font = ( (System.Drawing.Font)( resources.GetObject( "btnGoSearch.Font" ) ) );
			this.btnGoSearch.Image = ( (System.Drawing.Image)( resources.GetObject( "btnGoSearch.Image" ) ) );
			this.btnGoSearch.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "btnGoSearch.ImageAlign" ) ) );
			this.btnGoSearch.ImageIndex = ( (int)( resources.GetObject( "btnGoSearch.ImageIndex" ) ) );
			this.btnGoSearch.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "btnGoSearch.ImeMode" ) ) );
			this.btnGoSearch.Location = ( (System.Drawing.Point)( resources.GetObject( "btnGoSearch.Location" ) ) );
			this.btnGoSearch.Name = "btnGoSearch";
			this.btnGoSearch.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "btnGoSearch.RightToLeft" ) ) );
			this.btnGoSearch.Size = ( (System.Drawing.Size)( resources.GetObject( "btnGoSearch.Size" ) ) );
			this.btnGoSearch.TabIndex = ( (int)( resources.GetObject( "btnGoSearch.TabIndex" ) ) );
			this.btnGoSearch.Text = resources.GetString( "btnGoSearch.Text" );
			this.btnGoSearch.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "btnGoSearch.TextAlign" ) ) );
			this.tipAttr.SetToolTip( this.btnGoSearch, resources.GetString( "btnGoSearch.ToolTip" ) );
			this.tipProvider.SetToolTip( this.btnGoSearch, resources.GetString( "btnGoSearch.ToolTip1" ) );
			this.btnGoSearch.Visible = ( (bool)( resources.GetObject( "btnGoSearch.Visible" ) ) );
			this.btnGoSearch.Click += new System.EventHandler( this.btnGoSearch_Click );
			// 
			// edtSearch
			// 
			this.edtSearch.AccessibleDescription = resources.GetString( "edtSearch.AccessibleDescription" );
			this.edtSearch.AccessibleName = resources.GetString( "edtSearch.AccessibleName" );
			this.edtSearch.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "edtSearch.Anchor" ) ) );
			this.edtSearch.AutoSize = ( (bool)( resources.GetObject( "edtSearch.AutoSize" ) ) );
			this.edtSearch.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "edtSearch.BackgroundImage" ) ) );
			this.edtSearch.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "edtSearch.Dock" ) ) );
			this.edtSearch.Enabled = ( (bool)( resources.GetObject( "edtSearch.Enabled" ) ) );
			this.edtSearch.Font = ( (System.Drawing.Font)( resources.GetObject( "edtSearch.Font" ) ) );
			this.edtSearch.HistoryKey = "frmMain_edtSearch";
			this.edtSearch.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "edtSearch.ImeMode" ) ) );
			this.edtSearch.Location = ( (System.Drawing.Point)( resources.GetObject( "edtSearch.Location" ) ) );
			this.edtSearch.MaxLength = ( (int)( resources.GetObject( "edtSearch.MaxLength" ) ) );
			this.edtSearch.Multiline = ( (bool)( resources.GetObject( "edtSearch.Multiline" ) ) );
			this.edtSearch.Name = "edtSearch";
			this.edtSearch.PasswordChar = ( (char)( resources.GetObject( "edtSearch.PasswordChar" ) ) );
			this.edtSearch.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "edtSearch.RightToLeft" ) ) );
			this.edtSearch.ScrollBars = ( (System.Windows.Forms.ScrollBars)( resources.GetObject( "edtSearch.ScrollBars" ) ) );
			this.edtSearch.Size = ( (System.Drawing.Size)( resources.GetObject( "edtSearch.Size" ) ) );
			this.edtSearch.TabIndex = ( (int)( resources.GetObject( "edtSearch.TabIndex" ) ) );
			this.edtSearch.Text = resources.GetString( "edtSearch.Text" );
			this.edtSearch.TextAlign = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "edtSearch.TextAlign" ) ) );
			this.tipProvider.SetToolTip( this.edtSearch, resources.GetString( "edtSearch.ToolTip" ) );
			this.tipAttr.SetToolTip( this.edtSearch, resources.GetString( "edtSearch.ToolTip1" ) );
			this.edtSearch.Visible = ( (bool)( resources.GetObject( "edtSearch.Visible" ) ) );
			this.edtSearch.WordWrap = ( (bool)( resources.GetObject( "edtSearch.WordWrap" ) ) );
			this.edtSearch.KeyDown += new System.Windows.Forms.KeyEventHandler( this.edtSearch_KeyDown );
			this.edtSearch.TextChanged += new System.EventHandler( this.edtSearch_TextChanged );
			// 
			// cbxSearchType
			// 
			this.cbxSearchType.AccessibleDescription = resources.GetString( "cbxSearchType.AccessibleDescription" );
			this.cbxSearchType.AccessibleName = resources.GetString( "cbxSearchType.AccessibleName" );
			this.cbxSearchType.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "cbxSearchType.Anchor" ) ) );
			this.cbxSearchType.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "cbxSearchType.BackgroundImage" ) ) );
			this.cbxSearchType.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "cbxSearchType.Dock" ) ) );
			this.cbxSearchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSearchType.Enabled = ( (bool)( resources.GetObject( "cbxSearchType.Enabled" ) ) );
			this.cbxSearchType.Font = ( (System.Drawing.Font)( resources.GetObject( "cbxSearchType.Font" ) ) );
			this.cbxSearchType.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "cbxSearchType.ImeMode" ) ) );
			this.cbxSearchType.IntegralHeight = ( (bool)( resources.GetObject( "cbxSearchType.IntegralHeight" ) ) );
			this.cbxSearchType.ItemHeight = ( (int)( resources.GetObject( "cbxSearchType.ItemHeight" ) ) );
			this.cbxSearchType.Items.AddRange( new object[] {
            resources.GetString( "cbxSearchType.Items" ),
            resources.GetString( "cbxSearchType.Items1" ),
            resources.GetString( "cbxSearchType.Items2" ),
            resources.GetString( "cbxSearchType.Items3" ),
            resources.GetString( "cbxSearchType.Items4" )} );
			this.cbxSearchType.Location = ( (System.Drawing.Point)( resources.GetObject( "cbxSearchType.Location" ) ) );
			this.cbxSearchType.MaxDropDownItems = ( (int)( resources.GetObject( "cbxSearchType.MaxDropDownItems" ) ) );
			this.cbxSearchType.MaxLength = ( (int)( resources.GetObject( "cbxSearchType.MaxLength" ) ) );
			this.cbxSearchType.Name = "cbxSearchType";
			this.cbxSearchType.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "cbxSearchType.RightToLeft" ) ) );
			this.cbxSearchType.Size = ( (System.Drawing.Size)( resources.GetObject( "cbxSearchType.Size" ) ) );
			this.cbxSearchType.TabIndex = ( (int)( resources.GetObject( "cbxSearchType.TabIndex" ) ) );
			this.cbxSearchType.Text = resources.GetString( "cbxSearchType.Text" );
			this.tipAttr.SetToolTip( this.cbxSearchType, resources.GetString( "cbxSearchType.ToolTip" ) );
			this.tipProvider.SetToolTip( this.cbxSearchType, resources.GetString( "cbxSearchType.ToolTip1" ) );
			this.cbxSearchType.Visible = ( (bool)( resources.GetObject( "cbxSearchType.Visible" ) ) );
			this.cbxSearchType.KeyDown += new System.Windows.Forms.KeyEventHandler( this.cbxSearchType_KeyDown );
			this.cbxSearchType.SelectedIndexChanged += new System.EventHandler( this.cbxSearchType_SelectedIndexChanged );
			// 
			// cbxSearchWhat
			// 
			this.cbxSearchWhat.AccessibleDescription = resources.GetString( "cbxSearchWhat.AccessibleDescription" );
			this.cbxSearchWhat.AccessibleName = resources.GetString( "cbxSearchWhat.AccessibleName" );
			this.cbxSearchWhat.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "cbxSearchWhat.Anchor" ) ) );
			this.cbxSearchWhat.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "cbxSearchWhat.BackgroundImage" ) ) );
			this.cbxSearchWhat.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "cbxSearchWhat.Dock" ) ) );
			this.cbxSearchWhat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSearchWhat.Enabled = ( (bool)( resources.GetObject( "cbxSearchWhat.Enabled" ) ) );
			this.cbxSearchWhat.Font = ( (System.Drawing.Font)( resources.GetObject( "cbxSearchWhat.Font" ) ) );
			this.cbxSearchWhat.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "cbxSearchWhat.ImeMode" ) ) );
			this.cbxSearchWhat.IntegralHeight = ( (bool)( resources.GetObject( "cbxSearchWhat.IntegralHeight" ) ) );
			this.cbxSearchWhat.ItemHeight = ( (int)( resources.GetObject( "cbxSearchWhat.ItemHeight" ) ) );
			this.cbxSearchWhat.Items.AddRange( new object[] {
            resources.GetString( "cbxSearchWhat.Items" ),
            resources.GetString( "cbxSearchWhat.Items1" ),
            resources.GetString( "cbxSearchWhat.Items2" ),
            resources.GetString( "cbxSearchWhat.Items3" )} );
			this.cbxSearchWhat.Location = ( (System.Drawing.Point)( resources.GetObject( "cbxSearchWhat.Location" ) ) );
			this.cbxSearchWhat.MaxDropDownItems = ( (int)( resources.GetObject( "cbxSearchWhat.MaxDropDownItems" ) ) );
			this.cbxSearchWhat.MaxLength = ( (int)( resources.GetObject( "cbxSearchWhat.MaxLength" ) ) );
			this.cbxSearchWhat.Name = "cbxSearchWhat";
			this.cbxSearchWhat.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "cbxSearchWhat.RightToLeft" ) ) );
			this.cbxSearchWhat.Size = ( (System.Drawing.Size)( resources.GetObject( "cbxSearchWhat.Size" ) ) );
			this.cbxSearchWhat.TabIndex = ( (int)( resources.GetObject( "cbxSearchWhat.TabIndex" ) ) );
			this.cbxSearchWhat.Text = resources.GetString( "cbxSearchWhat.Text" );
			this.tipAttr.SetToolTip( this.cbxSearchWhat, resources.GetString( "cbxSearchWhat.ToolTip" ) );
			this.tipProvider.SetToolTip( this.cbxSearchWhat, resources.GetString( "cbxSearchWhat.ToolTip1" ) );
			this.cbxSearchWhat.Visible = ( (bool)( resources.GetObject( "cbxSearchWhat.Visible" ) ) );
			this.cbxSearchWhat.KeyDown += new System.Windows.Forms.KeyEventHandler( this.cbxSearchWhat_KeyDown );
			this.cbxSearchWhat.SelectedIndexChanged += new System.EventHandler( this.cbxSearchWhat_SelectedIndexChanged );
			// 
			// pnlSearchStats
			// 
			this.pnlSearchStats.AccessibleDescription = resources.GetString( "pnlSearchStats.AccessibleDescription" );
			this.pnlSearchStats.AccessibleName = resources.GetString( "pnlSearchStats.AccessibleName" );
			this.pnlSearchStats.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "pnlSearchStats.Anchor" ) ) );
			this.pnlSearchStats.AutoScroll = ( (bool)( resources.GetObject( "pnlSearchStats.AutoScroll" ) ) );
			this.pnlSearchStats.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "pnlSearchStats.AutoScrollMargin" ) ) );
			this.pnlSearchStats.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "pnlSearchStats.AutoScrollMinSize" ) ) );
			this.pnlSearchStats.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "pnlSearchStats.BackgroundImage" ) ) );
			this.pnlSearchStats.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlSearchStats.Controls.Add( this.lblSearchStats );
			this.pnlSearchStats.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "pnlSearchStats.Dock" ) ) );
			this.pnlSearchStats.Enabled = ( (bool)( resources.GetObject( "pnlSearchStats.Enabled" ) ) );
			this.pnlSearchStats.Font = ( (System.Drawing.Font)( resources.GetObject( "pnlSearchStats.Font" ) ) );
			this.pnlSearchStats.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "pnlSearchStats.ImeMode" ) ) );
			this.pnlSearchStats.Location = ( (System.Drawing.Point)( resources.GetObject( "pnlSearchStats.Location" ) ) );
			this.pnlSearchStats.Name = "pnlSearchStats";
			this.pnlSearchStats.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "pnlSearchStats.RightToLeft" ) ) );
			this.pnlSearchStats.Size = ( (System.Drawing.Size)( resources.GetObject( "pnlSearchStats.Size" ) ) );
			this.pnlSearchStats.TabIndex = ( (int)( resources.GetObject( "pnlSearchStats.TabIndex" ) ) );
			this.pnlSearchStats.Text = resources.GetString( "pnlSearchStats.Text" );
			this.tipAttr.SetToolTip( this.pnlSearchStats, resources.GetString( "pnlSearchStats.ToolTip" ) );
			this.tipProvider.SetToolTip( this.pnlSearchStats, resources.GetString( "pnlSearchStats.ToolTip1" ) );
			this.pnlSearchStats.Visible = ( (bool)( resources.GetObject( "pnlSearchStats.Visible" ) ) );
			// 
			// lblSearchStats
			// 
			this.lblSearchStats.AccessibleDescription = resources.GetString( "lblSearchStats.AccessibleDescription" );
			this.lblSearchStats.AccessibleName = resources.GetString( "lblSearchStats.AccessibleName" );
			this.lblSearchStats.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "lblSearchStats.Anchor" ) ) );
			this.lblSearchStats.AutoSize = ( (bool)( resources.GetObject( "lblSearchStats.AutoSize" ) ) );
			this.lblSearchStats.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "lblSearchStats.Dock" ) ) );
			this.lblSearchStats.Enabled = ( (bool)( resources.GetObject( "lblSearchStats.Enabled" ) ) );
			this.lblSearchStats.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSearchStats.Font = ( (System.Drawing.Font)( resources.GetObject( "lblSearchStats.Font" ) ) );
			this.lblSearchStats.Image = ( (System.Drawing.Image)( resources.GetObject( "lblSearchStats.Image" ) ) );
			this.lblSearchStats.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "lblSearchStats.ImageAlign" ) ) );
			this.lblSearchStats.ImageIndex = ( (int)( resources.GetObject( "lblSearchStats.ImageIndex" ) ) );
			this.lblSearchStats.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "lblSearchStats.ImeMode" ) ) );
			this.lblSearchStats.Location = ( (System.Drawing.Point)( resources.GetObject( "lblSearchStats.Location" ) ) );
			this.lblSearchStats.Name = "lblSearchStats";
			this.lblSearchStats.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "lblSearchStats.RightToLeft" ) ) );
			this.lblSearchStats.Size = ( (System.Drawing.Size)( resources.GetObject( "lblSearchStats.Size" ) ) );
			this.lblSearchStats.TabIndex = ( (int)( resources.GetObject( "lblSearchStats.TabIndex" ) ) );
			this.lblSearchStats.Text = resources.GetString( "lblSearchStats.Text" );
			this.lblSearchStats.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "lblSearchStats.TextAlign" ) ) );
			this.tipProvider.SetToolTip( this.lblSearchStats, resources.GetString( "lblSearchStats.ToolTip" ) );
			this.tipAttr.SetToolTip( this.lblSearchStats, resources.GetString( "lblSearchStats.ToolTip1" ) );
			this.lblSearchStats.Visible = ( (bool)( resources.GetObject( "lblSearchStats.Visible" ) ) );
			// 
			// splitterMain
			// 
			this.splitterMain.AccessibleDescription = resources.GetString( "splitterMain.AccessibleDescription" );
			this.splitterMain.AccessibleName = resources.GetString( "splitterMain.AccessibleName" );
			this.splitterMain.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "splitterMain.Anchor" ) ) );
			this.splitterMain.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "splitterMain.BackgroundImage" ) ) );
			this.splitterMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitterMain.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "splitterMain.Dock" ) ) );
			this.splitterMain.Enabled = ( (bool)( resources.GetObject( "splitterMain.Enabled" ) ) );
			this.splitterMain.Font = ( (System.Drawing.Font)( resources.GetObject( "splitterMain.Font" ) ) );
			this.splitterMain.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "splitterMain.ImeMode" ) ) );
			this.splitterMain.Location = ( (System.Drawing.Point)( resources.GetObject( "splitterMain.Location" ) ) );
			this.splitterMain.MinExtra = ( (int)( resources.GetObject( "splitterMain.MinExtra" ) ) );
			this.splitterMain.MinSize = ( (int)( resources.GetObject( "splitterMain.MinSize" ) ) );
			this.splitterMain.Name = "splitterMain";
			this.splitterMain.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "splitterMain.RightToLeft" ) ) );
			this.splitterMain.Size = ( (System.Drawing.Size)( resources.GetObject( "splitterMain.Size" ) ) );
			this.splitterMain.TabIndex = ( (int)( resources.GetObject( "splitterMain.TabIndex" ) ) );
			this.splitterMain.TabStop = false;
			this.tipProvider.SetToolTip( this.splitterMain, resources.GetString( "splitterMain.ToolTip" ) );
			this.tipAttr.SetToolTip( this.splitterMain, resources.GetString( "splitterMain.ToolTip1" ) );
			this.splitterMain.Visible = ( (bool)( resources.GetObject( "splitterMain.Visible" ) ) );
			// 
			// tbarMain
			// 
			this.tbarMain.AccessibleDescription = resources.GetString( "tbarMain.AccessibleDescription" );
			this.tbarMain.AccessibleName = resources.GetString( "tbarMain.AccessibleName" );
			this.tbarMain.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "tbarMain.Anchor" ) ) );
			this.tbarMain.Appearance = ( (System.Windows.Forms.ToolBarAppearance)( resources.GetObject( "tbarMain.Appearance" ) ) );
			this.tbarMain.AutoSize = ( (bool)( resources.GetObject( "tbarMain.AutoSize" ) ) );
			this.tbarMain.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "tbarMain.BackgroundImage" ) ) );
			this.tbarMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbarMain.Buttons.AddRange( new System.Windows.Forms.ToolBarButton[] {
            this.btnAddDisk,
            this.btnProperties,
            this.btnDeleteDisk,
            this.toolBarSeparator1,
            this.btnDatabaseProperties,
            this.btnManageUsers,
            this.toolBarSeparator2,
            this.btnSearch,
            this.btnDuplicates,
            this.toolBarSeparator5,
            this.btnOptions,
            this.btnAbout,
            this.toolBarSeparator3,
            this.btnExit} );
			this.tbarMain.ButtonSize = ( (System.Drawing.Size)( resources.GetObject( "tbarMain.ButtonSize" ) ) );
			this.tbarMain.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "tbarMain.Dock" ) ) );
			this.tbarMain.DropDownArrows = ( (bool)( resources.GetObject( "tbarMain.DropDownArrows" ) ) );
			this.tbarMain.Enabled = ( (bool)( resources.GetObject( "tbarMain.Enabled" ) ) );
			this.tbarMain.Font = ( (System.Drawing.Font)( resources.GetObject( "tbarMain.Font" ) ) );
			this.tbarMain.ImageList = this.imlToolbar;
			this.tbarMain.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "tbarMain.ImeMode" ) ) );
			this.tbarMain.Location = ( (System.Drawing.Point)( resources.GetObject( "tbarMain.Location" ) ) );
			this.tbarMain.Name = "tbarMain";
			this.tbarMain.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "tbarMain.RightToLeft" ) ) );
			this.tbarMain.ShowToolTips = ( (bool)( resources.GetObject( "tbarMain.ShowToolTips" ) ) );
			this.tbarMain.Size = ( (System.Drawing.Size)( resources.GetObject( "tbarMain.Size" ) ) );
			this.tbarMain.TabIndex = ( (int)( resources.GetObject( "tbarMain.TabIndex" ) ) );
			this.tbarMain.TextAlign = ( (System.Windows.Forms.ToolBarTextAlign)( resources.GetObject( "tbarMain.TextAlign" ) ) );
			this.tipProvider.SetToolTip( this.tbarMain, resources.GetString( "tbarMain.ToolTip" ) );
			this.tipAttr.SetToolTip( this.tbarMain, resources.GetString( "tbarMain.ToolTip1" ) );
			this.tbarMain.Visible = ( (bool)( resources.GetObject( "tbarMain.Visible" ) ) );
			this.tbarMain.Wrappable = ( (bool)( resources.GetObject( "tbarMain.Wrappable" ) ) );
			this.tbarMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler( this.tbarMain_ButtonClick );
			// 
			// btnAddDisk
			// 
			this.btnAddDisk.Enabled = ( (bool)( resources.GetObject( "btnAddDisk.Enabled" ) ) );
			this.btnAddDisk.ImageIndex = ( (int)( resources.GetObject( "btnAddDisk.ImageIndex" ) ) );
			this.btnAddDisk.Text = resources.GetString( "btnAddDisk.Text" );
			this.btnAddDisk.ToolTipText = resources.GetString( "btnAddDisk.ToolTipText" );
			this.btnAddDisk.Visible = ( (bool)( resources.GetObject( "btnAddDisk.Visible" ) ) );
			// 
			// btnProperties
			// 
			this.btnProperties.Enabled = ( (bool)( resources.GetObject( "btnProperties.Enabled" ) ) );
			this.btnProperties.ImageIndex = ( (int)( resources.GetObject( "btnProperties.ImageIndex" ) ) );
			this.btnProperties.Text = resources.GetString( "btnProperties.Text" );
			this.btnProperties.ToolTipText = resources.GetString( "btnProperties.ToolTipText" );
			this.btnProperties.Visible = ( (bool)( resources.GetObject( "btnProperties.Visible" ) ) );
			// 
			// btnDeleteDisk
			// 
			this.btnDeleteDisk.Enabled = ( (bool)( resources.GetObject( "btnDeleteDisk.Enabled" ) ) );
			this.btnDeleteDisk.ImageIndex = ( (int)( resources.GetObject( "btnDeleteDisk.ImageIndex" ) ) );
			this.btnDeleteDisk.Text = resources.GetString( "btnDeleteDisk.Text" );
			this.btnDeleteDisk.ToolTipText = resources.GetString( "btnDeleteDisk.ToolTipText" );
			this.btnDeleteDisk.Visible = ( (bool)( resources.GetObject( "btnDeleteDisk.Visible" ) ) );
			// 
			// toolBarSeparator1
			// 
			this.toolBarSeparator1.Enabled = ( (bool)( resources.GetObject( "toolBarSeparator1.Enabled" ) ) );
			this.toolBarSeparator1.ImageIndex = ( (int)( resources.GetObject( "toolBarSeparator1.ImageIndex" ) ) );
			this.toolBarSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarSeparator1.Text = resources.GetString( "toolBarSeparator1.Text" );
			this.toolBarSeparator1.ToolTipText = resources.GetString( "toolBarSeparator1.ToolTipText" );
			this.toolBarSeparator1.Visible = ( (bool)( resources.GetObject( "toolBarSeparator1.Visible" ) ) );
			// 
			// btnDatabaseProperties
			// 
			this.btnDatabaseProperties.Enabled = ( (bool)( resources.GetObject( "btnDatabaseProperties.Enabled" ) ) );
			this.btnDatabaseProperties.ImageIndex = ( (int)( resources.GetObject( "btnDatabaseProperties.ImageIndex" ) ) );
			this.btnDatabaseProperties.Text = resources.GetString( "btnDatabaseProperties.Text" );
			this.btnDatabaseProperties.ToolTipText = resources.GetString( "btnDatabaseProperties.ToolTipText" );
			this.btnDatabaseProperties.Visible = ( (bool)( resources.GetObject( "btnDatabaseProperties.Visible" ) ) );
			// 
			// btnManageUsers
			// 
			this.btnManageUsers.Enabled = ( (bool)( resources.GetObject( "btnManageUsers.Enabled" ) ) );
			this.btnManageUsers.ImageIndex = ( (int)( resources.GetObject( "btnManageUsers.ImageIndex" ) ) );
			this.btnManageUsers.Text = resources.GetString( "btnManageUsers.Text" );
			this.btnManageUsers.ToolTipText = resources.GetString( "btnManageUsers.ToolTipText" );
			this.btnManageUsers.Visible = ( (bool)( resources.GetObject( "btnManageUsers.Visible" ) ) );
			// 
			// toolBarSeparator2
			// 
			this.toolBarSeparator2.Enabled = ( (bool)( resources.GetObject( "toolBarSeparator2.Enabled" ) ) );
			this.toolBarSeparator2.ImageIndex = ( (int)( resources.GetObject( "toolBarSeparator2.ImageIndex" ) ) );
			this.toolBarSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarSeparator2.Text = resources.GetString( "toolBarSeparator2.Text" );
			this.toolBarSeparator2.ToolTipText = resources.GetString( "toolBarSeparator2.ToolTipText" );
			this.toolBarSeparator2.Visible = ( (bool)( resources.GetObject( "toolBarSeparator2.Visible" ) ) );
			// 
			// btnSearch
			// 
			this.btnSearch.Enabled = ( (bool)( resources.GetObject( "btnSearch.Enabled" ) ) );
			this.btnSearch.ImageIndex = ( (int)( resources.GetObject( "btnSearch.ImageIndex" ) ) );
			this.btnSearch.Text = resources.GetString( "btnSearch.Text" );
			this.btnSearch.ToolTipText = resources.GetString( "btnSearch.ToolTipText" );
			this.btnSearch.Visible = ( (bool)( resources.GetObject( "btnSearch.Visible" ) ) );
			// 
			// btnDuplicates
			// 
			this.btnDuplicates.Enabled = ( (bool)( resources.GetObject( "btnDuplicates.Enabled" ) ) );
			this.btnDuplicates.ImageIndex = ( (int)( resources.GetObject( "btnDuplicates.ImageIndex" ) ) );
			this.btnDuplicates.Text = resources.GetString( "btnDuplicates.Text" );
			this.btnDuplicates.ToolTipText = resources.GetString( "btnDuplicates.ToolTipText" );
			this.btnDuplicates.Visible = ( (bool)( resources.GetObject( "btnDuplicates.Visible" ) ) );
			// 
			// toolBarSeparator5
			// 
			this.toolBarSeparator5.Enabled = ( (bool)( resources.GetObject( "toolBarSeparator5.Enabled" ) ) );
			this.toolBarSeparator5.ImageIndex = ( (int)( resources.GetObject( "toolBarSeparator5.ImageIndex" ) ) );
			this.toolBarSeparator5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarSeparator5.Text = resources.GetString( "toolBarSeparator5.Text" );
			this.toolBarSeparator5.ToolTipText = resources.GetString( "toolBarSeparator5.ToolTipText" );
			this.toolBarSeparator5.Visible = ( (bool)( resources.GetObject( "toolBarSeparator5.Visible" ) ) );
			// 
			// btnOptions
			// 
			this.btnOptions.Enabled = ( (bool)( resources.GetObject( "btnOptions.Enabled" ) ) );
			this.btnOptions.ImageIndex = ( (int)( resources.GetObject( "btnOptions.ImageIndex" ) ) );
			this.btnOptions.Text = resources.GetString( "btnOptions.Text" );
			this.btnOptions.ToolTipText = resources.GetString( "btnOptions.ToolTipText" );
			this.btnOptions.Visible = ( (bool)( resources.GetObject( "btnOptions.Visible" ) ) );
			// 
			// btnAbout
			// 
			this.btnAbout.Enabled = ( (bool)( resources.GetObject( "btnAbout.Enabled" ) ) );
			this.btnAbout.ImageIndex = ( (int)( resources.GetObject( "btnAbout.ImageIndex" ) ) );
			this.btnAbout.Text = resources.GetString( "btnAbout.Text" );
			this.btnAbout.ToolTipText = resources.GetString( "btnAbout.ToolTipText" );
			this.btnAbout.Visible = ( (bool)( resources.GetObject( "btnAbout.Visible" ) ) );
			// 
			// toolBarSeparator3
			// 
			this.toolBarSeparator3.Enabled = ( (bool)( resources.GetObject( "toolBarSeparator3.Enabled" ) ) );
			this.toolBarSeparator3.ImageIndex = ( (int)( resources.GetObject( "toolBarSeparator3.ImageIndex" ) ) );
			this.toolBarSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarSeparator3.Text = resources.GetString( "toolBarSeparator3.Text" );
			this.toolBarSeparator3.ToolTipText = resources.GetString( "toolBarSeparator3.ToolTipText" );
			this.toolBarSeparator3.Visible = ( (bool)( resources.GetObject( "toolBarSeparator3.Visible" ) ) );
			// 
			// btnExit
			// 
			this.btnExit.Enabled = ( (bool)( resources.GetObject( "btnExit.Enabled" ) ) );
			this.btnExit.ImageIndex = ( (int)( resources.GetObject( "btnExit.ImageIndex" ) ) );
			this.btnExit.Text = resources.GetString( "btnExit.Text" );
			this.btnExit.ToolTipText = resources.GetString( "btnExit.ToolTipText" );
			this.btnExit.Visible = ( (bool)( resources.GetObject( "btnExit.Visible" ) ) );
			// 
			// tipAttr
			// 
			this.tipAttr.AutomaticDelay = 0;
			this.tipAttr.AutoPopDelay = 5000;
			this.tipAttr.InitialDelay = 0;
			this.tipAttr.ReshowDelay = 0;
			// 
			// imlTabs
			// 
			this.imlTabs.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
			this.imlTabs.ImageSize = ( (System.Drawing.Size)( resources.GetObject( "imlTabs.ImageSize" ) ) );
			this.imlTabs.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imlTabs.ImageStream" ) ) );
			this.imlTabs.TransparentColor = System.Drawing.Color.Lime;
			// 
			// trayIcon
			// 
			this.trayIcon.ContextMenu = this.pmnuTray;
			this.trayIcon.Icon = ( (System.Drawing.Icon)( resources.GetObject( "trayIcon.Icon" ) ) );
			this.trayIcon.Text = resources.GetString( "trayIcon.Text" );
			this.trayIcon.Visible = ( (bool)( resources.GetObject( "trayIcon.Visible" ) ) );
			this.trayIcon.DoubleClick += new System.EventHandler( this.trayIcon_DoubleClick );
			// 
			// pmnuTray
			// 
			this.pmnuTray.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
            this.pmnuTrayRestore,
            this.pmnuTrayMinimize,
            this.menuItem8,
            this.pmnuTrayExit} );
			this.pmnuTray.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "pmnuTray.RightToLeft" ) ) );
			this.pmnuTray.Popup += new System.EventHandler( this.pmnuTray_Popup );
			// 
			// pmnuTrayRestore
			// 
			this.pmnuTrayRestore.DefaultItem = true;
			this.pmnuTrayRestore.Enabled = ( (bool)( resources.GetObject( "pmnuTrayRestore.Enabled" ) ) );
			this.pmnuTrayRestore.Index = 0;
			this.pmnuTrayRestore.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "pmnuTrayRestore.Shortcut" ) ) );
			this.pmnuTrayRestore.ShowShortcut = ( (bool)( resources.GetObject( "pmnuTrayRestore.ShowShortcut" ) ) );
			this.pmnuTrayRestore.Text = resources.GetString( "pmnuTrayRestore.Text" );
			this.pmnuTrayRestore.Visible = ( (bool)( resources.GetObject( "pmnuTrayRestore.Visible" ) ) );
			this.pmnuTrayRestore.Click += new System.EventHandler( this.trayIcon_DoubleClick );
			// 
			// pmnuTrayMinimize
			// 
			this.pmnuTrayMinimize.Enabled = ( (bool)( resources.GetObject( "pmnuTrayMinimize.Enabled" ) ) );
			this.pmnuTrayMinimize.Index = 1;
			this.pmnuTrayMinimize.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "pmnuTrayMinimize.Shortcut" ) ) );
			this.pmnuTrayMinimize.ShowShortcut = ( (bool)( resources.GetObject( "pmnuTrayMinimize.ShowShortcut" ) ) );
			this.pmnuTrayMinimize.Text = resources.GetString( "pmnuTrayMinimize.Text" );
			this.pmnuTrayMinimize.Visible = ( (bool)( resources.GetObject( "pmnuTrayMinimize.Visible" ) ) );
			this.pmnuTrayMinimize.Click += new System.EventHandler( this.pmnuTrayMinimize_Click );
			// 
			// menuItem8
			// 
			this.menuItem8.Enabled = ( (bool)( resources.GetObject( "menuItem8.Enabled" ) ) );
			this.menuItem8.Index = 2;
			this.menuItem8.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem8.Shortcut" ) ) );
			this.menuItem8.ShowShortcut = ( (bool)( resources.GetObject( "menuItem8.ShowShortcut" ) ) );
			this.menuItem8.Text = resources.GetString( "menuItem8.Text" );
			this.menuItem8.Visible = ( (bool)( resources.GetObject( "menuItem8.Visible" ) ) );
			// 
			// pmnuTrayExit
			// 
			this.pmnuTrayExit.Enabled = ( (bool)( resources.GetObject( "pmnuTrayExit.Enabled" ) ) );
			this.pmnuTrayExit.Index = 3;
			this.pmnuTrayExit.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "pmnuTrayExit.Shortcut" ) ) );
			this.pmnuTrayExit.ShowShortcut = ( (bool)( resources.GetObject( "pmnuTrayExit.ShowShortcut" ) ) );
			this.pmnuTrayExit.Text = resources.GetString( "pmnuTrayExit.Text" );
			this.pmnuTrayExit.Visible = ( (bool)( resources.GetObject( "pmnuTrayExit.Visible" ) ) );
			this.pmnuTrayExit.Click += new System.EventHandler( this.mnuExit_Click );
			// 
			// dsSharing
			// 
			this.dsSharing.DataSetName = "DiskSharingData";
			this.dsSharing.Locale = new System.Globalization.CultureInfo( "en-US" );
			// 
			// tmrLc
			// 
			this.tmrLc.Interval = 3000;
			this.tmrLc.Tick += new System.EventHandler( this.tmrLc_Tick );
			// 
			// frmMain
			// 
			this.AccessibleDescription = resources.GetString( "$this.AccessibleDescription" );
			this.AccessibleName = resources.GetString( "$this.AccessibleName" );
			this.AutoScaleBaseSize = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScaleBaseSize" ) ) );
			this.AutoScroll = ( (bool)( resources.GetObject( "$this.AutoScroll" ) ) );
			this.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMargin" ) ) );
			this.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMinSize" ) ) );
			this.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "$this.BackgroundImage" ) ) );
			this.ClientSize = ( (System.Drawing.Size)( resources.GetObject( "$this.ClientSize" ) ) );
			this.Controls.Add( this.pnlBody );
			this.Controls.Add( this.sbarMain );
			this.Controls.Add( this.tbarMain );
			this.Enabled = ( (bool)( resources.GetObject( "$this.Enabled" ) ) );
			this.Font = ( (System.Drawing.Font)( resources.GetObject( "$this.Font" ) ) );
			this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "$this.ImeMode" ) ) );
			this.KeyPreview = true;
			this.Location = ( (System.Drawing.Point)( resources.GetObject( "$this.Location" ) ) );
			this.MaximumSize = ( (System.Drawing.Size)( resources.GetObject( "$this.MaximumSize" ) ) );
			this.Menu = this.mnuMain;
			this.MinimumSize = ( (System.Drawing.Size)( resources.GetObject( "$this.MinimumSize" ) ) );
			this.Name = "frmMain";
			this.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "$this.RightToLeft" ) ) );
			this.StartPosition = ( (System.Windows.Forms.FormStartPosition)( resources.GetObject( "$this.StartPosition" ) ) );
			this.Text = resources.GetString( "$this.Text" );
			this.tipProvider.SetToolTip( this, resources.GetString( "$this.ToolTip" ) );
			this.tipAttr.SetToolTip( this, resources.GetString( "$this.ToolTip1" ) );
			this.KeyDown += new System.Windows.Forms.KeyEventHandler( this.frmMain_KeyDown );
			this.Load += new System.EventHandler( this.frmMain_Load );
			this.Closed += new System.EventHandler( this.frmMain_Closed );
			this.MenuStart += new System.EventHandler( this.frmMain_MenuStart );
			( (System.ComponentModel.ISupportInitialize)( this.sbpDiskInfo ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.sbpFolderInfo ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.sbpFileInfo ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.sbpUserInfo ) ).EndInit();
			this.pnlLeft.ResumeLayout( false );
			this.gbxTree.ResumeLayout( false );
			this.pnlBody.ResumeLayout( false );
			this.pnlRight.ResumeLayout( false );
			this.pnlFiles.ResumeLayout( false );
			this.gbxFiles.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.grdFiles ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.dsDisks ) ).EndInit();
			this.pnlSearch.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.grdSearchResults ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.dsSearchResults ) ).EndInit();
			this.panel1.ResumeLayout( false );
			this.pnlSearchStats.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.dsSharing ) ).EndInit();
			this.ResumeLayout( false );
		}
		#endregion InitializeComponent
	}
}
