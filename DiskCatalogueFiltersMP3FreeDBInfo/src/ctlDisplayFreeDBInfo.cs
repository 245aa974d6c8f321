/*
 * Shows FreeDB disc details stored in a folder attribute. The Attribute setter deserializes the
 * attribute's bytes into a DiskEntries collection and fills the disks combo box with one ComboItem
 * per entry. Choosing an item sets DiskEntry, which fills the read-only artist, title, year and
 * genre boxes and rebuilds the Tracks table bound to the grid. AddEntry and DeleteSelectedEntry
 * keep the combo box and the collection in step. CheckControls enables the entry button only while
 * the shown entry has an XmcdEntry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using DiskCatalogue.Common;
using FolderAttribute = DiskCatalogue.Common.DisksData.FolderAttribute;
using DiskCatalogue.Controls;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	public class ctlDisplayFreeDBInfo : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblDisks;
		private System.Windows.Forms.ComboBox cbxDisks;
		private System.Windows.Forms.DataGrid grdTracks;
		private System.Data.DataSet dsTracks;
		private System.Data.DataTable tblTracks;
		private System.Data.DataColumn colTrackNo;
		private System.Data.DataColumn colTrackName;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private DiskCatalogue.Controls.DataGridLabelColumn dataGridColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridColumn3;
		private System.Windows.Forms.TextBox edtGenre;
		private System.Windows.Forms.Button btnFreeDbEntry;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox edtTitle;
		private System.Windows.Forms.TextBox edtArtist;
		private System.Windows.Forms.TextBox edtYear;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Data.DataColumn colFileName;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Attribute whose value bytes hold the serialized DiskEntries; the constructor keeps it
		/// until Load applies it.
		/// </summary>
		private FolderAttribute attribute = null;
		/// <summary>
		/// Collection behind the combo items; once the Attribute setter finishes it is never null,
		/// because null, empty or failing input all end in a new empty collection.
		/// </summary>
		private DiskEntries diskEntries = null;
		/// <summary>
		/// Entry currently shown, or null when nothing is selected.
		/// </summary>
		private DiskEntry diskEntry = null;

		public ctlDisplayFreeDBInfo(FolderAttribute attribute)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Only stored here; the Load handler passes it to the Attribute setter, which fills
			// the controls.
			this.attribute = attribute;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlDisplayFreeDBInfo));
			this.lblDisks = new System.Windows.Forms.Label();
			this.cbxDisks = new System.Windows.Forms.ComboBox();
			this.grdTracks = new System.Windows.Forms.DataGrid();
			this.dsTracks = new System.Data.DataSet();
			this.tblTracks = new System.Data.DataTable();
			this.colTrackNo = new System.Data.DataColumn();
			this.colTrackName = new System.Data.DataColumn();
			this.colFileName = new System.Data.DataColumn();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridColumn1 = new DiskCatalogue.Controls.DataGridLabelColumn();
			this.dataGridColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.edtGenre = new System.Windows.Forms.TextBox();
			this.btnFreeDbEntry = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.edtTitle = new System.Windows.Forms.TextBox();
			this.edtArtist = new System.Windows.Forms.TextBox();
			this.edtYear = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.grdTracks)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsTracks)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tblTracks)).BeginInit();
			this.SuspendLayout();
			// 
			// lblDisks
			// 
			this.lblDisks.AccessibleDescription = resources.GetString("lblDisks.AccessibleDescription");
			this.lblDisks.AccessibleName = resources.GetString("lblDisks.AccessibleName");
			this.lblDisks.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDisks.Anchor")));
			this.lblDisks.AutoSize = ((bool)(resources.GetObject("lblDisks.AutoSize")));
			this.lblDisks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDisks.Dock")));
			this.lblDisks.Enabled = ((bool)(resources.GetObject("lblDisks.Enabled")));
			this.lblDisks.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblDisks.Font = ((System.Drawing.Font)(resources.GetObject("lblDisks.Font")));
			this.lblDisks.Image = ((System.Drawing.Image)(resources.GetObject("lblDisks.Image")));
			this.lblDisks.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDisks.ImageAlign")));
			this.lblDisks.ImageIndex = ((int)(resources.GetObject("lblDisks.ImageIndex")));
			this.lblDisks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDisks.ImeMode")));
			this.lblDisks.Location = ((System.Drawing.Point)(resources.GetObject("lblDisks.Location")));
			this.lblDisks.Name = "lblDisks";
			this.lblDisks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDisks.RightToLeft")));
			this.lblDisks.Size = ((System.Drawing.Size)(resources.GetObject("lblDisks.Size")));
			this.lblDisks.TabIndex = ((int)(resources.GetObject("lblDisks.TabIndex")));
			this.lblDisks.Text = resources.GetString("lblDisks.Text");
			this.lblDisks.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDisks.TextAlign")));
			this.lblDisks.Visible = ((bool)(resources.GetObject("lblDisks.Visible")));
			// 
			// cbxDisks
			// 
			this.cbxDisks.AccessibleDescription = resources.GetString("cbxDisks.AccessibleDescription");
			this.cbxDisks.AccessibleName = resources.GetString("cbxDisks.AccessibleName");
			this.cbxDisks.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbxDisks.Anchor")));
			this.cbxDisks.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbxDisks.BackgroundImage")));
			this.cbxDisks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbxDisks.Dock")));
			this.cbxDisks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxDisks.Enabled = ((bool)(resources.GetObject("cbxDisks.Enabled")));
			this.cbxDisks.Font = ((System.Drawing.Font)(resources.GetObject("cbxDisks.Font")));
			this.cbxDisks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbxDisks.ImeMode")));
			this.cbxDisks.IntegralHeight = ((bool)(resources.GetObject("cbxDisks.IntegralHeight")));
			this.cbxDisks.ItemHeight = ((int)(resources.GetObject("cbxDisks.ItemHeight")));
			this.cbxDisks.Location = ((System.Drawing.Point)(resources.GetObject("cbxDisks.Location")));
			this.cbxDisks.MaxDropDownItems = ((int)(resources.GetObject("cbxDisks.MaxDropDownItems")));
			this.cbxDisks.MaxLength = ((int)(resources.GetObject("cbxDisks.MaxLength")));
			this.cbxDisks.Name = "cbxDisks";
			this.cbxDisks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbxDisks.RightToLeft")));
			this.cbxDisks.Size = ((System.Drawing.Size)(resources.GetObject("cbxDisks.Size")));
			this.cbxDisks.Sorted = true;
			this.cbxDisks.TabIndex = ((int)(resources.GetObject("cbxDisks.TabIndex")));
			this.cbxDisks.Text = resources.GetString("cbxDisks.Text");
			this.cbxDisks.Visible = ((bool)(resources.GetObject("cbxDisks.Visible")));
			this.cbxDisks.SelectedIndexChanged += new System.EventHandler(this.cbxDisks_SelectedIndexChanged);
			// 
			// grdTracks
			// 
			this.grdTracks.AccessibleDescription = resources.GetString("grdTracks.AccessibleDescription");
			this.grdTracks.AccessibleName = resources.GetString("grdTracks.AccessibleName");
			this.grdTracks.AllowNavigation = false;
			this.grdTracks.AllowSorting = false;
			this.grdTracks.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdTracks.Anchor")));
			this.grdTracks.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdTracks.BackgroundImage")));
			this.grdTracks.CaptionFont = ((System.Drawing.Font)(resources.GetObject("grdTracks.CaptionFont")));
			this.grdTracks.CaptionText = resources.GetString("grdTracks.CaptionText");
			this.grdTracks.CaptionVisible = false;
			this.grdTracks.CausesValidation = false;
			this.grdTracks.DataMember = "Tracks";
			this.grdTracks.DataSource = this.dsTracks;
			this.grdTracks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdTracks.Dock")));
			this.grdTracks.Enabled = ((bool)(resources.GetObject("grdTracks.Enabled")));
			this.grdTracks.Font = ((System.Drawing.Font)(resources.GetObject("grdTracks.Font")));
			this.grdTracks.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.grdTracks.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.grdTracks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdTracks.ImeMode")));
			this.grdTracks.Location = ((System.Drawing.Point)(resources.GetObject("grdTracks.Location")));
			this.grdTracks.Name = "grdTracks";
			this.grdTracks.ReadOnly = true;
			this.grdTracks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdTracks.RightToLeft")));
			this.grdTracks.Size = ((System.Drawing.Size)(resources.GetObject("grdTracks.Size")));
			this.grdTracks.TabIndex = ((int)(resources.GetObject("grdTracks.TabIndex")));
			this.grdTracks.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																								   this.dataGridTableStyle1});
			this.grdTracks.Visible = ((bool)(resources.GetObject("grdTracks.Visible")));
			// 
			// dsTracks
			// 
			this.dsTracks.DataSetName = "Tracks";
			this.dsTracks.Locale = new System.Globalization.CultureInfo("en-US");
			this.dsTracks.Tables.AddRange(new System.Data.DataTable[] {
																		  this.tblTracks});
			// 
			// tblTracks
			// 
			this.tblTracks.Columns.AddRange(new System.Data.DataColumn[] {
																			 this.colTrackNo,
																			 this.colTrackName,
																			 this.colFileName});
			this.tblTracks.MinimumCapacity = 20;
			this.tblTracks.TableName = "Tracks";
			// 
			// colTrackNo
			// 
			this.colTrackNo.Caption = "#";
			this.colTrackNo.ColumnName = "TrackNo";
			// 
			// colTrackName
			// 
			this.colTrackName.ColumnName = "Track Name";
			// 
			// colFileName
			// 
			this.colFileName.Caption = "File Name";
			this.colFileName.ColumnName = "FileName";
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.AllowSorting = false;
			this.dataGridTableStyle1.AlternatingBackColor = System.Drawing.SystemColors.ControlLightLight;
			this.dataGridTableStyle1.DataGrid = this.grdTracks;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.dataGridColumn1,
																												  this.dataGridColumn2,
																												  this.dataGridColumn3});
			this.dataGridTableStyle1.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dataGridTableStyle1.HeaderFont = ((System.Drawing.Font)(resources.GetObject("dataGridTableStyle1.HeaderFont")));
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "Tracks";
			this.dataGridTableStyle1.PreferredColumnWidth = ((int)(resources.GetObject("dataGridTableStyle1.PreferredColumnWidth")));
			this.dataGridTableStyle1.PreferredRowHeight = ((int)(resources.GetObject("dataGridTableStyle1.PreferredRowHeight")));
			this.dataGridTableStyle1.ReadOnly = true;
			this.dataGridTableStyle1.RowHeadersVisible = false;
			this.dataGridTableStyle1.RowHeaderWidth = ((int)(resources.GetObject("dataGridTableStyle1.RowHeaderWidth")));
			// 
			// dataGridColumn1
			// 
			this.dataGridColumn1.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("dataGridColumn1.Alignment")));
			this.dataGridColumn1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.dataGridColumn1.Format = "";
			this.dataGridColumn1.FormatInfo = null;
			this.dataGridColumn1.HeaderText = resources.GetString("dataGridColumn1.HeaderText");
			this.dataGridColumn1.MappingName = resources.GetString("dataGridColumn1.MappingName");
			this.dataGridColumn1.NullText = resources.GetString("dataGridColumn1.NullText");
			this.dataGridColumn1.ReadOnly = true;
			this.dataGridColumn1.Width = ((int)(resources.GetObject("dataGridColumn1.Width")));
			// 
			// dataGridColumn2
			// 
			this.dataGridColumn2.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("dataGridColumn2.Alignment")));
			this.dataGridColumn2.Format = "";
			this.dataGridColumn2.FormatInfo = null;
			this.dataGridColumn2.HeaderText = resources.GetString("dataGridColumn2.HeaderText");
			this.dataGridColumn2.MappingName = resources.GetString("dataGridColumn2.MappingName");
			this.dataGridColumn2.NullText = resources.GetString("dataGridColumn2.NullText");
			this.dataGridColumn2.ReadOnly = true;
			this.dataGridColumn2.Width = ((int)(resources.GetObject("dataGridColumn2.Width")));
			// 
			// dataGridColumn3
			// 
			this.dataGridColumn3.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("dataGridColumn3.Alignment")));
			this.dataGridColumn3.Format = "";
			this.dataGridColumn3.FormatInfo = null;
			this.dataGridColumn3.HeaderText = resources.GetString("dataGridColumn3.HeaderText");
			this.dataGridColumn3.MappingName = resources.GetString("dataGridColumn3.MappingName");
			this.dataGridColumn3.NullText = resources.GetString("dataGridColumn3.NullText");
			this.dataGridColumn3.ReadOnly = true;
			this.dataGridColumn3.Width = ((int)(resources.GetObject("dataGridColumn3.Width")));
			// 
			// edtGenre
			// 
			this.edtGenre.AccessibleDescription = resources.GetString("edtGenre.AccessibleDescription");
			this.edtGenre.AccessibleName = resources.GetString("edtGenre.AccessibleName");
			this.edtGenre.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtGenre.Anchor")));
			this.edtGenre.AutoSize = ((bool)(resources.GetObject("edtGenre.AutoSize")));
			this.edtGenre.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtGenre.BackgroundImage")));
			this.edtGenre.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtGenre.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtGenre.Dock")));
			this.edtGenre.Enabled = ((bool)(resources.GetObject("edtGenre.Enabled")));
			this.edtGenre.Font = ((System.Drawing.Font)(resources.GetObject("edtGenre.Font")));
			this.edtGenre.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtGenre.ImeMode")));
			this.edtGenre.Location = ((System.Drawing.Point)(resources.GetObject("edtGenre.Location")));
			this.edtGenre.MaxLength = ((int)(resources.GetObject("edtGenre.MaxLength")));
			this.edtGenre.Multiline = ((bool)(resources.GetObject("edtGenre.Multiline")));
			this.edtGenre.Name = "edtGenre";
			this.edtGenre.PasswordChar = ((char)(resources.GetObject("edtGenre.PasswordChar")));
			this.edtGenre.ReadOnly = true;
			this.edtGenre.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtGenre.RightToLeft")));
			this.edtGenre.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtGenre.ScrollBars")));
			this.edtGenre.Size = ((System.Drawing.Size)(resources.GetObject("edtGenre.Size")));
			this.edtGenre.TabIndex = ((int)(resources.GetObject("edtGenre.TabIndex")));
			this.edtGenre.Text = resources.GetString("edtGenre.Text");
			this.edtGenre.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtGenre.TextAlign")));
			this.edtGenre.Visible = ((bool)(resources.GetObject("edtGenre.Visible")));
			this.edtGenre.WordWrap = ((bool)(resources.GetObject("edtGenre.WordWrap")));
			// 
			// btnFreeDbEntry
			// 
			this.btnFreeDbEntry.AccessibleDescription = resources.GetString("btnFreeDbEntry.AccessibleDescription");
			this.btnFreeDbEntry.AccessibleName = resources.GetString("btnFreeDbEntry.AccessibleName");
			this.btnFreeDbEntry.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnFreeDbEntry.Anchor")));
			this.btnFreeDbEntry.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFreeDbEntry.BackgroundImage")));
			this.btnFreeDbEntry.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnFreeDbEntry.Dock")));
			this.btnFreeDbEntry.Enabled = ((bool)(resources.GetObject("btnFreeDbEntry.Enabled")));
			this.btnFreeDbEntry.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnFreeDbEntry.FlatStyle")));
			this.btnFreeDbEntry.Font = ((System.Drawing.Font)(resources.GetObject("btnFreeDbEntry.Font")));
			this.btnFreeDbEntry.Image = ((System.Drawing.Image)(resources.GetObject("btnFreeDbEntry.Image")));
			this.btnFreeDbEntry.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnFreeDbEntry.ImageAlign")));
			this.btnFreeDbEntry.ImageIndex = ((int)(resources.GetObject("btnFreeDbEntry.ImageIndex")));
			this.btnFreeDbEntry.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnFreeDbEntry.ImeMode")));
			this.btnFreeDbEntry.Location = ((System.Drawing.Point)(resources.GetObject("btnFreeDbEntry.Location")));
			this.btnFreeDbEntry.Name = "btnFreeDbEntry";
			this.btnFreeDbEntry.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnFreeDbEntry.RightToLeft")));
			this.btnFreeDbEntry.Size = ((System.Drawing.Size)(resources.GetObject("btnFreeDbEntry.Size")));
			this.btnFreeDbEntry.TabIndex = ((int)(resources.GetObject("btnFreeDbEntry.TabIndex")));
			this.btnFreeDbEntry.Text = resources.GetString("btnFreeDbEntry.Text");
			this.btnFreeDbEntry.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnFreeDbEntry.TextAlign")));
			this.btnFreeDbEntry.Visible = ((bool)(resources.GetObject("btnFreeDbEntry.Visible")));
			this.btnFreeDbEntry.Click += new System.EventHandler(this.btnFreeDbEntry_Click);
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
			this.label5.Visible = ((bool)(resources.GetObject("label5.Visible")));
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
			this.label4.Visible = ((bool)(resources.GetObject("label4.Visible")));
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
			this.label3.Visible = ((bool)(resources.GetObject("label3.Visible")));
			// 
			// edtTitle
			// 
			this.edtTitle.AccessibleDescription = resources.GetString("edtTitle.AccessibleDescription");
			this.edtTitle.AccessibleName = resources.GetString("edtTitle.AccessibleName");
			this.edtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtTitle.Anchor")));
			this.edtTitle.AutoSize = ((bool)(resources.GetObject("edtTitle.AutoSize")));
			this.edtTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtTitle.BackgroundImage")));
			this.edtTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtTitle.Dock")));
			this.edtTitle.Enabled = ((bool)(resources.GetObject("edtTitle.Enabled")));
			this.edtTitle.Font = ((System.Drawing.Font)(resources.GetObject("edtTitle.Font")));
			this.edtTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtTitle.ImeMode")));
			this.edtTitle.Location = ((System.Drawing.Point)(resources.GetObject("edtTitle.Location")));
			this.edtTitle.MaxLength = ((int)(resources.GetObject("edtTitle.MaxLength")));
			this.edtTitle.Multiline = ((bool)(resources.GetObject("edtTitle.Multiline")));
			this.edtTitle.Name = "edtTitle";
			this.edtTitle.PasswordChar = ((char)(resources.GetObject("edtTitle.PasswordChar")));
			this.edtTitle.ReadOnly = true;
			this.edtTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtTitle.RightToLeft")));
			this.edtTitle.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtTitle.ScrollBars")));
			this.edtTitle.Size = ((System.Drawing.Size)(resources.GetObject("edtTitle.Size")));
			this.edtTitle.TabIndex = ((int)(resources.GetObject("edtTitle.TabIndex")));
			this.edtTitle.Text = resources.GetString("edtTitle.Text");
			this.edtTitle.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtTitle.TextAlign")));
			this.edtTitle.Visible = ((bool)(resources.GetObject("edtTitle.Visible")));
			this.edtTitle.WordWrap = ((bool)(resources.GetObject("edtTitle.WordWrap")));
			// 
			// edtArtist
			// 
			this.edtArtist.AccessibleDescription = resources.GetString("edtArtist.AccessibleDescription");
			this.edtArtist.AccessibleName = resources.GetString("edtArtist.AccessibleName");
			this.edtArtist.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtArtist.Anchor")));
			this.edtArtist.AutoSize = ((bool)(resources.GetObject("edtArtist.AutoSize")));
			this.edtArtist.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtArtist.BackgroundImage")));
			this.edtArtist.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtArtist.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtArtist.Dock")));
			this.edtArtist.Enabled = ((bool)(resources.GetObject("edtArtist.Enabled")));
			this.edtArtist.Font = ((System.Drawing.Font)(resources.GetObject("edtArtist.Font")));
			this.edtArtist.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtArtist.ImeMode")));
			this.edtArtist.Location = ((System.Drawing.Point)(resources.GetObject("edtArtist.Location")));
			this.edtArtist.MaxLength = ((int)(resources.GetObject("edtArtist.MaxLength")));
			this.edtArtist.Multiline = ((bool)(resources.GetObject("edtArtist.Multiline")));
			this.edtArtist.Name = "edtArtist";
			this.edtArtist.PasswordChar = ((char)(resources.GetObject("edtArtist.PasswordChar")));
			this.edtArtist.ReadOnly = true;
			this.edtArtist.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtArtist.RightToLeft")));
			this.edtArtist.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtArtist.ScrollBars")));
			this.edtArtist.Size = ((System.Drawing.Size)(resources.GetObject("edtArtist.Size")));
			this.edtArtist.TabIndex = ((int)(resources.GetObject("edtArtist.TabIndex")));
			this.edtArtist.Text = resources.GetString("edtArtist.Text");
			this.edtArtist.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtArtist.TextAlign")));
			this.edtArtist.Visible = ((bool)(resources.GetObject("edtArtist.Visible")));
			this.edtArtist.WordWrap = ((bool)(resources.GetObject("edtArtist.WordWrap")));
			// 
			// edtYear
			// 
			this.edtYear.AccessibleDescription = resources.GetString("edtYear.AccessibleDescription");
			this.edtYear.AccessibleName = resources.GetString("edtYear.AccessibleName");
			this.edtYear.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtYear.Anchor")));
			this.edtYear.AutoSize = ((bool)(resources.GetObject("edtYear.AutoSize")));
			this.edtYear.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtYear.BackgroundImage")));
			this.edtYear.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtYear.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtYear.Dock")));
			this.edtYear.Enabled = ((bool)(resources.GetObject("edtYear.Enabled")));
			this.edtYear.Font = ((System.Drawing.Font)(resources.GetObject("edtYear.Font")));
			this.edtYear.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtYear.ImeMode")));
			this.edtYear.Location = ((System.Drawing.Point)(resources.GetObject("edtYear.Location")));
			this.edtYear.MaxLength = ((int)(resources.GetObject("edtYear.MaxLength")));
			this.edtYear.Multiline = ((bool)(resources.GetObject("edtYear.Multiline")));
			this.edtYear.Name = "edtYear";
			this.edtYear.PasswordChar = ((char)(resources.GetObject("edtYear.PasswordChar")));
			this.edtYear.ReadOnly = true;
			this.edtYear.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtYear.RightToLeft")));
			this.edtYear.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtYear.ScrollBars")));
			this.edtYear.Size = ((System.Drawing.Size)(resources.GetObject("edtYear.Size")));
			this.edtYear.TabIndex = ((int)(resources.GetObject("edtYear.TabIndex")));
			this.edtYear.Text = resources.GetString("edtYear.Text");
			this.edtYear.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtYear.TextAlign")));
			this.edtYear.Visible = ((bool)(resources.GetObject("edtYear.Visible")));
			this.edtYear.WordWrap = ((bool)(resources.GetObject("edtYear.WordWrap")));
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
			this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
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
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// ctlDisplayFreeDBInfo
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.edtGenre);
			this.Controls.Add(this.btnFreeDbEntry);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.edtTitle);
			this.Controls.Add(this.edtArtist);
			this.Controls.Add(this.edtYear);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cbxDisks);
			this.Controls.Add(this.lblDisks);
			this.Controls.Add(this.grdTracks);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ctlDisplayFreeDBInfo";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.ctlDisplayFreeDBInfo_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdTracks)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsTracks)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tblTracks)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void ctlDisplayFreeDBInfo_Load(object sender, System.EventArgs e)
		{
			// Mono's DataGrid starts editing row 0 on entering an empty grid whose view allows new rows, and fails.
			((DataView)((CurrencyManager)grdTracks.BindingContext[dsTracks, "Tracks"]).List).AllowNew = false;
			// Runs after the AllowNew change above, so the rows the setter adds go into a view
			// that already refuses new rows.
			this.Attribute = attribute;
		}

		/// <summary>
		/// AcceptChanges after clearing the rows leaves the table with no pending deletions.
		/// </summary>
		private void Clear()
		{
			diskEntries = null;
			diskEntry = null;
			cbxDisks.Items.Clear();

			edtArtist.Text = edtTitle.Text = edtYear.Text = edtGenre.Text =
				string.Empty;

			tblTracks.Rows.Clear();
			tblTracks.AcceptChanges();

			CheckControls();
		}

		private void CheckControls()
		{
			// Same condition as the guard in the click handler.
			btnFreeDbEntry.Enabled = 
					(diskEntry != null) && 
					(diskEntry.XmcdEntry != null);
		}

		private void cbxDisks_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index -1 means no selection; the DiskEntry setter then empties the text boxes and
			// grid.
			this.DiskEntry =
				(cbxDisks.SelectedIndex < 0) ? null : 
				((ComboItem) cbxDisks.Items[cbxDisks.SelectedIndex]).diskEntry;

			CheckControls();
		}

		private void btnFreeDbEntry_Click(object sender, System.EventArgs e)
		{
			if ((diskEntry != null) && (diskEntry.XmcdEntry != null))
			{
				// The dialog is shown modally over the top-level form and disposed when it closes.
				using (frmFreeDBEntry f = new frmFreeDBEntry(diskEntry.XmcdEntry))
				{
					f.ShowDialog(this.TopLevelControl);
				}
			}
		}

		#region Class ComboItem
		/// <summary>
		/// Because cbxDisks is Sorted, items are ordered by this ToString text, so a combo index
		/// need not equal the DiskEntries index: entries "B / x" at 0 and "A / y" at 1 appear in
		/// reverse.
		/// </summary>
		internal class ComboItem
		{
			public DiskEntry diskEntry = null;

			public ComboItem(DiskEntry diskEntry)
			{
				this.diskEntry = diskEntry;
			}

			public override string ToString()
			{
				if (diskEntry != null && diskEntry.XmcdEntry != null)
				{
					return string.Format("{0} / {1}", 
						diskEntry.XmcdEntry.Artist, diskEntry.XmcdEntry.DiskTitle);
				}

				// Entries without FreeDB data fall back to object's type-name text.
				return base.ToString();
			}
		}
		#endregion

		internal FolderAttribute Attribute
		{
			set
			{
				// Clearing first keeps entries of a previous attribute out of the combo box.
				Clear();

				attribute = value;

				if (attribute != null)
				{
					try
					{
						try
						{
							if (!attribute.IsAttributeValueNull())
							{
								IFormatter formatter = new BinaryFormatter();
								// Types met while deserializing are resolved through
								// OwnTypesBinder built from the assembly that defines DiskEntries.
								formatter.Binder = new OwnTypesBinder(typeof(DiskEntries).Assembly);
								using (MemoryStream s = new MemoryStream(attribute.AttributeValue))
								{
									diskEntries = (DiskEntries) formatter.Deserialize(s);
								}
							}

							// Covers both a null attribute value and a deserialization that yields
							// null.
							if (diskEntries == null)
							{
								diskEntries = new DiskEntries();
							}

							for (int n = 0; n < diskEntries.EntryCount; n++)
							{
								cbxDisks.Items.Add(new ComboItem(diskEntries[n]));
							}
						}
						catch (Exception exc)
						{
							// Items added before the exception stay in the combo box; the error is
							// reported without a parent window.
							if (diskEntries == null)
							{
								diskEntries = new DiskEntries();
							}
							MiscFunc.ShowError(null, exc.Message, false);
						}
					}
					finally
					{
						// Runs whether loading succeeded or failed.
						CheckControls();
					}
				}
				else
				{
					diskEntries = new DiskEntries();
				}

				if (cbxDisks.Items.Count > 0)
				{
					// Raises SelectedIndexChanged, which shows the first entry.
					cbxDisks.SelectedIndex = 0;
				}
			}
		}

		internal DiskEntry DiskEntry
		{
			get { return diskEntry; }
			set
			{
				edtArtist.Text = edtTitle.Text = edtYear.Text = edtGenre.Text = 
					string.Empty;
				// Cleared before assigning, so setting null leaves an empty display.
				tblTracks.Rows.Clear(); tblTracks.AcceptChanges();

				diskEntry = value;

				if (diskEntry != null && diskEntry.XmcdEntry != null)
				{
					XmcdEntry xmcdEntry = diskEntry.XmcdEntry;

					if (xmcdEntry != null)
					{
						edtArtist.Text = xmcdEntry.Artist;
						edtTitle.Text = xmcdEntry.DiskTitle;
						edtYear.Text = xmcdEntry.Year;
						edtGenre.Text = xmcdEntry.Genre;

						for (int n = 0; n < xmcdEntry.TrackCount; n++)
						{
							DataRow row = tblTracks.NewRow();

							// Numbers are one-based with a dot: n = 0 gives "1.".
							row[this.colTrackNo.ColumnName] = 
								string.Format("{0}.", n + 1);

							row[this.colTrackName.ColumnName] = 
								xmcdEntry.GetTrackTitle(n);

							string fileName = string.Empty;
							// Files pair with tracks by index; with 10 tracks and 8 files, tracks
							// 9 and 10 get an empty file name.
							if (diskEntry.Files != null &&
								n < diskEntry.Files.Length)
							{
								fileName = diskEntry.Files[n];
							}
							row[this.colFileName.ColumnName] = 
								fileName;

							tblTracks.Rows.Add(row);
						}
					}
				}
			}
		}

		internal DiskEntries DiskEntries
		{
			get { return diskEntries; }
		}

		internal int AddEntry(DiskEntry entry)
		{
			// ret is the position in DiskEntries and is what callers get back; the combo position
			// from Items.Add can differ because the list is sorted.
			int ret = DiskEntries.AddEntry(entry);

			ComboItem item = new ComboItem(DiskEntries[ret]);
			cbxDisks.SelectedIndex = cbxDisks.Items.Add(item);

			CheckControls();

			return ret;
		}

		internal void DeleteSelectedEntry()
		{
			int selectedItem = cbxDisks.SelectedIndex;

			if (selectedItem >= 0)
			{
				ComboItem comboItem = 
					(ComboItem) cbxDisks.Items[selectedItem];

				DiskEntries.DeleteEntry(comboItem.diskEntry);
				cbxDisks.Items.Remove(comboItem);

				if (cbxDisks.Items.Count > 0)
				{
					// Deleting the last of 3 items (index 2) moves the selection to index 1.
					if (selectedItem >= cbxDisks.Items.Count)
					{
						selectedItem = cbxDisks.Items.Count - 1;
					}

					cbxDisks.SelectedIndex = selectedItem;
				}
				else
				{
					// No selection change occurs when the list empties, so the display is cleared
					// directly.
					DiskEntry = null;
				}

				CheckControls();
			}
		}
	}
}
