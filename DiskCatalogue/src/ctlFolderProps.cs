/*
 * A Windows Forms user control that shows the read-only properties of one catalogued folder. It
 * shows the folder's name, path, timestamps and attributes, plus file counts for the folder alone
 * and with its subfolders. InitializeComponent builds the labels and boxes from localized
 * resources, and the Load handler then applies the user's appearance settings. Callers pass a
 * folder to SetFolder, which fills every box, or blanks them all when the folder is null.
 * VerticalLayout rearranges each label and box pair through a helper on ctlDiskProps.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DiskCatalogue
{
	public class ctlFolderProps : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// The text boxes are internal, so other classes in the assembly can reach them directly.
		/// </summary>
		internal System.Windows.Forms.TextBox edtFilesRecursive;
		internal System.Windows.Forms.TextBox edtFolderFiles;
		internal System.Windows.Forms.TextBox edtAttributes;
		internal System.Windows.Forms.TextBox edtLastAccessTime;
		internal System.Windows.Forms.TextBox edtModifiedTime;
		internal System.Windows.Forms.TextBox edtCreatedTime;
		internal System.Windows.Forms.TextBox edtPath;
		internal System.Windows.Forms.TextBox edtName;
		private System.Windows.Forms.Label lblAttributes;
		private System.Windows.Forms.Label lblPath;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblCreatedTime;
		private System.Windows.Forms.Label lblModifiedTime;
		private System.Windows.Forms.Label lblLastAccessTime;
		private System.Windows.Forms.Label lblFolderFiles;
		private System.Windows.Forms.Label lblFilesRecursive;
		/// <summary>
		/// InitializeComponent leaves this null, so Dispose checks for null before disposing it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Starts false; the VerticalLayout setter compares each new value against this field.
		/// </summary>
		private bool verticalLayout = false;

		public ctlFolderProps()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Each property is read from the resource file under a "controlName.Property" key, so
		/// layout and captions come from resources. SuspendLayout and ResumeLayout(false) batch the
		/// changes.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlFolderProps));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.edtFilesRecursive = new System.Windows.Forms.TextBox();
			this.edtFolderFiles = new System.Windows.Forms.TextBox();
			this.edtAttributes = new System.Windows.Forms.TextBox();
			this.edtLastAccessTime = new System.Windows.Forms.TextBox();
			this.edtModifiedTime = new System.Windows.Forms.TextBox();
			this.edtCreatedTime = new System.Windows.Forms.TextBox();
			this.edtPath = new System.Windows.Forms.TextBox();
			this.edtName = new System.Windows.Forms.TextBox();
			this.lblFilesRecursive = new System.Windows.Forms.Label();
			this.lblFolderFiles = new System.Windows.Forms.Label();
			this.lblAttributes = new System.Windows.Forms.Label();
			this.lblLastAccessTime = new System.Windows.Forms.Label();
			this.lblModifiedTime = new System.Windows.Forms.Label();
			this.lblCreatedTime = new System.Windows.Forms.Label();
			this.lblPath = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.AccessibleDescription = ((string)(resources.GetObject("pictureBox1.AccessibleDescription")));
			this.pictureBox1.AccessibleName = ((string)(resources.GetObject("pictureBox1.AccessibleName")));
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBox1.Anchor")));
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBox1.Dock")));
			this.pictureBox1.Enabled = ((bool)(resources.GetObject("pictureBox1.Enabled")));
			this.pictureBox1.Font = ((System.Drawing.Font)(resources.GetObject("pictureBox1.Font")));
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
			// edtFilesRecursive
			// 
			this.edtFilesRecursive.AccessibleDescription = ((string)(resources.GetObject("edtFilesRecursive.AccessibleDescription")));
			this.edtFilesRecursive.AccessibleName = ((string)(resources.GetObject("edtFilesRecursive.AccessibleName")));
			this.edtFilesRecursive.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtFilesRecursive.Anchor")));
			this.edtFilesRecursive.AutoSize = ((bool)(resources.GetObject("edtFilesRecursive.AutoSize")));
			this.edtFilesRecursive.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtFilesRecursive.BackgroundImage")));
			this.edtFilesRecursive.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtFilesRecursive.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtFilesRecursive.Dock")));
			this.edtFilesRecursive.Enabled = ((bool)(resources.GetObject("edtFilesRecursive.Enabled")));
			this.edtFilesRecursive.Font = ((System.Drawing.Font)(resources.GetObject("edtFilesRecursive.Font")));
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
			// edtFolderFiles
			// 
			this.edtFolderFiles.AccessibleDescription = ((string)(resources.GetObject("edtFolderFiles.AccessibleDescription")));
			this.edtFolderFiles.AccessibleName = ((string)(resources.GetObject("edtFolderFiles.AccessibleName")));
			this.edtFolderFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtFolderFiles.Anchor")));
			this.edtFolderFiles.AutoSize = ((bool)(resources.GetObject("edtFolderFiles.AutoSize")));
			this.edtFolderFiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtFolderFiles.BackgroundImage")));
			this.edtFolderFiles.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtFolderFiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtFolderFiles.Dock")));
			this.edtFolderFiles.Enabled = ((bool)(resources.GetObject("edtFolderFiles.Enabled")));
			this.edtFolderFiles.Font = ((System.Drawing.Font)(resources.GetObject("edtFolderFiles.Font")));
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
			// edtAttributes
			// 
			this.edtAttributes.AccessibleDescription = ((string)(resources.GetObject("edtAttributes.AccessibleDescription")));
			this.edtAttributes.AccessibleName = ((string)(resources.GetObject("edtAttributes.AccessibleName")));
			this.edtAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtAttributes.Anchor")));
			this.edtAttributes.AutoSize = ((bool)(resources.GetObject("edtAttributes.AutoSize")));
			this.edtAttributes.BackColor = System.Drawing.SystemColors.Control;
			this.edtAttributes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtAttributes.BackgroundImage")));
			this.edtAttributes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.edtAttributes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtAttributes.Dock")));
			this.edtAttributes.Enabled = ((bool)(resources.GetObject("edtAttributes.Enabled")));
			this.edtAttributes.Font = ((System.Drawing.Font)(resources.GetObject("edtAttributes.Font")));
			this.edtAttributes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtAttributes.ImeMode")));
			this.edtAttributes.Location = ((System.Drawing.Point)(resources.GetObject("edtAttributes.Location")));
			this.edtAttributes.MaxLength = ((int)(resources.GetObject("edtAttributes.MaxLength")));
			this.edtAttributes.Multiline = ((bool)(resources.GetObject("edtAttributes.Multiline")));
			this.edtAttributes.Name = "edtAttributes";
			this.edtAttributes.PasswordChar = ((char)(resources.GetObject("edtAttributes.PasswordChar")));
			this.edtAttributes.ReadOnly = true;
			this.edtAttributes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtAttributes.RightToLeft")));
			this.edtAttributes.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtAttributes.ScrollBars")));
			this.edtAttributes.Size = ((System.Drawing.Size)(resources.GetObject("edtAttributes.Size")));
			this.edtAttributes.TabIndex = ((int)(resources.GetObject("edtAttributes.TabIndex")));
			this.edtAttributes.Text = resources.GetString("edtAttributes.Text");
			this.edtAttributes.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtAttributes.TextAlign")));
			this.edtAttributes.Visible = ((bool)(resources.GetObject("edtAttributes.Visible")));
			this.edtAttributes.WordWrap = ((bool)(resources.GetObject("edtAttributes.WordWrap")));
			// 
			// edtLastAccessTime
			// 
			this.edtLastAccessTime.AccessibleDescription = ((string)(resources.GetObject("edtLastAccessTime.AccessibleDescription")));
			this.edtLastAccessTime.AccessibleName = ((string)(resources.GetObject("edtLastAccessTime.AccessibleName")));
			this.edtLastAccessTime.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtLastAccessTime.Anchor")));
			this.edtLastAccessTime.AutoSize = ((bool)(resources.GetObject("edtLastAccessTime.AutoSize")));
			this.edtLastAccessTime.BackColor = System.Drawing.SystemColors.Control;
			this.edtLastAccessTime.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtLastAccessTime.BackgroundImage")));
			this.edtLastAccessTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtLastAccessTime.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtLastAccessTime.Dock")));
			this.edtLastAccessTime.Enabled = ((bool)(resources.GetObject("edtLastAccessTime.Enabled")));
			this.edtLastAccessTime.Font = ((System.Drawing.Font)(resources.GetObject("edtLastAccessTime.Font")));
			this.edtLastAccessTime.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtLastAccessTime.ImeMode")));
			this.edtLastAccessTime.Location = ((System.Drawing.Point)(resources.GetObject("edtLastAccessTime.Location")));
			this.edtLastAccessTime.MaxLength = ((int)(resources.GetObject("edtLastAccessTime.MaxLength")));
			this.edtLastAccessTime.Multiline = ((bool)(resources.GetObject("edtLastAccessTime.Multiline")));
			this.edtLastAccessTime.Name = "edtLastAccessTime";
			this.edtLastAccessTime.PasswordChar = ((char)(resources.GetObject("edtLastAccessTime.PasswordChar")));
			this.edtLastAccessTime.ReadOnly = true;
			this.edtLastAccessTime.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtLastAccessTime.RightToLeft")));
			this.edtLastAccessTime.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtLastAccessTime.ScrollBars")));
			this.edtLastAccessTime.Size = ((System.Drawing.Size)(resources.GetObject("edtLastAccessTime.Size")));
			this.edtLastAccessTime.TabIndex = ((int)(resources.GetObject("edtLastAccessTime.TabIndex")));
			this.edtLastAccessTime.Text = resources.GetString("edtLastAccessTime.Text");
			this.edtLastAccessTime.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtLastAccessTime.TextAlign")));
			this.edtLastAccessTime.Visible = ((bool)(resources.GetObject("edtLastAccessTime.Visible")));
			this.edtLastAccessTime.WordWrap = ((bool)(resources.GetObject("edtLastAccessTime.WordWrap")));
			// 
			// edtModifiedTime
			// 
			this.edtModifiedTime.AccessibleDescription = ((string)(resources.GetObject("edtModifiedTime.AccessibleDescription")));
			this.edtModifiedTime.AccessibleName = ((string)(resources.GetObject("edtModifiedTime.AccessibleName")));
			this.edtModifiedTime.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtModifiedTime.Anchor")));
			this.edtModifiedTime.AutoSize = ((bool)(resources.GetObject("edtModifiedTime.AutoSize")));
			this.edtModifiedTime.BackColor = System.Drawing.SystemColors.Control;
			this.edtModifiedTime.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtModifiedTime.BackgroundImage")));
			this.edtModifiedTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtModifiedTime.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtModifiedTime.Dock")));
			this.edtModifiedTime.Enabled = ((bool)(resources.GetObject("edtModifiedTime.Enabled")));
			this.edtModifiedTime.Font = ((System.Drawing.Font)(resources.GetObject("edtModifiedTime.Font")));
			this.edtModifiedTime.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtModifiedTime.ImeMode")));
			this.edtModifiedTime.Location = ((System.Drawing.Point)(resources.GetObject("edtModifiedTime.Location")));
			this.edtModifiedTime.MaxLength = ((int)(resources.GetObject("edtModifiedTime.MaxLength")));
			this.edtModifiedTime.Multiline = ((bool)(resources.GetObject("edtModifiedTime.Multiline")));
			this.edtModifiedTime.Name = "edtModifiedTime";
			this.edtModifiedTime.PasswordChar = ((char)(resources.GetObject("edtModifiedTime.PasswordChar")));
			this.edtModifiedTime.ReadOnly = true;
			this.edtModifiedTime.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtModifiedTime.RightToLeft")));
			this.edtModifiedTime.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtModifiedTime.ScrollBars")));
			this.edtModifiedTime.Size = ((System.Drawing.Size)(resources.GetObject("edtModifiedTime.Size")));
			this.edtModifiedTime.TabIndex = ((int)(resources.GetObject("edtModifiedTime.TabIndex")));
			this.edtModifiedTime.Text = resources.GetString("edtModifiedTime.Text");
			this.edtModifiedTime.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtModifiedTime.TextAlign")));
			this.edtModifiedTime.Visible = ((bool)(resources.GetObject("edtModifiedTime.Visible")));
			this.edtModifiedTime.WordWrap = ((bool)(resources.GetObject("edtModifiedTime.WordWrap")));
			// 
			// edtCreatedTime
			// 
			this.edtCreatedTime.AccessibleDescription = ((string)(resources.GetObject("edtCreatedTime.AccessibleDescription")));
			this.edtCreatedTime.AccessibleName = ((string)(resources.GetObject("edtCreatedTime.AccessibleName")));
			this.edtCreatedTime.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtCreatedTime.Anchor")));
			this.edtCreatedTime.AutoSize = ((bool)(resources.GetObject("edtCreatedTime.AutoSize")));
			this.edtCreatedTime.BackColor = System.Drawing.SystemColors.Control;
			this.edtCreatedTime.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtCreatedTime.BackgroundImage")));
			this.edtCreatedTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtCreatedTime.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtCreatedTime.Dock")));
			this.edtCreatedTime.Enabled = ((bool)(resources.GetObject("edtCreatedTime.Enabled")));
			this.edtCreatedTime.Font = ((System.Drawing.Font)(resources.GetObject("edtCreatedTime.Font")));
			this.edtCreatedTime.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtCreatedTime.ImeMode")));
			this.edtCreatedTime.Location = ((System.Drawing.Point)(resources.GetObject("edtCreatedTime.Location")));
			this.edtCreatedTime.MaxLength = ((int)(resources.GetObject("edtCreatedTime.MaxLength")));
			this.edtCreatedTime.Multiline = ((bool)(resources.GetObject("edtCreatedTime.Multiline")));
			this.edtCreatedTime.Name = "edtCreatedTime";
			this.edtCreatedTime.PasswordChar = ((char)(resources.GetObject("edtCreatedTime.PasswordChar")));
			this.edtCreatedTime.ReadOnly = true;
			this.edtCreatedTime.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtCreatedTime.RightToLeft")));
			this.edtCreatedTime.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtCreatedTime.ScrollBars")));
			this.edtCreatedTime.Size = ((System.Drawing.Size)(resources.GetObject("edtCreatedTime.Size")));
			this.edtCreatedTime.TabIndex = ((int)(resources.GetObject("edtCreatedTime.TabIndex")));
			this.edtCreatedTime.Text = resources.GetString("edtCreatedTime.Text");
			this.edtCreatedTime.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtCreatedTime.TextAlign")));
			this.edtCreatedTime.Visible = ((bool)(resources.GetObject("edtCreatedTime.Visible")));
			this.edtCreatedTime.WordWrap = ((bool)(resources.GetObject("edtCreatedTime.WordWrap")));
			// 
			// edtPath
			// 
			this.edtPath.AccessibleDescription = ((string)(resources.GetObject("edtPath.AccessibleDescription")));
			this.edtPath.AccessibleName = ((string)(resources.GetObject("edtPath.AccessibleName")));
			this.edtPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtPath.Anchor")));
			this.edtPath.AutoSize = ((bool)(resources.GetObject("edtPath.AutoSize")));
			this.edtPath.BackColor = System.Drawing.SystemColors.Control;
			this.edtPath.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtPath.BackgroundImage")));
			this.edtPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtPath.Dock")));
			this.edtPath.Enabled = ((bool)(resources.GetObject("edtPath.Enabled")));
			this.edtPath.Font = ((System.Drawing.Font)(resources.GetObject("edtPath.Font")));
			this.edtPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtPath.ImeMode")));
			this.edtPath.Location = ((System.Drawing.Point)(resources.GetObject("edtPath.Location")));
			this.edtPath.MaxLength = ((int)(resources.GetObject("edtPath.MaxLength")));
			this.edtPath.Multiline = ((bool)(resources.GetObject("edtPath.Multiline")));
			this.edtPath.Name = "edtPath";
			this.edtPath.PasswordChar = ((char)(resources.GetObject("edtPath.PasswordChar")));
			this.edtPath.ReadOnly = true;
			this.edtPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtPath.RightToLeft")));
			this.edtPath.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtPath.ScrollBars")));
			this.edtPath.Size = ((System.Drawing.Size)(resources.GetObject("edtPath.Size")));
			this.edtPath.TabIndex = ((int)(resources.GetObject("edtPath.TabIndex")));
			this.edtPath.Text = resources.GetString("edtPath.Text");
			this.edtPath.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtPath.TextAlign")));
			this.edtPath.Visible = ((bool)(resources.GetObject("edtPath.Visible")));
			this.edtPath.WordWrap = ((bool)(resources.GetObject("edtPath.WordWrap")));
			// 
			// edtName
			// 
			this.edtName.AccessibleDescription = ((string)(resources.GetObject("edtName.AccessibleDescription")));
			this.edtName.AccessibleName = ((string)(resources.GetObject("edtName.AccessibleName")));
			this.edtName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtName.Anchor")));
			this.edtName.AutoSize = ((bool)(resources.GetObject("edtName.AutoSize")));
			this.edtName.BackColor = System.Drawing.SystemColors.Control;
			this.edtName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtName.BackgroundImage")));
			this.edtName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtName.Dock")));
			this.edtName.Enabled = ((bool)(resources.GetObject("edtName.Enabled")));
			this.edtName.Font = ((System.Drawing.Font)(resources.GetObject("edtName.Font")));
			this.edtName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtName.ImeMode")));
			this.edtName.Location = ((System.Drawing.Point)(resources.GetObject("edtName.Location")));
			this.edtName.MaxLength = ((int)(resources.GetObject("edtName.MaxLength")));
			this.edtName.Multiline = ((bool)(resources.GetObject("edtName.Multiline")));
			this.edtName.Name = "edtName";
			this.edtName.PasswordChar = ((char)(resources.GetObject("edtName.PasswordChar")));
			this.edtName.ReadOnly = true;
			this.edtName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtName.RightToLeft")));
			this.edtName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtName.ScrollBars")));
			this.edtName.Size = ((System.Drawing.Size)(resources.GetObject("edtName.Size")));
			this.edtName.TabIndex = ((int)(resources.GetObject("edtName.TabIndex")));
			this.edtName.Text = resources.GetString("edtName.Text");
			this.edtName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtName.TextAlign")));
			this.edtName.Visible = ((bool)(resources.GetObject("edtName.Visible")));
			this.edtName.WordWrap = ((bool)(resources.GetObject("edtName.WordWrap")));
			// 
			// lblFilesRecursive
			// 
			this.lblFilesRecursive.AccessibleDescription = ((string)(resources.GetObject("lblFilesRecursive.AccessibleDescription")));
			this.lblFilesRecursive.AccessibleName = ((string)(resources.GetObject("lblFilesRecursive.AccessibleName")));
			this.lblFilesRecursive.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFilesRecursive.Anchor")));
			this.lblFilesRecursive.AutoSize = ((bool)(resources.GetObject("lblFilesRecursive.AutoSize")));
			this.lblFilesRecursive.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFilesRecursive.Dock")));
			this.lblFilesRecursive.Enabled = ((bool)(resources.GetObject("lblFilesRecursive.Enabled")));
			this.lblFilesRecursive.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblFilesRecursive.Font = ((System.Drawing.Font)(resources.GetObject("lblFilesRecursive.Font")));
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
			// lblFolderFiles
			// 
			this.lblFolderFiles.AccessibleDescription = ((string)(resources.GetObject("lblFolderFiles.AccessibleDescription")));
			this.lblFolderFiles.AccessibleName = ((string)(resources.GetObject("lblFolderFiles.AccessibleName")));
			this.lblFolderFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFolderFiles.Anchor")));
			this.lblFolderFiles.AutoSize = ((bool)(resources.GetObject("lblFolderFiles.AutoSize")));
			this.lblFolderFiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFolderFiles.Dock")));
			this.lblFolderFiles.Enabled = ((bool)(resources.GetObject("lblFolderFiles.Enabled")));
			this.lblFolderFiles.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblFolderFiles.Font = ((System.Drawing.Font)(resources.GetObject("lblFolderFiles.Font")));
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
			// lblAttributes
			// 
			this.lblAttributes.AccessibleDescription = ((string)(resources.GetObject("lblAttributes.AccessibleDescription")));
			this.lblAttributes.AccessibleName = ((string)(resources.GetObject("lblAttributes.AccessibleName")));
			this.lblAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblAttributes.Anchor")));
			this.lblAttributes.AutoSize = ((bool)(resources.GetObject("lblAttributes.AutoSize")));
			this.lblAttributes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblAttributes.Dock")));
			this.lblAttributes.Enabled = ((bool)(resources.GetObject("lblAttributes.Enabled")));
			this.lblAttributes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblAttributes.Font = ((System.Drawing.Font)(resources.GetObject("lblAttributes.Font")));
			this.lblAttributes.Image = ((System.Drawing.Image)(resources.GetObject("lblAttributes.Image")));
			this.lblAttributes.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAttributes.ImageAlign")));
			this.lblAttributes.ImageIndex = ((int)(resources.GetObject("lblAttributes.ImageIndex")));
			this.lblAttributes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblAttributes.ImeMode")));
			this.lblAttributes.Location = ((System.Drawing.Point)(resources.GetObject("lblAttributes.Location")));
			this.lblAttributes.Name = "lblAttributes";
			this.lblAttributes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblAttributes.RightToLeft")));
			this.lblAttributes.Size = ((System.Drawing.Size)(resources.GetObject("lblAttributes.Size")));
			this.lblAttributes.TabIndex = ((int)(resources.GetObject("lblAttributes.TabIndex")));
			this.lblAttributes.Text = resources.GetString("lblAttributes.Text");
			this.lblAttributes.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblAttributes.TextAlign")));
			this.lblAttributes.Visible = ((bool)(resources.GetObject("lblAttributes.Visible")));
			// 
			// lblLastAccessTime
			// 
			this.lblLastAccessTime.AccessibleDescription = ((string)(resources.GetObject("lblLastAccessTime.AccessibleDescription")));
			this.lblLastAccessTime.AccessibleName = ((string)(resources.GetObject("lblLastAccessTime.AccessibleName")));
			this.lblLastAccessTime.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblLastAccessTime.Anchor")));
			this.lblLastAccessTime.AutoSize = ((bool)(resources.GetObject("lblLastAccessTime.AutoSize")));
			this.lblLastAccessTime.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblLastAccessTime.Dock")));
			this.lblLastAccessTime.Enabled = ((bool)(resources.GetObject("lblLastAccessTime.Enabled")));
			this.lblLastAccessTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblLastAccessTime.Font = ((System.Drawing.Font)(resources.GetObject("lblLastAccessTime.Font")));
			this.lblLastAccessTime.Image = ((System.Drawing.Image)(resources.GetObject("lblLastAccessTime.Image")));
			this.lblLastAccessTime.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLastAccessTime.ImageAlign")));
			this.lblLastAccessTime.ImageIndex = ((int)(resources.GetObject("lblLastAccessTime.ImageIndex")));
			this.lblLastAccessTime.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblLastAccessTime.ImeMode")));
			this.lblLastAccessTime.Location = ((System.Drawing.Point)(resources.GetObject("lblLastAccessTime.Location")));
			this.lblLastAccessTime.Name = "lblLastAccessTime";
			this.lblLastAccessTime.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblLastAccessTime.RightToLeft")));
			this.lblLastAccessTime.Size = ((System.Drawing.Size)(resources.GetObject("lblLastAccessTime.Size")));
			this.lblLastAccessTime.TabIndex = ((int)(resources.GetObject("lblLastAccessTime.TabIndex")));
			this.lblLastAccessTime.Text = resources.GetString("lblLastAccessTime.Text");
			this.lblLastAccessTime.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLastAccessTime.TextAlign")));
			this.lblLastAccessTime.Visible = ((bool)(resources.GetObject("lblLastAccessTime.Visible")));
			// 
			// lblModifiedTime
			// 
			this.lblModifiedTime.AccessibleDescription = ((string)(resources.GetObject("lblModifiedTime.AccessibleDescription")));
			this.lblModifiedTime.AccessibleName = ((string)(resources.GetObject("lblModifiedTime.AccessibleName")));
			this.lblModifiedTime.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblModifiedTime.Anchor")));
			this.lblModifiedTime.AutoSize = ((bool)(resources.GetObject("lblModifiedTime.AutoSize")));
			this.lblModifiedTime.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblModifiedTime.Dock")));
			this.lblModifiedTime.Enabled = ((bool)(resources.GetObject("lblModifiedTime.Enabled")));
			this.lblModifiedTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblModifiedTime.Font = ((System.Drawing.Font)(resources.GetObject("lblModifiedTime.Font")));
			this.lblModifiedTime.Image = ((System.Drawing.Image)(resources.GetObject("lblModifiedTime.Image")));
			this.lblModifiedTime.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblModifiedTime.ImageAlign")));
			this.lblModifiedTime.ImageIndex = ((int)(resources.GetObject("lblModifiedTime.ImageIndex")));
			this.lblModifiedTime.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblModifiedTime.ImeMode")));
			this.lblModifiedTime.Location = ((System.Drawing.Point)(resources.GetObject("lblModifiedTime.Location")));
			this.lblModifiedTime.Name = "lblModifiedTime";
			this.lblModifiedTime.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblModifiedTime.RightToLeft")));
			this.lblModifiedTime.Size = ((System.Drawing.Size)(resources.GetObject("lblModifiedTime.Size")));
			this.lblModifiedTime.TabIndex = ((int)(resources.GetObject("lblModifiedTime.TabIndex")));
			this.lblModifiedTime.Text = resources.GetString("lblModifiedTime.Text");
			this.lblModifiedTime.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblModifiedTime.TextAlign")));
			this.lblModifiedTime.Visible = ((bool)(resources.GetObject("lblModifiedTime.Visible")));
			// 
			// lblCreatedTime
			// 
			this.lblCreatedTime.AccessibleDescription = ((string)(resources.GetObject("lblCreatedTime.AccessibleDescription")));
			this.lblCreatedTime.AccessibleName = ((string)(resources.GetObject("lblCreatedTime.AccessibleName")));
			this.lblCreatedTime.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblCreatedTime.Anchor")));
			this.lblCreatedTime.AutoSize = ((bool)(resources.GetObject("lblCreatedTime.AutoSize")));
			this.lblCreatedTime.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblCreatedTime.Dock")));
			this.lblCreatedTime.Enabled = ((bool)(resources.GetObject("lblCreatedTime.Enabled")));
			this.lblCreatedTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblCreatedTime.Font = ((System.Drawing.Font)(resources.GetObject("lblCreatedTime.Font")));
			this.lblCreatedTime.Image = ((System.Drawing.Image)(resources.GetObject("lblCreatedTime.Image")));
			this.lblCreatedTime.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCreatedTime.ImageAlign")));
			this.lblCreatedTime.ImageIndex = ((int)(resources.GetObject("lblCreatedTime.ImageIndex")));
			this.lblCreatedTime.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblCreatedTime.ImeMode")));
			this.lblCreatedTime.Location = ((System.Drawing.Point)(resources.GetObject("lblCreatedTime.Location")));
			this.lblCreatedTime.Name = "lblCreatedTime";
			this.lblCreatedTime.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblCreatedTime.RightToLeft")));
			this.lblCreatedTime.Size = ((System.Drawing.Size)(resources.GetObject("lblCreatedTime.Size")));
			this.lblCreatedTime.TabIndex = ((int)(resources.GetObject("lblCreatedTime.TabIndex")));
			this.lblCreatedTime.Text = resources.GetString("lblCreatedTime.Text");
			this.lblCreatedTime.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCreatedTime.TextAlign")));
			this.lblCreatedTime.Visible = ((bool)(resources.GetObject("lblCreatedTime.Visible")));
			// 
			// lblPath
			// 
			this.lblPath.AccessibleDescription = ((string)(resources.GetObject("lblPath.AccessibleDescription")));
			this.lblPath.AccessibleName = ((string)(resources.GetObject("lblPath.AccessibleName")));
			this.lblPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblPath.Anchor")));
			this.lblPath.AutoSize = ((bool)(resources.GetObject("lblPath.AutoSize")));
			this.lblPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblPath.Dock")));
			this.lblPath.Enabled = ((bool)(resources.GetObject("lblPath.Enabled")));
			this.lblPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblPath.Font = ((System.Drawing.Font)(resources.GetObject("lblPath.Font")));
			this.lblPath.Image = ((System.Drawing.Image)(resources.GetObject("lblPath.Image")));
			this.lblPath.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPath.ImageAlign")));
			this.lblPath.ImageIndex = ((int)(resources.GetObject("lblPath.ImageIndex")));
			this.lblPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblPath.ImeMode")));
			this.lblPath.Location = ((System.Drawing.Point)(resources.GetObject("lblPath.Location")));
			this.lblPath.Name = "lblPath";
			this.lblPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblPath.RightToLeft")));
			this.lblPath.Size = ((System.Drawing.Size)(resources.GetObject("lblPath.Size")));
			this.lblPath.TabIndex = ((int)(resources.GetObject("lblPath.TabIndex")));
			this.lblPath.Text = resources.GetString("lblPath.Text");
			this.lblPath.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPath.TextAlign")));
			this.lblPath.Visible = ((bool)(resources.GetObject("lblPath.Visible")));
			// 
			// lblName
			// 
			this.lblName.AccessibleDescription = ((string)(resources.GetObject("lblName.AccessibleDescription")));
			this.lblName.AccessibleName = ((string)(resources.GetObject("lblName.AccessibleName")));
			this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblName.Anchor")));
			this.lblName.AutoSize = ((bool)(resources.GetObject("lblName.AutoSize")));
			this.lblName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblName.Dock")));
			this.lblName.Enabled = ((bool)(resources.GetObject("lblName.Enabled")));
			this.lblName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblName.Font = ((System.Drawing.Font)(resources.GetObject("lblName.Font")));
			this.lblName.Image = ((System.Drawing.Image)(resources.GetObject("lblName.Image")));
			this.lblName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblName.ImageAlign")));
			this.lblName.ImageIndex = ((int)(resources.GetObject("lblName.ImageIndex")));
			this.lblName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblName.ImeMode")));
			this.lblName.Location = ((System.Drawing.Point)(resources.GetObject("lblName.Location")));
			this.lblName.Name = "lblName";
			this.lblName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblName.RightToLeft")));
			this.lblName.Size = ((System.Drawing.Size)(resources.GetObject("lblName.Size")));
			this.lblName.TabIndex = ((int)(resources.GetObject("lblName.TabIndex")));
			this.lblName.Text = resources.GetString("lblName.Text");
			this.lblName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblName.TextAlign")));
			this.lblName.Visible = ((bool)(resources.GetObject("lblName.Visible")));
			// 
			// ctlFolderProps
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.edtFilesRecursive);
			this.Controls.Add(this.edtFolderFiles);
			this.Controls.Add(this.edtAttributes);
			this.Controls.Add(this.edtLastAccessTime);
			this.Controls.Add(this.edtModifiedTime);
			this.Controls.Add(this.edtCreatedTime);
			this.Controls.Add(this.edtPath);
			this.Controls.Add(this.edtName);
			this.Controls.Add(this.lblFilesRecursive);
			this.Controls.Add(this.lblFolderFiles);
			this.Controls.Add(this.lblAttributes);
			this.Controls.Add(this.lblLastAccessTime);
			this.Controls.Add(this.lblModifiedTime);
			this.Controls.Add(this.lblCreatedTime);
			this.Controls.Add(this.lblPath);
			this.Controls.Add(this.lblName);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ctlFolderProps";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.ctlFolderProps_Load);
			this.ResumeLayout(false);

		}
		#endregion

		public bool VerticalLayout
		{
			get
			{
				return verticalLayout;
			}
			set
			{
				// Setting the current value again does nothing.
				if (value != verticalLayout)
				{
					// Only a true value moves controls; false leaves the current positions in
					// place.
					if (value)
					{
						// Each call repositions one label and its text box within this control.
						ctlDiskProps.SetVerticalPosition(this, this.lblName, this.edtName);
						ctlDiskProps.SetVerticalPosition(this, this.lblPath, this.edtPath);
						ctlDiskProps.SetVerticalPosition(this, this.lblCreatedTime, this.edtCreatedTime);
						ctlDiskProps.SetVerticalPosition(this, this.lblModifiedTime, this.edtModifiedTime);
						ctlDiskProps.SetVerticalPosition(this, this.lblLastAccessTime, this.edtLastAccessTime);
						ctlDiskProps.SetVerticalPosition(this, this.lblAttributes, this.edtAttributes);
						ctlDiskProps.SetVerticalPosition(this, this.lblFolderFiles, this.edtFolderFiles);
						ctlDiskProps.SetVerticalPosition(this, this.lblFilesRecursive, this.edtFilesRecursive);
						// After each label and box pair is repositioned, the path label and box
						// are moved to the created-time column and given that box's width so they
						// line up with the other rows.
						this.lblPath.Left = this.lblCreatedTime.Left;
						this.edtPath.Left = this.lblCreatedTime.Left;
						this.edtPath.Width = this.edtCreatedTime.Width;
					}
				}
			}
		}

		public void Clear()
		{
			// Only direct child TextBoxes are emptied; labels keep their captions.
			foreach (Control item in Controls)
			{
				if (item is TextBox)
				{
					((item as TextBox)).Text = string.Empty;
				}
			}
		}

		public void SetFolder(DiskCatalogue.Common.DisksData.Folder folder)
		{
			// A null folder blanks every text box instead of showing the previous folder's values.
			if (folder == null)
			{
				Clear();
				return;
			}

			this.edtName.Text = folder.Name;
			// A missing disk or full name is passed as an empty string, so the path is still
			// formatted.
			this.edtPath.Text = DiskCatalogue.Common.MiscFunc.FormatFileName(folder.Disk == null ? string.Empty : folder.Disk.DiskRoot, folder.IsFullNameNull() ? string.Empty : folder.FullName, string.Empty);
			// Format "f" gives the long date with a short time, while last access uses "D", the
			// long date alone.
			this.edtCreatedTime.Text = folder.IsDateCreatedNull() ? string.Empty : folder.DateCreated.ToString("f");
			this.edtModifiedTime.Text = folder.IsLastWriteTimeNull() ? string.Empty : folder.LastWriteTime.ToString("f");
			this.edtLastAccessTime.Text = folder.IsLastAccessTimeNull() ? string.Empty : folder.LastAccessTime.ToString("D");
			// Each attribute name from GetFileAttributesArray goes on its own line of the box.
			this.edtAttributes.Text = folder.IsAttributesNull() ? string.Empty : string.Join(Environment.NewLine, DiskCatalogue.Common.MiscFunc.GetFileAttributesArray(folder.Attributes));
			// Null counts and sizes show as 0. The "#,0" format adds group separators, so 1234567
			// bytes shows as "1,234,567 bytes" under a culture that uses commas.
			this.edtFolderFiles.Text = string.Format("{0} files ({1:#,0} bytes)", folder.IsFileCountNull() ? 0 : folder.FileCount, folder.IsFilesSizeNull() ? 0 : folder.FilesSize);
			int files = 0;
			long filesSize = 0;
			int folders = 0;
			// Fills the totals for the folder and all its subfolders; the initial zeros above are
			// overwritten by the out arguments.
			DiskCatalogue.Common.MiscFunc.GetFolderStatsRecursive(folder, out files, out filesSize, out folders);
			// For example, 3 subfolders holding 10 files of 2048 bytes in total shows as "3
			// sub-folders, 10 files (2,048 bytes)".
			this.edtFilesRecursive.Text = string.Format("{0} sub-folders, {1} files ({2:#,0} bytes)", folders, files, filesSize);
		}

		private void ctlFolderProps_Load(object sender, EventArgs e)
		{
			// Runs at load, after InitializeComponent, so the user's appearance settings replace
			// the values set from resources.
			UserConfig.AppearanceSettings.ApplyAppearance(this);
		}
	}
}
