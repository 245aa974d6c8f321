/*
 * Displays the stored properties of one catalogued disk: label, root folder, creation date, owner,
 * volume details, folder statistics, categories and the contact it is lent to. SetDisk is the
 * entry point: it stores the data accessor and disk row, clears the lend caches, fills each box
 * from the row and from DataCache, then calls RebindCategories and SetLendToInfo. ReadOnly
 * switches the label and root-folder boxes between edit and display mode, and RebindCategories and
 * the category ItemCheck handler both read it. Lend state is read and written through the
 * LentToAssignment and LentToContact properties, which cache rows from
 * DataCache.Cache.UserContacts and are driven by the lend menu handlers. VerticalLayout moves each
 * field under its label once, when it is switched on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue
{
	#region ctlDiskProps class
	public class ctlDiskProps : System.Windows.Forms.UserControl
	{
		/// <summary>Used as categories list item</summary>
		internal class CategListItem
		{
			internal int			categoryID = 0;
			internal String			categoryName = String.Empty;

			/// <summary>
			/// Pairs a category ID with its display name for the checked list box.
			/// </summary>
			internal CategListItem( int categoryID, String categoryName )
			{
				this.categoryID = categoryID;
				this.categoryName = categoryName;
			}

			/// <summary>
			/// CheckedListBox shows each item through ToString, so only the name is displayed while
			/// the ID stays attached to the item.
			/// </summary>
			public override String ToString()
			{
				return categoryName;
			}
		}

		private System.Windows.Forms.PictureBox		pictureBox1;
		/// <summary>
		/// Value boxes are internal, so any code in the assembly can reach them. Their labels are
		/// private.
		/// </summary>
		internal System.Windows.Forms.TextBox				edtRootFolder;
		internal System.Windows.Forms.TextBox				edtFilesRecursive;
		internal System.Windows.Forms.TextBox				edtFolderFiles;
		internal System.Windows.Forms.TextBox				edtOwner;
		private System.Windows.Forms.Label					lblOwner;
		internal System.Windows.Forms.TextBox				edtDateCreated;
		internal DiskCatalogue.Controls.HistoryTextBox	edtDiskLabel;
		private System.Windows.Forms.Label					lblDateCreated;
		internal System.Windows.Forms.Label				lblDiskLabel;
		private System.Windows.Forms.ErrorProvider			errorProvider1;

		private Container components = null;
		private System.Windows.Forms.Label					lblRootFolder;
		private System.Windows.Forms.Label					lblFolderFiles;
		private System.Windows.Forms.Label					lblFilesRecursive;
		private System.Windows.Forms.Label					lblCategory;
		internal System.Windows.Forms.CheckedListBox		lbxCategories;
		internal System.Windows.Forms.TextBox				edtDriveType;
		private System.Windows.Forms.Label					lblDriveType;
		internal System.Windows.Forms.TextBox				edtVolumeLabel;
		private System.Windows.Forms.Label					lblVolumeLabel;
		internal System.Windows.Forms.TextBox				edtVolumeFlags;
		private System.Windows.Forms.Label					lblVolumeFlags;
		internal System.Windows.Forms.TextBox				edtSerialNumber;
		private System.Windows.Forms.Label					lblSerialNumber;
		internal System.Windows.Forms.TextBox				edtFileSystem;
		private System.Windows.Forms.Label					lblFileSystem;
		/// <summary>
		/// The disk currently shown, or null before SetDisk or after SetDisk(null). The lend
		/// properties and the lend menu handlers read disk.DiskID, so they need a non-null disk.
		/// </summary>
		private DiskCatalogue.Common.DisksData.Disk	disk = null;
		private bool									verticalLayout = false;
		/// <summary>
		/// While false and ReadOnly is true, lbxCategories_ItemCheck undoes any check change.
		/// RebindCategories sets it.
		/// </summary>
		private bool									enableChecks = false;
		/// <summary>
		/// Kept from SetDisk so mnuLendOut_Click can pass it to the contact picker.
		/// </summary>
		private DiskCatalogue.Common.IDataAccessor	accessor = null;

		/// <summary>
		/// Cached borrower of the current disk. SetDisk, a cancelled lend dialog and the
		/// LentToContact setter reset it.
		/// </summary>
		private DiskCatalogue.Common.ContactsData.Contact			lentToContact = null;
		private DiskCatalogue.Common.ContactsData.LendDiskAssignment	lentToContactAsg = null;
		internal System.Windows.Forms.TextBox									edtLentTo;
		private System.Windows.Forms.Label					lblLentTo;
		private System.Windows.Forms.Button					btnLendTo;
		private System.Windows.Forms.ContextMenu			pmenuLend;
		private System.Windows.Forms.MenuItem				mnuLendOut;
		private System.Windows.Forms.MenuItem				mnuTakeBack;
		private System.Windows.Forms.MenuItem				menuItem1;
		private System.Windows.Forms.MenuItem mnuLendInformation;

		public ctlDiskProps()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlDiskProps));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.edtRootFolder = new System.Windows.Forms.TextBox();
			this.lblRootFolder = new System.Windows.Forms.Label();
			this.edtFilesRecursive = new System.Windows.Forms.TextBox();
			this.lblFilesRecursive = new System.Windows.Forms.Label();
			this.edtFolderFiles = new System.Windows.Forms.TextBox();
			this.lblFolderFiles = new System.Windows.Forms.Label();
			this.edtOwner = new System.Windows.Forms.TextBox();
			this.lblOwner = new System.Windows.Forms.Label();
			this.edtDateCreated = new System.Windows.Forms.TextBox();
			this.edtDiskLabel = new DiskCatalogue.Controls.HistoryTextBox();
			this.lblDateCreated = new System.Windows.Forms.Label();
			this.lblDiskLabel = new System.Windows.Forms.Label();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.lblCategory = new System.Windows.Forms.Label();
			this.lbxCategories = new System.Windows.Forms.CheckedListBox();
			this.edtDriveType = new System.Windows.Forms.TextBox();
			this.lblDriveType = new System.Windows.Forms.Label();
			this.edtVolumeLabel = new System.Windows.Forms.TextBox();
			this.lblVolumeLabel = new System.Windows.Forms.Label();
			this.edtVolumeFlags = new System.Windows.Forms.TextBox();
			this.lblVolumeFlags = new System.Windows.Forms.Label();
			this.edtSerialNumber = new System.Windows.Forms.TextBox();
			this.lblSerialNumber = new System.Windows.Forms.Label();
			this.edtFileSystem = new System.Windows.Forms.TextBox();
			this.lblFileSystem = new System.Windows.Forms.Label();
			this.edtLentTo = new System.Windows.Forms.TextBox();
			this.lblLentTo = new System.Windows.Forms.Label();
			this.btnLendTo = new System.Windows.Forms.Button();
			this.pmenuLend = new System.Windows.Forms.ContextMenu();
			this.mnuLendOut = new System.Windows.Forms.MenuItem();
			this.mnuTakeBack = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuLendInformation = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.AccessibleDescription = resources.GetString("pictureBox1.AccessibleDescription");
			this.pictureBox1.AccessibleName = resources.GetString("pictureBox1.AccessibleName");
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBox1.Anchor")));
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBox1.Dock")));
			this.pictureBox1.Enabled = ((bool)(resources.GetObject("pictureBox1.Enabled")));
			this.errorProvider1.SetError(this.pictureBox1, resources.GetString("pictureBox1.Error"));
			this.pictureBox1.Font = ((System.Drawing.Font)(resources.GetObject("pictureBox1.Font")));
			this.errorProvider1.SetIconAlignment(this.pictureBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox1.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.pictureBox1, ((int)(resources.GetObject("pictureBox1.IconPadding"))));
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureBox1.ImeMode")));
			this.pictureBox1.Location = ((System.Drawing.Point)(resources.GetObject("pictureBox1.Location")));
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureBox1.RightToLeft")));
			this.pictureBox1.Size = ((System.Drawing.Size)(resources.GetObject("pictureBox1.Size")));
			this.pictureBox1.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBox1.SizeMode")));
			this.pictureBox1.TabIndex = ((int)(resources.GetObject("pictureBox1.TabIndex")));
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Text = resources.GetString("pictureBox1.Text");
			this.pictureBox1.Visible = ((bool)(resources.GetObject("pictureBox1.Visible")));
			// 
			// edtRootFolder
			// 
			this.edtRootFolder.AccessibleDescription = resources.GetString("edtRootFolder.AccessibleDescription");
			this.edtRootFolder.AccessibleName = resources.GetString("edtRootFolder.AccessibleName");
			this.edtRootFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtRootFolder.Anchor")));
			this.edtRootFolder.AutoSize = ((bool)(resources.GetObject("edtRootFolder.AutoSize")));
			this.edtRootFolder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtRootFolder.BackgroundImage")));
			this.edtRootFolder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtRootFolder.Dock")));
			this.edtRootFolder.Enabled = ((bool)(resources.GetObject("edtRootFolder.Enabled")));
			this.errorProvider1.SetError(this.edtRootFolder, resources.GetString("edtRootFolder.Error"));
			this.edtRootFolder.Font = ((System.Drawing.Font)(resources.GetObject("edtRootFolder.Font")));
			this.errorProvider1.SetIconAlignment(this.edtRootFolder, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("edtRootFolder.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.edtRootFolder, ((int)(resources.GetObject("edtRootFolder.IconPadding"))));
			this.edtRootFolder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtRootFolder.ImeMode")));
			this.edtRootFolder.Location = ((System.Drawing.Point)(resources.GetObject("edtRootFolder.Location")));
			this.edtRootFolder.MaxLength = ((int)(resources.GetObject("edtRootFolder.MaxLength")));
			this.edtRootFolder.Multiline = ((bool)(resources.GetObject("edtRootFolder.Multiline")));
			this.edtRootFolder.Name = "edtRootFolder";
			this.edtRootFolder.PasswordChar = ((char)(resources.GetObject("edtRootFolder.PasswordChar")));
			this.edtRootFolder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtRootFolder.RightToLeft")));
			this.edtRootFolder.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtRootFolder.ScrollBars")));
			this.edtRootFolder.Size = ((System.Drawing.Size)(resources.GetObject("edtRootFolder.Size")));
			this.edtRootFolder.TabIndex = ((int)(resources.GetObject("edtRootFolder.TabIndex")));
			this.edtRootFolder.Text = resources.GetString("edtRootFolder.Text");
			this.edtRootFolder.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtRootFolder.TextAlign")));
			this.edtRootFolder.Visible = ((bool)(resources.GetObject("edtRootFolder.Visible")));
			this.edtRootFolder.WordWrap = ((bool)(resources.GetObject("edtRootFolder.WordWrap")));
			this.edtRootFolder.Validating += new System.ComponentModel.CancelEventHandler(this.edtRootFolder_Validating);
			this.edtRootFolder.Validated += new System.EventHandler(this.edtRootFolder_Validated);
			// 
			// lblRootFolder
			// 
			this.lblRootFolder.AccessibleDescription = resources.GetString("lblRootFolder.AccessibleDescription");
			this.lblRootFolder.AccessibleName = resources.GetString("lblRootFolder.AccessibleName");
			this.lblRootFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRootFolder.Anchor")));
			this.lblRootFolder.AutoSize = ((bool)(resources.GetObject("lblRootFolder.AutoSize")));
			this.lblRootFolder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRootFolder.Dock")));
			this.lblRootFolder.Enabled = ((bool)(resources.GetObject("lblRootFolder.Enabled")));
			this.errorProvider1.SetError(this.lblRootFolder, resources.GetString("lblRootFolder.Error"));
			this.lblRootFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblRootFolder.Font = ((System.Drawing.Font)(resources.GetObject("lblRootFolder.Font")));
			this.errorProvider1.SetIconAlignment(this.lblRootFolder, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblRootFolder.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblRootFolder, ((int)(resources.GetObject("lblRootFolder.IconPadding"))));
			this.lblRootFolder.Image = ((System.Drawing.Image)(resources.GetObject("lblRootFolder.Image")));
			this.lblRootFolder.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRootFolder.ImageAlign")));
			this.lblRootFolder.ImageIndex = ((int)(resources.GetObject("lblRootFolder.ImageIndex")));
			this.lblRootFolder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblRootFolder.ImeMode")));
			this.lblRootFolder.Location = ((System.Drawing.Point)(resources.GetObject("lblRootFolder.Location")));
			this.lblRootFolder.Name = "lblRootFolder";
			this.lblRootFolder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblRootFolder.RightToLeft")));
			this.lblRootFolder.Size = ((System.Drawing.Size)(resources.GetObject("lblRootFolder.Size")));
			this.lblRootFolder.TabIndex = ((int)(resources.GetObject("lblRootFolder.TabIndex")));
			this.lblRootFolder.Text = resources.GetString("lblRootFolder.Text");
			this.lblRootFolder.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRootFolder.TextAlign")));
			this.lblRootFolder.Visible = ((bool)(resources.GetObject("lblRootFolder.Visible")));
			// 
			// edtFilesRecursive
			// 
			this.edtFilesRecursive.AccessibleDescription = resources.GetString("edtFilesRecursive.AccessibleDescription");
			this.edtFilesRecursive.AccessibleName = resources.GetString("edtFilesRecursive.AccessibleName");
			this.edtFilesRecursive.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtFilesRecursive.Anchor")));
			this.edtFilesRecursive.AutoSize = ((bool)(resources.GetObject("edtFilesRecursive.AutoSize")));
			this.edtFilesRecursive.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtFilesRecursive.BackgroundImage")));
			this.edtFilesRecursive.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtFilesRecursive.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtFilesRecursive.Dock")));
			this.edtFilesRecursive.Enabled = ((bool)(resources.GetObject("edtFilesRecursive.Enabled")));
			this.errorProvider1.SetError(this.edtFilesRecursive, resources.GetString("edtFilesRecursive.Error"));
			this.edtFilesRecursive.Font = ((System.Drawing.Font)(resources.GetObject("edtFilesRecursive.Font")));
			this.errorProvider1.SetIconAlignment(this.edtFilesRecursive, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("edtFilesRecursive.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.edtFilesRecursive, ((int)(resources.GetObject("edtFilesRecursive.IconPadding"))));
			this.edtFilesRecursive.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtFilesRecursive.ImeMode")));
			this.edtFilesRecursive.Location = ((System.Drawing.Point)(resources.GetObject("edtFilesRecursive.Location")));
			this.edtFilesRecursive.MaxLength = ((int)(resources.GetObject("edtFilesRecursive.MaxLength")));
			this.edtFilesRecursive.Multiline = ((bool)(resources.GetObject("edtFilesRecursive.Multiline")));
			this.edtFilesRecursive.Name = "edtFilesRecursive";
			this.edtFilesRecursive.PasswordChar = ((char)(resources.GetObject("edtFilesRecursive.PasswordChar")));
			this.edtFilesRecursive.ReadOnly = true;
			this.edtFilesRecursive.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtFilesRecursive.RightToLeft")));
			this.edtFilesRecursive.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtFilesRecursive.ScrollBars")));
			this.edtFilesRecursive.Size = ((System.Drawing.Size)(resources.GetObject("edtFilesRecursive.Size")));
			this.edtFilesRecursive.TabIndex = ((int)(resources.GetObject("edtFilesRecursive.TabIndex")));
			this.edtFilesRecursive.TabStop = false;
			this.edtFilesRecursive.Text = resources.GetString("edtFilesRecursive.Text");
			this.edtFilesRecursive.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtFilesRecursive.TextAlign")));
			this.edtFilesRecursive.Visible = ((bool)(resources.GetObject("edtFilesRecursive.Visible")));
			this.edtFilesRecursive.WordWrap = ((bool)(resources.GetObject("edtFilesRecursive.WordWrap")));
			// 
			// lblFilesRecursive
			// 
			this.lblFilesRecursive.AccessibleDescription = resources.GetString("lblFilesRecursive.AccessibleDescription");
			this.lblFilesRecursive.AccessibleName = resources.GetString("lblFilesRecursive.AccessibleName");
			this.lblFilesRecursive.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFilesRecursive.Anchor")));
			this.lblFilesRecursive.AutoSize = ((bool)(resources.GetObject("lblFilesRecursive.AutoSize")));
			this.lblFilesRecursive.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFilesRecursive.Dock")));
			this.lblFilesRecursive.Enabled = ((bool)(resources.GetObject("lblFilesRecursive.Enabled")));
			this.errorProvider1.SetError(this.lblFilesRecursive, resources.GetString("lblFilesRecursive.Error"));
			this.lblFilesRecursive.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblFilesRecursive.Font = ((System.Drawing.Font)(resources.GetObject("lblFilesRecursive.Font")));
			this.errorProvider1.SetIconAlignment(this.lblFilesRecursive, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblFilesRecursive.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblFilesRecursive, ((int)(resources.GetObject("lblFilesRecursive.IconPadding"))));
			this.lblFilesRecursive.Image = ((System.Drawing.Image)(resources.GetObject("lblFilesRecursive.Image")));
			this.lblFilesRecursive.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFilesRecursive.ImageAlign")));
			this.lblFilesRecursive.ImageIndex = ((int)(resources.GetObject("lblFilesRecursive.ImageIndex")));
			this.lblFilesRecursive.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblFilesRecursive.ImeMode")));
			this.lblFilesRecursive.Location = ((System.Drawing.Point)(resources.GetObject("lblFilesRecursive.Location")));
			this.lblFilesRecursive.Name = "lblFilesRecursive";
			this.lblFilesRecursive.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblFilesRecursive.RightToLeft")));
			this.lblFilesRecursive.Size = ((System.Drawing.Size)(resources.GetObject("lblFilesRecursive.Size")));
			this.lblFilesRecursive.TabIndex = ((int)(resources.GetObject("lblFilesRecursive.TabIndex")));
			this.lblFilesRecursive.Text = resources.GetString("lblFilesRecursive.Text");
			this.lblFilesRecursive.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFilesRecursive.TextAlign")));
			this.lblFilesRecursive.Visible = ((bool)(resources.GetObject("lblFilesRecursive.Visible")));
			// 
			// edtFolderFiles
			// 
			this.edtFolderFiles.AccessibleDescription = resources.GetString("edtFolderFiles.AccessibleDescription");
			this.edtFolderFiles.AccessibleName = resources.GetString("edtFolderFiles.AccessibleName");
			this.edtFolderFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtFolderFiles.Anchor")));
			this.edtFolderFiles.AutoSize = ((bool)(resources.GetObject("edtFolderFiles.AutoSize")));
			this.edtFolderFiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtFolderFiles.BackgroundImage")));
			this.edtFolderFiles.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtFolderFiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtFolderFiles.Dock")));
			this.edtFolderFiles.Enabled = ((bool)(resources.GetObject("edtFolderFiles.Enabled")));
			this.errorProvider1.SetError(this.edtFolderFiles, resources.GetString("edtFolderFiles.Error"));
			this.edtFolderFiles.Font = ((System.Drawing.Font)(resources.GetObject("edtFolderFiles.Font")));
			this.errorProvider1.SetIconAlignment(this.edtFolderFiles, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("edtFolderFiles.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.edtFolderFiles, ((int)(resources.GetObject("edtFolderFiles.IconPadding"))));
			this.edtFolderFiles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtFolderFiles.ImeMode")));
			this.edtFolderFiles.Location = ((System.Drawing.Point)(resources.GetObject("edtFolderFiles.Location")));
			this.edtFolderFiles.MaxLength = ((int)(resources.GetObject("edtFolderFiles.MaxLength")));
			this.edtFolderFiles.Multiline = ((bool)(resources.GetObject("edtFolderFiles.Multiline")));
			this.edtFolderFiles.Name = "edtFolderFiles";
			this.edtFolderFiles.PasswordChar = ((char)(resources.GetObject("edtFolderFiles.PasswordChar")));
			this.edtFolderFiles.ReadOnly = true;
			this.edtFolderFiles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtFolderFiles.RightToLeft")));
			this.edtFolderFiles.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtFolderFiles.ScrollBars")));
			this.edtFolderFiles.Size = ((System.Drawing.Size)(resources.GetObject("edtFolderFiles.Size")));
			this.edtFolderFiles.TabIndex = ((int)(resources.GetObject("edtFolderFiles.TabIndex")));
			this.edtFolderFiles.TabStop = false;
			this.edtFolderFiles.Text = resources.GetString("edtFolderFiles.Text");
			this.edtFolderFiles.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtFolderFiles.TextAlign")));
			this.edtFolderFiles.Visible = ((bool)(resources.GetObject("edtFolderFiles.Visible")));
			this.edtFolderFiles.WordWrap = ((bool)(resources.GetObject("edtFolderFiles.WordWrap")));
			// 
			// lblFolderFiles
			// 
			this.lblFolderFiles.AccessibleDescription = resources.GetString("lblFolderFiles.AccessibleDescription");
			this.lblFolderFiles.AccessibleName = resources.GetString("lblFolderFiles.AccessibleName");
			this.lblFolderFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFolderFiles.Anchor")));
			this.lblFolderFiles.AutoSize = ((bool)(resources.GetObject("lblFolderFiles.AutoSize")));
			this.lblFolderFiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFolderFiles.Dock")));
			this.lblFolderFiles.Enabled = ((bool)(resources.GetObject("lblFolderFiles.Enabled")));
			this.errorProvider1.SetError(this.lblFolderFiles, resources.GetString("lblFolderFiles.Error"));
			this.lblFolderFiles.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblFolderFiles.Font = ((System.Drawing.Font)(resources.GetObject("lblFolderFiles.Font")));
			this.errorProvider1.SetIconAlignment(this.lblFolderFiles, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblFolderFiles.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblFolderFiles, ((int)(resources.GetObject("lblFolderFiles.IconPadding"))));
			this.lblFolderFiles.Image = ((System.Drawing.Image)(resources.GetObject("lblFolderFiles.Image")));
			this.lblFolderFiles.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFolderFiles.ImageAlign")));
			this.lblFolderFiles.ImageIndex = ((int)(resources.GetObject("lblFolderFiles.ImageIndex")));
			this.lblFolderFiles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblFolderFiles.ImeMode")));
			this.lblFolderFiles.Location = ((System.Drawing.Point)(resources.GetObject("lblFolderFiles.Location")));
			this.lblFolderFiles.Name = "lblFolderFiles";
			this.lblFolderFiles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblFolderFiles.RightToLeft")));
			this.lblFolderFiles.Size = ((System.Drawing.Size)(resources.GetObject("lblFolderFiles.Size")));
			this.lblFolderFiles.TabIndex = ((int)(resources.GetObject("lblFolderFiles.TabIndex")));
			this.lblFolderFiles.Text = resources.GetString("lblFolderFiles.Text");
			this.lblFolderFiles.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFolderFiles.TextAlign")));
			this.lblFolderFiles.Visible = ((bool)(resources.GetObject("lblFolderFiles.Visible")));
			// 
			// edtOwner
			// 
			this.edtOwner.AccessibleDescription = resources.GetString("edtOwner.AccessibleDescription");
			this.edtOwner.AccessibleName = resources.GetString("edtOwner.AccessibleName");
			this.edtOwner.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtOwner.Anchor")));
			this.edtOwner.AutoSize = ((bool)(resources.GetObject("edtOwner.AutoSize")));
			this.edtOwner.BackColor = System.Drawing.SystemColors.Control;
			this.edtOwner.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtOwner.BackgroundImage")));
			this.edtOwner.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtOwner.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtOwner.Dock")));
			this.edtOwner.Enabled = ((bool)(resources.GetObject("edtOwner.Enabled")));
			this.errorProvider1.SetError(this.edtOwner, resources.GetString("edtOwner.Error"));
			this.edtOwner.Font = ((System.Drawing.Font)(resources.GetObject("edtOwner.Font")));
			this.errorProvider1.SetIconAlignment(this.edtOwner, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("edtOwner.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.edtOwner, ((int)(resources.GetObject("edtOwner.IconPadding"))));
			this.edtOwner.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtOwner.ImeMode")));
			this.edtOwner.Location = ((System.Drawing.Point)(resources.GetObject("edtOwner.Location")));
			this.edtOwner.MaxLength = ((int)(resources.GetObject("edtOwner.MaxLength")));
			this.edtOwner.Multiline = ((bool)(resources.GetObject("edtOwner.Multiline")));
			this.edtOwner.Name = "edtOwner";
			this.edtOwner.PasswordChar = ((char)(resources.GetObject("edtOwner.PasswordChar")));
			this.edtOwner.ReadOnly = true;
			this.edtOwner.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtOwner.RightToLeft")));
			this.edtOwner.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtOwner.ScrollBars")));
			this.edtOwner.Size = ((System.Drawing.Size)(resources.GetObject("edtOwner.Size")));
			this.edtOwner.TabIndex = ((int)(resources.GetObject("edtOwner.TabIndex")));
			this.edtOwner.TabStop = false;
			this.edtOwner.Text = resources.GetString("edtOwner.Text");
			this.edtOwner.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtOwner.TextAlign")));
			this.edtOwner.Visible = ((bool)(resources.GetObject("edtOwner.Visible")));
			this.edtOwner.WordWrap = ((bool)(resources.GetObject("edtOwner.WordWrap")));
			// 
			// lblOwner
			// 
			this.lblOwner.AccessibleDescription = resources.GetString("lblOwner.AccessibleDescription");
			this.lblOwner.AccessibleName = resources.GetString("lblOwner.AccessibleName");
			this.lblOwner.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblOwner.Anchor")));
			this.lblOwner.AutoSize = ((bool)(resources.GetObject("lblOwner.AutoSize")));
			this.lblOwner.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblOwner.Dock")));
			this.lblOwner.Enabled = ((bool)(resources.GetObject("lblOwner.Enabled")));
			this.errorProvider1.SetError(this.lblOwner, resources.GetString("lblOwner.Error"));
			this.lblOwner.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblOwner.Font = ((System.Drawing.Font)(resources.GetObject("lblOwner.Font")));
			this.errorProvider1.SetIconAlignment(this.lblOwner, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblOwner.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblOwner, ((int)(resources.GetObject("lblOwner.IconPadding"))));
			this.lblOwner.Image = ((System.Drawing.Image)(resources.GetObject("lblOwner.Image")));
			this.lblOwner.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblOwner.ImageAlign")));
			this.lblOwner.ImageIndex = ((int)(resources.GetObject("lblOwner.ImageIndex")));
			this.lblOwner.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblOwner.ImeMode")));
			this.lblOwner.Location = ((System.Drawing.Point)(resources.GetObject("lblOwner.Location")));
			this.lblOwner.Name = "lblOwner";
			this.lblOwner.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblOwner.RightToLeft")));
			this.lblOwner.Size = ((System.Drawing.Size)(resources.GetObject("lblOwner.Size")));
			this.lblOwner.TabIndex = ((int)(resources.GetObject("lblOwner.TabIndex")));
			this.lblOwner.Text = resources.GetString("lblOwner.Text");
			this.lblOwner.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblOwner.TextAlign")));
			this.lblOwner.Visible = ((bool)(resources.GetObject("lblOwner.Visible")));
			// 
			// edtDateCreated
			// 
			this.edtDateCreated.AccessibleDescription = resources.GetString("edtDateCreated.AccessibleDescription");
			this.edtDateCreated.AccessibleName = resources.GetString("edtDateCreated.AccessibleName");
			this.edtDateCreated.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtDateCreated.Anchor")));
			this.edtDateCreated.AutoSize = ((bool)(resources.GetObject("edtDateCreated.AutoSize")));
			this.edtDateCreated.BackColor = System.Drawing.SystemColors.Control;
			this.edtDateCreated.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtDateCreated.BackgroundImage")));
			this.edtDateCreated.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtDateCreated.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtDateCreated.Dock")));
			this.edtDateCreated.Enabled = ((bool)(resources.GetObject("edtDateCreated.Enabled")));
			this.errorProvider1.SetError(this.edtDateCreated, resources.GetString("edtDateCreated.Error"));
			this.edtDateCreated.Font = ((System.Drawing.Font)(resources.GetObject("edtDateCreated.Font")));
			this.errorProvider1.SetIconAlignment(this.edtDateCreated, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("edtDateCreated.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.edtDateCreated, ((int)(resources.GetObject("edtDateCreated.IconPadding"))));
			this.edtDateCreated.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtDateCreated.ImeMode")));
			this.edtDateCreated.Location = ((System.Drawing.Point)(resources.GetObject("edtDateCreated.Location")));
			this.edtDateCreated.MaxLength = ((int)(resources.GetObject("edtDateCreated.MaxLength")));
			this.edtDateCreated.Multiline = ((bool)(resources.GetObject("edtDateCreated.Multiline")));
			this.edtDateCreated.Name = "edtDateCreated";
			this.edtDateCreated.PasswordChar = ((char)(resources.GetObject("edtDateCreated.PasswordChar")));
			this.edtDateCreated.ReadOnly = true;
			this.edtDateCreated.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtDateCreated.RightToLeft")));
			this.edtDateCreated.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtDateCreated.ScrollBars")));
			this.edtDateCreated.Size = ((System.Drawing.Size)(resources.GetObject("edtDateCreated.Size")));
			this.edtDateCreated.TabIndex = ((int)(resources.GetObject("edtDateCreated.TabIndex")));
			this.edtDateCreated.TabStop = false;
			this.edtDateCreated.Text = resources.GetString("edtDateCreated.Text");
			this.edtDateCreated.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtDateCreated.TextAlign")));
			this.edtDateCreated.Visible = ((bool)(resources.GetObject("edtDateCreated.Visible")));
			this.edtDateCreated.WordWrap = ((bool)(resources.GetObject("edtDateCreated.WordWrap")));
			// 
			// edtDiskLabel
			// 
			this.edtDiskLabel.AccessibleDescription = resources.GetString("edtDiskLabel.AccessibleDescription");
			this.edtDiskLabel.AccessibleName = resources.GetString("edtDiskLabel.AccessibleName");
			this.edtDiskLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtDiskLabel.Anchor")));
			this.edtDiskLabel.AutoSize = ((bool)(resources.GetObject("edtDiskLabel.AutoSize")));
			this.edtDiskLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtDiskLabel.BackgroundImage")));
			this.edtDiskLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtDiskLabel.Dock")));
			this.edtDiskLabel.Enabled = ((bool)(resources.GetObject("edtDiskLabel.Enabled")));
			this.errorProvider1.SetError(this.edtDiskLabel, resources.GetString("edtDiskLabel.Error"));
			this.edtDiskLabel.Font = ((System.Drawing.Font)(resources.GetObject("edtDiskLabel.Font")));
			this.edtDiskLabel.HistoryKey = "ctlDiskProps_edtDiskLabel";
			this.errorProvider1.SetIconAlignment(this.edtDiskLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("edtDiskLabel.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.edtDiskLabel, ((int)(resources.GetObject("edtDiskLabel.IconPadding"))));
			this.edtDiskLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtDiskLabel.ImeMode")));
			this.edtDiskLabel.Location = ((System.Drawing.Point)(resources.GetObject("edtDiskLabel.Location")));
			this.edtDiskLabel.MaxLength = ((int)(resources.GetObject("edtDiskLabel.MaxLength")));
			this.edtDiskLabel.Multiline = ((bool)(resources.GetObject("edtDiskLabel.Multiline")));
			this.edtDiskLabel.Name = "edtDiskLabel";
			this.edtDiskLabel.PasswordChar = ((char)(resources.GetObject("edtDiskLabel.PasswordChar")));
			this.edtDiskLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtDiskLabel.RightToLeft")));
			this.edtDiskLabel.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtDiskLabel.ScrollBars")));
			this.edtDiskLabel.Size = ((System.Drawing.Size)(resources.GetObject("edtDiskLabel.Size")));
			this.edtDiskLabel.TabIndex = ((int)(resources.GetObject("edtDiskLabel.TabIndex")));
			this.edtDiskLabel.Text = resources.GetString("edtDiskLabel.Text");
			this.edtDiskLabel.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtDiskLabel.TextAlign")));
			this.edtDiskLabel.Visible = ((bool)(resources.GetObject("edtDiskLabel.Visible")));
			this.edtDiskLabel.WordWrap = ((bool)(resources.GetObject("edtDiskLabel.WordWrap")));
			this.edtDiskLabel.Validating += new System.ComponentModel.CancelEventHandler(this.edtDiskLabel_Validating);
			this.edtDiskLabel.Validated += new System.EventHandler(this.edtDiskLabel_Validated);
			// 
			// lblDateCreated
			// 
			this.lblDateCreated.AccessibleDescription = resources.GetString("lblDateCreated.AccessibleDescription");
			this.lblDateCreated.AccessibleName = resources.GetString("lblDateCreated.AccessibleName");
			this.lblDateCreated.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDateCreated.Anchor")));
			this.lblDateCreated.AutoSize = ((bool)(resources.GetObject("lblDateCreated.AutoSize")));
			this.lblDateCreated.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDateCreated.Dock")));
			this.lblDateCreated.Enabled = ((bool)(resources.GetObject("lblDateCreated.Enabled")));
			this.errorProvider1.SetError(this.lblDateCreated, resources.GetString("lblDateCreated.Error"));
			this.lblDateCreated.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblDateCreated.Font = ((System.Drawing.Font)(resources.GetObject("lblDateCreated.Font")));
			this.errorProvider1.SetIconAlignment(this.lblDateCreated, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblDateCreated.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblDateCreated, ((int)(resources.GetObject("lblDateCreated.IconPadding"))));
			this.lblDateCreated.Image = ((System.Drawing.Image)(resources.GetObject("lblDateCreated.Image")));
			this.lblDateCreated.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDateCreated.ImageAlign")));
			this.lblDateCreated.ImageIndex = ((int)(resources.GetObject("lblDateCreated.ImageIndex")));
			this.lblDateCreated.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDateCreated.ImeMode")));
			this.lblDateCreated.Location = ((System.Drawing.Point)(resources.GetObject("lblDateCreated.Location")));
			this.lblDateCreated.Name = "lblDateCreated";
			this.lblDateCreated.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDateCreated.RightToLeft")));
			this.lblDateCreated.Size = ((System.Drawing.Size)(resources.GetObject("lblDateCreated.Size")));
			this.lblDateCreated.TabIndex = ((int)(resources.GetObject("lblDateCreated.TabIndex")));
			this.lblDateCreated.Text = resources.GetString("lblDateCreated.Text");
			this.lblDateCreated.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDateCreated.TextAlign")));
			this.lblDateCreated.Visible = ((bool)(resources.GetObject("lblDateCreated.Visible")));
			// 
			// lblDiskLabel
			// 
			this.lblDiskLabel.AccessibleDescription = resources.GetString("lblDiskLabel.AccessibleDescription");
			this.lblDiskLabel.AccessibleName = resources.GetString("lblDiskLabel.AccessibleName");
			this.lblDiskLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDiskLabel.Anchor")));
			this.lblDiskLabel.AutoSize = ((bool)(resources.GetObject("lblDiskLabel.AutoSize")));
			this.lblDiskLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDiskLabel.Dock")));
			this.lblDiskLabel.Enabled = ((bool)(resources.GetObject("lblDiskLabel.Enabled")));
			this.errorProvider1.SetError(this.lblDiskLabel, resources.GetString("lblDiskLabel.Error"));
			this.lblDiskLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblDiskLabel.Font = ((System.Drawing.Font)(resources.GetObject("lblDiskLabel.Font")));
			this.errorProvider1.SetIconAlignment(this.lblDiskLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblDiskLabel.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblDiskLabel, ((int)(resources.GetObject("lblDiskLabel.IconPadding"))));
			this.lblDiskLabel.Image = ((System.Drawing.Image)(resources.GetObject("lblDiskLabel.Image")));
			this.lblDiskLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDiskLabel.ImageAlign")));
			this.lblDiskLabel.ImageIndex = ((int)(resources.GetObject("lblDiskLabel.ImageIndex")));
			this.lblDiskLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDiskLabel.ImeMode")));
			this.lblDiskLabel.Location = ((System.Drawing.Point)(resources.GetObject("lblDiskLabel.Location")));
			this.lblDiskLabel.Name = "lblDiskLabel";
			this.lblDiskLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDiskLabel.RightToLeft")));
			this.lblDiskLabel.Size = ((System.Drawing.Size)(resources.GetObject("lblDiskLabel.Size")));
			this.lblDiskLabel.TabIndex = ((int)(resources.GetObject("lblDiskLabel.TabIndex")));
			this.lblDiskLabel.Text = resources.GetString("lblDiskLabel.Text");
			this.lblDiskLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDiskLabel.TextAlign")));
			this.lblDiskLabel.Visible = ((bool)(resources.GetObject("lblDiskLabel.Visible")));
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			this.errorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider1.Icon")));
			// 
			// lblCategory
			// 
			this.lblCategory.AccessibleDescription = resources.GetString("lblCategory.AccessibleDescription");
			this.lblCategory.AccessibleName = resources.GetString("lblCategory.AccessibleName");
			this.lblCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblCategory.Anchor")));
			this.lblCategory.AutoSize = ((bool)(resources.GetObject("lblCategory.AutoSize")));
			this.lblCategory.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblCategory.Dock")));
			this.lblCategory.Enabled = ((bool)(resources.GetObject("lblCategory.Enabled")));
			this.errorProvider1.SetError(this.lblCategory, resources.GetString("lblCategory.Error"));
			this.lblCategory.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblCategory.Font = ((System.Drawing.Font)(resources.GetObject("lblCategory.Font")));
			this.errorProvider1.SetIconAlignment(this.lblCategory, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblCategory.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblCategory, ((int)(resources.GetObject("lblCategory.IconPadding"))));
			this.lblCategory.Image = ((System.Drawing.Image)(resources.GetObject("lblCategory.Image")));
			this.lblCategory.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCategory.ImageAlign")));
			this.lblCategory.ImageIndex = ((int)(resources.GetObject("lblCategory.ImageIndex")));
			this.lblCategory.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblCategory.ImeMode")));
			this.lblCategory.Location = ((System.Drawing.Point)(resources.GetObject("lblCategory.Location")));
			this.lblCategory.Name = "lblCategory";
			this.lblCategory.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblCategory.RightToLeft")));
			this.lblCategory.Size = ((System.Drawing.Size)(resources.GetObject("lblCategory.Size")));
			this.lblCategory.TabIndex = ((int)(resources.GetObject("lblCategory.TabIndex")));
			this.lblCategory.Text = resources.GetString("lblCategory.Text");
			this.lblCategory.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCategory.TextAlign")));
			this.lblCategory.Visible = ((bool)(resources.GetObject("lblCategory.Visible")));
			// 
			// lbxCategories
			// 
			this.lbxCategories.AccessibleDescription = resources.GetString("lbxCategories.AccessibleDescription");
			this.lbxCategories.AccessibleName = resources.GetString("lbxCategories.AccessibleName");
			this.lbxCategories.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbxCategories.Anchor")));
			this.lbxCategories.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lbxCategories.BackgroundImage")));
			this.lbxCategories.ColumnWidth = ((int)(resources.GetObject("lbxCategories.ColumnWidth")));
			this.lbxCategories.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbxCategories.Dock")));
			this.lbxCategories.Enabled = ((bool)(resources.GetObject("lbxCategories.Enabled")));
			this.errorProvider1.SetError(this.lbxCategories, resources.GetString("lbxCategories.Error"));
			this.lbxCategories.Font = ((System.Drawing.Font)(resources.GetObject("lbxCategories.Font")));
			this.lbxCategories.HorizontalExtent = ((int)(resources.GetObject("lbxCategories.HorizontalExtent")));
			this.lbxCategories.HorizontalScrollbar = ((bool)(resources.GetObject("lbxCategories.HorizontalScrollbar")));
			this.errorProvider1.SetIconAlignment(this.lbxCategories, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lbxCategories.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lbxCategories, ((int)(resources.GetObject("lbxCategories.IconPadding"))));
			this.lbxCategories.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbxCategories.ImeMode")));
			this.lbxCategories.IntegralHeight = ((bool)(resources.GetObject("lbxCategories.IntegralHeight")));
			this.lbxCategories.Location = ((System.Drawing.Point)(resources.GetObject("lbxCategories.Location")));
			this.lbxCategories.Name = "lbxCategories";
			this.lbxCategories.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbxCategories.RightToLeft")));
			this.lbxCategories.ScrollAlwaysVisible = ((bool)(resources.GetObject("lbxCategories.ScrollAlwaysVisible")));
			this.lbxCategories.Size = ((System.Drawing.Size)(resources.GetObject("lbxCategories.Size")));
			this.lbxCategories.Sorted = true;
			this.lbxCategories.TabIndex = ((int)(resources.GetObject("lbxCategories.TabIndex")));
			this.lbxCategories.Visible = ((bool)(resources.GetObject("lbxCategories.Visible")));
			this.lbxCategories.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lbxCategories_ItemCheck);
			// 
			// edtDriveType
			// 
			this.edtDriveType.AccessibleDescription = resources.GetString("edtDriveType.AccessibleDescription");
			this.edtDriveType.AccessibleName = resources.GetString("edtDriveType.AccessibleName");
			this.edtDriveType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtDriveType.Anchor")));
			this.edtDriveType.AutoSize = ((bool)(resources.GetObject("edtDriveType.AutoSize")));
			this.edtDriveType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtDriveType.BackgroundImage")));
			this.edtDriveType.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtDriveType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtDriveType.Dock")));
			this.edtDriveType.Enabled = ((bool)(resources.GetObject("edtDriveType.Enabled")));
			this.errorProvider1.SetError(this.edtDriveType, resources.GetString("edtDriveType.Error"));
			this.edtDriveType.Font = ((System.Drawing.Font)(resources.GetObject("edtDriveType.Font")));
			this.errorProvider1.SetIconAlignment(this.edtDriveType, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("edtDriveType.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.edtDriveType, ((int)(resources.GetObject("edtDriveType.IconPadding"))));
			this.edtDriveType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtDriveType.ImeMode")));
			this.edtDriveType.Location = ((System.Drawing.Point)(resources.GetObject("edtDriveType.Location")));
			this.edtDriveType.MaxLength = ((int)(resources.GetObject("edtDriveType.MaxLength")));
			this.edtDriveType.Multiline = ((bool)(resources.GetObject("edtDriveType.Multiline")));
			this.edtDriveType.Name = "edtDriveType";
			this.edtDriveType.PasswordChar = ((char)(resources.GetObject("edtDriveType.PasswordChar")));
			this.edtDriveType.ReadOnly = true;
			this.edtDriveType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtDriveType.RightToLeft")));
			this.edtDriveType.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtDriveType.ScrollBars")));
			this.edtDriveType.Size = ((System.Drawing.Size)(resources.GetObject("edtDriveType.Size")));
			this.edtDriveType.TabIndex = ((int)(resources.GetObject("edtDriveType.TabIndex")));
			this.edtDriveType.TabStop = false;
			this.edtDriveType.Text = resources.GetString("edtDriveType.Text");
			this.edtDriveType.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtDriveType.TextAlign")));
			this.edtDriveType.Visible = ((bool)(resources.GetObject("edtDriveType.Visible")));
			this.edtDriveType.WordWrap = ((bool)(resources.GetObject("edtDriveType.WordWrap")));
			// 
			// lblDriveType
			// 
			this.lblDriveType.AccessibleDescription = resources.GetString("lblDriveType.AccessibleDescription");
			this.lblDriveType.AccessibleName = resources.GetString("lblDriveType.AccessibleName");
			this.lblDriveType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDriveType.Anchor")));
			this.lblDriveType.AutoSize = ((bool)(resources.GetObject("lblDriveType.AutoSize")));
			this.lblDriveType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDriveType.Dock")));
			this.lblDriveType.Enabled = ((bool)(resources.GetObject("lblDriveType.Enabled")));
			this.errorProvider1.SetError(this.lblDriveType, resources.GetString("lblDriveType.Error"));
			this.lblDriveType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblDriveType.Font = ((System.Drawing.Font)(resources.GetObject("lblDriveType.Font")));
			this.errorProvider1.SetIconAlignment(this.lblDriveType, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblDriveType.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblDriveType, ((int)(resources.GetObject("lblDriveType.IconPadding"))));
			this.lblDriveType.Image = ((System.Drawing.Image)(resources.GetObject("lblDriveType.Image")));
			this.lblDriveType.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDriveType.ImageAlign")));
			this.lblDriveType.ImageIndex = ((int)(resources.GetObject("lblDriveType.ImageIndex")));
			this.lblDriveType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDriveType.ImeMode")));
			this.lblDriveType.Location = ((System.Drawing.Point)(resources.GetObject("lblDriveType.Location")));
			this.lblDriveType.Name = "lblDriveType";
			this.lblDriveType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDriveType.RightToLeft")));
			this.lblDriveType.Size = ((System.Drawing.Size)(resources.GetObject("lblDriveType.Size")));
			this.lblDriveType.TabIndex = ((int)(resources.GetObject("lblDriveType.TabIndex")));
			this.lblDriveType.Text = resources.GetString("lblDriveType.Text");
			this.lblDriveType.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDriveType.TextAlign")));
			this.lblDriveType.Visible = ((bool)(resources.GetObject("lblDriveType.Visible")));
			// 
			// edtVolumeLabel
			// 
			this.edtVolumeLabel.AccessibleDescription = resources.GetString("edtVolumeLabel.AccessibleDescription");
			this.edtVolumeLabel.AccessibleName = resources.GetString("edtVolumeLabel.AccessibleName");
			this.edtVolumeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtVolumeLabel.Anchor")));
			this.edtVolumeLabel.AutoSize = ((bool)(resources.GetObject("edtVolumeLabel.AutoSize")));
			this.edtVolumeLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtVolumeLabel.BackgroundImage")));
			this.edtVolumeLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtVolumeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtVolumeLabel.Dock")));
			this.edtVolumeLabel.Enabled = ((bool)(resources.GetObject("edtVolumeLabel.Enabled")));
			this.errorProvider1.SetError(this.edtVolumeLabel, resources.GetString("edtVolumeLabel.Error"));
			this.edtVolumeLabel.Font = ((System.Drawing.Font)(resources.GetObject("edtVolumeLabel.Font")));
			this.errorProvider1.SetIconAlignment(this.edtVolumeLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("edtVolumeLabel.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.edtVolumeLabel, ((int)(resources.GetObject("edtVolumeLabel.IconPadding"))));
			this.edtVolumeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtVolumeLabel.ImeMode")));
			this.edtVolumeLabel.Location = ((System.Drawing.Point)(resources.GetObject("edtVolumeLabel.Location")));
			this.edtVolumeLabel.MaxLength = ((int)(resources.GetObject("edtVolumeLabel.MaxLength")));
			this.edtVolumeLabel.Multiline = ((bool)(resources.GetObject("edtVolumeLabel.Multiline")));
			this.edtVolumeLabel.Name = "edtVolumeLabel";
			this.edtVolumeLabel.PasswordChar = ((char)(resources.GetObject("edtVolumeLabel.PasswordChar")));
			this.edtVolumeLabel.ReadOnly = true;
			this.edtVolumeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtVolumeLabel.RightToLeft")));
			this.edtVolumeLabel.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtVolumeLabel.ScrollBars")));
			this.edtVolumeLabel.Size = ((System.Drawing.Size)(resources.GetObject("edtVolumeLabel.Size")));
			this.edtVolumeLabel.TabIndex = ((int)(resources.GetObject("edtVolumeLabel.TabIndex")));
			this.edtVolumeLabel.TabStop = false;
			this.edtVolumeLabel.Text = resources.GetString("edtVolumeLabel.Text");
			this.edtVolumeLabel.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtVolumeLabel.TextAlign")));
			this.edtVolumeLabel.Visible = ((bool)(resources.GetObject("edtVolumeLabel.Visible")));
			this.edtVolumeLabel.WordWrap = ((bool)(resources.GetObject("edtVolumeLabel.WordWrap")));
			// 
			// lblVolumeLabel
			// 
			this.lblVolumeLabel.AccessibleDescription = resources.GetString("lblVolumeLabel.AccessibleDescription");
			this.lblVolumeLabel.AccessibleName = resources.GetString("lblVolumeLabel.AccessibleName");
			this.lblVolumeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblVolumeLabel.Anchor")));
			this.lblVolumeLabel.AutoSize = ((bool)(resources.GetObject("lblVolumeLabel.AutoSize")));
			this.lblVolumeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblVolumeLabel.Dock")));
			this.lblVolumeLabel.Enabled = ((bool)(resources.GetObject("lblVolumeLabel.Enabled")));
			this.errorProvider1.SetError(this.lblVolumeLabel, resources.GetString("lblVolumeLabel.Error"));
			this.lblVolumeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblVolumeLabel.Font = ((System.Drawing.Font)(resources.GetObject("lblVolumeLabel.Font")));
			this.errorProvider1.SetIconAlignment(this.lblVolumeLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblVolumeLabel.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblVolumeLabel, ((int)(resources.GetObject("lblVolumeLabel.IconPadding"))));
			this.lblVolumeLabel.Image = ((System.Drawing.Image)(resources.GetObject("lblVolumeLabel.Image")));
			this.lblVolumeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblVolumeLabel.ImageAlign")));
			this.lblVolumeLabel.ImageIndex = ((int)(resources.GetObject("lblVolumeLabel.ImageIndex")));
			this.lblVolumeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblVolumeLabel.ImeMode")));
			this.lblVolumeLabel.Location = ((System.Drawing.Point)(resources.GetObject("lblVolumeLabel.Location")));
			this.lblVolumeLabel.Name = "lblVolumeLabel";
			this.lblVolumeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblVolumeLabel.RightToLeft")));
			this.lblVolumeLabel.Size = ((System.Drawing.Size)(resources.GetObject("lblVolumeLabel.Size")));
			this.lblVolumeLabel.TabIndex = ((int)(resources.GetObject("lblVolumeLabel.TabIndex")));
			this.lblVolumeLabel.Text = resources.GetString("lblVolumeLabel.Text");
			this.lblVolumeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblVolumeLabel.TextAlign")));
			this.lblVolumeLabel.Visible = ((bool)(resources.GetObject("lblVolumeLabel.Visible")));
			// 
			// edtVolumeFlags
			// 
			this.edtVolumeFlags.AccessibleDescription = resources.GetString("edtVolumeFlags.AccessibleDescription");
			this.edtVolumeFlags.AccessibleName = resources.GetString("edtVolumeFlags.AccessibleName");
			this.edtVolumeFlags.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtVolumeFlags.Anchor")));
			this.edtVolumeFlags.AutoSize = ((bool)(resources.GetObject("edtVolumeFlags.AutoSize")));
			this.edtVolumeFlags.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtVolumeFlags.BackgroundImage")));
			this.edtVolumeFlags.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtVolumeFlags.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtVolumeFlags.Dock")));
			this.edtVolumeFlags.Enabled = ((bool)(resources.GetObject("edtVolumeFlags.Enabled")));
			this.errorProvider1.SetError(this.edtVolumeFlags, resources.GetString("edtVolumeFlags.Error"));
			this.edtVolumeFlags.Font = ((System.Drawing.Font)(resources.GetObject("edtVolumeFlags.Font")));
			this.errorProvider1.SetIconAlignment(this.edtVolumeFlags, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("edtVolumeFlags.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.edtVolumeFlags, ((int)(resources.GetObject("edtVolumeFlags.IconPadding"))));
			this.edtVolumeFlags.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtVolumeFlags.ImeMode")));
			this.edtVolumeFlags.Location = ((System.Drawing.Point)(resources.GetObject("edtVolumeFlags.Location")));
			this.edtVolumeFlags.MaxLength = ((int)(resources.GetObject("edtVolumeFlags.MaxLength")));
			this.edtVolumeFlags.Multiline = ((bool)(resources.GetObject("edtVolumeFlags.Multiline")));
			this.edtVolumeFlags.Name = "edtVolumeFlags";
			this.edtVolumeFlags.PasswordChar = ((char)(resources.GetObject("edtVolumeFlags.PasswordChar")));
			this.edtVolumeFlags.ReadOnly = true;
			this.edtVolumeFlags.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtVolumeFlags.RightToLeft")));
			this.edtVolumeFlags.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtVolumeFlags.ScrollBars")));
			this.edtVolumeFlags.Size = ((System.Drawing.Size)(resources.GetObject("edtVolumeFlags.Size")));
			this.edtVolumeFlags.TabIndex = ((int)(resources.GetObject("edtVolumeFlags.TabIndex")));
			this.edtVolumeFlags.TabStop = false;
			this.edtVolumeFlags.Text = resources.GetString("edtVolumeFlags.Text");
			this.edtVolumeFlags.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtVolumeFlags.TextAlign")));
			this.edtVolumeFlags.Visible = ((bool)(resources.GetObject("edtVolumeFlags.Visible")));
			this.edtVolumeFlags.WordWrap = ((bool)(resources.GetObject("edtVolumeFlags.WordWrap")));
			// 
			// lblVolumeFlags
			// 
			this.lblVolumeFlags.AccessibleDescription = resources.GetString("lblVolumeFlags.AccessibleDescription");
			this.lblVolumeFlags.AccessibleName = resources.GetString("lblVolumeFlags.AccessibleName");
			this.lblVolumeFlags.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblVolumeFlags.Anchor")));
			this.lblVolumeFlags.AutoSize = ((bool)(resources.GetObject("lblVolumeFlags.AutoSize")));
			this.lblVolumeFlags.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblVolumeFlags.Dock")));
			this.lblVolumeFlags.Enabled = ((bool)(resources.GetObject("lblVolumeFlags.Enabled")));
			this.errorProvider1.SetError(this.lblVolumeFlags, resources.GetString("lblVolumeFlags.Error"));
			this.lblVolumeFlags.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblVolumeFlags.Font = ((System.Drawing.Font)(resources.GetObject("lblVolumeFlags.Font")));
			this.errorProvider1.SetIconAlignment(this.lblVolumeFlags, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblVolumeFlags.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblVolumeFlags, ((int)(resources.GetObject("lblVolumeFlags.IconPadding"))));
			this.lblVolumeFlags.Image = ((System.Drawing.Image)(resources.GetObject("lblVolumeFlags.Image")));
			this.lblVolumeFlags.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblVolumeFlags.ImageAlign")));
			this.lblVolumeFlags.ImageIndex = ((int)(resources.GetObject("lblVolumeFlags.ImageIndex")));
			this.lblVolumeFlags.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblVolumeFlags.ImeMode")));
			this.lblVolumeFlags.Location = ((System.Drawing.Point)(resources.GetObject("lblVolumeFlags.Location")));
			this.lblVolumeFlags.Name = "lblVolumeFlags";
			this.lblVolumeFlags.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblVolumeFlags.RightToLeft")));
			this.lblVolumeFlags.Size = ((System.Drawing.Size)(resources.GetObject("lblVolumeFlags.Size")));
			this.lblVolumeFlags.TabIndex = ((int)(resources.GetObject("lblVolumeFlags.TabIndex")));
			this.lblVolumeFlags.Text = resources.GetString("lblVolumeFlags.Text");
			this.lblVolumeFlags.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblVolumeFlags.TextAlign")));
			this.lblVolumeFlags.Visible = ((bool)(resources.GetObject("lblVolumeFlags.Visible")));
			// 
			// edtSerialNumber
			// 
			this.edtSerialNumber.AccessibleDescription = resources.GetString("edtSerialNumber.AccessibleDescription");
			this.edtSerialNumber.AccessibleName = resources.GetString("edtSerialNumber.AccessibleName");
			this.edtSerialNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtSerialNumber.Anchor")));
			this.edtSerialNumber.AutoSize = ((bool)(resources.GetObject("edtSerialNumber.AutoSize")));
			this.edtSerialNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtSerialNumber.BackgroundImage")));
			this.edtSerialNumber.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtSerialNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtSerialNumber.Dock")));
			this.edtSerialNumber.Enabled = ((bool)(resources.GetObject("edtSerialNumber.Enabled")));
			this.errorProvider1.SetError(this.edtSerialNumber, resources.GetString("edtSerialNumber.Error"));
			this.edtSerialNumber.Font = ((System.Drawing.Font)(resources.GetObject("edtSerialNumber.Font")));
			this.errorProvider1.SetIconAlignment(this.edtSerialNumber, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("edtSerialNumber.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.edtSerialNumber, ((int)(resources.GetObject("edtSerialNumber.IconPadding"))));
			this.edtSerialNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtSerialNumber.ImeMode")));
			this.edtSerialNumber.Location = ((System.Drawing.Point)(resources.GetObject("edtSerialNumber.Location")));
			this.edtSerialNumber.MaxLength = ((int)(resources.GetObject("edtSerialNumber.MaxLength")));
			this.edtSerialNumber.Multiline = ((bool)(resources.GetObject("edtSerialNumber.Multiline")));
			this.edtSerialNumber.Name = "edtSerialNumber";
			this.edtSerialNumber.PasswordChar = ((char)(resources.GetObject("edtSerialNumber.PasswordChar")));
			this.edtSerialNumber.ReadOnly = true;
			this.edtSerialNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtSerialNumber.RightToLeft")));
			this.edtSerialNumber.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtSerialNumber.ScrollBars")));
			this.edtSerialNumber.Size = ((System.Drawing.Size)(resources.GetObject("edtSerialNumber.Size")));
			this.edtSerialNumber.TabIndex = ((int)(resources.GetObject("edtSerialNumber.TabIndex")));
			this.edtSerialNumber.TabStop = false;
			this.edtSerialNumber.Text = resources.GetString("edtSerialNumber.Text");
			this.edtSerialNumber.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtSerialNumber.TextAlign")));
			this.edtSerialNumber.Visible = ((bool)(resources.GetObject("edtSerialNumber.Visible")));
			this.edtSerialNumber.WordWrap = ((bool)(resources.GetObject("edtSerialNumber.WordWrap")));
			// 
			// lblSerialNumber
			// 
			this.lblSerialNumber.AccessibleDescription = resources.GetString("lblSerialNumber.AccessibleDescription");
			this.lblSerialNumber.AccessibleName = resources.GetString("lblSerialNumber.AccessibleName");
			this.lblSerialNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSerialNumber.Anchor")));
			this.lblSerialNumber.AutoSize = ((bool)(resources.GetObject("lblSerialNumber.AutoSize")));
			this.lblSerialNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSerialNumber.Dock")));
			this.lblSerialNumber.Enabled = ((bool)(resources.GetObject("lblSerialNumber.Enabled")));
			this.errorProvider1.SetError(this.lblSerialNumber, resources.GetString("lblSerialNumber.Error"));
			this.lblSerialNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSerialNumber.Font = ((System.Drawing.Font)(resources.GetObject("lblSerialNumber.Font")));
			this.errorProvider1.SetIconAlignment(this.lblSerialNumber, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblSerialNumber.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblSerialNumber, ((int)(resources.GetObject("lblSerialNumber.IconPadding"))));
			this.lblSerialNumber.Image = ((System.Drawing.Image)(resources.GetObject("lblSerialNumber.Image")));
			this.lblSerialNumber.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSerialNumber.ImageAlign")));
			this.lblSerialNumber.ImageIndex = ((int)(resources.GetObject("lblSerialNumber.ImageIndex")));
			this.lblSerialNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSerialNumber.ImeMode")));
			this.lblSerialNumber.Location = ((System.Drawing.Point)(resources.GetObject("lblSerialNumber.Location")));
			this.lblSerialNumber.Name = "lblSerialNumber";
			this.lblSerialNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSerialNumber.RightToLeft")));
			this.lblSerialNumber.Size = ((System.Drawing.Size)(resources.GetObject("lblSerialNumber.Size")));
			this.lblSerialNumber.TabIndex = ((int)(resources.GetObject("lblSerialNumber.TabIndex")));
			this.lblSerialNumber.Text = resources.GetString("lblSerialNumber.Text");
			this.lblSerialNumber.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSerialNumber.TextAlign")));
			this.lblSerialNumber.Visible = ((bool)(resources.GetObject("lblSerialNumber.Visible")));
			// 
			// edtFileSystem
			// 
			this.edtFileSystem.AccessibleDescription = resources.GetString("edtFileSystem.AccessibleDescription");
			this.edtFileSystem.AccessibleName = resources.GetString("edtFileSystem.AccessibleName");
			this.edtFileSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtFileSystem.Anchor")));
			this.edtFileSystem.AutoSize = ((bool)(resources.GetObject("edtFileSystem.AutoSize")));
			this.edtFileSystem.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtFileSystem.BackgroundImage")));
			this.edtFileSystem.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtFileSystem.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtFileSystem.Dock")));
			this.edtFileSystem.Enabled = ((bool)(resources.GetObject("edtFileSystem.Enabled")));
			this.errorProvider1.SetError(this.edtFileSystem, resources.GetString("edtFileSystem.Error"));
			this.edtFileSystem.Font = ((System.Drawing.Font)(resources.GetObject("edtFileSystem.Font")));
			this.errorProvider1.SetIconAlignment(this.edtFileSystem, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("edtFileSystem.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.edtFileSystem, ((int)(resources.GetObject("edtFileSystem.IconPadding"))));
			this.edtFileSystem.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtFileSystem.ImeMode")));
			this.edtFileSystem.Location = ((System.Drawing.Point)(resources.GetObject("edtFileSystem.Location")));
			this.edtFileSystem.MaxLength = ((int)(resources.GetObject("edtFileSystem.MaxLength")));
			this.edtFileSystem.Multiline = ((bool)(resources.GetObject("edtFileSystem.Multiline")));
			this.edtFileSystem.Name = "edtFileSystem";
			this.edtFileSystem.PasswordChar = ((char)(resources.GetObject("edtFileSystem.PasswordChar")));
			this.edtFileSystem.ReadOnly = true;
			this.edtFileSystem.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtFileSystem.RightToLeft")));
			this.edtFileSystem.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtFileSystem.ScrollBars")));
			this.edtFileSystem.Size = ((System.Drawing.Size)(resources.GetObject("edtFileSystem.Size")));
			this.edtFileSystem.TabIndex = ((int)(resources.GetObject("edtFileSystem.TabIndex")));
			this.edtFileSystem.TabStop = false;
			this.edtFileSystem.Text = resources.GetString("edtFileSystem.Text");
			this.edtFileSystem.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtFileSystem.TextAlign")));
			this.edtFileSystem.Visible = ((bool)(resources.GetObject("edtFileSystem.Visible")));
			this.edtFileSystem.WordWrap = ((bool)(resources.GetObject("edtFileSystem.WordWrap")));
			// 
			// lblFileSystem
			// 
			this.lblFileSystem.AccessibleDescription = resources.GetString("lblFileSystem.AccessibleDescription");
			this.lblFileSystem.AccessibleName = resources.GetString("lblFileSystem.AccessibleName");
			this.lblFileSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFileSystem.Anchor")));
			this.lblFileSystem.AutoSize = ((bool)(resources.GetObject("lblFileSystem.AutoSize")));
			this.lblFileSystem.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFileSystem.Dock")));
			this.lblFileSystem.Enabled = ((bool)(resources.GetObject("lblFileSystem.Enabled")));
			this.errorProvider1.SetError(this.lblFileSystem, resources.GetString("lblFileSystem.Error"));
			this.lblFileSystem.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblFileSystem.Font = ((System.Drawing.Font)(resources.GetObject("lblFileSystem.Font")));
			this.errorProvider1.SetIconAlignment(this.lblFileSystem, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblFileSystem.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblFileSystem, ((int)(resources.GetObject("lblFileSystem.IconPadding"))));
			this.lblFileSystem.Image = ((System.Drawing.Image)(resources.GetObject("lblFileSystem.Image")));
			this.lblFileSystem.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFileSystem.ImageAlign")));
			this.lblFileSystem.ImageIndex = ((int)(resources.GetObject("lblFileSystem.ImageIndex")));
			this.lblFileSystem.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblFileSystem.ImeMode")));
			this.lblFileSystem.Location = ((System.Drawing.Point)(resources.GetObject("lblFileSystem.Location")));
			this.lblFileSystem.Name = "lblFileSystem";
			this.lblFileSystem.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblFileSystem.RightToLeft")));
			this.lblFileSystem.Size = ((System.Drawing.Size)(resources.GetObject("lblFileSystem.Size")));
			this.lblFileSystem.TabIndex = ((int)(resources.GetObject("lblFileSystem.TabIndex")));
			this.lblFileSystem.Text = resources.GetString("lblFileSystem.Text");
			this.lblFileSystem.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFileSystem.TextAlign")));
			this.lblFileSystem.Visible = ((bool)(resources.GetObject("lblFileSystem.Visible")));
			// 
			// edtLentTo
			// 
			this.edtLentTo.AccessibleDescription = resources.GetString("edtLentTo.AccessibleDescription");
			this.edtLentTo.AccessibleName = resources.GetString("edtLentTo.AccessibleName");
			this.edtLentTo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtLentTo.Anchor")));
			this.edtLentTo.AutoSize = ((bool)(resources.GetObject("edtLentTo.AutoSize")));
			this.edtLentTo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtLentTo.BackgroundImage")));
			this.edtLentTo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtLentTo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtLentTo.Dock")));
			this.edtLentTo.Enabled = ((bool)(resources.GetObject("edtLentTo.Enabled")));
			this.errorProvider1.SetError(this.edtLentTo, resources.GetString("edtLentTo.Error"));
			this.edtLentTo.Font = ((System.Drawing.Font)(resources.GetObject("edtLentTo.Font")));
			this.errorProvider1.SetIconAlignment(this.edtLentTo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("edtLentTo.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.edtLentTo, ((int)(resources.GetObject("edtLentTo.IconPadding"))));
			this.edtLentTo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtLentTo.ImeMode")));
			this.edtLentTo.Location = ((System.Drawing.Point)(resources.GetObject("edtLentTo.Location")));
			this.edtLentTo.MaxLength = ((int)(resources.GetObject("edtLentTo.MaxLength")));
			this.edtLentTo.Multiline = ((bool)(resources.GetObject("edtLentTo.Multiline")));
			this.edtLentTo.Name = "edtLentTo";
			this.edtLentTo.PasswordChar = ((char)(resources.GetObject("edtLentTo.PasswordChar")));
			this.edtLentTo.ReadOnly = true;
			this.edtLentTo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtLentTo.RightToLeft")));
			this.edtLentTo.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtLentTo.ScrollBars")));
			this.edtLentTo.Size = ((System.Drawing.Size)(resources.GetObject("edtLentTo.Size")));
			this.edtLentTo.TabIndex = ((int)(resources.GetObject("edtLentTo.TabIndex")));
			this.edtLentTo.TabStop = false;
			this.edtLentTo.Text = resources.GetString("edtLentTo.Text");
			this.edtLentTo.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtLentTo.TextAlign")));
			this.edtLentTo.Visible = ((bool)(resources.GetObject("edtLentTo.Visible")));
			this.edtLentTo.WordWrap = ((bool)(resources.GetObject("edtLentTo.WordWrap")));
			// 
			// lblLentTo
			// 
			this.lblLentTo.AccessibleDescription = resources.GetString("lblLentTo.AccessibleDescription");
			this.lblLentTo.AccessibleName = resources.GetString("lblLentTo.AccessibleName");
			this.lblLentTo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblLentTo.Anchor")));
			this.lblLentTo.AutoSize = ((bool)(resources.GetObject("lblLentTo.AutoSize")));
			this.lblLentTo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblLentTo.Dock")));
			this.lblLentTo.Enabled = ((bool)(resources.GetObject("lblLentTo.Enabled")));
			this.errorProvider1.SetError(this.lblLentTo, resources.GetString("lblLentTo.Error"));
			this.lblLentTo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblLentTo.Font = ((System.Drawing.Font)(resources.GetObject("lblLentTo.Font")));
			this.errorProvider1.SetIconAlignment(this.lblLentTo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblLentTo.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblLentTo, ((int)(resources.GetObject("lblLentTo.IconPadding"))));
			this.lblLentTo.Image = ((System.Drawing.Image)(resources.GetObject("lblLentTo.Image")));
			this.lblLentTo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLentTo.ImageAlign")));
			this.lblLentTo.ImageIndex = ((int)(resources.GetObject("lblLentTo.ImageIndex")));
			this.lblLentTo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblLentTo.ImeMode")));
			this.lblLentTo.Location = ((System.Drawing.Point)(resources.GetObject("lblLentTo.Location")));
			this.lblLentTo.Name = "lblLentTo";
			this.lblLentTo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblLentTo.RightToLeft")));
			this.lblLentTo.Size = ((System.Drawing.Size)(resources.GetObject("lblLentTo.Size")));
			this.lblLentTo.TabIndex = ((int)(resources.GetObject("lblLentTo.TabIndex")));
			this.lblLentTo.Text = resources.GetString("lblLentTo.Text");
			this.lblLentTo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLentTo.TextAlign")));
			this.lblLentTo.Visible = ((bool)(resources.GetObject("lblLentTo.Visible")));
			// 
			// btnLendTo
			// 
			this.btnLendTo.AccessibleDescription = resources.GetString("btnLendTo.AccessibleDescription");
			this.btnLendTo.AccessibleName = resources.GetString("btnLendTo.AccessibleName");
			this.btnLendTo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnLendTo.Anchor")));
			this.btnLendTo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLendTo.BackgroundImage")));
			this.btnLendTo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnLendTo.Dock")));
			this.btnLendTo.Enabled = ((bool)(resources.GetObject("btnLendTo.Enabled")));
			this.errorProvider1.SetError(this.btnLendTo, resources.GetString("btnLendTo.Error"));
			this.btnLendTo.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnLendTo.FlatStyle")));
			this.btnLendTo.Font = ((System.Drawing.Font)(resources.GetObject("btnLendTo.Font")));
			this.errorProvider1.SetIconAlignment(this.btnLendTo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnLendTo.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.btnLendTo, ((int)(resources.GetObject("btnLendTo.IconPadding"))));
			this.btnLendTo.Image = ((System.Drawing.Image)(resources.GetObject("btnLendTo.Image")));
			this.btnLendTo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnLendTo.ImageAlign")));
			this.btnLendTo.ImageIndex = ((int)(resources.GetObject("btnLendTo.ImageIndex")));
			this.btnLendTo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnLendTo.ImeMode")));
			this.btnLendTo.Location = ((System.Drawing.Point)(resources.GetObject("btnLendTo.Location")));
			this.btnLendTo.Name = "btnLendTo";
			this.btnLendTo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnLendTo.RightToLeft")));
			this.btnLendTo.Size = ((System.Drawing.Size)(resources.GetObject("btnLendTo.Size")));
			this.btnLendTo.TabIndex = ((int)(resources.GetObject("btnLendTo.TabIndex")));
			this.btnLendTo.Text = resources.GetString("btnLendTo.Text");
			this.btnLendTo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnLendTo.TextAlign")));
			this.btnLendTo.Visible = ((bool)(resources.GetObject("btnLendTo.Visible")));
			this.btnLendTo.Click += new System.EventHandler(this.btnLendTo_Click);
			// 
			// pmenuLend
			// 
			this.pmenuLend.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuLendOut,
																					  this.mnuTakeBack,
																					  this.menuItem1,
																					  this.mnuLendInformation});
			this.pmenuLend.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pmenuLend.RightToLeft")));
			// 
			// mnuLendOut
			// 
			this.mnuLendOut.Enabled = ((bool)(resources.GetObject("mnuLendOut.Enabled")));
			this.mnuLendOut.Index = 0;
			this.mnuLendOut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuLendOut.Shortcut")));
			this.mnuLendOut.ShowShortcut = ((bool)(resources.GetObject("mnuLendOut.ShowShortcut")));
			this.mnuLendOut.Text = resources.GetString("mnuLendOut.Text");
			this.mnuLendOut.Visible = ((bool)(resources.GetObject("mnuLendOut.Visible")));
			this.mnuLendOut.Click += new System.EventHandler(this.mnuLendOut_Click);
			// 
			// mnuTakeBack
			// 
			this.mnuTakeBack.Enabled = ((bool)(resources.GetObject("mnuTakeBack.Enabled")));
			this.mnuTakeBack.Index = 1;
			this.mnuTakeBack.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuTakeBack.Shortcut")));
			this.mnuTakeBack.ShowShortcut = ((bool)(resources.GetObject("mnuTakeBack.ShowShortcut")));
			this.mnuTakeBack.Text = resources.GetString("mnuTakeBack.Text");
			this.mnuTakeBack.Visible = ((bool)(resources.GetObject("mnuTakeBack.Visible")));
			this.mnuTakeBack.Click += new System.EventHandler(this.mnuTakeBack_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Enabled = ((bool)(resources.GetObject("menuItem1.Enabled")));
			this.menuItem1.Index = 2;
			this.menuItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem1.Shortcut")));
			this.menuItem1.ShowShortcut = ((bool)(resources.GetObject("menuItem1.ShowShortcut")));
			this.menuItem1.Text = resources.GetString("menuItem1.Text");
			this.menuItem1.Visible = ((bool)(resources.GetObject("menuItem1.Visible")));
			// 
			// mnuLendInformation
			// 
			this.mnuLendInformation.Enabled = ((bool)(resources.GetObject("mnuLendInformation.Enabled")));
			this.mnuLendInformation.Index = 3;
			this.mnuLendInformation.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuLendInformation.Shortcut")));
			this.mnuLendInformation.ShowShortcut = ((bool)(resources.GetObject("mnuLendInformation.ShowShortcut")));
			this.mnuLendInformation.Text = resources.GetString("mnuLendInformation.Text");
			this.mnuLendInformation.Visible = ((bool)(resources.GetObject("mnuLendInformation.Visible")));
			this.mnuLendInformation.Click += new System.EventHandler(this.mnuLendInformation_Click);
			// 
			// ctlDiskProps
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.btnLendTo);
			this.Controls.Add(this.edtLentTo);
			this.Controls.Add(this.lblLentTo);
			this.Controls.Add(this.edtVolumeFlags);
			this.Controls.Add(this.lblVolumeFlags);
			this.Controls.Add(this.edtSerialNumber);
			this.Controls.Add(this.lblSerialNumber);
			this.Controls.Add(this.edtFileSystem);
			this.Controls.Add(this.lblFileSystem);
			this.Controls.Add(this.edtVolumeLabel);
			this.Controls.Add(this.lblVolumeLabel);
			this.Controls.Add(this.edtDriveType);
			this.Controls.Add(this.lblDriveType);
			this.Controls.Add(this.lbxCategories);
			this.Controls.Add(this.lblCategory);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.edtRootFolder);
			this.Controls.Add(this.lblRootFolder);
			this.Controls.Add(this.edtFilesRecursive);
			this.Controls.Add(this.lblFilesRecursive);
			this.Controls.Add(this.edtFolderFiles);
			this.Controls.Add(this.lblFolderFiles);
			this.Controls.Add(this.edtOwner);
			this.Controls.Add(this.lblOwner);
			this.Controls.Add(this.edtDateCreated);
			this.Controls.Add(this.edtDiskLabel);
			this.Controls.Add(this.lblDateCreated);
			this.Controls.Add(this.lblDiskLabel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.errorProvider1.SetError(this, resources.GetString("$this.Error"));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.errorProvider1.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ctlDiskProps";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.ctlDiskProps_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Bound to edtDiskLabel.Validating. The error text comes from UserConfig.Resources, and
		/// the icon stays until edtDiskLabel_Validated runs.
		/// </summary>
		private void edtDiskLabel_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// An empty or blank label is rejected only when editing. Cancelling keeps the focus in
			// the field until it is filled.
			if ( !ReadOnly && edtDiskLabel.Text.Trim().Length == 0 )
			{
				errorProvider1.SetError( edtDiskLabel, UserConfig.Resources.GetString("frmDiskProps.ErrEmptyDiskLabel") );
				e.Cancel = true;
			}
		}

		private void edtDiskLabel_Validated(object sender, System.EventArgs e)
		{
			// The error icon is cleared once validation passes.
			errorProvider1.SetError( edtDiskLabel, String.Empty );
		}

		private void edtRootFolder_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The root folder has the same rule: non-blank when editable.
			if ( !ReadOnly && edtRootFolder.Text.Trim().Length == 0 )
			{
				errorProvider1.SetError( edtRootFolder, UserConfig.Resources.GetString("frmDiskProps.ErrEmptyDiskRoot") );
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Clears the icon set by edtRootFolder_Validating once the value passes.
		/// </summary>
		private void edtRootFolder_Validated(object sender, System.EventArgs e)
		{
			errorProvider1.SetError( edtRootFolder, String.Empty );
		}

		/// <summary>Turns the disk properties read-only on and off</summary>
		/// <value><b>true</b> - do not allow editing, <b>false</b> - can edit</value>
		public bool ReadOnly
		{
			get
			{
				// Read-only state is taken from the disk label box. The setter keeps the root
				// folder box in step with it.
				return edtDiskLabel.ReadOnly;
			}
			// The categories list is not rebuilt here. After changing ReadOnly on a displayed
			// disk, call RebindCategories to list categories in the new mode.
			set
			{
				edtDiskLabel.ReadOnly			= value;
				int defaultEdtHeigt				= edtDiskLabel.Height;	// used for enabling UI-AutoSize feature
				edtRootFolder.ReadOnly				= value;
				edtDiskLabel.TabStop			= !value;
				edtRootFolder.TabStop			= !value;
				// Read-only fields lose their border and tab stop so they look like plain labels.
				edtDiskLabel.BorderStyle		= value ? BorderStyle.None : BorderStyle.Fixed3D;
				edtRootFolder.BorderStyle		= value ? BorderStyle.None : BorderStyle.Fixed3D;
			}
		}

		// given a parent control and a control that lies below, will increase the parent height and shift all controls lying below
		private static void ShiftControls( Control parentControl, Control belowSource )
		{
			// The parent only ever grows. The new height is the lowest child bottom plus a 5-pixel
			// margin.
			int newHeight = parentControl.Height;

			// belowSource is itself a child of parentControl, but its Top is never greater than
			// its own, so it stays where it is.
			foreach ( Control ctl in parentControl.Controls )
			{
				// Only controls strictly below the moved control are pushed down, each by that
				// control's height. For example, with the moved control at top 40 and height 20, a
				// child at top 60 moves to 80.
				if ( ctl.Top > belowSource.Top )
				{
					ctl.Top += belowSource.Height;
				}
				// The bottom is measured after the shift, so the new height covers the controls at
				// their moved positions.
				if ( newHeight < ctl.Top + ctl.Height + 5 )
				{
					newHeight = ctl.Top + ctl.Height + 5;
				}
			}
			// The parent only grows. If every child already fits, its height is unchanged.
			if ( parentControl.Height < newHeight )
			{
				parentControl.Height = newHeight;
			}
		}

		/// <summary>
		/// The 0 passed as height is ignored because BoundsSpecified leaves Height out, so the
		/// control keeps its own height.
		/// </summary>
		internal static void SetVerticalPosition( Control parentControl, Label label, Control control )
		{
			// The control is moved under its label, keeping its right edge. For example, label
			// left 8, control left 100, width 200: the new width is 292, ending at 300 as before.
			control.SetBounds( label.Left, label.Top + label.Height, control.Width + control.Left - label.Left, 0, 
				BoundsSpecified.Location | BoundsSpecified.Width );
			// The control is passed at its new position, so every child whose top is below its new
			// top moves down by its height, which makes room for the new row.
			ShiftControls( parentControl, control );
		}

		/// <summary>Turns the vertical layout mode on and off</summary>
		/// <value><b>true</b> - disk props in vertical mode, <b>false</b> - horizontal mode</value>
		public bool VerticalLayout
		{
			get
			{
				return verticalLayout;
			}
			set
			{
				// Setting the same value again does nothing, so the rearrangement runs at most
				// once.
				if ( value != verticalLayout )
				{
					verticalLayout = value;

					// Only switching on is handled. Setting the property back to false updates the
					// flag but does not move anything.
					if ( value )
					{
						// Each call shifts the controls below the moved one, so later calls see
						// positions already changed by earlier ones. Reordering these calls
						// changes the final layout.
						SetVerticalPosition( this, lblDiskLabel, edtDiskLabel );
						SetVerticalPosition( this, lblRootFolder, edtRootFolder );

						// The list box is shrunk to one text-box height while shifting, so
						// controls below move by one row rather than by the full list height. Its
						// real height is restored afterwards.
						int saved = lbxCategories.Height;
						lbxCategories.Height = edtRootFolder.Height;	// set default height, later restore
						SetVerticalPosition( this, lblCategory, lbxCategories );
						lbxCategories.Height = saved;

						SetVerticalPosition( this, lblDateCreated, edtDateCreated );
						SetVerticalPosition( this, lblOwner, edtOwner );
						SetVerticalPosition( this, lblFolderFiles, edtFolderFiles );
						SetVerticalPosition( this, lblFilesRecursive, edtFilesRecursive );

						// Root folder and categories are stretched to the date field's width so
						// all vertical rows line up.
						lblRootFolder.Left		= lblDateCreated.Left;
						edtRootFolder.Left					= lblRootFolder.Left;
						edtRootFolder.Width					= edtDateCreated.Width;
						lblCategory.Left		= lblDateCreated.Left;
						lbxCategories.Left					= lblCategory.Left;
						lbxCategories.Width					= edtDateCreated.Width;
					}
				}
			}
		}

		/// <summary>Erases all text from properties display</summary>
		public void Clear()
		{
			// Only direct children are visited. The disk field and lend caches are not touched
			// here. SetDisk(null) resets them before calling Clear.
			foreach ( Control ctl in Controls )
			{
				// Only text boxes are blanked. The categories list and the lend menu states keep
				// their last values.
				if ( ctl is TextBox )
				{
					(ctl as TextBox).Text = String.Empty;
				}
			}
		}

		// helper methods that conceal the access to the local typed dataset
		DiskCatalogue.Common.ContactsData.LendDiskAssignment LentToAssignment
		{
			get
			{
				// The assignment is looked up once per disk and cached. A null result is not
				// cached, so each read retries the search until a row exists.
				if ( null == lentToContactAsg )
				{
					DiskCatalogue.Common.ContactsData userContacts = DataCache.Cache.UserContacts;
					if ( null != userContacts )
					{
						// Find searches on the default view's sort key, which is assumed to be
						// DiskID. A negative result means the disk is not lent.
						int matchIndex = userContacts.LendDiskAssignments.DefaultView.Find( disk.DiskID );
						if ( matchIndex >= 0 )
						{
							// The as cast yields null if the view row is not a LendDiskAssignment,
							// and the search then repeats on the next read.
							lentToContactAsg = userContacts.LendDiskAssignments.DefaultView[matchIndex].Row as 
								DiskCatalogue.Common.ContactsData.LendDiskAssignment;
						}
					}
				}
				return lentToContactAsg;
			}
		}

		DiskCatalogue.Common.ContactsData.Contact LentToContact
		{
			get
			{
				// A null result is not cached, so each read repeats the lookup until a borrower is
				// found.
				if ( null == lentToContact )
				{
					DiskCatalogue.Common.ContactsData.LendDiskAssignment asg = LentToAssignment;
					if ( null != asg )
					{
						// UserContacts is not rechecked here. A non-null assignment could only
						// come from LentToAssignment after it found UserContacts non-null.
						lentToContact = DataCache.Cache.UserContacts.Contacts.FindByContactID( asg.ContactID );
					}
				}
				return lentToContact;
			}
			set
			{
				// If UserContacts is null, nothing changes, not even the cached contact.
				DiskCatalogue.Common.ContactsData userContacts = DataCache.Cache.UserContacts;
				if ( null != userContacts )
				{
					// The current assignment is read before lentToContact is overwritten, so the
					// old row can still be compared with the new contact.
					DiskCatalogue.Common.ContactsData.LendDiskAssignment asg = LentToAssignment;
					// if there was already an assignment, delete it if requested contact is null or if the
					// underlying contact being deleted
					if ( null != asg && ( null == value || asg.ContactID != value.ContactID ) )
					{
						// For example, a disk lent to contact 5 and set to contact 7 loses its old
						// row here and gets a new row at 1248. Setting it to contact 5 again keeps
						// the row and only refreshes its fields.
						asg.Delete();
						asg = null;
					}

					lentToContact = value;
					if ( null != value )
					{
						// re-assign (do not create a new one) if it's the same entity, but it has been deleted
						if ( null == asg || asg.ContactID != value.ContactID )
						{
							lentToContactAsg = userContacts.LendDiskAssignments.NewLendDiskAssignment();
						}
						else
						{
							lentToContactAsg = asg;
						}
						// Both new and reused rows get a fresh LendDate, so re-lending to the same
						// contact restarts the date.
						lentToContactAsg.ContactID	= value.ContactID;
						// The disk row must be set. Every assignment written here links the
						// current disk.
						lentToContactAsg.DiskID		= disk.DiskID;
						lentToContactAsg.LendDate	= DateTime.Now;
						// Only a row still detached from the table is added. A reused row is
						// already in it, and adding it again would throw.
						if ( System.Data.DataRowState.Detached == lentToContactAsg.RowState )
						{
							userContacts.LendDiskAssignments.Rows.Add( lentToContactAsg );
						}
					}
					else
					{
						// After a take-back the deleted row stays in the table as deleted, and the
						// cache forgets it.
						lentToContactAsg = null;
					}
				}
			}
		}

 		private void btnLendTo_Click(object sender, System.EventArgs e)
		{
			// The lend menu opens just below the button's left corner.
			pmenuLend.Show( btnLendTo, new Point( 0, btnLendTo.Height ) );
		}

		/// <summary>
		/// Refreshes the lent-to box and the lend menu from LentToContact. It runs at the end of
		/// SetDisk and after each lend menu action.
		/// </summary>
		private void SetLendToInfo()
		{
			// The first read triggers the lookup. Later reads in this method hit the cache.
			if ( null != LentToContact )
			{
				edtLentTo.Text			= LentToContact.NickName;
				// The contact ID is kept in Tag for callers that read the displayed borrower.
				edtLentTo.Tag			= LentToContact.ContactID;
				// Lend-out and take-back are mutually exclusive, and lend information is available
				// only while the disk is lent.
				mnuTakeBack.Enabled		= mnuLendInformation.Enabled = true;
				mnuLendOut.Enabled		= false;
			}
			else
			{
				// Tag is reset too, so readers of the borrower ID see null when nothing is lent.
				edtLentTo.Tag			= null;
				edtLentTo.Text			= String.Empty;
				mnuTakeBack.Enabled		= mnuLendInformation.Enabled = false;
				mnuLendOut.Enabled		= true;
			}
		}

		/// <summary>Set the underlying disk</summary>
		/// <param name="disk">The selected disk</param>
		public void SetDisk( DiskCatalogue.Common.IDataAccessor dataAccessor, DiskCatalogue.Common.DisksData.Disk disk )
		{
			// The accessor is stored even for a null disk.
			accessor		= dataAccessor;
			this.disk		= disk;
			// Both lend caches are tied to the previous disk and must be reset before any lend
			// property is read. Otherwise the old disk's borrower would be shown.
			lentToContact	= null;
			lentToContactAsg	= null;

			// A null disk clears the text boxes instead of filling them.
			if ( disk != null )
			{
				if ( !disk.IsDateCreatedNull() )
				{
					// The "f" pattern is the current culture's full date with short time.
					edtDateCreated.Text	= disk.DateCreated.ToString("f");
				}
				else
				{
					edtDateCreated.Text	= String.Empty;
				}
				// The label and root folder are copied without null checks, unlike the optional
				// columns below.
				edtDiskLabel.Text		= disk.Label;
				edtRootFolder.Text		= disk.DiskRoot;
				// Drive types outside 0..6 collapse to 0, so the lookup key stays within
				// "info.DriveType_0" to "info.DriveType_6". A null drive type also maps to 0.
				int driveType			= disk.IsDriveTypeNull() ? 0 : 
					MiscFunc.CheckIntRange( disk.DriveType, 0, 6, 0 );
				// If the resource lookup throws, the field is left blank rather than failing the
				// whole display.
				try
				{
					// For example, a drive type of 3 looks up the resource "info.DriveType_3".
					edtDriveType.Text	= UserConfig.Resources.GetString( 
						String.Format( "info.DriveType_{0}", driveType ) );
				}
				catch ( Exception )
				{
					edtDriveType.Text	= String.Empty;
				}
				// root volume label
				edtVolumeLabel.Text		= disk.IsVolumeNameNull() ? String.Empty : disk.VolumeName;
				// root volume file-system
				edtFileSystem.Text		= disk.IsFileSystemNameNull() ? String.Empty : disk.FileSystemName;
				// root volume serial number
				uint serialNumber = (uint) (disk.IsVolumeSerialNumberNull() ? 0 : disk.VolumeSerialNumber);
				// A missing serial number is stored as 0, so 0 means "unknown" here and gets the
				// resource text instead of "0000-0000".
				if ( serialNumber == 0 )
				{
					edtSerialNumber.Text = UserConfig.Resources.GetString( "info.UnknownSerialNumber" );
				}
				else
				{
					// The 32-bit serial is shown as two 4-digit hex halves, high word first. For
					// example, 0x1234ABCD becomes "1234-ABCD", and 0x0000002A becomes "0000-002A".
					edtSerialNumber.Text = String.Format( "{0}-{1}", 
						(serialNumber >> (4*4)).ToString("X4"),
						(serialNumber & 0xFFFF).ToString("X4") );
				}
				// root volume flags
				uint filesysFlags = (uint) (disk.IsFileSystemFlagsNull() ? 0 : disk.FileSystemFlags);
				if ( serialNumber == 0 )
				{
					edtVolumeFlags.Text = UserConfig.Resources.GetString( "info.UnknownDriveFlags" );
				}
				else
				{
					// The format receives the raw flags value, then yes or no for a read-only file
					// system, then yes or no for a case-sensitive one. The resource decides where
					// each appears.
					String yes = UserConfig.Resources.GetString( "info.Yes" );
					String no = UserConfig.Resources.GetString( "info.No" );
					String fmt = UserConfig.Resources.GetString( "info.DriveFlags" );
					edtVolumeFlags.Text = String.Format( fmt, filesysFlags, 
						WinIO.IsReadOnlyFileSystem(filesysFlags) ? yes : no, 
						WinIO.IsCaseSensitiveFileSystem(filesysFlags) ? yes : no );
				}

				// disk owner
				String ownerName = String.Empty;
				// The owner stays blank when there is no accessor, the lookup fails, or it returns
				// no rows.
				if ( null != dataAccessor )
				{
					UsersData users = null;
					// GetUser reports through its return code. The users set is read only when it
					// returns Success.
					if ( DiskCatalogue.Common.ErrorCodes.Success == dataAccessor.GetUser( disk.UserID, out users ) )
					{
						if ( users.Users.Rows.Count > 0 )
						{
							// Only the first returned row is used, with first and last name joined
							// by a space.
							ownerName = String.Format( "{0} {1}", users.Users[0].FirstName, users.Users[0].LastName );
						}
					}
				}
				edtOwner.Text = ownerName;

				// update disk categories
				RebindCategories();

				// disk folder stats
				DisksData.Folder folder = MiscFunc.GetDiskRootFolder( disk, disk.Table.DataSet as DisksData );
				// If no root folder is found, the previous text is left as it is.
				if ( null != folder )
				{
					// For example, 12 files and 1048576 bytes show as "12 files (1,048,576
					// bytes)". Null counts show as 0.
					edtFolderFiles.Text = String.Format( "{0} files ({1:#,0} bytes)", 
						folder.IsFileCountNull() ? 0 : folder.FileCount,
						folder.IsFilesSizeNull() ? 0 : folder.FilesSize );
				}

				// display disk folder stats (recursive)
				int folderCountRecursive		= 0;
				long diskSizeRecursive			= 0;
				int diskFileCountRecursive		= 0;
				// The three totals come back through out parameters. The initial zeros are
				// overwritten by the call.
				MiscFunc.GetDiskStatsRecursive( disk, out diskFileCountRecursive, out diskSizeRecursive, out folderCountRecursive );
				// For example, 3 sub-folders, 40 files and 2097152 bytes show as "3 sub-folders,
				// 40 files (2,097,152 bytes)". The group separator follows the current culture.
				edtFilesRecursive.Text = String.Format( "{0} sub-folders, {1} files ({2:#,0} bytes)", 
					folderCountRecursive, diskFileCountRecursive, diskSizeRecursive );

				// last, the lend-to part
				SetLendToInfo();
			}
			else
			{
				Clear();
			}
		}

		/// <summary>Rebind the disk categories</summary>
		public void RebindCategories()
		{
			// The list is emptied even when no disk is set, so a null disk leaves it blank.
			lbxCategories.Items.Clear();
			if ( null != disk )
			{
				DiskCatalogue.Common.DiskCategoriesData diskCategories = DataCache.Cache.DiskCategories;
				try
				{
					// While the list is being filled, checks must be allowed, or the items added
					// as checked would be reverted.
					enableChecks = true;
					if ( ReadOnly )
					{
						if ( null != diskCategories )
						{
							// In read-only mode only the disk's own categories are listed, all
							// checked. When editable, every category is listed and checked if
							// assigned.
							DataRow[] diskCats = diskCategories.DiskCategories.Select( "DiskID = " + disk.DiskID );
							foreach ( DataRow diskCatRow in diskCats )
							{
								DiskCatalogue.Common.DiskCategoriesData.DiskCategory diskCat = 
									diskCatRow as DiskCatalogue.Common.DiskCategoriesData.DiskCategory;
								DiskCatalogue.Common.CategoriesData.Category cat = DataCache.Cache.Categories.Categories.FindByCategoryID(diskCat.CategoryID);
								// A disk-category link whose category no longer exists is skipped
								// silently.
								if ( null != cat )
								{
									lbxCategories.Items.Add( new CategListItem( cat.CategoryID, cat.CategoryName ), true );
								}
							}
						}
					}
					else
					{
						// lbxCategories has Sorted set, so items appear alphabetically by name
						// whatever the order they are added in.
						foreach ( DiskCatalogue.Common.CategoriesData.Category category in DataCache.Cache.Categories.Categories )
						{
							// A category is checked only when a link row for this disk and
							// category exists. Without DiskCategories data every item is
							// unchecked.
							bool match = null != diskCategories && null != diskCategories.DiskCategories.FindByDiskIDCategoryID( disk.DiskID, category.CategoryID );
							lbxCategories.Items.Add( new CategListItem( category.CategoryID, category.CategoryName ), match );
						}
					}
				}
				finally
				{
					// Once filling ends, checks stay enabled only when the panel is editable. In
					// read-only mode, later user clicks are reverted by lbxCategories_ItemCheck.
					enableChecks = !ReadOnly;
				}
			}
		}

		/// <summary>
		/// Load runs once, when the control is first created, so ReadOnly and VerticalLayout must
		/// already be set for this alignment to apply.
		/// </summary>
		private void ctlDiskProps_Load(object sender, System.EventArgs e)
		{
			if ( ReadOnly && !verticalLayout )
			{
				// In the read-only horizontal layout the fields have no border, so each one is
				// aligned with its label's top.
				edtDiskLabel.Top			= lblDiskLabel.Top;
				edtRootFolder.Top			= lblRootFolder.Top;
				lbxCategories.Top			= lblCategory.Top;
			}
			// Appearance is applied after positioning, so it sees the final layout.
			UserConfig.AppearanceSettings.ApplyAppearance( this );
		}

		/// <summary>
		/// Both conditions are required. After ReadOnly is turned off without a rebind,
		/// enableChecks may still be false, and the ReadOnly test then lets the user's click
		/// through.
		/// </summary>
		private void lbxCategories_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if ( !enableChecks && ReadOnly )
			{
				// Resetting NewValue cancels the user's toggle without raising a further event.
				e.NewValue	= e.CurrentValue;
			}
		}

		private void mnuLendOut_Click(object sender, System.EventArgs e)
		{
			// The picker receives the accessor and the current borrower, which may be null.
			using ( DiskCatalogue.frmManageContacts pickContact = new DiskCatalogue.frmManageContacts(
						accessor, true, LentToContact ) )
			{
				UserConfig.AppearanceSettings.ApplyAppearance( pickContact );
				DialogResult result = pickContact.ShowDialog( this );
				if ( DialogResult.OK == result )
				{
					// The setter writes the assignment row into UserContacts immediately, before
					// the details dialog is shown.
					LentToContact	= pickContact.SelectedContact;
					// The details dialog needs both a contact and its assignment row. If the
					// picker returned no contact, the setter has already removed the lend.
					if ( null != LentToContact && null != LentToAssignment )
					{
						using ( DiskCatalogue.frmLendToDetails lendDetails = new DiskCatalogue.frmLendToDetails() )
						{
							UserConfig.AppearanceSettings.ApplyAppearance( lendDetails );
							result = lendDetails.ShowDialog( this, LentToContact, LentToAssignment, disk );
							if ( DialogResult.OK != result )
							{
								// Cancelling the details dialog rejects every pending change in
								// UserContacts, not just this assignment. The caches are then
								// cleared so the next read reloads from the restored data.
								DataCache.Cache.UserContacts.RejectChanges();
								lentToContact		= null;
								lentToContactAsg	= null;
							}
						}
					}
				}
			}
			// The display is refreshed on every exit path, including a cancelled picker, so the
			// menu states always match the data.
			SetLendToInfo();
		}

		private void mnuTakeBack_Click(object sender, System.EventArgs e)
		{
			// Nothing happens unless the disk has both a borrower and an assignment row.
			if ( null != LentToContact && null != LentToAssignment )
			{
				// The prompt format receives the disk label and the borrower's nickname.
				String msg = String.Format( UserConfig.Resources.GetString("messages.TakeBackPrompt"),
					disk.Label, LentToContact.NickName );
				// Taking back requires a Yes. Setting the contact to null deletes the assignment
				// row.
				if ( DialogResult.Yes == MiscFunc.ShowYesNo( base.ParentForm, msg, false ) )
				{
					LentToContact = null;
					SetLendToInfo();
				}
			}
		}

		private void mnuLendInformation_Click(object sender, System.EventArgs e)
		{
			// The details dialog is shown only for an existing lend. Its result is ignored here.
			if ( null != LentToContact && null != LentToAssignment )
			{
				// Any changes the dialog makes are kept. Nothing is rejected on this path.
				using ( DiskCatalogue.frmLendToDetails lendDetails = new DiskCatalogue.frmLendToDetails() )
				{
					UserConfig.AppearanceSettings.ApplyAppearance( lendDetails );
					lendDetails.ShowDialog( this, LentToContact, LentToAssignment, disk );
				}
			}		
		}

		/// <summary>
		/// Control.Visible reads false while any parent is hidden, so this getter can report false
		/// before the control is shown even after a set to true.
		/// </summary>
		public bool DisplayLendTo
		{
			get
			{
				return edtLentTo.Visible;
			}
			set
			{
				if ( DisplayLendTo != value )
				{
					// The label and value are shown or hidden together, and visibility is read
					// back from the value box.
					lblLentTo.Visible = edtLentTo.Visible = value;
				}
			}
		}

		/// <summary>
		/// Like DisplayLendTo, the value comes from Visible and reads false while the control is
		/// not shown on screen.
		/// </summary>
		public bool EnableLendTo
		{
			get
			{
				return btnLendTo.Visible;
			}
			set
			{
				if ( EnableLendTo != value )
				{
					// Hiding the button removes the only way to open the lend menu, but any
					// existing lend is still displayed.
					btnLendTo.Visible = value;
				}
			}
		}
	}
	#endregion
}
