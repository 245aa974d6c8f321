/*
 * Shows a compared folder tree as two aligned lists: lstDatabase holds what the catalogue recorded
 * and lstFileSystem what is on disk now. On Load, ProcessFolder walks the folder rows recursively
 * and adds exactly one row to each list for every folder and file it shows, choosing the content
 * from each DataRow's state. Deleted rows appear only on the database side, Added rows only on the
 * file system side, and Modified rows on both, with Original and Current values. Because row i
 * means the same item in both lists, the scroll, top-index and selection handlers copy each action
 * to the other list, and the status bar counts are drawn in the row colours.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace DiskCatalogue
{
	/// <summary>
	/// This Form displays the content of a dataset, one list contains the database
	/// content, the other contains the file system.
	/// Where there are differences, they are shown as a colour flag - either in the
	/// file system (exists in the database, but not in the file system), in the
	/// database (exists in the file system, but not in the database) or in both
	/// (value in the file system is different to the value in the database).
	/// </summary>
	public class frmDiskDiff : System.Windows.Forms.Form
	{
		#region EstablishProgramConstants
		/// <summary>
		/// Column names used to read folder and file rows by name and row version. FieldName is
		/// also the sort order passed to every Select.
		/// </summary>
		public const string FieldFolderID = "FolderID";
		public const string FieldName = "Name";
		public const string FieldFullName = "FullName";
		public const string FieldSize = "FileSize";
		public const string FieldLastWriteTime = "LastWriteTime";
		public const string FieldDateCreated = "DateCreated";
		public const string FieldAttributes = "Attributes";
		/// <summary>
		/// When false, unchanged folders get no row in either list, but their files and subfolders
		/// are still listed.
		/// </summary>
		public const bool ShowUnchangedFolders = false;

		/// <summary>
		/// Filled with an int folder id to form a DataTable.Select expression.
		/// </summary>
		private static readonly string FmtGetFilesFilter = "FolderID={0}";
		/// <summary>
		/// The subfolder counterpart of FmtGetFilesFilter: it matches rows whose MasterFolderID is
		/// the parent's id.
		/// </summary>
		private static readonly string FmtGetSubfoldersFilter = "MasterFolderID={0}";

		/// <summary>
		/// These are shared system brushes held in static fields, so every dialog instance uses the
		/// same objects and none of them is disposed.
		/// </summary>
		private static System.Drawing.Brush missingInDbBrush = System.Drawing.Brushes.Green;
		private static System.Drawing.Brush missingInFSBrush = System.Drawing.Brushes.Red;
		private static System.Drawing.Brush modifiedBrush = System.Drawing.Brushes.Blue;
		private static System.Drawing.Brush unchangedBrush = System.Drawing.Brushes.Black;

		private static System.Drawing.Font folderFont = null;

		/// <summary>
		/// Back colours for odd and even values of itemCount respectively.
		/// </summary>
		private static System.Drawing.Color normBackColor = System.Drawing.Color.White;
		private static System.Drawing.Color altBackColor = System.Drawing.Color.FromArgb(0xF4, 0xF4, 0xF4);
		#endregion

		#region VariableDeclarations
		/// <summary>
		/// Root of the compared tree. When it is null, Load leaves both lists empty and the disk
		/// label and root folder boxes unset.
		/// </summary>
		private DiskCatalogue.Common.DisksData.Folder diffFolder = null;
		private DiskComparer.ComparerStats stats = null;
		/// <summary>
		/// Shown unchanged in edtFSRootFolder on Load.
		/// </summary>
		private string fsRootFolder = string.Empty;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.GroupBox gbxFileSystem;
		private System.Windows.Forms.GroupBox gbxDatabase;
		private System.Windows.Forms.Panel pnlDatabaseTop;
		private System.Windows.Forms.Panel pnlFileSystemTop;
		private System.Windows.Forms.Panel pnlDatabaseBottom;
		private System.Windows.Forms.Panel pnlFileSystemBottom;
		private DiskCatalogue.Controls.RageListView lstDatabase;
		private DiskCatalogue.Controls.RageListView lstFileSystem;

		/// <summary>
		/// Fraction of the main panel's client width given to gbxDatabase. It starts at one half
		/// and is updated only by splitter1_SplitterMoved.
		/// </summary>
		private double panesProportion = 0.5;

		/// <summary>
		/// itemCount counts every folder and file visited, shown or not, and its parity picks the
		/// row shade. diffCount counts the Added, Deleted and Modified items for the status bar
		/// total.
		/// </summary>
		private int itemCount = 0;
		private int diffCount = 0;

		/// <summary>
		/// Set to true only inside the try blocks of List_OnTopIndexChanged and List_OnVScroll.
		/// </summary>
		private bool doNotScrollInCode = false;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox edtDiskLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox edtRootFolder;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox edtFSRootFolder;
		private System.Windows.Forms.StatusBarPanel sbpnlMissingInDB;
		private System.Windows.Forms.StatusBarPanel sbpnlModified;
		private System.Windows.Forms.StatusBarPanel sbpnlMissingInFS;
		private System.Windows.Forms.StatusBarPanel sbpnlUnchanged;
		private System.Windows.Forms.StatusBarPanel sbpnlStats;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.StatusBarPanel sbpnlClose;
		private System.Windows.Forms.ColumnHeader hdrcolDBIcon;
		private System.Windows.Forms.ColumnHeader hdrcolDBName;
		private System.Windows.Forms.ColumnHeader hdrcolDBSize;
		private System.Windows.Forms.ColumnHeader hdrcolDBLastWrite;
		private System.Windows.Forms.ColumnHeader hdrcolFSIcon;
		private System.Windows.Forms.ColumnHeader hdrcolFSName;
		private System.Windows.Forms.ColumnHeader hdrcolFSSize;
		private System.Windows.Forms.ColumnHeader hdrcolFSLastWrite;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox edtDBCreated;
		private System.Windows.Forms.TextBox edtDBAttr;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox edtFSAttr;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox edtFSCreated;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ImageList imlDatabase;
		private System.Windows.Forms.ImageList imlFileSystem;
		#endregion

		/// <summary>
		/// Only stores the arguments. The lists are filled later in frmDiskDiff_Load, so building
		/// the form reads no rows.
		/// </summary>
		public frmDiskDiff(DiskCatalogue.Common.DisksData.Folder diffFolder, DiskComparer.ComparerStats stats, string fsRootFolder)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.diffFolder = diffFolder;
			this.stats = stats;
			this.fsRootFolder = fsRootFolder;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the two image lists and the tooltip created with it. The child
			// controls are disposed through the Controls collection by base.Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmDiskDiff));
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.sbpnlClose = new System.Windows.Forms.StatusBarPanel();
			this.sbpnlMissingInFS = new System.Windows.Forms.StatusBarPanel();
			this.sbpnlModified = new System.Windows.Forms.StatusBarPanel();
			this.sbpnlMissingInDB = new System.Windows.Forms.StatusBarPanel();
			this.sbpnlUnchanged = new System.Windows.Forms.StatusBarPanel();
			this.sbpnlStats = new System.Windows.Forms.StatusBarPanel();
			this.pnlTop = new System.Windows.Forms.Panel();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.gbxFileSystem = new System.Windows.Forms.GroupBox();
			this.lstFileSystem = new DiskCatalogue.Controls.RageListView();
			this.hdrcolFSIcon = new System.Windows.Forms.ColumnHeader();
			this.hdrcolFSName = new System.Windows.Forms.ColumnHeader();
			this.hdrcolFSSize = new System.Windows.Forms.ColumnHeader();
			this.hdrcolFSLastWrite = new System.Windows.Forms.ColumnHeader();
			this.imlFileSystem = new System.Windows.Forms.ImageList(this.components);
			this.pnlFileSystemBottom = new System.Windows.Forms.Panel();
			this.edtFSAttr = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.edtFSCreated = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.pnlFileSystemTop = new System.Windows.Forms.Panel();
			this.edtFSRootFolder = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.gbxDatabase = new System.Windows.Forms.GroupBox();
			this.lstDatabase = new DiskCatalogue.Controls.RageListView();
			this.hdrcolDBIcon = new System.Windows.Forms.ColumnHeader();
			this.hdrcolDBName = new System.Windows.Forms.ColumnHeader();
			this.hdrcolDBSize = new System.Windows.Forms.ColumnHeader();
			this.hdrcolDBLastWrite = new System.Windows.Forms.ColumnHeader();
			this.imlDatabase = new System.Windows.Forms.ImageList(this.components);
			this.pnlDatabaseBottom = new System.Windows.Forms.Panel();
			this.edtDBAttr = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.edtDBCreated = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.pnlDatabaseTop = new System.Windows.Forms.Panel();
			this.edtRootFolder = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.edtDiskLabel = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.sbpnlClose)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpnlMissingInFS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpnlModified)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpnlMissingInDB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpnlUnchanged)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpnlStats)).BeginInit();
			this.pnlMain.SuspendLayout();
			this.gbxFileSystem.SuspendLayout();
			this.pnlFileSystemBottom.SuspendLayout();
			this.pnlFileSystemTop.SuspendLayout();
			this.gbxDatabase.SuspendLayout();
			this.pnlDatabaseBottom.SuspendLayout();
			this.pnlDatabaseTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusBar1
			// 
			this.statusBar1.AccessibleDescription = resources.GetString("statusBar1.AccessibleDescription");
			this.statusBar1.AccessibleName = resources.GetString("statusBar1.AccessibleName");
			this.statusBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("statusBar1.Anchor")));
			this.statusBar1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("statusBar1.BackgroundImage")));
			this.statusBar1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("statusBar1.Dock")));
			this.statusBar1.Enabled = ((bool)(resources.GetObject("statusBar1.Enabled")));
			this.statusBar1.Font = ((System.Drawing.Font)(resources.GetObject("statusBar1.Font")));
			this.statusBar1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("statusBar1.ImeMode")));
			this.statusBar1.Location = ((System.Drawing.Point)(resources.GetObject("statusBar1.Location")));
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						   this.sbpnlClose,
																						   this.sbpnlMissingInFS,
																						   this.sbpnlModified,
																						   this.sbpnlMissingInDB,
																						   this.sbpnlUnchanged,
																						   this.sbpnlStats});
			this.statusBar1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("statusBar1.RightToLeft")));
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = ((System.Drawing.Size)(resources.GetObject("statusBar1.Size")));
			this.statusBar1.TabIndex = ((int)(resources.GetObject("statusBar1.TabIndex")));
			this.statusBar1.Text = resources.GetString("statusBar1.Text");
			this.toolTip1.SetToolTip(this.statusBar1, resources.GetString("statusBar1.ToolTip"));
			this.statusBar1.Visible = ((bool)(resources.GetObject("statusBar1.Visible")));
			this.statusBar1.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.statusBar1_DrawItem);
			// 
			// sbpnlClose
			// 
			this.sbpnlClose.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("sbpnlClose.Alignment")));
			this.sbpnlClose.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Sunken;
			this.sbpnlClose.Icon = ((System.Drawing.Icon)(resources.GetObject("sbpnlClose.Icon")));
			this.sbpnlClose.MinWidth = ((int)(resources.GetObject("sbpnlClose.MinWidth")));
			this.sbpnlClose.Text = resources.GetString("sbpnlClose.Text");
			this.sbpnlClose.ToolTipText = resources.GetString("sbpnlClose.ToolTipText");
			this.sbpnlClose.Width = ((int)(resources.GetObject("sbpnlClose.Width")));
			// 
			// sbpnlMissingInFS
			// 
			this.sbpnlMissingInFS.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("sbpnlMissingInFS.Alignment")));
			this.sbpnlMissingInFS.AutoSize = ((System.Windows.Forms.StatusBarPanelAutoSize)(resources.GetObject("sbpnlMissingInFS.AutoSize")));
			this.sbpnlMissingInFS.Icon = ((System.Drawing.Icon)(resources.GetObject("sbpnlMissingInFS.Icon")));
			this.sbpnlMissingInFS.MinWidth = ((int)(resources.GetObject("sbpnlMissingInFS.MinWidth")));
			this.sbpnlMissingInFS.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.sbpnlMissingInFS.Text = resources.GetString("sbpnlMissingInFS.Text");
			this.sbpnlMissingInFS.ToolTipText = resources.GetString("sbpnlMissingInFS.ToolTipText");
			this.sbpnlMissingInFS.Width = ((int)(resources.GetObject("sbpnlMissingInFS.Width")));
			// 
			// sbpnlModified
			// 
			this.sbpnlModified.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("sbpnlModified.Alignment")));
			this.sbpnlModified.AutoSize = ((System.Windows.Forms.StatusBarPanelAutoSize)(resources.GetObject("sbpnlModified.AutoSize")));
			this.sbpnlModified.Icon = ((System.Drawing.Icon)(resources.GetObject("sbpnlModified.Icon")));
			this.sbpnlModified.MinWidth = ((int)(resources.GetObject("sbpnlModified.MinWidth")));
			this.sbpnlModified.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.sbpnlModified.Text = resources.GetString("sbpnlModified.Text");
			this.sbpnlModified.ToolTipText = resources.GetString("sbpnlModified.ToolTipText");
			this.sbpnlModified.Width = ((int)(resources.GetObject("sbpnlModified.Width")));
			// 
			// sbpnlMissingInDB
			// 
			this.sbpnlMissingInDB.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("sbpnlMissingInDB.Alignment")));
			this.sbpnlMissingInDB.AutoSize = ((System.Windows.Forms.StatusBarPanelAutoSize)(resources.GetObject("sbpnlMissingInDB.AutoSize")));
			this.sbpnlMissingInDB.Icon = ((System.Drawing.Icon)(resources.GetObject("sbpnlMissingInDB.Icon")));
			this.sbpnlMissingInDB.MinWidth = ((int)(resources.GetObject("sbpnlMissingInDB.MinWidth")));
			this.sbpnlMissingInDB.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.sbpnlMissingInDB.Text = resources.GetString("sbpnlMissingInDB.Text");
			this.sbpnlMissingInDB.ToolTipText = resources.GetString("sbpnlMissingInDB.ToolTipText");
			this.sbpnlMissingInDB.Width = ((int)(resources.GetObject("sbpnlMissingInDB.Width")));
			// 
			// sbpnlUnchanged
			// 
			this.sbpnlUnchanged.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("sbpnlUnchanged.Alignment")));
			this.sbpnlUnchanged.AutoSize = ((System.Windows.Forms.StatusBarPanelAutoSize)(resources.GetObject("sbpnlUnchanged.AutoSize")));
			this.sbpnlUnchanged.Icon = ((System.Drawing.Icon)(resources.GetObject("sbpnlUnchanged.Icon")));
			this.sbpnlUnchanged.MinWidth = ((int)(resources.GetObject("sbpnlUnchanged.MinWidth")));
			this.sbpnlUnchanged.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.sbpnlUnchanged.Text = resources.GetString("sbpnlUnchanged.Text");
			this.sbpnlUnchanged.ToolTipText = resources.GetString("sbpnlUnchanged.ToolTipText");
			this.sbpnlUnchanged.Width = ((int)(resources.GetObject("sbpnlUnchanged.Width")));
			// 
			// sbpnlStats
			// 
			this.sbpnlStats.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("sbpnlStats.Alignment")));
			this.sbpnlStats.AutoSize = ((System.Windows.Forms.StatusBarPanelAutoSize)(resources.GetObject("sbpnlStats.AutoSize")));
			this.sbpnlStats.Icon = ((System.Drawing.Icon)(resources.GetObject("sbpnlStats.Icon")));
			this.sbpnlStats.MinWidth = ((int)(resources.GetObject("sbpnlStats.MinWidth")));
			this.sbpnlStats.Text = resources.GetString("sbpnlStats.Text");
			this.sbpnlStats.ToolTipText = resources.GetString("sbpnlStats.ToolTipText");
			this.sbpnlStats.Width = ((int)(resources.GetObject("sbpnlStats.Width")));
			// 
			// pnlTop
			// 
			this.pnlTop.AccessibleDescription = resources.GetString("pnlTop.AccessibleDescription");
			this.pnlTop.AccessibleName = resources.GetString("pnlTop.AccessibleName");
			this.pnlTop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlTop.Anchor")));
			this.pnlTop.AutoScroll = ((bool)(resources.GetObject("pnlTop.AutoScroll")));
			this.pnlTop.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlTop.AutoScrollMargin")));
			this.pnlTop.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlTop.AutoScrollMinSize")));
			this.pnlTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTop.BackgroundImage")));
			this.pnlTop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlTop.Dock")));
			this.pnlTop.Enabled = ((bool)(resources.GetObject("pnlTop.Enabled")));
			this.pnlTop.Font = ((System.Drawing.Font)(resources.GetObject("pnlTop.Font")));
			this.pnlTop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlTop.ImeMode")));
			this.pnlTop.Location = ((System.Drawing.Point)(resources.GetObject("pnlTop.Location")));
			this.pnlTop.Name = "pnlTop";
			this.pnlTop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlTop.RightToLeft")));
			this.pnlTop.Size = ((System.Drawing.Size)(resources.GetObject("pnlTop.Size")));
			this.pnlTop.TabIndex = ((int)(resources.GetObject("pnlTop.TabIndex")));
			this.pnlTop.Text = resources.GetString("pnlTop.Text");
			this.toolTip1.SetToolTip(this.pnlTop, resources.GetString("pnlTop.ToolTip"));
			this.pnlTop.Visible = ((bool)(resources.GetObject("pnlTop.Visible")));
			// 
			// pnlBottom
			// 
			this.pnlBottom.AccessibleDescription = resources.GetString("pnlBottom.AccessibleDescription");
			this.pnlBottom.AccessibleName = resources.GetString("pnlBottom.AccessibleName");
			this.pnlBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlBottom.Anchor")));
			this.pnlBottom.AutoScroll = ((bool)(resources.GetObject("pnlBottom.AutoScroll")));
			this.pnlBottom.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlBottom.AutoScrollMargin")));
			this.pnlBottom.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlBottom.AutoScrollMinSize")));
			this.pnlBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlBottom.BackgroundImage")));
			this.pnlBottom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlBottom.Dock")));
			this.pnlBottom.Enabled = ((bool)(resources.GetObject("pnlBottom.Enabled")));
			this.pnlBottom.Font = ((System.Drawing.Font)(resources.GetObject("pnlBottom.Font")));
			this.pnlBottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlBottom.ImeMode")));
			this.pnlBottom.Location = ((System.Drawing.Point)(resources.GetObject("pnlBottom.Location")));
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlBottom.RightToLeft")));
			this.pnlBottom.Size = ((System.Drawing.Size)(resources.GetObject("pnlBottom.Size")));
			this.pnlBottom.TabIndex = ((int)(resources.GetObject("pnlBottom.TabIndex")));
			this.pnlBottom.Text = resources.GetString("pnlBottom.Text");
			this.toolTip1.SetToolTip(this.pnlBottom, resources.GetString("pnlBottom.ToolTip"));
			this.pnlBottom.Visible = ((bool)(resources.GetObject("pnlBottom.Visible")));
			// 
			// pnlMain
			// 
			this.pnlMain.AccessibleDescription = resources.GetString("pnlMain.AccessibleDescription");
			this.pnlMain.AccessibleName = resources.GetString("pnlMain.AccessibleName");
			this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlMain.Anchor")));
			this.pnlMain.AutoScroll = ((bool)(resources.GetObject("pnlMain.AutoScroll")));
			this.pnlMain.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlMain.AutoScrollMargin")));
			this.pnlMain.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlMain.AutoScrollMinSize")));
			this.pnlMain.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlMain.BackgroundImage")));
			this.pnlMain.Controls.Add(this.gbxFileSystem);
			this.pnlMain.Controls.Add(this.splitter1);
			this.pnlMain.Controls.Add(this.gbxDatabase);
			this.pnlMain.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlMain.Dock")));
			this.pnlMain.DockPadding.All = 5;
			this.pnlMain.Enabled = ((bool)(resources.GetObject("pnlMain.Enabled")));
			this.pnlMain.Font = ((System.Drawing.Font)(resources.GetObject("pnlMain.Font")));
			this.pnlMain.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlMain.ImeMode")));
			this.pnlMain.Location = ((System.Drawing.Point)(resources.GetObject("pnlMain.Location")));
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlMain.RightToLeft")));
			this.pnlMain.Size = ((System.Drawing.Size)(resources.GetObject("pnlMain.Size")));
			this.pnlMain.TabIndex = ((int)(resources.GetObject("pnlMain.TabIndex")));
			this.pnlMain.Text = resources.GetString("pnlMain.Text");
			this.toolTip1.SetToolTip(this.pnlMain, resources.GetString("pnlMain.ToolTip"));
			this.pnlMain.Visible = ((bool)(resources.GetObject("pnlMain.Visible")));
			// 
			// gbxFileSystem
			// 
			this.gbxFileSystem.AccessibleDescription = resources.GetString("gbxFileSystem.AccessibleDescription");
			this.gbxFileSystem.AccessibleName = resources.GetString("gbxFileSystem.AccessibleName");
			this.gbxFileSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbxFileSystem.Anchor")));
			this.gbxFileSystem.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbxFileSystem.BackgroundImage")));
			this.gbxFileSystem.Controls.Add(this.lstFileSystem);
			this.gbxFileSystem.Controls.Add(this.pnlFileSystemBottom);
			this.gbxFileSystem.Controls.Add(this.pnlFileSystemTop);
			this.gbxFileSystem.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbxFileSystem.Dock")));
			this.gbxFileSystem.Enabled = ((bool)(resources.GetObject("gbxFileSystem.Enabled")));
			this.gbxFileSystem.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbxFileSystem.Font = ((System.Drawing.Font)(resources.GetObject("gbxFileSystem.Font")));
			this.gbxFileSystem.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbxFileSystem.ImeMode")));
			this.gbxFileSystem.Location = ((System.Drawing.Point)(resources.GetObject("gbxFileSystem.Location")));
			this.gbxFileSystem.Name = "gbxFileSystem";
			this.gbxFileSystem.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbxFileSystem.RightToLeft")));
			this.gbxFileSystem.Size = ((System.Drawing.Size)(resources.GetObject("gbxFileSystem.Size")));
			this.gbxFileSystem.TabIndex = ((int)(resources.GetObject("gbxFileSystem.TabIndex")));
			this.gbxFileSystem.TabStop = false;
			this.gbxFileSystem.Text = resources.GetString("gbxFileSystem.Text");
			this.toolTip1.SetToolTip(this.gbxFileSystem, resources.GetString("gbxFileSystem.ToolTip"));
			this.gbxFileSystem.Visible = ((bool)(resources.GetObject("gbxFileSystem.Visible")));
			// 
			// lstFileSystem
			// 
			this.lstFileSystem.AccessibleDescription = resources.GetString("lstFileSystem.AccessibleDescription");
			this.lstFileSystem.AccessibleName = resources.GetString("lstFileSystem.AccessibleName");
			this.lstFileSystem.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("lstFileSystem.Alignment")));
			this.lstFileSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lstFileSystem.Anchor")));
			this.lstFileSystem.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lstFileSystem.BackgroundImage")));
			this.lstFileSystem.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.hdrcolFSIcon,
																							this.hdrcolFSName,
																							this.hdrcolFSSize,
																							this.hdrcolFSLastWrite});
			this.lstFileSystem.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lstFileSystem.Dock")));
			this.lstFileSystem.Enabled = ((bool)(resources.GetObject("lstFileSystem.Enabled")));
			this.lstFileSystem.Font = ((System.Drawing.Font)(resources.GetObject("lstFileSystem.Font")));
			this.lstFileSystem.FullRowSelect = true;
			this.lstFileSystem.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lstFileSystem.HideSelection = false;
			this.lstFileSystem.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lstFileSystem.ImeMode")));
			this.lstFileSystem.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
																						  ((System.Windows.Forms.ListViewItem)(resources.GetObject("lstFileSystem.Items")))});
			this.lstFileSystem.LabelWrap = ((bool)(resources.GetObject("lstFileSystem.LabelWrap")));
			this.lstFileSystem.Location = ((System.Drawing.Point)(resources.GetObject("lstFileSystem.Location")));
			this.lstFileSystem.MultiSelect = false;
			this.lstFileSystem.Name = "lstFileSystem";
			this.lstFileSystem.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lstFileSystem.RightToLeft")));
			this.lstFileSystem.Size = ((System.Drawing.Size)(resources.GetObject("lstFileSystem.Size")));
			this.lstFileSystem.SmallImageList = this.imlFileSystem;
			this.lstFileSystem.TabIndex = ((int)(resources.GetObject("lstFileSystem.TabIndex")));
			this.lstFileSystem.Text = resources.GetString("lstFileSystem.Text");
			this.toolTip1.SetToolTip(this.lstFileSystem, resources.GetString("lstFileSystem.ToolTip"));
			this.lstFileSystem.TopItemIndex = 0;
			this.lstFileSystem.View = System.Windows.Forms.View.Details;
			this.lstFileSystem.Visible = ((bool)(resources.GetObject("lstFileSystem.Visible")));
			this.lstFileSystem.OnVScroll += new DiskCatalogue.Controls.RageListView.ScrollingEventHandler(this.lstFileSystem_OnVScroll);
			this.lstFileSystem.SelectedIndexChanged += new System.EventHandler(this.lstFileSystem_SelectedIndexChanged);
			this.lstFileSystem.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstFileSystem_MouseMove);
			this.lstFileSystem.OnTopIndexChanged += new DiskCatalogue.Controls.RageListView.IndexChangedEventHandler(this.lstFileSystem_OnTopIndexChanged);
			// 
			// hdrcolFSIcon
			// 
			this.hdrcolFSIcon.Text = resources.GetString("hdrcolFSIcon.Text");
			this.hdrcolFSIcon.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("hdrcolFSIcon.TextAlign")));
			this.hdrcolFSIcon.Width = ((int)(resources.GetObject("hdrcolFSIcon.Width")));
			// 
			// hdrcolFSName
			// 
			this.hdrcolFSName.Text = resources.GetString("hdrcolFSName.Text");
			this.hdrcolFSName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("hdrcolFSName.TextAlign")));
			this.hdrcolFSName.Width = ((int)(resources.GetObject("hdrcolFSName.Width")));
			// 
			// hdrcolFSSize
			// 
			this.hdrcolFSSize.Text = resources.GetString("hdrcolFSSize.Text");
			this.hdrcolFSSize.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("hdrcolFSSize.TextAlign")));
			this.hdrcolFSSize.Width = ((int)(resources.GetObject("hdrcolFSSize.Width")));
			// 
			// hdrcolFSLastWrite
			// 
			this.hdrcolFSLastWrite.Text = resources.GetString("hdrcolFSLastWrite.Text");
			this.hdrcolFSLastWrite.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("hdrcolFSLastWrite.TextAlign")));
			this.hdrcolFSLastWrite.Width = ((int)(resources.GetObject("hdrcolFSLastWrite.Width")));
			// 
			// imlFileSystem
			// 
			this.imlFileSystem.ImageSize = ((System.Drawing.Size)(resources.GetObject("imlFileSystem.ImageSize")));
			this.imlFileSystem.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlFileSystem.ImageStream")));
			this.imlFileSystem.TransparentColor = System.Drawing.Color.Silver;
			// 
			// pnlFileSystemBottom
			// 
			this.pnlFileSystemBottom.AccessibleDescription = resources.GetString("pnlFileSystemBottom.AccessibleDescription");
			this.pnlFileSystemBottom.AccessibleName = resources.GetString("pnlFileSystemBottom.AccessibleName");
			this.pnlFileSystemBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlFileSystemBottom.Anchor")));
			this.pnlFileSystemBottom.AutoScroll = ((bool)(resources.GetObject("pnlFileSystemBottom.AutoScroll")));
			this.pnlFileSystemBottom.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlFileSystemBottom.AutoScrollMargin")));
			this.pnlFileSystemBottom.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlFileSystemBottom.AutoScrollMinSize")));
			this.pnlFileSystemBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlFileSystemBottom.BackgroundImage")));
			this.pnlFileSystemBottom.Controls.Add(this.edtFSAttr);
			this.pnlFileSystemBottom.Controls.Add(this.label6);
			this.pnlFileSystemBottom.Controls.Add(this.edtFSCreated);
			this.pnlFileSystemBottom.Controls.Add(this.label7);
			this.pnlFileSystemBottom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlFileSystemBottom.Dock")));
			this.pnlFileSystemBottom.Enabled = ((bool)(resources.GetObject("pnlFileSystemBottom.Enabled")));
			this.pnlFileSystemBottom.Font = ((System.Drawing.Font)(resources.GetObject("pnlFileSystemBottom.Font")));
			this.pnlFileSystemBottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlFileSystemBottom.ImeMode")));
			this.pnlFileSystemBottom.Location = ((System.Drawing.Point)(resources.GetObject("pnlFileSystemBottom.Location")));
			this.pnlFileSystemBottom.Name = "pnlFileSystemBottom";
			this.pnlFileSystemBottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlFileSystemBottom.RightToLeft")));
			this.pnlFileSystemBottom.Size = ((System.Drawing.Size)(resources.GetObject("pnlFileSystemBottom.Size")));
			this.pnlFileSystemBottom.TabIndex = ((int)(resources.GetObject("pnlFileSystemBottom.TabIndex")));
			this.pnlFileSystemBottom.Text = resources.GetString("pnlFileSystemBottom.Text");
			this.toolTip1.SetToolTip(this.pnlFileSystemBottom, resources.GetString("pnlFileSystemBottom.ToolTip"));
			this.pnlFileSystemBottom.Visible = ((bool)(resources.GetObject("pnlFileSystemBottom.Visible")));
			// 
			// edtFSAttr
			// 
			this.edtFSAttr.AccessibleDescription = resources.GetString("edtFSAttr.AccessibleDescription");
			this.edtFSAttr.AccessibleName = resources.GetString("edtFSAttr.AccessibleName");
			this.edtFSAttr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtFSAttr.Anchor")));
			this.edtFSAttr.AutoSize = ((bool)(resources.GetObject("edtFSAttr.AutoSize")));
			this.edtFSAttr.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtFSAttr.BackgroundImage")));
			this.edtFSAttr.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtFSAttr.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.edtFSAttr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtFSAttr.Dock")));
			this.edtFSAttr.Enabled = ((bool)(resources.GetObject("edtFSAttr.Enabled")));
			this.edtFSAttr.Font = ((System.Drawing.Font)(resources.GetObject("edtFSAttr.Font")));
			this.edtFSAttr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtFSAttr.ImeMode")));
			this.edtFSAttr.Location = ((System.Drawing.Point)(resources.GetObject("edtFSAttr.Location")));
			this.edtFSAttr.MaxLength = ((int)(resources.GetObject("edtFSAttr.MaxLength")));
			this.edtFSAttr.Multiline = ((bool)(resources.GetObject("edtFSAttr.Multiline")));
			this.edtFSAttr.Name = "edtFSAttr";
			this.edtFSAttr.PasswordChar = ((char)(resources.GetObject("edtFSAttr.PasswordChar")));
			this.edtFSAttr.ReadOnly = true;
			this.edtFSAttr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtFSAttr.RightToLeft")));
			this.edtFSAttr.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtFSAttr.ScrollBars")));
			this.edtFSAttr.Size = ((System.Drawing.Size)(resources.GetObject("edtFSAttr.Size")));
			this.edtFSAttr.TabIndex = ((int)(resources.GetObject("edtFSAttr.TabIndex")));
			this.edtFSAttr.TabStop = false;
			this.edtFSAttr.Text = resources.GetString("edtFSAttr.Text");
			this.edtFSAttr.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtFSAttr.TextAlign")));
			this.toolTip1.SetToolTip(this.edtFSAttr, resources.GetString("edtFSAttr.ToolTip"));
			this.edtFSAttr.Visible = ((bool)(resources.GetObject("edtFSAttr.Visible")));
			this.edtFSAttr.WordWrap = ((bool)(resources.GetObject("edtFSAttr.WordWrap")));
			// 
			// label6
			// 
			this.label6.AccessibleDescription = resources.GetString("label6.AccessibleDescription");
			this.label6.AccessibleName = resources.GetString("label6.AccessibleName");
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label6.Anchor")));
			this.label6.AutoSize = ((bool)(resources.GetObject("label6.AutoSize")));
			this.label6.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label6.Dock")));
			this.label6.Enabled = ((bool)(resources.GetObject("label6.Enabled")));
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Font = ((System.Drawing.Font)(resources.GetObject("label6.Font")));
			this.label6.Image = ((System.Drawing.Image)(resources.GetObject("label6.Image")));
			this.label6.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label6.ImageAlign")));
			this.label6.ImageIndex = ((int)(resources.GetObject("label6.ImageIndex")));
			this.label6.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label6.ImeMode")));
			this.label6.Location = ((System.Drawing.Point)(resources.GetObject("label6.Location")));
			this.label6.Name = "label6";
			this.label6.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label6.RightToLeft")));
			this.label6.Size = ((System.Drawing.Size)(resources.GetObject("label6.Size")));
			this.label6.TabIndex = ((int)(resources.GetObject("label6.TabIndex")));
			this.label6.Text = resources.GetString("label6.Text");
			this.label6.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label6.TextAlign")));
			this.toolTip1.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
			this.label6.Visible = ((bool)(resources.GetObject("label6.Visible")));
			// 
			// edtFSCreated
			// 
			this.edtFSCreated.AccessibleDescription = resources.GetString("edtFSCreated.AccessibleDescription");
			this.edtFSCreated.AccessibleName = resources.GetString("edtFSCreated.AccessibleName");
			this.edtFSCreated.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtFSCreated.Anchor")));
			this.edtFSCreated.AutoSize = ((bool)(resources.GetObject("edtFSCreated.AutoSize")));
			this.edtFSCreated.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtFSCreated.BackgroundImage")));
			this.edtFSCreated.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtFSCreated.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.edtFSCreated.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtFSCreated.Dock")));
			this.edtFSCreated.Enabled = ((bool)(resources.GetObject("edtFSCreated.Enabled")));
			this.edtFSCreated.Font = ((System.Drawing.Font)(resources.GetObject("edtFSCreated.Font")));
			this.edtFSCreated.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtFSCreated.ImeMode")));
			this.edtFSCreated.Location = ((System.Drawing.Point)(resources.GetObject("edtFSCreated.Location")));
			this.edtFSCreated.MaxLength = ((int)(resources.GetObject("edtFSCreated.MaxLength")));
			this.edtFSCreated.Multiline = ((bool)(resources.GetObject("edtFSCreated.Multiline")));
			this.edtFSCreated.Name = "edtFSCreated";
			this.edtFSCreated.PasswordChar = ((char)(resources.GetObject("edtFSCreated.PasswordChar")));
			this.edtFSCreated.ReadOnly = true;
			this.edtFSCreated.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtFSCreated.RightToLeft")));
			this.edtFSCreated.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtFSCreated.ScrollBars")));
			this.edtFSCreated.Size = ((System.Drawing.Size)(resources.GetObject("edtFSCreated.Size")));
			this.edtFSCreated.TabIndex = ((int)(resources.GetObject("edtFSCreated.TabIndex")));
			this.edtFSCreated.TabStop = false;
			this.edtFSCreated.Text = resources.GetString("edtFSCreated.Text");
			this.edtFSCreated.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtFSCreated.TextAlign")));
			this.toolTip1.SetToolTip(this.edtFSCreated, resources.GetString("edtFSCreated.ToolTip"));
			this.edtFSCreated.Visible = ((bool)(resources.GetObject("edtFSCreated.Visible")));
			this.edtFSCreated.WordWrap = ((bool)(resources.GetObject("edtFSCreated.WordWrap")));
			// 
			// label7
			// 
			this.label7.AccessibleDescription = resources.GetString("label7.AccessibleDescription");
			this.label7.AccessibleName = resources.GetString("label7.AccessibleName");
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label7.Anchor")));
			this.label7.AutoSize = ((bool)(resources.GetObject("label7.AutoSize")));
			this.label7.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label7.Dock")));
			this.label7.Enabled = ((bool)(resources.GetObject("label7.Enabled")));
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Font = ((System.Drawing.Font)(resources.GetObject("label7.Font")));
			this.label7.Image = ((System.Drawing.Image)(resources.GetObject("label7.Image")));
			this.label7.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label7.ImageAlign")));
			this.label7.ImageIndex = ((int)(resources.GetObject("label7.ImageIndex")));
			this.label7.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label7.ImeMode")));
			this.label7.Location = ((System.Drawing.Point)(resources.GetObject("label7.Location")));
			this.label7.Name = "label7";
			this.label7.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label7.RightToLeft")));
			this.label7.Size = ((System.Drawing.Size)(resources.GetObject("label7.Size")));
			this.label7.TabIndex = ((int)(resources.GetObject("label7.TabIndex")));
			this.label7.Text = resources.GetString("label7.Text");
			this.label7.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label7.TextAlign")));
			this.toolTip1.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
			this.label7.Visible = ((bool)(resources.GetObject("label7.Visible")));
			// 
			// pnlFileSystemTop
			// 
			this.pnlFileSystemTop.AccessibleDescription = resources.GetString("pnlFileSystemTop.AccessibleDescription");
			this.pnlFileSystemTop.AccessibleName = resources.GetString("pnlFileSystemTop.AccessibleName");
			this.pnlFileSystemTop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlFileSystemTop.Anchor")));
			this.pnlFileSystemTop.AutoScroll = ((bool)(resources.GetObject("pnlFileSystemTop.AutoScroll")));
			this.pnlFileSystemTop.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlFileSystemTop.AutoScrollMargin")));
			this.pnlFileSystemTop.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlFileSystemTop.AutoScrollMinSize")));
			this.pnlFileSystemTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlFileSystemTop.BackgroundImage")));
			this.pnlFileSystemTop.Controls.Add(this.edtFSRootFolder);
			this.pnlFileSystemTop.Controls.Add(this.label3);
			this.pnlFileSystemTop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlFileSystemTop.Dock")));
			this.pnlFileSystemTop.Enabled = ((bool)(resources.GetObject("pnlFileSystemTop.Enabled")));
			this.pnlFileSystemTop.Font = ((System.Drawing.Font)(resources.GetObject("pnlFileSystemTop.Font")));
			this.pnlFileSystemTop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlFileSystemTop.ImeMode")));
			this.pnlFileSystemTop.Location = ((System.Drawing.Point)(resources.GetObject("pnlFileSystemTop.Location")));
			this.pnlFileSystemTop.Name = "pnlFileSystemTop";
			this.pnlFileSystemTop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlFileSystemTop.RightToLeft")));
			this.pnlFileSystemTop.Size = ((System.Drawing.Size)(resources.GetObject("pnlFileSystemTop.Size")));
			this.pnlFileSystemTop.TabIndex = ((int)(resources.GetObject("pnlFileSystemTop.TabIndex")));
			this.pnlFileSystemTop.Text = resources.GetString("pnlFileSystemTop.Text");
			this.toolTip1.SetToolTip(this.pnlFileSystemTop, resources.GetString("pnlFileSystemTop.ToolTip"));
			this.pnlFileSystemTop.Visible = ((bool)(resources.GetObject("pnlFileSystemTop.Visible")));
			// 
			// edtFSRootFolder
			// 
			this.edtFSRootFolder.AccessibleDescription = resources.GetString("edtFSRootFolder.AccessibleDescription");
			this.edtFSRootFolder.AccessibleName = resources.GetString("edtFSRootFolder.AccessibleName");
			this.edtFSRootFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtFSRootFolder.Anchor")));
			this.edtFSRootFolder.AutoSize = ((bool)(resources.GetObject("edtFSRootFolder.AutoSize")));
			this.edtFSRootFolder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtFSRootFolder.BackgroundImage")));
			this.edtFSRootFolder.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtFSRootFolder.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.edtFSRootFolder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtFSRootFolder.Dock")));
			this.edtFSRootFolder.Enabled = ((bool)(resources.GetObject("edtFSRootFolder.Enabled")));
			this.edtFSRootFolder.Font = ((System.Drawing.Font)(resources.GetObject("edtFSRootFolder.Font")));
			this.edtFSRootFolder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtFSRootFolder.ImeMode")));
			this.edtFSRootFolder.Location = ((System.Drawing.Point)(resources.GetObject("edtFSRootFolder.Location")));
			this.edtFSRootFolder.MaxLength = ((int)(resources.GetObject("edtFSRootFolder.MaxLength")));
			this.edtFSRootFolder.Multiline = ((bool)(resources.GetObject("edtFSRootFolder.Multiline")));
			this.edtFSRootFolder.Name = "edtFSRootFolder";
			this.edtFSRootFolder.PasswordChar = ((char)(resources.GetObject("edtFSRootFolder.PasswordChar")));
			this.edtFSRootFolder.ReadOnly = true;
			this.edtFSRootFolder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtFSRootFolder.RightToLeft")));
			this.edtFSRootFolder.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtFSRootFolder.ScrollBars")));
			this.edtFSRootFolder.Size = ((System.Drawing.Size)(resources.GetObject("edtFSRootFolder.Size")));
			this.edtFSRootFolder.TabIndex = ((int)(resources.GetObject("edtFSRootFolder.TabIndex")));
			this.edtFSRootFolder.TabStop = false;
			this.edtFSRootFolder.Text = resources.GetString("edtFSRootFolder.Text");
			this.edtFSRootFolder.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtFSRootFolder.TextAlign")));
			this.toolTip1.SetToolTip(this.edtFSRootFolder, resources.GetString("edtFSRootFolder.ToolTip"));
			this.edtFSRootFolder.Visible = ((bool)(resources.GetObject("edtFSRootFolder.Visible")));
			this.edtFSRootFolder.WordWrap = ((bool)(resources.GetObject("edtFSRootFolder.WordWrap")));
			// 
			// label3
			// 
			this.label3.AccessibleDescription = resources.GetString("label3.AccessibleDescription");
			this.label3.AccessibleName = resources.GetString("label3.AccessibleName");
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label3.Anchor")));
			this.label3.AutoSize = ((bool)(resources.GetObject("label3.AutoSize")));
			this.label3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label3.Dock")));
			this.label3.Enabled = ((bool)(resources.GetObject("label3.Enabled")));
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Font = ((System.Drawing.Font)(resources.GetObject("label3.Font")));
			this.label3.Image = ((System.Drawing.Image)(resources.GetObject("label3.Image")));
			this.label3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.ImageAlign")));
			this.label3.ImageIndex = ((int)(resources.GetObject("label3.ImageIndex")));
			this.label3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label3.ImeMode")));
			this.label3.Location = ((System.Drawing.Point)(resources.GetObject("label3.Location")));
			this.label3.Name = "label3";
			this.label3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label3.RightToLeft")));
			this.label3.Size = ((System.Drawing.Size)(resources.GetObject("label3.Size")));
			this.label3.TabIndex = ((int)(resources.GetObject("label3.TabIndex")));
			this.label3.Text = resources.GetString("label3.Text");
			this.label3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label3.TextAlign")));
			this.toolTip1.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
			this.label3.Visible = ((bool)(resources.GetObject("label3.Visible")));
			// 
			// splitter1
			// 
			this.splitter1.AccessibleDescription = resources.GetString("splitter1.AccessibleDescription");
			this.splitter1.AccessibleName = resources.GetString("splitter1.AccessibleName");
			this.splitter1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitter1.Anchor")));
			this.splitter1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitter1.BackgroundImage")));
			this.splitter1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitter1.Dock")));
			this.splitter1.Enabled = ((bool)(resources.GetObject("splitter1.Enabled")));
			this.splitter1.Font = ((System.Drawing.Font)(resources.GetObject("splitter1.Font")));
			this.splitter1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitter1.ImeMode")));
			this.splitter1.Location = ((System.Drawing.Point)(resources.GetObject("splitter1.Location")));
			this.splitter1.MinExtra = ((int)(resources.GetObject("splitter1.MinExtra")));
			this.splitter1.MinSize = ((int)(resources.GetObject("splitter1.MinSize")));
			this.splitter1.Name = "splitter1";
			this.splitter1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitter1.RightToLeft")));
			this.splitter1.Size = ((System.Drawing.Size)(resources.GetObject("splitter1.Size")));
			this.splitter1.TabIndex = ((int)(resources.GetObject("splitter1.TabIndex")));
			this.splitter1.TabStop = false;
			this.toolTip1.SetToolTip(this.splitter1, resources.GetString("splitter1.ToolTip"));
			this.splitter1.Visible = ((bool)(resources.GetObject("splitter1.Visible")));
			this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
			// 
			// gbxDatabase
			// 
			this.gbxDatabase.AccessibleDescription = resources.GetString("gbxDatabase.AccessibleDescription");
			this.gbxDatabase.AccessibleName = resources.GetString("gbxDatabase.AccessibleName");
			this.gbxDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbxDatabase.Anchor")));
			this.gbxDatabase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbxDatabase.BackgroundImage")));
			this.gbxDatabase.Controls.Add(this.lstDatabase);
			this.gbxDatabase.Controls.Add(this.pnlDatabaseBottom);
			this.gbxDatabase.Controls.Add(this.pnlDatabaseTop);
			this.gbxDatabase.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbxDatabase.Dock")));
			this.gbxDatabase.Enabled = ((bool)(resources.GetObject("gbxDatabase.Enabled")));
			this.gbxDatabase.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbxDatabase.Font = ((System.Drawing.Font)(resources.GetObject("gbxDatabase.Font")));
			this.gbxDatabase.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbxDatabase.ImeMode")));
			this.gbxDatabase.Location = ((System.Drawing.Point)(resources.GetObject("gbxDatabase.Location")));
			this.gbxDatabase.Name = "gbxDatabase";
			this.gbxDatabase.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbxDatabase.RightToLeft")));
			this.gbxDatabase.Size = ((System.Drawing.Size)(resources.GetObject("gbxDatabase.Size")));
			this.gbxDatabase.TabIndex = ((int)(resources.GetObject("gbxDatabase.TabIndex")));
			this.gbxDatabase.TabStop = false;
			this.gbxDatabase.Text = resources.GetString("gbxDatabase.Text");
			this.toolTip1.SetToolTip(this.gbxDatabase, resources.GetString("gbxDatabase.ToolTip"));
			this.gbxDatabase.Visible = ((bool)(resources.GetObject("gbxDatabase.Visible")));
			// 
			// lstDatabase
			// 
			this.lstDatabase.AccessibleDescription = resources.GetString("lstDatabase.AccessibleDescription");
			this.lstDatabase.AccessibleName = resources.GetString("lstDatabase.AccessibleName");
			this.lstDatabase.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("lstDatabase.Alignment")));
			this.lstDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lstDatabase.Anchor")));
			this.lstDatabase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lstDatabase.BackgroundImage")));
			this.lstDatabase.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.hdrcolDBIcon,
																						  this.hdrcolDBName,
																						  this.hdrcolDBSize,
																						  this.hdrcolDBLastWrite});
			this.lstDatabase.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lstDatabase.Dock")));
			this.lstDatabase.Enabled = ((bool)(resources.GetObject("lstDatabase.Enabled")));
			this.lstDatabase.Font = ((System.Drawing.Font)(resources.GetObject("lstDatabase.Font")));
			this.lstDatabase.FullRowSelect = true;
			this.lstDatabase.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lstDatabase.HideSelection = false;
			this.lstDatabase.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lstDatabase.ImeMode")));
			this.lstDatabase.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
																						((System.Windows.Forms.ListViewItem)(resources.GetObject("lstDatabase.Items")))});
			this.lstDatabase.LabelWrap = ((bool)(resources.GetObject("lstDatabase.LabelWrap")));
			this.lstDatabase.Location = ((System.Drawing.Point)(resources.GetObject("lstDatabase.Location")));
			this.lstDatabase.MultiSelect = false;
			this.lstDatabase.Name = "lstDatabase";
			this.lstDatabase.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lstDatabase.RightToLeft")));
			this.lstDatabase.Size = ((System.Drawing.Size)(resources.GetObject("lstDatabase.Size")));
			this.lstDatabase.SmallImageList = this.imlDatabase;
			this.lstDatabase.TabIndex = ((int)(resources.GetObject("lstDatabase.TabIndex")));
			this.lstDatabase.Text = resources.GetString("lstDatabase.Text");
			this.toolTip1.SetToolTip(this.lstDatabase, resources.GetString("lstDatabase.ToolTip"));
			this.lstDatabase.TopItemIndex = 0;
			this.lstDatabase.View = System.Windows.Forms.View.Details;
			this.lstDatabase.Visible = ((bool)(resources.GetObject("lstDatabase.Visible")));
			this.lstDatabase.OnVScroll += new DiskCatalogue.Controls.RageListView.ScrollingEventHandler(this.lstDatabase_OnVScroll);
			this.lstDatabase.SelectedIndexChanged += new System.EventHandler(this.lstDatabase_SelectedIndexChanged);
			this.lstDatabase.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstDatabase_MouseMove);
			this.lstDatabase.OnTopIndexChanged += new DiskCatalogue.Controls.RageListView.IndexChangedEventHandler(this.lstDatabase_OnTopIndexChanged);
			// 
			// hdrcolDBIcon
			// 
			this.hdrcolDBIcon.Text = resources.GetString("hdrcolDBIcon.Text");
			this.hdrcolDBIcon.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("hdrcolDBIcon.TextAlign")));
			this.hdrcolDBIcon.Width = ((int)(resources.GetObject("hdrcolDBIcon.Width")));
			// 
			// hdrcolDBName
			// 
			this.hdrcolDBName.Text = resources.GetString("hdrcolDBName.Text");
			this.hdrcolDBName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("hdrcolDBName.TextAlign")));
			this.hdrcolDBName.Width = ((int)(resources.GetObject("hdrcolDBName.Width")));
			// 
			// hdrcolDBSize
			// 
			this.hdrcolDBSize.Text = resources.GetString("hdrcolDBSize.Text");
			this.hdrcolDBSize.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("hdrcolDBSize.TextAlign")));
			this.hdrcolDBSize.Width = ((int)(resources.GetObject("hdrcolDBSize.Width")));
			// 
			// hdrcolDBLastWrite
			// 
			this.hdrcolDBLastWrite.Text = resources.GetString("hdrcolDBLastWrite.Text");
			this.hdrcolDBLastWrite.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("hdrcolDBLastWrite.TextAlign")));
			this.hdrcolDBLastWrite.Width = ((int)(resources.GetObject("hdrcolDBLastWrite.Width")));
			// 
			// imlDatabase
			// 
			this.imlDatabase.ImageSize = ((System.Drawing.Size)(resources.GetObject("imlDatabase.ImageSize")));
			this.imlDatabase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlDatabase.ImageStream")));
			this.imlDatabase.TransparentColor = System.Drawing.Color.Silver;
			// 
			// pnlDatabaseBottom
			// 
			this.pnlDatabaseBottom.AccessibleDescription = resources.GetString("pnlDatabaseBottom.AccessibleDescription");
			this.pnlDatabaseBottom.AccessibleName = resources.GetString("pnlDatabaseBottom.AccessibleName");
			this.pnlDatabaseBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlDatabaseBottom.Anchor")));
			this.pnlDatabaseBottom.AutoScroll = ((bool)(resources.GetObject("pnlDatabaseBottom.AutoScroll")));
			this.pnlDatabaseBottom.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlDatabaseBottom.AutoScrollMargin")));
			this.pnlDatabaseBottom.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlDatabaseBottom.AutoScrollMinSize")));
			this.pnlDatabaseBottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlDatabaseBottom.BackgroundImage")));
			this.pnlDatabaseBottom.Controls.Add(this.edtDBAttr);
			this.pnlDatabaseBottom.Controls.Add(this.label5);
			this.pnlDatabaseBottom.Controls.Add(this.edtDBCreated);
			this.pnlDatabaseBottom.Controls.Add(this.label4);
			this.pnlDatabaseBottom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlDatabaseBottom.Dock")));
			this.pnlDatabaseBottom.Enabled = ((bool)(resources.GetObject("pnlDatabaseBottom.Enabled")));
			this.pnlDatabaseBottom.Font = ((System.Drawing.Font)(resources.GetObject("pnlDatabaseBottom.Font")));
			this.pnlDatabaseBottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlDatabaseBottom.ImeMode")));
			this.pnlDatabaseBottom.Location = ((System.Drawing.Point)(resources.GetObject("pnlDatabaseBottom.Location")));
			this.pnlDatabaseBottom.Name = "pnlDatabaseBottom";
			this.pnlDatabaseBottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlDatabaseBottom.RightToLeft")));
			this.pnlDatabaseBottom.Size = ((System.Drawing.Size)(resources.GetObject("pnlDatabaseBottom.Size")));
			this.pnlDatabaseBottom.TabIndex = ((int)(resources.GetObject("pnlDatabaseBottom.TabIndex")));
			this.pnlDatabaseBottom.Text = resources.GetString("pnlDatabaseBottom.Text");
			this.toolTip1.SetToolTip(this.pnlDatabaseBottom, resources.GetString("pnlDatabaseBottom.ToolTip"));
			this.pnlDatabaseBottom.Visible = ((bool)(resources.GetObject("pnlDatabaseBottom.Visible")));
			// 
			// edtDBAttr
			// 
			this.edtDBAttr.AccessibleDescription = resources.GetString("edtDBAttr.AccessibleDescription");
			this.edtDBAttr.AccessibleName = resources.GetString("edtDBAttr.AccessibleName");
			this.edtDBAttr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtDBAttr.Anchor")));
			this.edtDBAttr.AutoSize = ((bool)(resources.GetObject("edtDBAttr.AutoSize")));
			this.edtDBAttr.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtDBAttr.BackgroundImage")));
			this.edtDBAttr.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtDBAttr.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.edtDBAttr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtDBAttr.Dock")));
			this.edtDBAttr.Enabled = ((bool)(resources.GetObject("edtDBAttr.Enabled")));
			this.edtDBAttr.Font = ((System.Drawing.Font)(resources.GetObject("edtDBAttr.Font")));
			this.edtDBAttr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtDBAttr.ImeMode")));
			this.edtDBAttr.Location = ((System.Drawing.Point)(resources.GetObject("edtDBAttr.Location")));
			this.edtDBAttr.MaxLength = ((int)(resources.GetObject("edtDBAttr.MaxLength")));
			this.edtDBAttr.Multiline = ((bool)(resources.GetObject("edtDBAttr.Multiline")));
			this.edtDBAttr.Name = "edtDBAttr";
			this.edtDBAttr.PasswordChar = ((char)(resources.GetObject("edtDBAttr.PasswordChar")));
			this.edtDBAttr.ReadOnly = true;
			this.edtDBAttr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtDBAttr.RightToLeft")));
			this.edtDBAttr.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtDBAttr.ScrollBars")));
			this.edtDBAttr.Size = ((System.Drawing.Size)(resources.GetObject("edtDBAttr.Size")));
			this.edtDBAttr.TabIndex = ((int)(resources.GetObject("edtDBAttr.TabIndex")));
			this.edtDBAttr.TabStop = false;
			this.edtDBAttr.Text = resources.GetString("edtDBAttr.Text");
			this.edtDBAttr.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtDBAttr.TextAlign")));
			this.toolTip1.SetToolTip(this.edtDBAttr, resources.GetString("edtDBAttr.ToolTip"));
			this.edtDBAttr.Visible = ((bool)(resources.GetObject("edtDBAttr.Visible")));
			this.edtDBAttr.WordWrap = ((bool)(resources.GetObject("edtDBAttr.WordWrap")));
			// 
			// label5
			// 
			this.label5.AccessibleDescription = resources.GetString("label5.AccessibleDescription");
			this.label5.AccessibleName = resources.GetString("label5.AccessibleName");
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label5.Anchor")));
			this.label5.AutoSize = ((bool)(resources.GetObject("label5.AutoSize")));
			this.label5.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label5.Dock")));
			this.label5.Enabled = ((bool)(resources.GetObject("label5.Enabled")));
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Font = ((System.Drawing.Font)(resources.GetObject("label5.Font")));
			this.label5.Image = ((System.Drawing.Image)(resources.GetObject("label5.Image")));
			this.label5.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.ImageAlign")));
			this.label5.ImageIndex = ((int)(resources.GetObject("label5.ImageIndex")));
			this.label5.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label5.ImeMode")));
			this.label5.Location = ((System.Drawing.Point)(resources.GetObject("label5.Location")));
			this.label5.Name = "label5";
			this.label5.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label5.RightToLeft")));
			this.label5.Size = ((System.Drawing.Size)(resources.GetObject("label5.Size")));
			this.label5.TabIndex = ((int)(resources.GetObject("label5.TabIndex")));
			this.label5.Text = resources.GetString("label5.Text");
			this.label5.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label5.TextAlign")));
			this.toolTip1.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
			this.label5.Visible = ((bool)(resources.GetObject("label5.Visible")));
			// 
			// edtDBCreated
			// 
			this.edtDBCreated.AccessibleDescription = resources.GetString("edtDBCreated.AccessibleDescription");
			this.edtDBCreated.AccessibleName = resources.GetString("edtDBCreated.AccessibleName");
			this.edtDBCreated.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtDBCreated.Anchor")));
			this.edtDBCreated.AutoSize = ((bool)(resources.GetObject("edtDBCreated.AutoSize")));
			this.edtDBCreated.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtDBCreated.BackgroundImage")));
			this.edtDBCreated.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtDBCreated.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.edtDBCreated.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtDBCreated.Dock")));
			this.edtDBCreated.Enabled = ((bool)(resources.GetObject("edtDBCreated.Enabled")));
			this.edtDBCreated.Font = ((System.Drawing.Font)(resources.GetObject("edtDBCreated.Font")));
			this.edtDBCreated.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtDBCreated.ImeMode")));
			this.edtDBCreated.Location = ((System.Drawing.Point)(resources.GetObject("edtDBCreated.Location")));
			this.edtDBCreated.MaxLength = ((int)(resources.GetObject("edtDBCreated.MaxLength")));
			this.edtDBCreated.Multiline = ((bool)(resources.GetObject("edtDBCreated.Multiline")));
			this.edtDBCreated.Name = "edtDBCreated";
			this.edtDBCreated.PasswordChar = ((char)(resources.GetObject("edtDBCreated.PasswordChar")));
			this.edtDBCreated.ReadOnly = true;
			this.edtDBCreated.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtDBCreated.RightToLeft")));
			this.edtDBCreated.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtDBCreated.ScrollBars")));
			this.edtDBCreated.Size = ((System.Drawing.Size)(resources.GetObject("edtDBCreated.Size")));
			this.edtDBCreated.TabIndex = ((int)(resources.GetObject("edtDBCreated.TabIndex")));
			this.edtDBCreated.TabStop = false;
			this.edtDBCreated.Text = resources.GetString("edtDBCreated.Text");
			this.edtDBCreated.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtDBCreated.TextAlign")));
			this.toolTip1.SetToolTip(this.edtDBCreated, resources.GetString("edtDBCreated.ToolTip"));
			this.edtDBCreated.Visible = ((bool)(resources.GetObject("edtDBCreated.Visible")));
			this.edtDBCreated.WordWrap = ((bool)(resources.GetObject("edtDBCreated.WordWrap")));
			// 
			// label4
			// 
			this.label4.AccessibleDescription = resources.GetString("label4.AccessibleDescription");
			this.label4.AccessibleName = resources.GetString("label4.AccessibleName");
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label4.Anchor")));
			this.label4.AutoSize = ((bool)(resources.GetObject("label4.AutoSize")));
			this.label4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label4.Dock")));
			this.label4.Enabled = ((bool)(resources.GetObject("label4.Enabled")));
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Font = ((System.Drawing.Font)(resources.GetObject("label4.Font")));
			this.label4.Image = ((System.Drawing.Image)(resources.GetObject("label4.Image")));
			this.label4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.ImageAlign")));
			this.label4.ImageIndex = ((int)(resources.GetObject("label4.ImageIndex")));
			this.label4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label4.ImeMode")));
			this.label4.Location = ((System.Drawing.Point)(resources.GetObject("label4.Location")));
			this.label4.Name = "label4";
			this.label4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label4.RightToLeft")));
			this.label4.Size = ((System.Drawing.Size)(resources.GetObject("label4.Size")));
			this.label4.TabIndex = ((int)(resources.GetObject("label4.TabIndex")));
			this.label4.Text = resources.GetString("label4.Text");
			this.label4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label4.TextAlign")));
			this.toolTip1.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
			this.label4.Visible = ((bool)(resources.GetObject("label4.Visible")));
			// 
			// pnlDatabaseTop
			// 
			this.pnlDatabaseTop.AccessibleDescription = resources.GetString("pnlDatabaseTop.AccessibleDescription");
			this.pnlDatabaseTop.AccessibleName = resources.GetString("pnlDatabaseTop.AccessibleName");
			this.pnlDatabaseTop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlDatabaseTop.Anchor")));
			this.pnlDatabaseTop.AutoScroll = ((bool)(resources.GetObject("pnlDatabaseTop.AutoScroll")));
			this.pnlDatabaseTop.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlDatabaseTop.AutoScrollMargin")));
			this.pnlDatabaseTop.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlDatabaseTop.AutoScrollMinSize")));
			this.pnlDatabaseTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlDatabaseTop.BackgroundImage")));
			this.pnlDatabaseTop.Controls.Add(this.edtRootFolder);
			this.pnlDatabaseTop.Controls.Add(this.label2);
			this.pnlDatabaseTop.Controls.Add(this.edtDiskLabel);
			this.pnlDatabaseTop.Controls.Add(this.label1);
			this.pnlDatabaseTop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlDatabaseTop.Dock")));
			this.pnlDatabaseTop.Enabled = ((bool)(resources.GetObject("pnlDatabaseTop.Enabled")));
			this.pnlDatabaseTop.Font = ((System.Drawing.Font)(resources.GetObject("pnlDatabaseTop.Font")));
			this.pnlDatabaseTop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlDatabaseTop.ImeMode")));
			this.pnlDatabaseTop.Location = ((System.Drawing.Point)(resources.GetObject("pnlDatabaseTop.Location")));
			this.pnlDatabaseTop.Name = "pnlDatabaseTop";
			this.pnlDatabaseTop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlDatabaseTop.RightToLeft")));
			this.pnlDatabaseTop.Size = ((System.Drawing.Size)(resources.GetObject("pnlDatabaseTop.Size")));
			this.pnlDatabaseTop.TabIndex = ((int)(resources.GetObject("pnlDatabaseTop.TabIndex")));
			this.pnlDatabaseTop.Text = resources.GetString("pnlDatabaseTop.Text");
			this.toolTip1.SetToolTip(this.pnlDatabaseTop, resources.GetString("pnlDatabaseTop.ToolTip"));
			this.pnlDatabaseTop.Visible = ((bool)(resources.GetObject("pnlDatabaseTop.Visible")));
			// 
			// edtRootFolder
			// 
			this.edtRootFolder.AccessibleDescription = resources.GetString("edtRootFolder.AccessibleDescription");
			this.edtRootFolder.AccessibleName = resources.GetString("edtRootFolder.AccessibleName");
			this.edtRootFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtRootFolder.Anchor")));
			this.edtRootFolder.AutoSize = ((bool)(resources.GetObject("edtRootFolder.AutoSize")));
			this.edtRootFolder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtRootFolder.BackgroundImage")));
			this.edtRootFolder.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtRootFolder.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.edtRootFolder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtRootFolder.Dock")));
			this.edtRootFolder.Enabled = ((bool)(resources.GetObject("edtRootFolder.Enabled")));
			this.edtRootFolder.Font = ((System.Drawing.Font)(resources.GetObject("edtRootFolder.Font")));
			this.edtRootFolder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtRootFolder.ImeMode")));
			this.edtRootFolder.Location = ((System.Drawing.Point)(resources.GetObject("edtRootFolder.Location")));
			this.edtRootFolder.MaxLength = ((int)(resources.GetObject("edtRootFolder.MaxLength")));
			this.edtRootFolder.Multiline = ((bool)(resources.GetObject("edtRootFolder.Multiline")));
			this.edtRootFolder.Name = "edtRootFolder";
			this.edtRootFolder.PasswordChar = ((char)(resources.GetObject("edtRootFolder.PasswordChar")));
			this.edtRootFolder.ReadOnly = true;
			this.edtRootFolder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtRootFolder.RightToLeft")));
			this.edtRootFolder.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtRootFolder.ScrollBars")));
			this.edtRootFolder.Size = ((System.Drawing.Size)(resources.GetObject("edtRootFolder.Size")));
			this.edtRootFolder.TabIndex = ((int)(resources.GetObject("edtRootFolder.TabIndex")));
			this.edtRootFolder.TabStop = false;
			this.edtRootFolder.Text = resources.GetString("edtRootFolder.Text");
			this.edtRootFolder.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtRootFolder.TextAlign")));
			this.toolTip1.SetToolTip(this.edtRootFolder, resources.GetString("edtRootFolder.ToolTip"));
			this.edtRootFolder.Visible = ((bool)(resources.GetObject("edtRootFolder.Visible")));
			this.edtRootFolder.WordWrap = ((bool)(resources.GetObject("edtRootFolder.WordWrap")));
			// 
			// label2
			// 
			this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
			this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label2.Dock")));
			this.label2.Enabled = ((bool)(resources.GetObject("label2.Enabled")));
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Font = ((System.Drawing.Font)(resources.GetObject("label2.Font")));
			this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
			this.label2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.ImageAlign")));
			this.label2.ImageIndex = ((int)(resources.GetObject("label2.ImageIndex")));
			this.label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label2.ImeMode")));
			this.label2.Location = ((System.Drawing.Point)(resources.GetObject("label2.Location")));
			this.label2.Name = "label2";
			this.label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label2.RightToLeft")));
			this.label2.Size = ((System.Drawing.Size)(resources.GetObject("label2.Size")));
			this.label2.TabIndex = ((int)(resources.GetObject("label2.TabIndex")));
			this.label2.Text = resources.GetString("label2.Text");
			this.label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.TextAlign")));
			this.toolTip1.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
			this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
			// 
			// edtDiskLabel
			// 
			this.edtDiskLabel.AccessibleDescription = resources.GetString("edtDiskLabel.AccessibleDescription");
			this.edtDiskLabel.AccessibleName = resources.GetString("edtDiskLabel.AccessibleName");
			this.edtDiskLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtDiskLabel.Anchor")));
			this.edtDiskLabel.AutoSize = ((bool)(resources.GetObject("edtDiskLabel.AutoSize")));
			this.edtDiskLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtDiskLabel.BackgroundImage")));
			this.edtDiskLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtDiskLabel.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.edtDiskLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtDiskLabel.Dock")));
			this.edtDiskLabel.Enabled = ((bool)(resources.GetObject("edtDiskLabel.Enabled")));
			this.edtDiskLabel.Font = ((System.Drawing.Font)(resources.GetObject("edtDiskLabel.Font")));
			this.edtDiskLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtDiskLabel.ImeMode")));
			this.edtDiskLabel.Location = ((System.Drawing.Point)(resources.GetObject("edtDiskLabel.Location")));
			this.edtDiskLabel.MaxLength = ((int)(resources.GetObject("edtDiskLabel.MaxLength")));
			this.edtDiskLabel.Multiline = ((bool)(resources.GetObject("edtDiskLabel.Multiline")));
			this.edtDiskLabel.Name = "edtDiskLabel";
			this.edtDiskLabel.PasswordChar = ((char)(resources.GetObject("edtDiskLabel.PasswordChar")));
			this.edtDiskLabel.ReadOnly = true;
			this.edtDiskLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtDiskLabel.RightToLeft")));
			this.edtDiskLabel.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtDiskLabel.ScrollBars")));
			this.edtDiskLabel.Size = ((System.Drawing.Size)(resources.GetObject("edtDiskLabel.Size")));
			this.edtDiskLabel.TabIndex = ((int)(resources.GetObject("edtDiskLabel.TabIndex")));
			this.edtDiskLabel.TabStop = false;
			this.edtDiskLabel.Text = resources.GetString("edtDiskLabel.Text");
			this.edtDiskLabel.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtDiskLabel.TextAlign")));
			this.toolTip1.SetToolTip(this.edtDiskLabel, resources.GetString("edtDiskLabel.ToolTip"));
			this.edtDiskLabel.Visible = ((bool)(resources.GetObject("edtDiskLabel.Visible")));
			this.edtDiskLabel.WordWrap = ((bool)(resources.GetObject("edtDiskLabel.WordWrap")));
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// btnClose
			// 
			this.btnClose.AccessibleDescription = resources.GetString("btnClose.AccessibleDescription");
			this.btnClose.AccessibleName = resources.GetString("btnClose.AccessibleName");
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnClose.Anchor")));
			this.btnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClose.BackgroundImage")));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnClose.Dock")));
			this.btnClose.Enabled = ((bool)(resources.GetObject("btnClose.Enabled")));
			this.btnClose.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnClose.FlatStyle")));
			this.btnClose.Font = ((System.Drawing.Font)(resources.GetObject("btnClose.Font")));
			this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
			this.btnClose.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnClose.ImageAlign")));
			this.btnClose.ImageIndex = ((int)(resources.GetObject("btnClose.ImageIndex")));
			this.btnClose.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnClose.ImeMode")));
			this.btnClose.Location = ((System.Drawing.Point)(resources.GetObject("btnClose.Location")));
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnClose.RightToLeft")));
			this.btnClose.Size = ((System.Drawing.Size)(resources.GetObject("btnClose.Size")));
			this.btnClose.TabIndex = ((int)(resources.GetObject("btnClose.TabIndex")));
			this.btnClose.Text = resources.GetString("btnClose.Text");
			this.btnClose.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnClose.TextAlign")));
			this.toolTip1.SetToolTip(this.btnClose, resources.GetString("btnClose.ToolTip"));
			this.btnClose.Visible = ((bool)(resources.GetObject("btnClose.Visible")));
			// 
			// frmDiskDiff
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.btnClose;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.pnlBottom);
			this.Controls.Add(this.pnlTop);
			this.Controls.Add(this.statusBar1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmDiskDiff";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Resize += new System.EventHandler(this.frmDiskDiff_Resize);
			this.Load += new System.EventHandler(this.frmDiskDiff_Load);
			((System.ComponentModel.ISupportInitialize)(this.sbpnlClose)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpnlMissingInFS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpnlModified)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpnlMissingInDB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpnlUnchanged)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpnlStats)).EndInit();
			this.pnlMain.ResumeLayout(false);
			this.gbxFileSystem.ResumeLayout(false);
			this.pnlFileSystemBottom.ResumeLayout(false);
			this.pnlFileSystemTop.ResumeLayout(false);
			this.gbxDatabase.ResumeLayout(false);
			this.pnlDatabaseBottom.ResumeLayout(false);
			this.pnlDatabaseTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmDiskDiff_Resize(object sender, System.EventArgs e)
		{
			// Keeps the database pane at the proportion last set with the splitter, leaving at
			// least 50 px for the other pane. Example: width 800 and proportion 0.97 give 776,
			// leaving 24, so the pane is cut to 750.
			int newWidth = Convert.ToInt32(this.gbxDatabase.Parent.ClientRectangle.Width * this.panesProportion);
			if (this.gbxDatabase.Parent.ClientRectangle.Width - newWidth < 50)
			{
				newWidth = this.gbxDatabase.Parent.ClientRectangle.Width - 50;
			}
			this.gbxDatabase.Width = newWidth;
		}

		private void splitter1_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			// Saves the proportion so later resizes keep the user's split.
			this.panesProportion = Convert.ToDouble(gbxDatabase.Width) / Convert.ToDouble(gbxDatabase.Parent.ClientRectangle.Width);
		}

		/// <summary>
		/// Mirrors the top row to the other list. Setting otherList.TopItemIndex raises that list's
		/// OnTopIndexChanged, which comes back here. The flag makes that second call do nothing, so
		/// the lists don't bounce updates back and forth. The finally block clears the flag even if
		/// the assignment throws, otherwise syncing would stop for good.
		/// </summary>
		private void List_OnTopIndexChanged(object sender, DiskCatalogue.Controls.RageListView.IndexChangedEventArgs e)
		{
			if (!this.doNotScrollInCode)
			{
				this.doNotScrollInCode = true;
				try
				{
					// The sender decides the target, so one handler serves both lists.
					DiskCatalogue.Controls.RageListView otherList = sender == this.lstDatabase ? lstFileSystem : lstDatabase;
					// e.NewPosition is a row index in the sender. Because the rows are aligned,
					// the same index is the same item in the other list.
					otherList.TopItemIndex = e.NewPosition;
				}
				finally
				{
					this.doNotScrollInCode = false;
				}
			}
		}

		/// <summary>
		/// Both lists route their events into the shared handlers, and the sender tells which list
		/// moved.
		/// </summary>
		private void lstDatabase_OnTopIndexChanged(object sender, DiskCatalogue.Controls.RageListView.IndexChangedEventArgs e)
		{
			List_OnTopIndexChanged(sender, e);
		}

		private void lstFileSystem_OnTopIndexChanged(object sender, DiskCatalogue.Controls.RageListView.IndexChangedEventArgs e)
		{
			List_OnTopIndexChanged(sender, e);
		}

		/// <summary>
		/// Passes scroll-bar actions on to the other list, using the same re-entry guard as
		/// List_OnTopIndexChanged. EndScroll notifications are not passed on.
		/// </summary>
		private void List_OnVScroll(object sender, DiskCatalogue.Controls.RageListView.ScrollEventArgs e)
		{
			if (e.ScrollType != DiskCatalogue.Controls.RageListView.ScrollType.EndScroll)
			{
				if (!this.doNotScrollInCode)
				{
					this.doNotScrollInCode = true;
					try
					{
						DiskCatalogue.Controls.RageListView otherList = sender == this.lstDatabase ? lstFileSystem : lstDatabase;
						// Both lists always hold the same number of rows, so the same scroll type
						// and position bring the same items into view.
						otherList.VScroll(e.ScrollType, e.Position);
					}
					finally
					{
						this.doNotScrollInCode = false;
					}

				}
			}
		}

		private void lstDatabase_OnVScroll(object sender, DiskCatalogue.Controls.RageListView.ScrollEventArgs e)
		{
			List_OnVScroll(sender, e);
		}

		private void lstFileSystem_OnVScroll(object sender, DiskCatalogue.Controls.RageListView.ScrollEventArgs e)
		{
			List_OnVScroll(sender, e);
		}

		/// <summary>
		/// Rows in both lists line up by index, because every row added to one list gets a row
		/// (real or blank) in the other. Selecting the other row raises its SelectedIndexChanged,
		/// which comes back here. The Selected check ends that loop. A count of 0, as during a
		/// deselect, is ignored.
		/// </summary>
		private void List_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// MultiSelect is off, so Count is only 0 or 1 here.
			if ((sender as DiskCatalogue.Controls.RageListView).SelectedItems.Count == 1)
			{
				DiskCatalogue.Controls.RageListView otherList = sender == lstFileSystem ? lstDatabase : lstFileSystem;
				int itemIndex = (sender as DiskCatalogue.Controls.RageListView).SelectedItems[0].Index;
				if(itemIndex > -1 && itemIndex < otherList.Items.Count)
				{
					if(!otherList.Items[itemIndex].Selected)
					{
						otherList.Items[itemIndex].Selected = true;
					}
				}
			}
		}

		/// <summary>
		/// A null file clears the boxes and the tooltip. A DBNull creation date shows as empty, and
		/// DBNull attributes are treated as 0. The attributes column must hold an int.
		/// </summary>
		private void SetFileDetails(DiskCatalogue.Common.DisksData.File file, DataRowVersion drVersion, System.Windows.Forms.TextBox ctlCreated, System.Windows.Forms.TextBox ctlAttr)
		{
			if (file != null)
			{
				// drVersion picks which copy of the row is shown: Original for the database side
				// and Current for the file system side.
				object attributes = file[FieldAttributes, drVersion];

				ctlCreated.Text = Convert.IsDBNull(file[FieldDateCreated, drVersion]) ? string.Empty : file[FieldDateCreated, drVersion].ToString();
				ctlAttr.Text = DiskCatalogue.Common.MiscFunc.GetAttributesString(Convert.IsDBNull(attributes) ? 0 : (int)attributes);
				string[] attribs = DiskCatalogue.Common.MiscFunc.GetFileAttributesArray(Convert.IsDBNull(attributes) ? 0 : (int)attributes);
				// The box gets the single string from GetAttributesString, and the tooltip gets
				// the array from GetFileAttributesArray with one entry per line.
				this.toolTip1.SetToolTip(ctlAttr, string.Join(Environment.NewLine, attribs));
			}
			else
			{
				ctlCreated.Text = ctlAttr.Text = string.Empty;
				this.toolTip1.SetToolTip(ctlAttr, string.Empty);
			}
		}

		private void lstDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Mirroring runs first. Selecting the matching row raises the other list's handler,
			// which fills that side's detail boxes for the same item.
			List_SelectedIndexChanged(sender, e);

			DiskCatalogue.Common.DisksData.File file = null;
			if ((sender as DiskCatalogue.Controls.RageListView).SelectedItems.Count == 1)
			{
				// Folder rows and blank rows have a null Tag, so selecting one clears the detail
				// boxes.
				file = (DiskCatalogue.Common.DisksData.File)(sender as DiskCatalogue.Controls.RageListView).SelectedItems[0].Tag;
			}
			SetFileDetails(file, DataRowVersion.Original, edtDBCreated, edtDBAttr);
		}

		private void lstFileSystem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			List_SelectedIndexChanged(sender, e);

			DiskCatalogue.Common.DisksData.File file = null;
			if ((sender as DiskCatalogue.Controls.RageListView).SelectedItems.Count == 1)
			{
				file = (DiskCatalogue.Common.DisksData.File)(sender as DiskCatalogue.Controls.RageListView).SelectedItems[0].Tag;
			}
			SetFileDetails(file, DataRowVersion.Current, edtFSCreated, edtFSAttr);
		}

		private void lstDatabase_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Puts the icon column back to 20 px whenever the mouse moves over the list, which
			// undoes any resize of that column.
			if (this.hdrcolDBIcon.Width != 20)
			{
				this.hdrcolDBIcon.Width = 20;
			}
		}

		private void lstFileSystem_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Same 20 px reset for the file system icon column.
			if (this.hdrcolFSIcon.Width != 20)
			{
				this.hdrcolFSIcon.Width = 20;
			}
		}

		private void statusBar1_DrawItem(object sender, System.Windows.Forms.StatusBarDrawItemEventArgs e)
		{
			// Status bar panels are drawn with the same colours as the list rows they count. Any
			// other panel is drawn in the unchanged brush.
			System.Drawing.Brush brush = (System.Windows.Forms.StatusBarPanel)e.Panel == sbpnlMissingInDB ? missingInDbBrush : (System.Windows.Forms.StatusBarPanel)e.Panel == sbpnlMissingInFS ? missingInFSBrush
							: (System.Windows.Forms.StatusBarPanel)e.Panel == sbpnlModified ? modifiedBrush : unchangedBrush;

			// The panel text is drawn 1 px in from the top-left corner of the panel's bounds, in
			// the status bar's font.
			e.Graphics.DrawString(e.Panel.Text, statusBar1.Font, brush, e.Bounds.X + 1, e.Bounds.Y + 1);
		}

		/// <summary>
		/// Returns the direct subfolders of folder from its own Folders table, sorted by Name, or
		/// null if the query fails.
		/// </summary>
		private DiskCatalogue.Common.DisksData.Folder[] GetAllSubfolders(DiskCatalogue.Common.DisksData.Folder folder)
		{
			DiskCatalogue.Common.DisksData.Folder[] folders = null;
			try
			{
				int folderId = 0;
				// A deleted folder's FolderID can only be read from its Original version.
				if (folder.RowState == DataRowState.Deleted)
				{
					folderId = (int)folder[FieldFolderID, DataRowVersion.Original];
				}
				else
				{
					folderId = folder.FolderID;
				}
				// Example: a folder id of 12 gives the expression MasterFolderID=12.
				string filter = string.Format(FmtGetSubfoldersFilter, folderId);
				// Deleted is included in the row states so that folders missing on disk are still
				// listed. Returns null after logging if anything fails, and callers check for
				// null.
				folders = (DiskCatalogue.Common.DisksData.Folder[])folder.Table.Select(filter, FieldName, DataViewRowState.Added | DataViewRowState.CurrentRows | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted);
			}
			catch (Exception ex)
			{
				UserConfig.Log.error(ex);
			}
			return folders;
		}

		/// <summary>
		/// Returns the files of folder from the Files table of the same DataSet, sorted by Name, or
		/// null if the query fails.
		/// </summary>
		private DiskCatalogue.Common.DisksData.File[] GetAllFiles(DiskCatalogue.Common.DisksData.Folder folder)
		{
			DiskCatalogue.Common.DisksData.File[] files = null;
			try
			{
				int folderId = 0;
				// As in GetAllSubfolders, a deleted folder's id is read from its Original version.
				if (folder.RowState == DataRowState.Deleted)
				{
					folderId = (int)folder[FieldFolderID, DataRowVersion.Original];
				}
				else
				{
					folderId = folder.FolderID;
				}
				// Example: a folder id of 12 gives FolderID=12. If the DataSet is not a DisksData,
				// the as cast yields null, and the resulting exception is logged and null is
				// returned.
				string filter = string.Format(FmtGetFilesFilter, folderId);
				// Same row-state set as GetAllSubfolders, so deleted files are returned too.
				files = (DiskCatalogue.Common.DisksData.File[])(folder.Table.DataSet as DiskCatalogue.Common.DisksData).Files.Select(filter, FieldName, DataViewRowState.Added | DataViewRowState.CurrentRows | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted);
			}
			catch (Exception ex)
			{
				UserConfig.Log.error(ex);
			}
			return files;
		}

		/// <summary>
		/// Adds one row pair per file of folder, in Name order, and adds to itemCount and diffCount
		/// as it goes.
		/// </summary>
		private void ProcessFiles(DiskCatalogue.Common.DisksData.Folder folder)
		{
			// A failed query adds no rows for this folder's files.
			DiskCatalogue.Common.DisksData.File[] files = GetAllFiles(folder);
			if (files != null)
			{
				foreach (DiskCatalogue.Common.DisksData.File file in files)
				{
					itemCount++;
					System.Drawing.Color itemColour = System.Drawing.Color.Black;
					System.Windows.Forms.ListViewItem lvi = null;
					System.Windows.Forms.ListViewItem lvi2 = null;
					DataRowState tmpRowState = file.RowState;
					// Red means deleted (in the database only), green means added (on disk only),
					// blue means modified and black means unchanged. These match the status bar
					// brushes.
					itemColour = tmpRowState == DataRowState.Deleted ? System.Drawing.Color.Red : tmpRowState == DataRowState.Added ? System.Drawing.Color.Green : tmpRowState == DataRowState.Unchanged ? System.Drawing.Color.Black : System.Drawing.Color.Blue;
					// A deleted row has only its Original version, and reading Current or Default
					// from it throws. Other states read Default.
					DataRowVersion version = tmpRowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default;
					
					// size and writeTime come from the version chosen above. The Modified case
					// does not use them and reads Original and Current directly.
					object size = file[FieldSize, version];
					object writeTime = file[FieldLastWriteTime, version];
					object sizeOld = null;
					object writeTimeOld = null;
					object sizeNew = null;
					object writeTimeNew = null;
					// No case handles Unchanged, so an unchanged file leaves both items null. It
					// still gets a blank black row in each list and advances itemCount.
					switch (tmpRowState)
					{
						#region DataRowState_Deleted
						case DataRowState.Deleted:
							// itemCount has already been incremented, so the first row (count 1)
							// gets normBackColor and the second gets altBackColor. Both lists use
							// the same parity, so matching rows share a shade.
							lvi = new System.Windows.Forms.ListViewItem(
								new string[] 
								{
									 string.Empty,
									(string)file[FieldName, version],
									(Convert.IsDBNull(size) ? 0 : size).ToString(),
									Convert.IsDBNull(writeTime) ? string.Empty : writeTime.ToString()
								}, -1, itemColour, (itemCount & 0x0001) == 1 ? normBackColor : altBackColor, this.lstDatabase.Font);
							// Tags on the database side are only Deleted or Modified rows, both of
							// which have an Original version. SetFileDetails relies on this when
							// it reads DataRowVersion.Original.
							lvi.Tag = file;
							diffCount++;
							break;
						#endregion

						#region DataRowState_Added
						case DataRowState.Added:
							lvi2 = new System.Windows.Forms.ListViewItem(
								new string[] 
								{
									string.Empty,
									(string)file[FieldName, version],
									(Convert.IsDBNull(size) ? 0 : size).ToString(),
									Convert.IsDBNull(writeTime) ? string.Empty : writeTime.ToString()
								}, -1, itemColour, (itemCount & 0x0001) == 1 ? normBackColor : altBackColor, this.lstDatabase.Font);
							// Tags on the file system side are only Added or Modified rows, both
							// of which have a Current version.
							lvi2.Tag = file;
							diffCount++;
							break;
						#endregion

						#region DataRowState_Modified
						// The database side shows the Original size and time, and the file system
						// side shows the Current ones. Modified counts as one difference even
						// though it fills both rows.
						case DataRowState.Modified:
							sizeNew = file[FieldSize, DataRowVersion.Current];
							writeTimeNew = file[FieldLastWriteTime, DataRowVersion.Current];
							lvi2 = new System.Windows.Forms.ListViewItem(
								new string[] 
								{
									string.Empty,
									(string)file[FieldName, version],
									(Convert.IsDBNull(sizeNew) ? 0 : sizeNew).ToString(),
									Convert.IsDBNull(writeTimeNew) ? string.Empty : writeTimeNew.ToString()
								}, -1, itemColour, (itemCount & 0x0001) == 1 ? normBackColor : altBackColor, this.lstDatabase.Font);
							lvi2.Tag = file;

							sizeOld = file[FieldSize, DataRowVersion.Original];
							writeTimeOld = file[FieldLastWriteTime, DataRowVersion.Original];
							lvi = new System.Windows.Forms.ListViewItem(
								new string[] 
								{
									string.Empty,
									(string)file[FieldName, version],
									(Convert.IsDBNull(sizeOld) ? 0 : sizeOld).ToString(),
									Convert.IsDBNull(writeTimeOld) ? string.Empty : writeTimeOld.ToString()
								}, -1, itemColour, (itemCount & 0x0001) == 1 ? normBackColor : altBackColor, this.lstDatabase.Font);
							lvi.Tag = file;
							diffCount++;
							break;
						#endregion
					}
					// If this side has no real row, a blank row with the same colours is added so
					// row i still means the same file in both lists.
					if (lvi != null)
					{
						this.lstDatabase.Items.Add(lvi);
					}
					else
					{
						this.lstDatabase.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { }, -1, itemColour, (itemCount & 0x0001) == 1 ? normBackColor : altBackColor, folderFont));
					}
					if (lvi2 != null)
					{
						this.lstFileSystem.Items.Add(lvi2);
					}
					else
					{
						this.lstFileSystem.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { }, -1, itemColour, (itemCount & 0x0001) == 1 ? normBackColor : altBackColor, folderFont));
					}
				}
			}
		}

		/// <summary>
		/// Adds the folder's own row pair unless it is hidden, then its files, then recurses into
		/// each subfolder. The recursion is as deep as the folder nesting.
		/// </summary>
		private void ProcessFolder(DiskCatalogue.Common.DisksData.Folder folder)
		{
			// Counted even when the folder gets no row, so a hidden folder still flips the shading
			// parity for the rows after it.
			itemCount++;
			System.Drawing.Color itemColour = System.Drawing.Color.Blue;
			System.Windows.Forms.ListViewItem lvi = null;
			System.Windows.Forms.ListViewItem lvi2 = null;
			DataRowState tmpRowState = folder.RowState;
			itemColour = tmpRowState == DataRowState.Deleted ? System.Drawing.Color.Red : tmpRowState == DataRowState.Added ? System.Drawing.Color.Green : tmpRowState == DataRowState.Unchanged ? System.Drawing.Color.Black : System.Drawing.Color.Blue;
			DataRowVersion version = tmpRowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default;
			switch(tmpRowState)
			{
				#region DataRowState_Deleted
				case DataRowState.Deleted:
					// Folder rows use image index 0 and folderFont, while file rows use -1, which
					// shows no image.
					lvi = new System.Windows.Forms.ListViewItem(
						new string[] 
						{
							string.Empty, 
							(string)folder[FieldFullName, version], 
							string.Empty, 
							string.Empty
						}, 0, itemColour, (itemCount & 0x0001) == 1 ? normBackColor : altBackColor, folderFont);
					diffCount++;
					break;
				#endregion

				#region DataRowState_Added, DataRowState_Modified and DataRowState_Unchanged
				case DataRowState.Unchanged:
				case DataRowState.Added:
				case DataRowState.Modified:
					// Trace: a Modified folder gets the same row on both sides and adds 1 to
					// diffCount. An Added folder gets a row only on the file system side. An
					// Unchanged folder skips this block while ShowUnchangedFolders is false.
					if (tmpRowState != DataRowState.Unchanged || ShowUnchangedFolders)
					{
						lvi2 = new System.Windows.Forms.ListViewItem(
							new string[] 
							{
								string.Empty, 
								(string)folder[FieldFullName, version], 
								string.Empty, 
								string.Empty
							}, 0, itemColour, (itemCount & 0x0001) == 1 ? normBackColor : altBackColor, folderFont);
						// Added folders exist only on disk, so the database side gets a blank row.
						// A ListViewItem can belong to only one ListView, so the database side
						// gets a clone rather than the same item.
						if (tmpRowState != DataRowState.Added)
						{
							lvi = lvi2.Clone() as System.Windows.Forms.ListViewItem;
						}
						if (tmpRowState != DataRowState.Unchanged)
						{
							diffCount++;
						}
					}
					break;
				#endregion
			}
			// Hidden unchanged folders add no row to either list, so the lists stay aligned. Their
			// files are still processed below.
			if (lvi != null || lvi2 != null)
			{
				if (lvi != null)
				{
					this.lstDatabase.Items.Add(lvi);
				}
				else
				{
					this.lstDatabase.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { }, -1, itemColour, (itemCount & 0x0001) == 1 ? normBackColor : altBackColor, folderFont));
				}
				if (lvi2 != null)
				{
					this.lstFileSystem.Items.Add(lvi2);
				}
				else
				{
					this.lstFileSystem.Items.Add(new System.Windows.Forms.ListViewItem(new string[] { }, -1, itemColour, (itemCount & 0x0001) == 1 ? normBackColor : altBackColor, folderFont));
				}
			}
			// Files come before subfolders, and both are sorted by Name, giving a depth-first
			// listing in the same order on both sides.
			ProcessFiles(folder);
			// Subfolders of a deleted folder are still found, because GetAllSubfolders reads the
			// Original id and includes Deleted rows.
			DiskCatalogue.Common.DisksData.Folder[] tmpFolders = GetAllSubfolders(folder);
			if (tmpFolders != null)
			{
				foreach (DiskCatalogue.Common.DisksData.Folder tmpFolder in tmpFolders)
				{
					ProcessFolder(tmpFolder);
				}
			}
		}

		private void frmDiskDiff_Load(object sender, System.EventArgs e)
		{
			UserConfig.EnableHelpFor(this, HelpNavigator.Topic, "/Dialogs/DiskDiff.htm");

			// Counters are reset because itemCount drives the row shading and diffCount feeds the
			// status bar total.
			itemCount = diffCount = 0;

			// folderFont is static, so it is created once and shared by every instance of the
			// dialog. It must exist before ProcessFolder runs, because blank rows use it.
			if (folderFont == null)
			{
				folderFont = new System.Drawing.Font(lstDatabase.Font, System.Drawing.FontStyle.Bold);
			}

			UserConfig.AppearanceSettings.ApplyAppearance(this);

			// Example: a 1920x1040 working area at 0,0 becomes 1900x940 at 10,50 after Inflate,
			// then 15,55 after Offset.
			System.Drawing.Rectangle rc = Screen.PrimaryScreen.WorkingArea;
			rc.Inflate(-10, -50);
			rc.Offset(5, 5);
			this.SetBounds(rc.X, rc.Y, rc.Width, rc.Height);

			// Only the position changes. The button keeps its size and sits at the left edge of
			// the status bar.
			this.btnClose.SetBounds(2, statusBar1.Top + 2, 0, 0, BoundsSpecified.X | BoundsSpecified.Y);

			this.edtFSRootFolder.Text = fsRootFolder;
			// Removes the item that InitializeComponent loads from resources into each list, so
			// row indices start at 0 on both sides.
			this.lstDatabase.Items.Clear();
			this.lstFileSystem.Items.Clear();
			// Each list's SmallImageList is first cleared and then set back to its own image list,
			// ending in the same pairing that InitializeComponent made.
			System.Windows.Forms.ImageList smallImgList = null;
			this.lstFileSystem.SmallImageList = null;
			this.lstDatabase.SmallImageList = smallImgList;
			this.lstDatabase.SmallImageList = this.imlDatabase;
			this.lstFileSystem.SmallImageList = this.imlFileSystem;
			if (diffFolder != null)
			{
				// The header shows the catalogued disk label and the full name of the root folder.
				this.edtDiskLabel.Text = this.diffFolder.Disk.Label;
				this.edtRootFolder.Text = this.diffFolder.FullName;
				// Fills both lists in one depth-first pass that starts at the root folder itself,
				// so the root takes the first row whenever it is shown.
				ProcessFolder(this.diffFolder);
				// The total is set only when there is a folder to compare. Otherwise the panel
				// keeps its resource text.
				this.sbpnlStats.Text = string.Format(UserConfig.Resources.GetString("frmDiskDiff.TotalDiffs"), diffCount);
			}
		}
	}
}
