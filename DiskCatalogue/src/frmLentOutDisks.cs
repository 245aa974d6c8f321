/*
 * Shows a modal list of lent-out disks, built by joining the lending assignments in the shared
 * contacts cache with the disks data passed to the constructor. Callers use ShowDialog(owner,
 * closeIfNoData), which reports an empty cache and may return Ignore before the form opens. On
 * load the rows are copied into a local read-only table bound to the grid, and the grid's current
 * row, resolved through the binding's DataView, drives the take-back and details actions. Both
 * actions change the shared contacts data, save it through the accessor and call RejectChanges if
 * the save fails; CheckControls refreshes the buttons after each step.
 */
namespace DiskCatalogue
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.Resources;
	using System.Security.Permissions;
	using DiskCatalogue.Common;

	/// <summary>
	/// Summary description for frmLentOutDisks.
	/// </summary>
	public class frmLentOutDisks : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnDetails;
		private System.Windows.Forms.Button btnTakeBack;
		private System.Windows.Forms.GroupBox gbxMain;
		private System.Windows.Forms.DataGrid grdDisks;
		/// <summary>
		/// DiskID is the int primary key of the local table; together with ContactID it locates the
		/// lending assignment in the contacts cache.
		/// </summary>
		private System.Data.DataColumn colDiskID;
		private System.Data.DataColumn colDiskLabel;
		private System.Data.DataColumn colContactID;
		private System.Data.DataColumn colContactName;
		private System.Data.DataColumn colLendDate;
		private System.Data.DataSet dsLentDisks;
		private System.Data.DataTable tblLentDisks;
		private System.Windows.Forms.DataGridTableStyle tsLentDisks;
		private DiskCatalogue.Controls.DataGridLabelColumn dgcDiskLabel;
		private DiskCatalogue.Controls.DataGridLabelColumn dgcContactName;
		private DiskCatalogue.Controls.DataGridLabelColumn dgcLendDate;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Saves the contacts data; when null, take-back does nothing and the details action skips
		/// saving.
		/// </summary>
		private DiskCatalogue.Common.IDataAccessor accessor = null;
		/// <summary>
		/// Looked up by DiskID to fill disk labels on load and to find the disk for the details
		/// dialog.
		/// </summary>
		private DiskCatalogue.Common.DisksData disks = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="frmLentOutDisks"/> class, using the
		/// specified data accessor and disks data.
		/// </summary>
		/// <param name="accessor">The data accessor that shall be used in operation; MAY NOT BE null.</param>
		/// <param name="disks">The disks data; MAY NOT BE null.</param>
		public frmLentOutDisks(IDataAccessor accessor, DisksData disks)
		{
			InitializeComponent();
			this.accessor = accessor;
			this.disks = disks;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmLentOutDisks));
			this.btnHelp = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnDetails = new System.Windows.Forms.Button();
			this.btnTakeBack = new System.Windows.Forms.Button();
			this.gbxMain = new System.Windows.Forms.GroupBox();
			this.grdDisks = new System.Windows.Forms.DataGrid();
			this.dsLentDisks = new System.Data.DataSet();
			this.tblLentDisks = new System.Data.DataTable();
			this.colDiskID = new System.Data.DataColumn();
			this.colDiskLabel = new System.Data.DataColumn();
			this.colContactID = new System.Data.DataColumn();
			this.colContactName = new System.Data.DataColumn();
			this.colLendDate = new System.Data.DataColumn();
			this.tsLentDisks = new System.Windows.Forms.DataGridTableStyle();
			this.dgcDiskLabel = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.dgcContactName = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.dgcLendDate = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.gbxMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdDisks)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsLentDisks)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tblLentDisks)).BeginInit();
			this.SuspendLayout();
			// 
			// btnHelp
			// 
			this.btnHelp.AccessibleDescription = resources.GetString("btnHelp.AccessibleDescription");
			this.btnHelp.AccessibleName = resources.GetString("btnHelp.AccessibleName");
			this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnHelp.Anchor")));
			this.btnHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnHelp.BackgroundImage")));
			this.btnHelp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnHelp.Dock")));
			this.btnHelp.Enabled = ((bool)(resources.GetObject("btnHelp.Enabled")));
			this.btnHelp.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnHelp.FlatStyle")));
			this.btnHelp.Font = ((System.Drawing.Font)(resources.GetObject("btnHelp.Font")));
			this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.Image")));
			this.btnHelp.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnHelp.ImageAlign")));
			this.btnHelp.ImageIndex = ((int)(resources.GetObject("btnHelp.ImageIndex")));
			this.btnHelp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnHelp.ImeMode")));
			this.btnHelp.Location = ((System.Drawing.Point)(resources.GetObject("btnHelp.Location")));
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnHelp.RightToLeft")));
			this.btnHelp.Size = ((System.Drawing.Size)(resources.GetObject("btnHelp.Size")));
			this.btnHelp.TabIndex = ((int)(resources.GetObject("btnHelp.TabIndex")));
			this.btnHelp.Text = resources.GetString("btnHelp.Text");
			this.btnHelp.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnHelp.TextAlign")));
			this.btnHelp.Visible = ((bool)(resources.GetObject("btnHelp.Visible")));
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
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
			this.btnClose.Visible = ((bool)(resources.GetObject("btnClose.Visible")));
			// 
			// btnDetails
			// 
			this.btnDetails.AccessibleDescription = resources.GetString("btnDetails.AccessibleDescription");
			this.btnDetails.AccessibleName = resources.GetString("btnDetails.AccessibleName");
			this.btnDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnDetails.Anchor")));
			this.btnDetails.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDetails.BackgroundImage")));
			this.btnDetails.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnDetails.Dock")));
			this.btnDetails.Enabled = ((bool)(resources.GetObject("btnDetails.Enabled")));
			this.btnDetails.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnDetails.FlatStyle")));
			this.btnDetails.Font = ((System.Drawing.Font)(resources.GetObject("btnDetails.Font")));
			this.btnDetails.Image = ((System.Drawing.Image)(resources.GetObject("btnDetails.Image")));
			this.btnDetails.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDetails.ImageAlign")));
			this.btnDetails.ImageIndex = ((int)(resources.GetObject("btnDetails.ImageIndex")));
			this.btnDetails.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnDetails.ImeMode")));
			this.btnDetails.Location = ((System.Drawing.Point)(resources.GetObject("btnDetails.Location")));
			this.btnDetails.Name = "btnDetails";
			this.btnDetails.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnDetails.RightToLeft")));
			this.btnDetails.Size = ((System.Drawing.Size)(resources.GetObject("btnDetails.Size")));
			this.btnDetails.TabIndex = ((int)(resources.GetObject("btnDetails.TabIndex")));
			this.btnDetails.Text = resources.GetString("btnDetails.Text");
			this.btnDetails.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDetails.TextAlign")));
			this.btnDetails.Visible = ((bool)(resources.GetObject("btnDetails.Visible")));
			this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
			// 
			// btnTakeBack
			// 
			this.btnTakeBack.AccessibleDescription = resources.GetString("btnTakeBack.AccessibleDescription");
			this.btnTakeBack.AccessibleName = resources.GetString("btnTakeBack.AccessibleName");
			this.btnTakeBack.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnTakeBack.Anchor")));
			this.btnTakeBack.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnTakeBack.BackgroundImage")));
			this.btnTakeBack.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnTakeBack.Dock")));
			this.btnTakeBack.Enabled = ((bool)(resources.GetObject("btnTakeBack.Enabled")));
			this.btnTakeBack.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnTakeBack.FlatStyle")));
			this.btnTakeBack.Font = ((System.Drawing.Font)(resources.GetObject("btnTakeBack.Font")));
			this.btnTakeBack.Image = ((System.Drawing.Image)(resources.GetObject("btnTakeBack.Image")));
			this.btnTakeBack.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnTakeBack.ImageAlign")));
			this.btnTakeBack.ImageIndex = ((int)(resources.GetObject("btnTakeBack.ImageIndex")));
			this.btnTakeBack.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnTakeBack.ImeMode")));
			this.btnTakeBack.Location = ((System.Drawing.Point)(resources.GetObject("btnTakeBack.Location")));
			this.btnTakeBack.Name = "btnTakeBack";
			this.btnTakeBack.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnTakeBack.RightToLeft")));
			this.btnTakeBack.Size = ((System.Drawing.Size)(resources.GetObject("btnTakeBack.Size")));
			this.btnTakeBack.TabIndex = ((int)(resources.GetObject("btnTakeBack.TabIndex")));
			this.btnTakeBack.Text = resources.GetString("btnTakeBack.Text");
			this.btnTakeBack.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnTakeBack.TextAlign")));
			this.btnTakeBack.Visible = ((bool)(resources.GetObject("btnTakeBack.Visible")));
			this.btnTakeBack.Click += new System.EventHandler(this.btnTakeBack_Click);
			// 
			// gbxMain
			// 
			this.gbxMain.AccessibleDescription = resources.GetString("gbxMain.AccessibleDescription");
			this.gbxMain.AccessibleName = resources.GetString("gbxMain.AccessibleName");
			this.gbxMain.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbxMain.Anchor")));
			this.gbxMain.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbxMain.BackgroundImage")));
			this.gbxMain.Controls.Add(this.grdDisks);
			this.gbxMain.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbxMain.Dock")));
			this.gbxMain.Enabled = ((bool)(resources.GetObject("gbxMain.Enabled")));
			this.gbxMain.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gbxMain.Font = ((System.Drawing.Font)(resources.GetObject("gbxMain.Font")));
			this.gbxMain.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbxMain.ImeMode")));
			this.gbxMain.Location = ((System.Drawing.Point)(resources.GetObject("gbxMain.Location")));
			this.gbxMain.Name = "gbxMain";
			this.gbxMain.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbxMain.RightToLeft")));
			this.gbxMain.Size = ((System.Drawing.Size)(resources.GetObject("gbxMain.Size")));
			this.gbxMain.TabIndex = ((int)(resources.GetObject("gbxMain.TabIndex")));
			this.gbxMain.TabStop = false;
			this.gbxMain.Text = resources.GetString("gbxMain.Text");
			this.gbxMain.Visible = ((bool)(resources.GetObject("gbxMain.Visible")));
			// 
			// grdDisks
			// 
			this.grdDisks.AccessibleDescription = resources.GetString("grdDisks.AccessibleDescription");
			this.grdDisks.AccessibleName = resources.GetString("grdDisks.AccessibleName");
			this.grdDisks.AllowNavigation = false;
			this.grdDisks.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.grdDisks.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdDisks.Anchor")));
			this.grdDisks.BackgroundColor = System.Drawing.SystemColors.Window;
			this.grdDisks.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdDisks.BackgroundImage")));
			this.grdDisks.CaptionFont = ((System.Drawing.Font)(resources.GetObject("grdDisks.CaptionFont")));
			this.grdDisks.CaptionText = resources.GetString("grdDisks.CaptionText");
			this.grdDisks.CaptionVisible = false;
			this.grdDisks.DataMember = "LentDisks";
			this.grdDisks.DataSource = this.dsLentDisks;
			this.grdDisks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdDisks.Dock")));
			this.grdDisks.Enabled = ((bool)(resources.GetObject("grdDisks.Enabled")));
			this.grdDisks.Font = ((System.Drawing.Font)(resources.GetObject("grdDisks.Font")));
			this.grdDisks.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.grdDisks.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdDisks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdDisks.ImeMode")));
			this.grdDisks.Location = ((System.Drawing.Point)(resources.GetObject("grdDisks.Location")));
			this.grdDisks.Name = "grdDisks";
			this.grdDisks.ParentRowsVisible = false;
			this.grdDisks.ReadOnly = true;
			this.grdDisks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdDisks.RightToLeft")));
			this.grdDisks.Size = ((System.Drawing.Size)(resources.GetObject("grdDisks.Size")));
			this.grdDisks.TabIndex = ((int)(resources.GetObject("grdDisks.TabIndex")));
			this.grdDisks.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {this.tsLentDisks});
			this.grdDisks.Visible = ((bool)(resources.GetObject("grdDisks.Visible")));
			this.grdDisks.CurrentCellChanged += new System.EventHandler(this.grdDisks_CurrentCellChanged);
			// 
			// dsLentDisks
			// 
			this.dsLentDisks.DataSetName = "NewDataSet";
			this.dsLentDisks.Locale = new System.Globalization.CultureInfo("en-US");
			this.dsLentDisks.Tables.AddRange(new System.Data.DataTable[] {
																			 this.tblLentDisks});
			// 
			// tblLentDisks
			// 
			this.tblLentDisks.Columns.AddRange(new System.Data.DataColumn[] {
																				this.colDiskID,
																				this.colDiskLabel,
																				this.colContactID,
																				this.colContactName,
																				this.colLendDate});
			this.tblLentDisks.Constraints.AddRange(new System.Data.Constraint[] {
																					new System.Data.UniqueConstraint("Constraint1", new string[] {
																																					 "DiskID"}, true)});
			this.tblLentDisks.Namespace = "http://diskcatalogue.example/LentDisks.xsd";
			this.tblLentDisks.PrimaryKey = new System.Data.DataColumn[] {
																			this.colDiskID};
			this.tblLentDisks.TableName = "LentDisks";
			// 
			// colDiskID
			// 
			this.colDiskID.AllowDBNull = false;
			this.colDiskID.ColumnName = "DiskID";
			this.colDiskID.DataType = typeof(int);
			// 
			// colDiskLabel
			// 
			this.colDiskLabel.ColumnName = "DiskLabel";
			// 
			// colContactID
			// 
			this.colContactID.AllowDBNull = false;
			this.colContactID.ColumnName = "ContactID";
			this.colContactID.DataType = typeof(int);
			// 
			// colContactName
			// 
			this.colContactName.ColumnName = "ContactName";
			// 
			// colLendDate
			// 
			this.colLendDate.ColumnName = "LendDate";
			this.colLendDate.DataType = typeof(System.DateTime);
			// 
			// tsLentDisks
			// 
			this.tsLentDisks.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.tsLentDisks.ColumnHeadersVisible = true;
			this.tsLentDisks.DataGrid = this.grdDisks;
			this.tsLentDisks.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																										   this.dgcDiskLabel,
																										   this.dgcContactName,
																										   this.dgcLendDate});
			this.tsLentDisks.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.tsLentDisks.HeaderFont = ((System.Drawing.Font)(resources.GetObject("tsLentDisks.HeaderFont")));
			this.tsLentDisks.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.tsLentDisks.MappingName = "LentDisks";
			this.tsLentDisks.PreferredColumnWidth = ((int)(resources.GetObject("tsLentDisks.PreferredColumnWidth")));
			this.tsLentDisks.PreferredRowHeight = ((int)(resources.GetObject("tsLentDisks.PreferredRowHeight")));
			this.tsLentDisks.ReadOnly = true;
			this.tsLentDisks.RowHeadersVisible = false;
			this.tsLentDisks.RowHeaderWidth = ((int)(resources.GetObject("tsLentDisks.RowHeaderWidth")));
			// 
			// dgcDiskLabel
			// 
			this.dgcDiskLabel.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("dgcDiskLabel.Alignment")));
			this.dgcDiskLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.dgcDiskLabel.Format = "";
			this.dgcDiskLabel.FormatInfo = null;
			this.dgcDiskLabel.HeaderText = resources.GetString("dgcDiskLabel.HeaderText");
			this.dgcDiskLabel.MappingName = resources.GetString("dgcDiskLabel.MappingName");
			this.dgcDiskLabel.NullText = resources.GetString("dgcDiskLabel.NullText");
			this.dgcDiskLabel.ReadOnly = true;
			this.dgcDiskLabel.Width = ((int)(resources.GetObject("dgcDiskLabel.Width")));
			// 
			// dgcContactName
			// 
			this.dgcContactName.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("dgcContactName.Alignment")));
			this.dgcContactName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.dgcContactName.Format = "";
			this.dgcContactName.FormatInfo = null;
			this.dgcContactName.HeaderText = resources.GetString("dgcContactName.HeaderText");
			this.dgcContactName.MappingName = resources.GetString("dgcContactName.MappingName");
			this.dgcContactName.NullText = resources.GetString("dgcContactName.NullText");
			this.dgcContactName.ReadOnly = true;
			this.dgcContactName.Width = ((int)(resources.GetObject("dgcContactName.Width")));
			// 
			// dgcLendDate
			// 
			this.dgcLendDate.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("dgcLendDate.Alignment")));
			this.dgcLendDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.dgcLendDate.Format = "";
			this.dgcLendDate.FormatInfo = null;
			this.dgcLendDate.HeaderText = resources.GetString("dgcLendDate.HeaderText");
			this.dgcLendDate.MappingName = resources.GetString("dgcLendDate.MappingName");
			this.dgcLendDate.NullText = resources.GetString("dgcLendDate.NullText");
			this.dgcLendDate.ReadOnly = true;
			this.dgcLendDate.Width = ((int)(resources.GetObject("dgcLendDate.Width")));
			// 
			// frmLentOutDisks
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
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnDetails);
			this.Controls.Add(this.btnTakeBack);
			this.Controls.Add(this.gbxMain);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmLentOutDisks";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.frmLentOutDisks_Load);
			this.gbxMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdDisks)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsLentDisks)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tblLentDisks)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Shows this dialog modally, regulating result with specified number of lent-out disks.
		/// </summary>
		/// <param name="owner">The object that owns this window.</param>
		/// <param name="closeIfNoData">Indicates whether modal result should be <b>Ignore</b> if no lent-out disks are available.</param>
		/// <returns>One of <see cref="DialogResult"/> values.</returns>
		public DialogResult ShowDialog(IWin32Window owner, bool closeIfNoData)
		{
			// A missing contacts cache is treated the same as having no lending assignments.
			ContactsData cnt = DataCache.Cache.UserContacts;
			if( cnt == null || cnt.LendDiskAssignments.Rows.Count == 0 )
			{
				MiscFunc.ShowInfo( this, UserConfig.Resources.GetString( @"messages.NoLentOutDisks" ), false );
				// When closeIfNoData is false, the dialog still opens after the message, with an
				// empty list.
				if( closeIfNoData )	return DialogResult.Ignore;
			}

			// Reached when assignments exist or closeIfNoData is false; the close button is both
			// CancelButton and a Cancel result, so closing it returns Cancel.
			return base.ShowDialog( owner );
		}

		#region Data Manipulation Logic

		/// <summary>
		/// Called after load, after each current-cell change and after each action, so the buttons
		/// follow the row count, for example turning off once the last row is taken back.
		/// </summary>
		private void CheckControls()
		{
			// Both actions need a current row; an empty table or a grid without a current row
			// disables them.
			btnTakeBack.Enabled =
				btnDetails.Enabled = 
				tblLentDisks.Rows.Count > 0 && grdDisks.CurrentRowIndex > -1;
		}

		private void grdDisks_CurrentCellChanged(object sender, System.EventArgs e)
		{
			if( grdDisks.CurrentRowIndex > -1 )
			{
				// Selecting the current row keeps the highlight on the row the actions will use.
				// The check avoids selecting it again.
				if( !grdDisks.IsSelected( grdDisks.CurrentRowIndex ) )
					grdDisks.Select( grdDisks.CurrentRowIndex );
			}

			CheckControls();
		}

		private void frmLentOutDisks_Load(object sender, System.EventArgs e)
		{
			// Registers the help topic for this form; the help button later passes the same form
			// to ShowHelp.
			UserConfig.EnableHelpFor( this, HelpNavigator.Topic, "/Dialogs/LentOutDiskList.htm" );

			try
			{
				// Clearing first lets a repeated load rebuild the table instead of adding to it.
				// DiskID is the primary key, so rows with the same DiskID cannot both be added.
				tblLentDisks.Clear();

				ContactsData cnt = DataCache.Cache.UserContacts;
				if( cnt != null && disks != null )
				{
					// Mono's DataGrid fails while its bound table is filled (it then stays on the
					// first row); the table is filled unbound.
					grdDisks.SetDataBinding( null, String.Empty );
					foreach( ContactsData.LendDiskAssignment asg in cnt.LendDiskAssignments )
					{
						// The disk's label comes from the disks data, and the contact's nickname
						// comes from the assignment's contact.
						DisksData.Disk disk = disks.Disks.FindByDiskID( asg.DiskID );
						// Assignments whose disk is not in the disks data are left out of the
						// list.
						if( disk != null )
						{
							DataRow r = tblLentDisks.NewRow();
							r[colDiskID] = disk.DiskID;
							r[colDiskLabel] = disk.Label;
							r[colContactID] = asg.ContactID;
							r[colContactName] = asg.Contact.NickName;
							r[colLendDate] = asg.LendDate;
							tblLentDisks.Rows.Add( r );
						}
					}
					// Rows are marked unchanged so a later Delete followed by AcceptChanges
					// removes them outright.
					tblLentDisks.AcceptChanges();
					// Rebinding after the fill makes the grid pick up all rows at once.
					grdDisks.SetDataBinding( dsLentDisks, tblLentDisks.TableName );

					// Highlights the first row so a non-empty list opens with a row marked.
					if( tblLentDisks.Rows.Count > 0 )
						grdDisks.Select( 0 );
				}
			}
			finally
			{
				// Button state is refreshed even if loading throws.
				CheckControls();
			}
		}

		#endregion

		#region Grid-related logic

		/// <summary>
		/// Gets the currency manager for the same data source and member the grid binds to. Its
		/// List is the DataView the grid shows, so positions match CurrentRowIndex even when the
		/// grid is sorted. Returns null when the list is not a DataView.
		/// </summary>
		private DataView GridDataView
		{
			get
			{
				CurrencyManager cmgr = (CurrencyManager)this.BindingContext[dsLentDisks,tblLentDisks.TableName];
				return cmgr != null && cmgr.List is DataView ? cmgr.List as DataView : null;
			}
		}

		/// <summary>
		/// Maps the grid position to the table row through the view, not through tblLentDisks.Rows.
		/// Example: with the grid sorted by contact name, CurrentRowIndex 0 gives the first row in
		/// that order. Returns null when no row is current or no view is found.
		/// </summary>
		private DataRow SelectedRow
		{
			get
			{
				if( grdDisks.CurrentRowIndex > -1 )
				{
					DataView dv = GridDataView;
					if( dv != null )
						return dv[grdDisks.CurrentRowIndex].Row;
				}
				return null;
			}
		}

		#endregion

		#region Actions

		private void btnTakeBack_Click(object sender, System.EventArgs e)
		{
			DataRow r = SelectedRow;
			if( r != null && accessor != null)
			{
				// The prompt gets the disk label as {0} and the contact name as {1}.
				string msg = String.Format( UserConfig.Resources.GetString( @"messages.TakeBackPrompt" ), r[colDiskLabel], r[colContactName] );
				if( MiscFunc.ShowYesNo( ParentForm, msg, false ) == DialogResult.Yes )
				{
					ContactsData cnt = DataCache.Cache.UserContacts;
					// If the assignment is no longer in the cache, nothing is deleted or saved.
					ContactsData.LendDiskAssignment asg = cnt.LendDiskAssignments.FindByContactIDDiskID( (int)r[colContactID], (int)r[colDiskID] );
					if( asg != null )
					{
						// The assignment is deleted in the shared contacts data before saving. On
						// failure, RejectChanges undoes every pending change in that data,
						// including this delete.
						asg.Delete();
						// cnt is passed by ref, so the accessor may replace the local reference
						// that RejectChanges then uses.
						ErrorCodes err = accessor.UpdateContacts( ref cnt );
						if( err != ErrorCodes.Success )
						{
							MiscFunc.ShowError( this, Errors.GetMessage( err ), false );
							cnt.RejectChanges();
						}
						else
						{
							// The grid row is removed only after the save succeeds.
							r.Delete();
							// AcceptChanges turns the deleted row into an actual removal, so the
							// grid drops it.
							tblLentDisks.AcceptChanges();
						}
					}
				}
			}

			// Runs whether or not anything was removed, so the buttons match the remaining rows.
			CheckControls();
		}

		private void btnDetails_Click(object sender, System.EventArgs e)
		{
			DataRow r = SelectedRow;
			if( r != null )
			{
				ContactsData cnt = DataCache.Cache.UserContacts;
				// Contact, assignment and disk are each looked up again by the row's IDs; if any
				// one is missing, the details dialog does not open.
				ContactsData.Contact contact = cnt.Contacts.FindByContactID( (int)r[colContactID] );
				ContactsData.LendDiskAssignment asg = cnt.LendDiskAssignments.FindByContactIDDiskID( (int)r[colContactID], (int)r[colDiskID] );
				DisksData.Disk disk = disks.Disks.FindByDiskID( (int)r[colDiskID] );

				if( contact != null && asg != null && disk != null )
				{
					// The details form is disposed as soon as it closes.
					using(frmLendToDetails df = new frmLendToDetails())
					{
						UserConfig.AppearanceSettings.ApplyAppearance( df );
						// A save is attempted only when the details dialog returns OK and left
						// pending changes in the contacts data.
						if( df.ShowDialog( this, contact, asg, disk ) == DialogResult.OK && cnt.HasChanges() && accessor != null )
						{
							ErrorCodes err = accessor.UpdateContacts( ref cnt );
							if( err != ErrorCodes.Success )
							{
								MiscFunc.ShowError( this, Errors.GetMessage( err ), false );
								cnt.RejectChanges();
							}
						}
					}
				}
			}

			CheckControls();
		}

		#endregion

		/// <summary>
		/// The Load handler registered this form's help topic with EnableHelpFor; this button
		/// passes the same form to ShowHelp.
		/// </summary>
		private void btnHelp_Click(object sender, EventArgs e)
		{
			UserConfig.ShowHelp( this );
		}
	}
}
