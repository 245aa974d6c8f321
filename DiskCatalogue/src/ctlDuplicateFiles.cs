/*
 * Searches the catalogue for file names stored more than once and, for the chosen name, lists
 * every stored copy. A click on Go (or Enter in the pattern or owner box) fills dsDuplicateFiles
 * through FindDuplicateFiles. It then calls the upper grid's cell-change handler, which runs an
 * exact-name Search into dsSearchResults and drops rows by size and by SearchFileFilter handlers.
 * It then calls the lower grid's handler, which raises SelectedFileChanged when the chosen FileID
 * differs from the last one. The fields curFileName, curFileSize and curFileID remember the last
 * selection so a reload or notification happens only on a real change. Assign DataAccessor first:
 * its setter clears the results and enables the controls only for a logged-in user whose accessor
 * reports caCanSearch.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DiskCatalogue.Common;

/*
    Contains DataGrid controls to list all files on the system with the same file name.
 */  
namespace DiskCatalogue
{
	/// <summary>
	/// Lists file names found more than once in the catalogue and, for the selected name, every
	/// place a copy is stored; raises SelectedFileChanged when a copy is chosen and
	/// SearchFileFilter before each copy is shown.
	/// </summary>
	public class ctlDuplicateFiles : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Default file name mask
		/// </summary>
		public const string AllFilesMask = @"*.*";

		private System.Windows.Forms.GroupBox gbxDuplicateList;
		private System.Windows.Forms.Panel pnlOptions;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.GroupBox gbxDuplicateLocations;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox edtFilePattern;
		private System.Windows.Forms.ComboBox cbxOwner;
		private System.Windows.Forms.Button btnGo;
		private System.Windows.Forms.DataGrid grdDuplicates;
		private System.Windows.Forms.DataGrid grdFiles;
		/// <summary>
		/// Passed by ref to FindDuplicateFiles, so the accessor may put a different instance here;
		/// grdDuplicates is rebound to whatever this field holds after the call.
		/// </summary>
		private DiskCatalogue.Common.DuplicateFilesData dsDuplicateFiles;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private DiskCatalogue.Controls.DataGridLabelColumn colDuplicates_FileName;
		private System.Windows.Forms.DataGrid dataGrid1;
		/// <summary>
		/// Passed by ref to DataAccessor.Search in the same way and rebound to grdFiles after the
		/// rows are filtered.
		/// </summary>
		private DiskCatalogue.Common.SearchResults dsSearchResults;
		private DiskCatalogue.Controls.DataGridLabelColumn colDuplicates_Cnt;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle2;
		private DiskCatalogue.Controls.DataGridLabelColumn colSearch_Disk;
		private DiskCatalogue.Controls.DataGridLabelColumn colSearch_FullFolder;
		private DiskCatalogue.Controls.DataGridLabelColumn colSearch_Size;
		/// <summary>
		/// Starts checked; its state goes straight to FindDuplicateFiles as the ignore-sizes flag
		/// of the duplicate search.
		/// </summary>
		private System.Windows.Forms.CheckBox chkIgnoreFileSizes;
		private System.Windows.Forms.Panel pnlSearchStats;
		private System.Windows.Forms.Label lblSearchStats;

		/// <summary>
		/// Events arguments class for the SelectedFileChanged event.
		/// </summary>
		public class FileChangedEventArgs : EventArgs
		{
			/// <summary>
			/// Current file data
			/// </summary>
			private SearchResults.Result row = null;

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="row">Current file data</param>
			internal FileChangedEventArgs( SearchResults.Result row )
			{
				// Only the reference is kept, so handlers get the same row object that sits in
				// dsSearchResults.
				this.row = row;
			}

			/// <summary>
			/// Current file data
			/// </summary>
			public SearchResults.Result Row
			{
				get
				{
					return row;
				}
			}
		}

		/// <summary>
		/// Defines a method that will receive the SelectedFileChanged events.
		/// </summary>
		public delegate void SelectedFileChangedHandler( object sender, FileChangedEventArgs e );

		/// <summary>
		/// Event occurs when a new file is selected
		/// </summary>
		public event SelectedFileChangedHandler SelectedFileChanged = null;

		/// <summary>
		/// Implements SelectedFileChangedHandler to call SelectedFileChanged from inheriting classes.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected virtual void DoSelectedFileChanged( FileChangedEventArgs e )
		{
			// Handlers run synchronously inside the grid's cell-change handling, before
			// grdFiles_CurrentCellChanged returns.
			if ( SelectedFileChanged != null ) SelectedFileChanged( this, e );
		}

		/// <summary>
		/// Events arguments class for the SearchFileFilter event.
		/// </summary>
		public class FileFilterEventArgs : EventArgs
		{
			/// <summary>
			/// Current file data
			/// </summary>
			private SearchResults.Result row = null;

			/// <summary>
			/// true if the file found in the result set must be ignored, otherwise false
			/// </summary>
			private bool ignoreRow = false;

			/// <summary>
			/// Constructor
			/// </summary>
			internal FileFilterEventArgs( SearchResults.Result row, bool ignoreRow )
			{
				this.row = row;
				// The code here always creates the arguments with false; a handler sets IgnoreRow
				// to true to have the row deleted.
				this.ignoreRow = ignoreRow;
			}

			/// <summary>
			/// Current file data
			/// </summary>
			public SearchResults.Result Row
			{
				get
				{
					return row;
				}
			}

			/// <summary>
			/// true if the file found in the result set must be ignored, otherwise false
			/// </summary>
			public bool IgnoreRow
			{
				get
				{
					return ignoreRow;
				}

				set
				{
					ignoreRow = value;
				}
			}
		}

		/// <summary>
		/// Defines a method that will receive the SearchFileFilter events.
		/// </summary>
		public delegate void SearchFileFilterHandler( object sender, FileFilterEventArgs e );

		/// <summary>
		/// Event occures before a file found in the search result set is displayed
		/// </summary>
		public event SearchFileFilterHandler SearchFileFilter = null;

		/// <summary>
		/// Implements SearchFileFilterHandler to call SearchFileFilter from inheriting classes.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected virtual void DoSearchFileFilter( FileFilterEventArgs e )
		{
			// With no handler attached, IgnoreRow stays false and every row that passed the size
			// check is kept.
			if ( SearchFileFilter != null ) SearchFileFilter( this, e );
		}

		/// <summary>
		/// Windows Class Designer required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		// data access object (server side)
		IDataAccessor		accessor			= null;

		// name of selected file
		string				curFileName			= string.Empty;

		// size of selected file
		long				curFileSize			= Int64.MinValue;

		// database ID of selected file
		int					curFileID			= 0;

		// capabilities of the current data accessor
		DataAccessorCaps	accessorCaps		= DataAccessorCaps.caNone;


		/// <summary>
		/// Constructor
		/// </summary>
		public ctlDuplicateFiles()
		{
			// This call is required by the Windows Class Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Frees all allocated resources
		/// </summary>
		/// <param name="disposing">true will release all requested resources</param>
		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Windows Class Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlDuplicateFiles));
			this.gbxDuplicateList = new System.Windows.Forms.GroupBox();
			this.grdDuplicates = new System.Windows.Forms.DataGrid();
			this.dsDuplicateFiles = new DuplicateFilesData();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.colDuplicates_FileName = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.colDuplicates_Cnt = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.pnlOptions = new System.Windows.Forms.Panel();
			this.chkIgnoreFileSizes = new System.Windows.Forms.CheckBox();
			this.btnGo = new System.Windows.Forms.Button();
			this.cbxOwner = new System.Windows.Forms.ComboBox();
			this.edtFilePattern = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.gbxDuplicateLocations = new System.Windows.Forms.GroupBox();
			this.grdFiles = new System.Windows.Forms.DataGrid();
			this.dsSearchResults = new SearchResults();
			this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
			this.colSearch_Disk = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.colSearch_FullFolder = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.colSearch_Size = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.pnlSearchStats = new System.Windows.Forms.Panel();
			this.lblSearchStats = new System.Windows.Forms.Label();
			this.gbxDuplicateList.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdDuplicates)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsDuplicateFiles)).BeginInit();
			this.pnlOptions.SuspendLayout();
			this.gbxDuplicateLocations.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdFiles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsSearchResults)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.pnlSearchStats.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbxDuplicateList
			// 
			this.gbxDuplicateList.AccessibleDescription = resources.GetString("gbxDuplicateList.AccessibleDescription");
			this.gbxDuplicateList.AccessibleName = resources.GetString("gbxDuplicateList.AccessibleName");
			this.gbxDuplicateList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbxDuplicateList.Anchor")));
			this.gbxDuplicateList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbxDuplicateList.BackgroundImage")));
			this.gbxDuplicateList.Controls.Add(this.grdDuplicates);
			this.gbxDuplicateList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbxDuplicateList.Dock")));
			this.gbxDuplicateList.Enabled = ((bool)(resources.GetObject("gbxDuplicateList.Enabled")));
			this.gbxDuplicateList.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbxDuplicateList.Font = ((System.Drawing.Font)(resources.GetObject("gbxDuplicateList.Font")));
			this.gbxDuplicateList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbxDuplicateList.ImeMode")));
			this.gbxDuplicateList.Location = ((System.Drawing.Point)(resources.GetObject("gbxDuplicateList.Location")));
			this.gbxDuplicateList.Name = "gbxDuplicateList";
			this.gbxDuplicateList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbxDuplicateList.RightToLeft")));
			this.gbxDuplicateList.Size = ((System.Drawing.Size)(resources.GetObject("gbxDuplicateList.Size")));
			this.gbxDuplicateList.TabIndex = ((int)(resources.GetObject("gbxDuplicateList.TabIndex")));
			this.gbxDuplicateList.TabStop = false;
			this.gbxDuplicateList.Text = resources.GetString("gbxDuplicateList.Text");
			this.gbxDuplicateList.Visible = ((bool)(resources.GetObject("gbxDuplicateList.Visible")));
			// 
			// grdDuplicates
			// 
			this.grdDuplicates.AccessibleDescription = resources.GetString("grdDuplicates.AccessibleDescription");
			this.grdDuplicates.AccessibleName = resources.GetString("grdDuplicates.AccessibleName");
			this.grdDuplicates.AllowNavigation = false;
			this.grdDuplicates.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdDuplicates.Anchor")));
			this.grdDuplicates.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdDuplicates.BackgroundImage")));
			this.grdDuplicates.CaptionFont = ((System.Drawing.Font)(resources.GetObject("grdDuplicates.CaptionFont")));
			this.grdDuplicates.CaptionText = resources.GetString("grdDuplicates.CaptionText");
			this.grdDuplicates.CaptionVisible = false;
			this.grdDuplicates.DataMember = "";
			this.grdDuplicates.DataSource = this.dsDuplicateFiles.DuplicateFiles;
			this.grdDuplicates.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdDuplicates.Dock")));
			this.grdDuplicates.Enabled = ((bool)(resources.GetObject("grdDuplicates.Enabled")));
			this.grdDuplicates.Font = ((System.Drawing.Font)(resources.GetObject("grdDuplicates.Font")));
			this.grdDuplicates.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdDuplicates.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdDuplicates.ImeMode")));
			this.grdDuplicates.Location = ((System.Drawing.Point)(resources.GetObject("grdDuplicates.Location")));
			this.grdDuplicates.Name = "grdDuplicates";
			this.grdDuplicates.ParentRowsVisible = false;
			this.grdDuplicates.PreferredColumnWidth = 150;
			this.grdDuplicates.ReadOnly = true;
			this.grdDuplicates.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdDuplicates.RightToLeft")));
			this.grdDuplicates.RowHeadersVisible = false;
			this.grdDuplicates.Size = ((System.Drawing.Size)(resources.GetObject("grdDuplicates.Size")));
			this.grdDuplicates.TabIndex = ((int)(resources.GetObject("grdDuplicates.TabIndex")));
			this.grdDuplicates.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																									   this.dataGridTableStyle1});
			this.grdDuplicates.Visible = ((bool)(resources.GetObject("grdDuplicates.Visible")));
			this.grdDuplicates.CurrentCellChanged += new System.EventHandler(this.grdDuplicates_CurrentCellChanged);
			// 
			// dsDuplicateFiles
			// 
			this.dsDuplicateFiles.DataSetName = "DuplicateFilesData";
			this.dsDuplicateFiles.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.AlternatingBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.dataGridTableStyle1.DataGrid = this.grdDuplicates;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.colDuplicates_FileName,
																												  this.colDuplicates_Cnt});
			this.dataGridTableStyle1.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dataGridTableStyle1.HeaderFont = ((System.Drawing.Font)(resources.GetObject("dataGridTableStyle1.HeaderFont")));
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "DuplicateFiles";
			this.dataGridTableStyle1.PreferredColumnWidth = ((int)(resources.GetObject("dataGridTableStyle1.PreferredColumnWidth")));
			this.dataGridTableStyle1.PreferredRowHeight = ((int)(resources.GetObject("dataGridTableStyle1.PreferredRowHeight")));
			this.dataGridTableStyle1.ReadOnly = true;
			this.dataGridTableStyle1.RowHeadersVisible = false;
			this.dataGridTableStyle1.RowHeaderWidth = ((int)(resources.GetObject("dataGridTableStyle1.RowHeaderWidth")));
			// 
			// colDuplicates_FileName
			// 
			this.colDuplicates_FileName.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("colDuplicates_FileName.Alignment")));
			this.colDuplicates_FileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.colDuplicates_FileName.Format = "";
			this.colDuplicates_FileName.FormatInfo = null;
			this.colDuplicates_FileName.HeaderText = resources.GetString("colDuplicates_FileName.HeaderText");
			this.colDuplicates_FileName.MappingName = resources.GetString("colDuplicates_FileName.MappingName");
			this.colDuplicates_FileName.NullText = resources.GetString("colDuplicates_FileName.NullText");
			this.colDuplicates_FileName.ReadOnly = true;
			this.colDuplicates_FileName.Width = ((int)(resources.GetObject("colDuplicates_FileName.Width")));
			// 
			// colDuplicates_Cnt
			// 
			this.colDuplicates_Cnt.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("colDuplicates_Cnt.Alignment")));
			this.colDuplicates_Cnt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.colDuplicates_Cnt.Format = "#,0";
			this.colDuplicates_Cnt.FormatInfo = null;
			this.colDuplicates_Cnt.HeaderText = resources.GetString("colDuplicates_Cnt.HeaderText");
			this.colDuplicates_Cnt.MappingName = resources.GetString("colDuplicates_Cnt.MappingName");
			this.colDuplicates_Cnt.NullText = resources.GetString("colDuplicates_Cnt.NullText");
			this.colDuplicates_Cnt.ReadOnly = true;
			this.colDuplicates_Cnt.Width = ((int)(resources.GetObject("colDuplicates_Cnt.Width")));
			// 
			// pnlOptions
			// 
			this.pnlOptions.AccessibleDescription = resources.GetString("pnlOptions.AccessibleDescription");
			this.pnlOptions.AccessibleName = resources.GetString("pnlOptions.AccessibleName");
			this.pnlOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlOptions.Anchor")));
			this.pnlOptions.AutoScroll = ((bool)(resources.GetObject("pnlOptions.AutoScroll")));
			this.pnlOptions.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlOptions.AutoScrollMargin")));
			this.pnlOptions.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlOptions.AutoScrollMinSize")));
			this.pnlOptions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlOptions.BackgroundImage")));
			this.pnlOptions.Controls.Add(this.chkIgnoreFileSizes);
			this.pnlOptions.Controls.Add(this.btnGo);
			this.pnlOptions.Controls.Add(this.cbxOwner);
			this.pnlOptions.Controls.Add(this.edtFilePattern);
			this.pnlOptions.Controls.Add(this.label1);
			this.pnlOptions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlOptions.Dock")));
			this.pnlOptions.Enabled = ((bool)(resources.GetObject("pnlOptions.Enabled")));
			this.pnlOptions.Font = ((System.Drawing.Font)(resources.GetObject("pnlOptions.Font")));
			this.pnlOptions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlOptions.ImeMode")));
			this.pnlOptions.Location = ((System.Drawing.Point)(resources.GetObject("pnlOptions.Location")));
			this.pnlOptions.Name = "pnlOptions";
			this.pnlOptions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlOptions.RightToLeft")));
			this.pnlOptions.Size = ((System.Drawing.Size)(resources.GetObject("pnlOptions.Size")));
			this.pnlOptions.TabIndex = ((int)(resources.GetObject("pnlOptions.TabIndex")));
			this.pnlOptions.Text = resources.GetString("pnlOptions.Text");
			this.pnlOptions.Visible = ((bool)(resources.GetObject("pnlOptions.Visible")));
			// 
			// chkIgnoreFileSizes
			// 
			this.chkIgnoreFileSizes.AccessibleDescription = resources.GetString("chkIgnoreFileSizes.AccessibleDescription");
			this.chkIgnoreFileSizes.AccessibleName = resources.GetString("chkIgnoreFileSizes.AccessibleName");
			this.chkIgnoreFileSizes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkIgnoreFileSizes.Anchor")));
			this.chkIgnoreFileSizes.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkIgnoreFileSizes.Appearance")));
			this.chkIgnoreFileSizes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkIgnoreFileSizes.BackgroundImage")));
			this.chkIgnoreFileSizes.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkIgnoreFileSizes.CheckAlign")));
			this.chkIgnoreFileSizes.Checked = true;
			this.chkIgnoreFileSizes.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkIgnoreFileSizes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkIgnoreFileSizes.Dock")));
			this.chkIgnoreFileSizes.Enabled = ((bool)(resources.GetObject("chkIgnoreFileSizes.Enabled")));
			this.chkIgnoreFileSizes.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkIgnoreFileSizes.FlatStyle")));
			this.chkIgnoreFileSizes.Font = ((System.Drawing.Font)(resources.GetObject("chkIgnoreFileSizes.Font")));
			this.chkIgnoreFileSizes.Image = ((System.Drawing.Image)(resources.GetObject("chkIgnoreFileSizes.Image")));
			this.chkIgnoreFileSizes.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkIgnoreFileSizes.ImageAlign")));
			this.chkIgnoreFileSizes.ImageIndex = ((int)(resources.GetObject("chkIgnoreFileSizes.ImageIndex")));
			this.chkIgnoreFileSizes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkIgnoreFileSizes.ImeMode")));
			this.chkIgnoreFileSizes.Location = ((System.Drawing.Point)(resources.GetObject("chkIgnoreFileSizes.Location")));
			this.chkIgnoreFileSizes.Name = "chkIgnoreFileSizes";
			this.chkIgnoreFileSizes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkIgnoreFileSizes.RightToLeft")));
			this.chkIgnoreFileSizes.Size = ((System.Drawing.Size)(resources.GetObject("chkIgnoreFileSizes.Size")));
			this.chkIgnoreFileSizes.TabIndex = ((int)(resources.GetObject("chkIgnoreFileSizes.TabIndex")));
			this.chkIgnoreFileSizes.Text = resources.GetString("chkIgnoreFileSizes.Text");
			this.chkIgnoreFileSizes.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkIgnoreFileSizes.TextAlign")));
			this.chkIgnoreFileSizes.Visible = ((bool)(resources.GetObject("chkIgnoreFileSizes.Visible")));
			// 
			// btnGo
			// 
			this.btnGo.AccessibleDescription = resources.GetString("btnGo.AccessibleDescription");
			this.btnGo.AccessibleName = resources.GetString("btnGo.AccessibleName");
			this.btnGo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnGo.Anchor")));
			this.btnGo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnGo.BackgroundImage")));
			this.btnGo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnGo.Dock")));
			this.btnGo.Enabled = ((bool)(resources.GetObject("btnGo.Enabled")));
			this.btnGo.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnGo.FlatStyle")));
			this.btnGo.Font = ((System.Drawing.Font)(resources.GetObject("btnGo.Font")));
			this.btnGo.Image = ((System.Drawing.Image)(resources.GetObject("btnGo.Image")));
			this.btnGo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnGo.ImageAlign")));
			this.btnGo.ImageIndex = ((int)(resources.GetObject("btnGo.ImageIndex")));
			this.btnGo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnGo.ImeMode")));
			this.btnGo.Location = ((System.Drawing.Point)(resources.GetObject("btnGo.Location")));
			this.btnGo.Name = "btnGo";
			this.btnGo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnGo.RightToLeft")));
			this.btnGo.Size = ((System.Drawing.Size)(resources.GetObject("btnGo.Size")));
			this.btnGo.TabIndex = ((int)(resources.GetObject("btnGo.TabIndex")));
			this.btnGo.Text = resources.GetString("btnGo.Text");
			this.btnGo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnGo.TextAlign")));
			this.btnGo.Visible = ((bool)(resources.GetObject("btnGo.Visible")));
			this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
			// 
			// cbxOwner
			// 
			this.cbxOwner.AccessibleDescription = resources.GetString("cbxOwner.AccessibleDescription");
			this.cbxOwner.AccessibleName = resources.GetString("cbxOwner.AccessibleName");
			this.cbxOwner.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbxOwner.Anchor")));
			this.cbxOwner.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbxOwner.BackgroundImage")));
			this.cbxOwner.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbxOwner.Dock")));
			this.cbxOwner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxOwner.Enabled = ((bool)(resources.GetObject("cbxOwner.Enabled")));
			this.cbxOwner.Font = ((System.Drawing.Font)(resources.GetObject("cbxOwner.Font")));
			this.cbxOwner.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbxOwner.ImeMode")));
			this.cbxOwner.IntegralHeight = ((bool)(resources.GetObject("cbxOwner.IntegralHeight")));
			this.cbxOwner.ItemHeight = ((int)(resources.GetObject("cbxOwner.ItemHeight")));
			this.cbxOwner.Items.AddRange(new object[] {
														  resources.GetString("cbxOwner.Items"),
														  resources.GetString("cbxOwner.Items1")});
			this.cbxOwner.Location = ((System.Drawing.Point)(resources.GetObject("cbxOwner.Location")));
			this.cbxOwner.MaxDropDownItems = ((int)(resources.GetObject("cbxOwner.MaxDropDownItems")));
			this.cbxOwner.MaxLength = ((int)(resources.GetObject("cbxOwner.MaxLength")));
			this.cbxOwner.Name = "cbxOwner";
			this.cbxOwner.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbxOwner.RightToLeft")));
			this.cbxOwner.Size = ((System.Drawing.Size)(resources.GetObject("cbxOwner.Size")));
			this.cbxOwner.TabIndex = ((int)(resources.GetObject("cbxOwner.TabIndex")));
			this.cbxOwner.Text = resources.GetString("cbxOwner.Text");
			this.cbxOwner.Visible = ((bool)(resources.GetObject("cbxOwner.Visible")));
			this.cbxOwner.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxOwner_KeyDown);
			// 
			// edtFilePattern
			// 
			this.edtFilePattern.AccessibleDescription = resources.GetString("edtFilePattern.AccessibleDescription");
			this.edtFilePattern.AccessibleName = resources.GetString("edtFilePattern.AccessibleName");
			this.edtFilePattern.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtFilePattern.Anchor")));
			this.edtFilePattern.AutoSize = ((bool)(resources.GetObject("edtFilePattern.AutoSize")));
			this.edtFilePattern.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtFilePattern.BackgroundImage")));
			this.edtFilePattern.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtFilePattern.Dock")));
			this.edtFilePattern.Enabled = ((bool)(resources.GetObject("edtFilePattern.Enabled")));
			this.edtFilePattern.Font = ((System.Drawing.Font)(resources.GetObject("edtFilePattern.Font")));
			this.edtFilePattern.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtFilePattern.ImeMode")));
			this.edtFilePattern.Location = ((System.Drawing.Point)(resources.GetObject("edtFilePattern.Location")));
			this.edtFilePattern.MaxLength = ((int)(resources.GetObject("edtFilePattern.MaxLength")));
			this.edtFilePattern.Multiline = ((bool)(resources.GetObject("edtFilePattern.Multiline")));
			this.edtFilePattern.Name = "edtFilePattern";
			this.edtFilePattern.PasswordChar = ((char)(resources.GetObject("edtFilePattern.PasswordChar")));
			this.edtFilePattern.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtFilePattern.RightToLeft")));
			this.edtFilePattern.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtFilePattern.ScrollBars")));
			this.edtFilePattern.Size = ((System.Drawing.Size)(resources.GetObject("edtFilePattern.Size")));
			this.edtFilePattern.TabIndex = ((int)(resources.GetObject("edtFilePattern.TabIndex")));
			this.edtFilePattern.Text = resources.GetString("edtFilePattern.Text");
			this.edtFilePattern.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtFilePattern.TextAlign")));
			this.edtFilePattern.Visible = ((bool)(resources.GetObject("edtFilePattern.Visible")));
			this.edtFilePattern.WordWrap = ((bool)(resources.GetObject("edtFilePattern.WordWrap")));
			this.edtFilePattern.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edtFilePattern_KeyDown);
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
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
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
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
			this.splitter1.Visible = ((bool)(resources.GetObject("splitter1.Visible")));
			// 
			// gbxDuplicateLocations
			// 
			this.gbxDuplicateLocations.AccessibleDescription = resources.GetString("gbxDuplicateLocations.AccessibleDescription");
			this.gbxDuplicateLocations.AccessibleName = resources.GetString("gbxDuplicateLocations.AccessibleName");
			this.gbxDuplicateLocations.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbxDuplicateLocations.Anchor")));
			this.gbxDuplicateLocations.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbxDuplicateLocations.BackgroundImage")));
			this.gbxDuplicateLocations.Controls.Add(this.grdFiles);
			this.gbxDuplicateLocations.Controls.Add(this.dataGrid1);
			this.gbxDuplicateLocations.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbxDuplicateLocations.Dock")));
			this.gbxDuplicateLocations.Enabled = ((bool)(resources.GetObject("gbxDuplicateLocations.Enabled")));
			this.gbxDuplicateLocations.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbxDuplicateLocations.Font = ((System.Drawing.Font)(resources.GetObject("gbxDuplicateLocations.Font")));
			this.gbxDuplicateLocations.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbxDuplicateLocations.ImeMode")));
			this.gbxDuplicateLocations.Location = ((System.Drawing.Point)(resources.GetObject("gbxDuplicateLocations.Location")));
			this.gbxDuplicateLocations.Name = "gbxDuplicateLocations";
			this.gbxDuplicateLocations.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbxDuplicateLocations.RightToLeft")));
			this.gbxDuplicateLocations.Size = ((System.Drawing.Size)(resources.GetObject("gbxDuplicateLocations.Size")));
			this.gbxDuplicateLocations.TabIndex = ((int)(resources.GetObject("gbxDuplicateLocations.TabIndex")));
			this.gbxDuplicateLocations.TabStop = false;
			this.gbxDuplicateLocations.Text = resources.GetString("gbxDuplicateLocations.Text");
			this.gbxDuplicateLocations.Visible = ((bool)(resources.GetObject("gbxDuplicateLocations.Visible")));
			// 
			// grdFiles
			// 
			this.grdFiles.AccessibleDescription = resources.GetString("grdFiles.AccessibleDescription");
			this.grdFiles.AccessibleName = resources.GetString("grdFiles.AccessibleName");
			this.grdFiles.AllowNavigation = false;
			this.grdFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdFiles.Anchor")));
			this.grdFiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdFiles.BackgroundImage")));
			this.grdFiles.CaptionFont = ((System.Drawing.Font)(resources.GetObject("grdFiles.CaptionFont")));
			this.grdFiles.CaptionText = resources.GetString("grdFiles.CaptionText");
			this.grdFiles.CaptionVisible = false;
			this.grdFiles.DataMember = "";
			this.grdFiles.DataSource = this.dsSearchResults.Results;
			this.grdFiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdFiles.Dock")));
			this.grdFiles.Enabled = ((bool)(resources.GetObject("grdFiles.Enabled")));
			this.grdFiles.Font = ((System.Drawing.Font)(resources.GetObject("grdFiles.Font")));
			this.grdFiles.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdFiles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdFiles.ImeMode")));
			this.grdFiles.Location = ((System.Drawing.Point)(resources.GetObject("grdFiles.Location")));
			this.grdFiles.Name = "grdFiles";
			this.grdFiles.ParentRowsVisible = false;
			this.grdFiles.ReadOnly = true;
			this.grdFiles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdFiles.RightToLeft")));
			this.grdFiles.RowHeadersVisible = false;
			this.grdFiles.Size = ((System.Drawing.Size)(resources.GetObject("grdFiles.Size")));
			this.grdFiles.TabIndex = ((int)(resources.GetObject("grdFiles.TabIndex")));
			this.grdFiles.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																								 this.dataGridTableStyle2});
			this.grdFiles.Visible = ((bool)(resources.GetObject("grdFiles.Visible")));
			this.grdFiles.CurrentCellChanged += new System.EventHandler(this.grdFiles_CurrentCellChanged);
			// 
			// dsSearchResults
			// 
			this.dsSearchResults.DataSetName = "SearchResults";
			this.dsSearchResults.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// dataGridTableStyle2
			// 
			this.dataGridTableStyle2.AlternatingBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.dataGridTableStyle2.DataGrid = this.grdFiles;
			this.dataGridTableStyle2.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												 this.colSearch_Disk,
																												 this.colSearch_FullFolder,
																												 this.colSearch_Size});
			this.dataGridTableStyle2.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dataGridTableStyle2.HeaderFont = ((System.Drawing.Font)(resources.GetObject("dataGridTableStyle2.HeaderFont")));
			this.dataGridTableStyle2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle2.MappingName = "Results";
			this.dataGridTableStyle2.PreferredColumnWidth = ((int)(resources.GetObject("dataGridTableStyle2.PreferredColumnWidth")));
			this.dataGridTableStyle2.PreferredRowHeight = ((int)(resources.GetObject("dataGridTableStyle2.PreferredRowHeight")));
			this.dataGridTableStyle2.ReadOnly = true;
			this.dataGridTableStyle2.RowHeadersVisible = false;
			this.dataGridTableStyle2.RowHeaderWidth = ((int)(resources.GetObject("dataGridTableStyle2.RowHeaderWidth")));
			// 
			// colSearch_Disk
			// 
			this.colSearch_Disk.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("colSearch_Disk.Alignment")));
			this.colSearch_Disk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.colSearch_Disk.Format = "";
			this.colSearch_Disk.FormatInfo = null;
			this.colSearch_Disk.HeaderText = resources.GetString("colSearch_Disk.HeaderText");
			this.colSearch_Disk.MappingName = resources.GetString("colSearch_Disk.MappingName");
			this.colSearch_Disk.NullText = resources.GetString("colSearch_Disk.NullText");
			this.colSearch_Disk.Width = ((int)(resources.GetObject("colSearch_Disk.Width")));
			// 
			// colSearch_FullFolder
			// 
			this.colSearch_FullFolder.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("colSearch_FullFolder.Alignment")));
			this.colSearch_FullFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.colSearch_FullFolder.Format = "";
			this.colSearch_FullFolder.FormatInfo = null;
			this.colSearch_FullFolder.HeaderText = resources.GetString("colSearch_FullFolder.HeaderText");
			this.colSearch_FullFolder.MappingName = resources.GetString("colSearch_FullFolder.MappingName");
			this.colSearch_FullFolder.NullText = resources.GetString("colSearch_FullFolder.NullText");
			this.colSearch_FullFolder.Width = ((int)(resources.GetObject("colSearch_FullFolder.Width")));
			// 
			// colSearch_Size
			// 
			this.colSearch_Size.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("colSearch_Size.Alignment")));
			this.colSearch_Size.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.colSearch_Size.Format = "#,0";
			this.colSearch_Size.FormatInfo = null;
			this.colSearch_Size.HeaderText = resources.GetString("colSearch_Size.HeaderText");
			this.colSearch_Size.MappingName = resources.GetString("colSearch_Size.MappingName");
			this.colSearch_Size.NullText = resources.GetString("colSearch_Size.NullText");
			this.colSearch_Size.ReadOnly = true;
			this.colSearch_Size.Width = ((int)(resources.GetObject("colSearch_Size.Width")));
			// 
			// dataGrid1
			// 
			this.dataGrid1.AccessibleDescription = resources.GetString("dataGrid1.AccessibleDescription");
			this.dataGrid1.AccessibleName = resources.GetString("dataGrid1.AccessibleName");
			this.dataGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("dataGrid1.Anchor")));
			this.dataGrid1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dataGrid1.BackgroundImage")));
			this.dataGrid1.CaptionFont = ((System.Drawing.Font)(resources.GetObject("dataGrid1.CaptionFont")));
			this.dataGrid1.CaptionText = resources.GetString("dataGrid1.CaptionText");
			this.dataGrid1.DataMember = "";
			this.dataGrid1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("dataGrid1.Dock")));
			this.dataGrid1.Enabled = ((bool)(resources.GetObject("dataGrid1.Enabled")));
			this.dataGrid1.Font = ((System.Drawing.Font)(resources.GetObject("dataGrid1.Font")));
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dataGrid1.ImeMode")));
			this.dataGrid1.Location = ((System.Drawing.Point)(resources.GetObject("dataGrid1.Location")));
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("dataGrid1.RightToLeft")));
			this.dataGrid1.Size = ((System.Drawing.Size)(resources.GetObject("dataGrid1.Size")));
			this.dataGrid1.TabIndex = ((int)(resources.GetObject("dataGrid1.TabIndex")));
			this.dataGrid1.Visible = ((bool)(resources.GetObject("dataGrid1.Visible")));
			// 
			// pnlSearchStats
			// 
			this.pnlSearchStats.AccessibleDescription = resources.GetString("pnlSearchStats.AccessibleDescription");
			this.pnlSearchStats.AccessibleName = resources.GetString("pnlSearchStats.AccessibleName");
			this.pnlSearchStats.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlSearchStats.Anchor")));
			this.pnlSearchStats.AutoScroll = ((bool)(resources.GetObject("pnlSearchStats.AutoScroll")));
			this.pnlSearchStats.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlSearchStats.AutoScrollMargin")));
			this.pnlSearchStats.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlSearchStats.AutoScrollMinSize")));
			this.pnlSearchStats.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlSearchStats.BackgroundImage")));
			this.pnlSearchStats.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlSearchStats.Controls.Add(this.lblSearchStats);
			this.pnlSearchStats.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlSearchStats.Dock")));
			this.pnlSearchStats.Enabled = ((bool)(resources.GetObject("pnlSearchStats.Enabled")));
			this.pnlSearchStats.Font = ((System.Drawing.Font)(resources.GetObject("pnlSearchStats.Font")));
			this.pnlSearchStats.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlSearchStats.ImeMode")));
			this.pnlSearchStats.Location = ((System.Drawing.Point)(resources.GetObject("pnlSearchStats.Location")));
			this.pnlSearchStats.Name = "pnlSearchStats";
			this.pnlSearchStats.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlSearchStats.RightToLeft")));
			this.pnlSearchStats.Size = ((System.Drawing.Size)(resources.GetObject("pnlSearchStats.Size")));
			this.pnlSearchStats.TabIndex = ((int)(resources.GetObject("pnlSearchStats.TabIndex")));
			this.pnlSearchStats.Text = resources.GetString("pnlSearchStats.Text");
			this.pnlSearchStats.Visible = ((bool)(resources.GetObject("pnlSearchStats.Visible")));
			// 
			// lblSearchStats
			// 
			this.lblSearchStats.AccessibleDescription = resources.GetString("lblSearchStats.AccessibleDescription");
			this.lblSearchStats.AccessibleName = resources.GetString("lblSearchStats.AccessibleName");
			this.lblSearchStats.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSearchStats.Anchor")));
			this.lblSearchStats.AutoSize = ((bool)(resources.GetObject("lblSearchStats.AutoSize")));
			this.lblSearchStats.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSearchStats.Dock")));
			this.lblSearchStats.Enabled = ((bool)(resources.GetObject("lblSearchStats.Enabled")));
			this.lblSearchStats.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSearchStats.Font = ((System.Drawing.Font)(resources.GetObject("lblSearchStats.Font")));
			this.lblSearchStats.Image = ((System.Drawing.Image)(resources.GetObject("lblSearchStats.Image")));
			this.lblSearchStats.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSearchStats.ImageAlign")));
			this.lblSearchStats.ImageIndex = ((int)(resources.GetObject("lblSearchStats.ImageIndex")));
			this.lblSearchStats.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSearchStats.ImeMode")));
			this.lblSearchStats.Location = ((System.Drawing.Point)(resources.GetObject("lblSearchStats.Location")));
			this.lblSearchStats.Name = "lblSearchStats";
			this.lblSearchStats.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSearchStats.RightToLeft")));
			this.lblSearchStats.Size = ((System.Drawing.Size)(resources.GetObject("lblSearchStats.Size")));
			this.lblSearchStats.TabIndex = ((int)(resources.GetObject("lblSearchStats.TabIndex")));
			this.lblSearchStats.Text = resources.GetString("lblSearchStats.Text");
			this.lblSearchStats.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSearchStats.TextAlign")));
			this.lblSearchStats.Visible = ((bool)(resources.GetObject("lblSearchStats.Visible")));
			// 
			// ctlDuplicateFiles
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.gbxDuplicateLocations);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.gbxDuplicateList);
			this.Controls.Add(this.pnlOptions);
			this.Controls.Add(this.pnlSearchStats);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ctlDuplicateFiles";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.ctlDuplicateFiles_Load);
			this.gbxDuplicateList.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdDuplicates)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsDuplicateFiles)).EndInit();
			this.pnlOptions.ResumeLayout(false);
			this.gbxDuplicateLocations.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdFiles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsSearchResults)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.pnlSearchStats.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// DataAccessor object to access applications datastore
		/// </summary>
		public IDataAccessor DataAccessor
		{
			get
			{
				return accessor;
			}

			set
			{
				// Assigning any value, even the same accessor again, runs Clear below and so
				// resets the pattern to the all-files mask.
				accessor = value;

				// Clear runs before the capabilities are read so results from the previous
				// accessor are never shown with the new one.
				Clear();

				// update accessorCaps
				if ( DataAccessor != null )
					accessorCaps = DataAccessor.Capabilities;
				else
					accessorCaps = DataAccessorCaps.caNone;

				// Controls are updated after accessorCaps so they reflect the new accessor.
				CheckControls();
			}
		}

		/// <summary>
		/// Indicates if user has logged in
		/// </summary>
		private bool IsLoggedIn
		{
			get
			{
				// Both parts are needed: the accessor and a user in the shared DataCache; either
				// missing counts as not logged in.
				return ( DataAccessor != null && DataCache.Cache.LoggedInUser != null );
			}
		}

		/// <summary>
		/// UserID of logged in user, 0 else
		/// </summary>
		private int UserID
		{
			get
			{
				// 0 is returned when nobody is logged in; passed to the search it would mean all
				// users.
				return ( IsLoggedIn ? DataCache.Cache.LoggedInUser.UserID : 0 );
			}
		}

		/// <summary>
		/// Updates controls depending on application state
		/// </summary>
		public void CheckControls()
		{
			// Searching needs both a logged-in user and the caCanSearch flag of the accessor.
			bool canSearch = IsLoggedIn && ( ( accessorCaps & DataAccessorCaps.caCanSearch ) == DataAccessorCaps.caCanSearch );
			// Choosing all users needs search ability plus the administrator role.
			bool searchAllUsers = canSearch && MiscFunc.IsUserInAdminRole;

			btnGo.			Enabled = canSearch;
			edtFilePattern.	Enabled = canSearch;
			// Index 1 of the owner box is read elsewhere as "all users" (user ID 0), so only
			// administrators can reach it.
			cbxOwner.		Enabled = searchAllUsers;
			
			// A disabled owner box is reset to the first entry so a non-administrator can never
			// keep the all-users choice.
			if ( !cbxOwner.Enabled ) cbxOwner.SelectedIndex = 0;

			chkIgnoreFileSizes.Enabled = canSearch;

			// One chained assignment enables or disables both group boxes and the splitter
			// together.
			gbxDuplicateList.Enabled = gbxDuplicateLocations.Enabled = splitter1.Enabled = canSearch;
		}

		/// <summary>
		/// Searches the database for duplicate files matching the file pattern.
		/// </summary>
		private void btnGo_Click(object sender, System.EventArgs e)
		{
			// Old results are cleared before the accessor check, so the grid is empty even when no
			// accessor is set.
			dsDuplicateFiles.Clear();
			lblSearchStats.Text = string.Empty;
			// forget the selected duplicate file, so a new search with another owner loads its locations again
			curFileName = string.Empty;

			// With no accessor nothing else happens; the grid and the statistics label stay empty.
			if ( DataAccessor != null )
			{
				this.Cursor = Cursors.WaitCursor;
				try
				{
					// The resource string takes the typed pattern as its placeholder, so the label
					// shows what is being searched.
					lblSearchStats.Text = string.Format( UserConfig.Resources.GetString( "searchDuplicatesStats.Searching" ), edtFilePattern.Text );
					// Refresh paints the label now, since the search below blocks the UI thread
					// before the next paint.
					lblSearchStats.Refresh();

					// retrieve ID of currently logged in user
					int userID = UserID;

					// search files of all users if requested
					if ( cbxOwner.Enabled && cbxOwner.SelectedIndex == 1 ) userID = 0;

					// Mono's DataGrid fails while its bound table is filled, so the grid is unbound meanwhile.
					grdDuplicates.DataSource = null;
					// userID is 0 for all users, otherwise the logged-in user's ID; the pattern
					// text is passed exactly as typed.
					ErrorCodes errorCode = DataAccessor.FindDuplicateFiles( userID, edtFilePattern.Text,
						chkIgnoreFileSizes.Checked, ref dsDuplicateFiles );
					grdDuplicates.DataSource = dsDuplicateFiles.DuplicateFiles;
					// NotFound shows an information box, Success needs nothing, and any other code
					// shows the accessor's LastError.
					switch ( errorCode )
					{
						// inform user if no duplicate files were found
						case ErrorCodes.NotFound:
							MiscFunc.ShowInfo( null, UserConfig.Resources.GetString( "searchTabs.NoDuplicateFiles" ), false );
							break;

						case ErrorCodes.Success:
							break;

						default:
							MiscFunc.ShowError( null, DataAccessor.LastError, false );
							break;
					}

					// Called directly so the locations grid follows the first row of the new
					// result without waiting for a cell change; with no rows it clears the
					// locations.
					grdDuplicates_CurrentCellChanged( grdDuplicates, EventArgs.Empty );
				}
				finally 
				{
					// The cursor is restored in finally, so an exception from the search does not
					// leave the wait cursor showing.
					this.Cursor = Cursors.Default;
					// Runs in finally so the count replaces the "searching" text even if the
					// search throws.
					lblSearchStats.Text = ( dsDuplicateFiles == null ? string.Empty :
						string.Format( UserConfig.Resources.GetString( "searchDuplicatesStats.FoundCount" ), dsDuplicateFiles.DuplicateFiles.Count ) );
				}
			}
		}

		/// <summary>
		/// Loads all locations of the selected duplicate file
		/// </summary>
		private void grdDuplicates_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// Mono's empty grid reports row 0, so the row is checked against the view too.
			if ( ( sender as DataGrid ).CurrentRowIndex > -1 && ( sender as DataGrid ).CurrentRowIndex < dsDuplicateFiles.DuplicateFiles.DefaultView.Count )
			{
				// make sure grid shows selection bar
				if ( !( sender as DataGrid ).IsSelected( ( sender as DataGrid ).CurrentRowIndex ) )
					( sender as DataGrid ).Select( ( sender as DataGrid ).CurrentRowIndex );

				// retrieve current row of data
				DuplicateFilesData.DuplicateFile curRow = (DuplicateFilesData.DuplicateFile)
					dsDuplicateFiles.DuplicateFiles.DefaultView[ ( sender as DataGrid ).CurrentRowIndex ].Row;

				// If the user has logged out meanwhile, the else branch clears the locations but
				// keeps curFileName, so the caption still names the last file.
				if ( IsLoggedIn && curRow != null )
				{
					// retrieve name and size of the current duplicate file
					string	fileName = curRow.Name;
					// An unparsable or missing size becomes -1, which later disables the size
					// filter.
					long	fileSize = MiscFunc.Str2LongDef( curRow.FileSize, -1 );

					// check if current duplicate file has changed, update file locations if so
					if ( fileName != curFileName || fileSize != curFileSize )
					{
						// Old locations are removed first so rows for the previous name never mix
						// with the new ones.
						dsSearchResults.Clear();

						// Stored before the search, so the same name and size selected again later
						// are not searched a second time. For example, moving from a.txt of 100
						// bytes to a.txt of 200 bytes reloads, because the size differs.
						curFileName = fileName;
						curFileSize = fileSize;

						// retrieve new list of files with same name from the database
						grdFiles.DataSource = null;
						// The owner rule matches btnGo_Click: 0 when the enabled owner box is on
						// index 1, otherwise the current UserID.
						ErrorCodes errorCode = DataAccessor.Search( SearchSource.FilesOnly, SearchType.ExactMatch, fileName,
							( cbxOwner.Enabled && cbxOwner.SelectedIndex == 1 ) ? 0 : UserID, 0, ref dsSearchResults );
						FileFilterEventArgs args = null;
						switch ( errorCode )
						{
							// ignore if no files were found
							case ErrorCodes.NotFound:
								break;

							// ecIndexing is handled like Success, so whatever results were returned
							// are still filtered and shown.
							case ErrorCodes.ecIndexing:
							// The filter loop counts down from the last row, so a Delete that
							// removes a row outright does not shift the rows still to be visited.
							// For a 2048-byte file and rows of 2048, 4096 and 2048 bytes, only the
							// 4096-byte row is deleted.
							case ErrorCodes.Success:
								// remove unwanted rows from result data set
								for ( int counter = dsSearchResults.Results.Rows.Count - 1; counter >= 0; counter-- )
								{
									// A size of -1 means the selected row's size string could not
									// be parsed (size was ignored in the search), so every
									// same-named file is kept; otherwise rows whose size differs
									// are dropped.
									if ( fileSize > -1 && dsSearchResults.Results[ counter ].FileSize != fileSize )
										dsSearchResults.Results[ counter ].Delete();
									else
									{
										// Each row that passes the size check is offered to
										// SearchFileFilter handlers, which may set IgnoreRow to
										// hide it.
										args = new FileFilterEventArgs( dsSearchResults.Results[ counter ], false );
										DoSearchFileFilter( args );
										if ( args.IgnoreRow )
											dsSearchResults.Results[ counter ].Delete();
									}
								}

								// AcceptChanges to remove deleted rows from the result data set
								dsSearchResults.AcceptChanges();
								// After AcceptChanges the deleted rows are gone, so
								// DefaultView.Count matches what the grid shows.
								break;

							default:
								// On an error dsSearchResults stays as the accessor left it after
								// the Clear above; it is still bound and shown below.
								MiscFunc.ShowError( null, DataAccessor.LastError, false );
								break;
						}
						// Rebinding only after filtering means the grid never shows rows that are
						// about to be deleted.
						grdFiles.DataSource = dsSearchResults.Results;
						// Called directly so the first remaining location is selected and, if its
						// FileID is new, SelectedFileChanged is raised without any user click.
						grdFiles_CurrentCellChanged( grdFiles, EventArgs.Empty );
					}
				}
				else
					dsSearchResults.Clear();
			}
			else
				dsSearchResults.Clear();

			// update group box caption
			gbxDuplicateLocations.Text = string.Format( UserConfig.Resources.GetString( "searchTabs.FileLocationsTitle" ), curFileName );
		}

		/// <summary>
		/// Start a new search if ENTER key is pressed in the edtFilePattern TextBox
		/// </summary>
		private void edtFilePattern_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Goes through the button, so the search runs through btnGo_Click just as a mouse
			// click would.
			if ( e.KeyCode == Keys.Enter ) btnGo.PerformClick();
		}

		/// <summary>
		/// Start a new search if ENTER key is pressed in the cbxOwner ComboBox
		/// </summary>
		private void cbxOwner_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Same Enter handling as the pattern box, so a changed owner choice can be searched
			// from the keyboard.
			if ( e.KeyCode == Keys.Enter ) btnGo.PerformClick();
		}

		/// <summary>
		/// Notify parent classes that a new file has been selected
		/// </summary>
		private void grdFiles_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// This uses the same range guard as the duplicates grid. CurrentRowIndex is read
			// against the filtered default view, so it stays inside the rows actually shown.
			if ( ( sender as DataGrid ).CurrentRowIndex > -1 && ( sender as DataGrid ).CurrentRowIndex < dsSearchResults.Results.DefaultView.Count )
			{
				// make sure grid shows selection bar
				if ( !( sender as DataGrid ).IsSelected( ( sender as DataGrid ).CurrentRowIndex ) )
					( sender as DataGrid ).Select( ( sender as DataGrid ).CurrentRowIndex );

				// retrieve correct (filtered) row of data
				SearchResults.Result curRow = (SearchResults.Result)
					dsSearchResults.Results.DefaultView[ ( sender as DataGrid ).CurrentRowIndex ].Row;
		
				// notify other classes if a new file was selected
				if ( curRow.FileID != curFileID )
				{
					// curFileID is not reset by Clear, so selecting the same FileID after a new
					// search raises no event.
					curFileID = curRow.FileID;

					// The event carries the row itself; handlers read the disk, folder and other
					// columns from it.
					FileChangedEventArgs args = new FileChangedEventArgs( curRow );
					DoSelectedFileChanged( args );
				}
			}
		}

		/// <summary>
		/// Clears all databinding of the current form
		/// </summary>
		public void Clear()
		{
			// The pattern box goes back to AllFilesMask, so the next search without typing matches
			// every file name.
			edtFilePattern.		Text = AllFilesMask;
			dsDuplicateFiles.	Clear();
			dsSearchResults.	Clear();
			// An empty label shows that no search result is present, as after the DataAccessor
			// setter.
			lblSearchStats.		Text = string.Empty;

			// forget the selected duplicate file so its locations are loaded again
			curFileName = string.Empty;
			// Int64.MinValue is never produced by the -1 default of Str2LongDef, so the next
			// selection always counts as a change and its locations are loaded.
			curFileSize = Int64.MinValue;
		}

		/// <summary>
		/// The owner box starts on the current user's catalogue, and the application appearance is
		/// applied once the control is loaded.
		/// </summary>
		private void ctlDuplicateFiles_Load(object sender, System.EventArgs e)
		{
			// set correct search display mode index
			cbxOwner.SelectedIndex = 0;
			// Mono's DataGrid starts editing row 0 on entering an empty grid whose view allows new rows, and fails.
			dsDuplicateFiles.DuplicateFiles.DefaultView.AllowNew = dsSearchResults.Results.DefaultView.AllowNew = false;

			// update user interface
			UserConfig.AppearanceSettings.ApplyAppearance( this );
		}
	}
}
