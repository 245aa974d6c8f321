/*
 * Provides a panel where the user types a name, sees a value generated from it by fLc.GenLR, and
 * pastes in older codes. The user can then send all three by mail, save them as a desktop
 * shortcut, or open them as an online request. Each change to the name box regenerates the
 * read-only generated field, so the outgoing actions read its latest text. The mail, shortcut and
 * online actions refuse to run while the trimmed name is empty. Shell, clipboard and file errors
 * are caught and shown to the user instead of propagating.
 */
namespace DiskCatalogue
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.Text;
	using System.IO;
	using DiskCatalogue.Common;

	public class ctlRegRequestLic : System.Windows.Forms.UserControl
	{
		#region Designer stuff
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox edtName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.LinkLabel lblSend;
		/// <summary>
		/// Read-only for the user; only edtName_TextChanged writes it, and the send, save, copy and
		/// online actions read it.
		/// </summary>
		private System.Windows.Forms.TextBox edtLicRequest;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.LinkLabel lblCopyToClipboard;
		private System.Windows.Forms.LinkLabel lblSaveURL;
		private System.Windows.Forms.LinkLabel lblRequestOnline;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox edtOldLR;
		private System.Windows.Forms.LinkLabel lblPasteOldLR;
		private System.Windows.Forms.LinkLabel lblPasteOldAC;
		private System.Windows.Forms.TextBox edtOldAC;
		private System.Windows.Forms.Label label5;
		private System.ComponentModel.Container components = null;

		#endregion



		public ctlRegRequestLic()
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
				if (components != null) 
				{
					components.Dispose();
				}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlRegRequestLic));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblPasteOldAC = new System.Windows.Forms.LinkLabel();
			this.edtOldAC = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.lblPasteOldLR = new System.Windows.Forms.LinkLabel();
			this.edtOldLR = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.lblRequestOnline = new System.Windows.Forms.LinkLabel();
			this.lblSaveURL = new System.Windows.Forms.LinkLabel();
			this.lblCopyToClipboard = new System.Windows.Forms.LinkLabel();
			this.edtLicRequest = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.lblSend = new System.Windows.Forms.LinkLabel();
			this.label2 = new System.Windows.Forms.Label();
			this.edtName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
			this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
			this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
			this.groupBox1.Controls.Add(this.lblPasteOldAC);
			this.groupBox1.Controls.Add(this.edtOldAC);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.lblPasteOldLR);
			this.groupBox1.Controls.Add(this.edtOldLR);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.lblRequestOnline);
			this.groupBox1.Controls.Add(this.lblSaveURL);
			this.groupBox1.Controls.Add(this.lblCopyToClipboard);
			this.groupBox1.Controls.Add(this.edtLicRequest);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.lblSend);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.edtName);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox1.Dock")));
			this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("groupBox1.Font")));
			this.groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox1.ImeMode")));
			this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
			this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
			this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = resources.GetString("groupBox1.Text");
			this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
			// 
			// lblPasteOldAC
			// 
			this.lblPasteOldAC.AccessibleDescription = resources.GetString("lblPasteOldAC.AccessibleDescription");
			this.lblPasteOldAC.AccessibleName = resources.GetString("lblPasteOldAC.AccessibleName");
			this.lblPasteOldAC.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblPasteOldAC.Anchor")));
			this.lblPasteOldAC.AutoSize = ((bool)(resources.GetObject("lblPasteOldAC.AutoSize")));
			this.lblPasteOldAC.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblPasteOldAC.Dock")));
			this.lblPasteOldAC.Enabled = ((bool)(resources.GetObject("lblPasteOldAC.Enabled")));
			this.lblPasteOldAC.Font = ((System.Drawing.Font)(resources.GetObject("lblPasteOldAC.Font")));
			this.lblPasteOldAC.Image = ((System.Drawing.Image)(resources.GetObject("lblPasteOldAC.Image")));
			this.lblPasteOldAC.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPasteOldAC.ImageAlign")));
			this.lblPasteOldAC.ImageIndex = ((int)(resources.GetObject("lblPasteOldAC.ImageIndex")));
			this.lblPasteOldAC.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblPasteOldAC.ImeMode")));
			this.lblPasteOldAC.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("lblPasteOldAC.LinkArea")));
			this.lblPasteOldAC.Location = ((System.Drawing.Point)(resources.GetObject("lblPasteOldAC.Location")));
			this.lblPasteOldAC.Name = "lblPasteOldAC";
			this.lblPasteOldAC.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblPasteOldAC.RightToLeft")));
			this.lblPasteOldAC.Size = ((System.Drawing.Size)(resources.GetObject("lblPasteOldAC.Size")));
			this.lblPasteOldAC.TabIndex = ((int)(resources.GetObject("lblPasteOldAC.TabIndex")));
			this.lblPasteOldAC.TabStop = true;
			this.lblPasteOldAC.Text = resources.GetString("lblPasteOldAC.Text");
			this.lblPasteOldAC.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPasteOldAC.TextAlign")));
			this.lblPasteOldAC.Visible = ((bool)(resources.GetObject("lblPasteOldAC.Visible")));
			this.lblPasteOldAC.VisitedLinkColor = System.Drawing.Color.Blue;
			this.lblPasteOldAC.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblPasteOldAC_LinkClicked);
			// 
			// edtOldAC
			// 
			this.edtOldAC.AccessibleDescription = resources.GetString("edtOldAC.AccessibleDescription");
			this.edtOldAC.AccessibleName = resources.GetString("edtOldAC.AccessibleName");
			this.edtOldAC.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtOldAC.Anchor")));
			this.edtOldAC.AutoSize = ((bool)(resources.GetObject("edtOldAC.AutoSize")));
			this.edtOldAC.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtOldAC.BackgroundImage")));
			this.edtOldAC.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtOldAC.Dock")));
			this.edtOldAC.Enabled = ((bool)(resources.GetObject("edtOldAC.Enabled")));
			this.edtOldAC.Font = ((System.Drawing.Font)(resources.GetObject("edtOldAC.Font")));
			this.edtOldAC.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtOldAC.ImeMode")));
			this.edtOldAC.Location = ((System.Drawing.Point)(resources.GetObject("edtOldAC.Location")));
			this.edtOldAC.MaxLength = ((int)(resources.GetObject("edtOldAC.MaxLength")));
			this.edtOldAC.Multiline = ((bool)(resources.GetObject("edtOldAC.Multiline")));
			this.edtOldAC.Name = "edtOldAC";
			this.edtOldAC.PasswordChar = ((char)(resources.GetObject("edtOldAC.PasswordChar")));
			this.edtOldAC.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtOldAC.RightToLeft")));
			this.edtOldAC.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtOldAC.ScrollBars")));
			this.edtOldAC.Size = ((System.Drawing.Size)(resources.GetObject("edtOldAC.Size")));
			this.edtOldAC.TabIndex = ((int)(resources.GetObject("edtOldAC.TabIndex")));
			this.edtOldAC.Text = resources.GetString("edtOldAC.Text");
			this.edtOldAC.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtOldAC.TextAlign")));
			this.edtOldAC.Visible = ((bool)(resources.GetObject("edtOldAC.Visible")));
			this.edtOldAC.WordWrap = ((bool)(resources.GetObject("edtOldAC.WordWrap")));
			// 
			// label5
			// 
			this.label5.AccessibleDescription = resources.GetString("label5.AccessibleDescription");
			this.label5.AccessibleName = resources.GetString("label5.AccessibleName");
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label5.Anchor")));
			this.label5.AutoSize = ((bool)(resources.GetObject("label5.AutoSize")));
			this.label5.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label5.Dock")));
			this.label5.Enabled = ((bool)(resources.GetObject("label5.Enabled")));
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
			// lblPasteOldLR
			// 
			this.lblPasteOldLR.AccessibleDescription = resources.GetString("lblPasteOldLR.AccessibleDescription");
			this.lblPasteOldLR.AccessibleName = resources.GetString("lblPasteOldLR.AccessibleName");
			this.lblPasteOldLR.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblPasteOldLR.Anchor")));
			this.lblPasteOldLR.AutoSize = ((bool)(resources.GetObject("lblPasteOldLR.AutoSize")));
			this.lblPasteOldLR.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblPasteOldLR.Dock")));
			this.lblPasteOldLR.Enabled = ((bool)(resources.GetObject("lblPasteOldLR.Enabled")));
			this.lblPasteOldLR.Font = ((System.Drawing.Font)(resources.GetObject("lblPasteOldLR.Font")));
			this.lblPasteOldLR.Image = ((System.Drawing.Image)(resources.GetObject("lblPasteOldLR.Image")));
			this.lblPasteOldLR.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPasteOldLR.ImageAlign")));
			this.lblPasteOldLR.ImageIndex = ((int)(resources.GetObject("lblPasteOldLR.ImageIndex")));
			this.lblPasteOldLR.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblPasteOldLR.ImeMode")));
			this.lblPasteOldLR.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("lblPasteOldLR.LinkArea")));
			this.lblPasteOldLR.Location = ((System.Drawing.Point)(resources.GetObject("lblPasteOldLR.Location")));
			this.lblPasteOldLR.Name = "lblPasteOldLR";
			this.lblPasteOldLR.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblPasteOldLR.RightToLeft")));
			this.lblPasteOldLR.Size = ((System.Drawing.Size)(resources.GetObject("lblPasteOldLR.Size")));
			this.lblPasteOldLR.TabIndex = ((int)(resources.GetObject("lblPasteOldLR.TabIndex")));
			this.lblPasteOldLR.TabStop = true;
			this.lblPasteOldLR.Text = resources.GetString("lblPasteOldLR.Text");
			this.lblPasteOldLR.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPasteOldLR.TextAlign")));
			this.lblPasteOldLR.Visible = ((bool)(resources.GetObject("lblPasteOldLR.Visible")));
			this.lblPasteOldLR.VisitedLinkColor = System.Drawing.Color.Blue;
			this.lblPasteOldLR.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblPasteOldLR_LinkClicked);
			// 
			// edtOldLR
			// 
			this.edtOldLR.AccessibleDescription = resources.GetString("edtOldLR.AccessibleDescription");
			this.edtOldLR.AccessibleName = resources.GetString("edtOldLR.AccessibleName");
			this.edtOldLR.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtOldLR.Anchor")));
			this.edtOldLR.AutoSize = ((bool)(resources.GetObject("edtOldLR.AutoSize")));
			this.edtOldLR.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtOldLR.BackgroundImage")));
			this.edtOldLR.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtOldLR.Dock")));
			this.edtOldLR.Enabled = ((bool)(resources.GetObject("edtOldLR.Enabled")));
			this.edtOldLR.Font = ((System.Drawing.Font)(resources.GetObject("edtOldLR.Font")));
			this.edtOldLR.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtOldLR.ImeMode")));
			this.edtOldLR.Location = ((System.Drawing.Point)(resources.GetObject("edtOldLR.Location")));
			this.edtOldLR.MaxLength = ((int)(resources.GetObject("edtOldLR.MaxLength")));
			this.edtOldLR.Multiline = ((bool)(resources.GetObject("edtOldLR.Multiline")));
			this.edtOldLR.Name = "edtOldLR";
			this.edtOldLR.PasswordChar = ((char)(resources.GetObject("edtOldLR.PasswordChar")));
			this.edtOldLR.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtOldLR.RightToLeft")));
			this.edtOldLR.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtOldLR.ScrollBars")));
			this.edtOldLR.Size = ((System.Drawing.Size)(resources.GetObject("edtOldLR.Size")));
			this.edtOldLR.TabIndex = ((int)(resources.GetObject("edtOldLR.TabIndex")));
			this.edtOldLR.Text = resources.GetString("edtOldLR.Text");
			this.edtOldLR.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtOldLR.TextAlign")));
			this.edtOldLR.Visible = ((bool)(resources.GetObject("edtOldLR.Visible")));
			this.edtOldLR.WordWrap = ((bool)(resources.GetObject("edtOldLR.WordWrap")));
			// 
			// label4
			// 
			this.label4.AccessibleDescription = resources.GetString("label4.AccessibleDescription");
			this.label4.AccessibleName = resources.GetString("label4.AccessibleName");
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label4.Anchor")));
			this.label4.AutoSize = ((bool)(resources.GetObject("label4.AutoSize")));
			this.label4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label4.Dock")));
			this.label4.Enabled = ((bool)(resources.GetObject("label4.Enabled")));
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
			// lblRequestOnline
			// 
			this.lblRequestOnline.AccessibleDescription = resources.GetString("lblRequestOnline.AccessibleDescription");
			this.lblRequestOnline.AccessibleName = resources.GetString("lblRequestOnline.AccessibleName");
			this.lblRequestOnline.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRequestOnline.Anchor")));
			this.lblRequestOnline.AutoSize = ((bool)(resources.GetObject("lblRequestOnline.AutoSize")));
			this.lblRequestOnline.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRequestOnline.Dock")));
			this.lblRequestOnline.Enabled = ((bool)(resources.GetObject("lblRequestOnline.Enabled")));
			this.lblRequestOnline.Font = ((System.Drawing.Font)(resources.GetObject("lblRequestOnline.Font")));
			this.lblRequestOnline.Image = ((System.Drawing.Image)(resources.GetObject("lblRequestOnline.Image")));
			this.lblRequestOnline.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRequestOnline.ImageAlign")));
			this.lblRequestOnline.ImageIndex = ((int)(resources.GetObject("lblRequestOnline.ImageIndex")));
			this.lblRequestOnline.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblRequestOnline.ImeMode")));
			this.lblRequestOnline.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("lblRequestOnline.LinkArea")));
			this.lblRequestOnline.Location = ((System.Drawing.Point)(resources.GetObject("lblRequestOnline.Location")));
			this.lblRequestOnline.Name = "lblRequestOnline";
			this.lblRequestOnline.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblRequestOnline.RightToLeft")));
			this.lblRequestOnline.Size = ((System.Drawing.Size)(resources.GetObject("lblRequestOnline.Size")));
			this.lblRequestOnline.TabIndex = ((int)(resources.GetObject("lblRequestOnline.TabIndex")));
			this.lblRequestOnline.TabStop = true;
			this.lblRequestOnline.Text = resources.GetString("lblRequestOnline.Text");
			this.lblRequestOnline.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRequestOnline.TextAlign")));
			this.lblRequestOnline.Visible = ((bool)(resources.GetObject("lblRequestOnline.Visible")));
			this.lblRequestOnline.VisitedLinkColor = System.Drawing.Color.Blue;
			this.lblRequestOnline.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblRequestOnline_LinkClicked);
			// 
			// lblSaveURL
			// 
			this.lblSaveURL.AccessibleDescription = resources.GetString("lblSaveURL.AccessibleDescription");
			this.lblSaveURL.AccessibleName = resources.GetString("lblSaveURL.AccessibleName");
			this.lblSaveURL.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSaveURL.Anchor")));
			this.lblSaveURL.AutoSize = ((bool)(resources.GetObject("lblSaveURL.AutoSize")));
			this.lblSaveURL.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSaveURL.Dock")));
			this.lblSaveURL.Enabled = ((bool)(resources.GetObject("lblSaveURL.Enabled")));
			this.lblSaveURL.Font = ((System.Drawing.Font)(resources.GetObject("lblSaveURL.Font")));
			this.lblSaveURL.Image = ((System.Drawing.Image)(resources.GetObject("lblSaveURL.Image")));
			this.lblSaveURL.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSaveURL.ImageAlign")));
			this.lblSaveURL.ImageIndex = ((int)(resources.GetObject("lblSaveURL.ImageIndex")));
			this.lblSaveURL.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSaveURL.ImeMode")));
			this.lblSaveURL.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("lblSaveURL.LinkArea")));
			this.lblSaveURL.Location = ((System.Drawing.Point)(resources.GetObject("lblSaveURL.Location")));
			this.lblSaveURL.Name = "lblSaveURL";
			this.lblSaveURL.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSaveURL.RightToLeft")));
			this.lblSaveURL.Size = ((System.Drawing.Size)(resources.GetObject("lblSaveURL.Size")));
			this.lblSaveURL.TabIndex = ((int)(resources.GetObject("lblSaveURL.TabIndex")));
			this.lblSaveURL.TabStop = true;
			this.lblSaveURL.Text = resources.GetString("lblSaveURL.Text");
			this.lblSaveURL.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSaveURL.TextAlign")));
			this.lblSaveURL.Visible = ((bool)(resources.GetObject("lblSaveURL.Visible")));
			this.lblSaveURL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSaveURL_LinkClicked);
			// 
			// lblCopyToClipboard
			// 
			this.lblCopyToClipboard.AccessibleDescription = resources.GetString("lblCopyToClipboard.AccessibleDescription");
			this.lblCopyToClipboard.AccessibleName = resources.GetString("lblCopyToClipboard.AccessibleName");
			this.lblCopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblCopyToClipboard.Anchor")));
			this.lblCopyToClipboard.AutoSize = ((bool)(resources.GetObject("lblCopyToClipboard.AutoSize")));
			this.lblCopyToClipboard.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblCopyToClipboard.Dock")));
			this.lblCopyToClipboard.Enabled = ((bool)(resources.GetObject("lblCopyToClipboard.Enabled")));
			this.lblCopyToClipboard.Font = ((System.Drawing.Font)(resources.GetObject("lblCopyToClipboard.Font")));
			this.lblCopyToClipboard.Image = ((System.Drawing.Image)(resources.GetObject("lblCopyToClipboard.Image")));
			this.lblCopyToClipboard.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCopyToClipboard.ImageAlign")));
			this.lblCopyToClipboard.ImageIndex = ((int)(resources.GetObject("lblCopyToClipboard.ImageIndex")));
			this.lblCopyToClipboard.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblCopyToClipboard.ImeMode")));
			this.lblCopyToClipboard.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("lblCopyToClipboard.LinkArea")));
			this.lblCopyToClipboard.Location = ((System.Drawing.Point)(resources.GetObject("lblCopyToClipboard.Location")));
			this.lblCopyToClipboard.Name = "lblCopyToClipboard";
			this.lblCopyToClipboard.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblCopyToClipboard.RightToLeft")));
			this.lblCopyToClipboard.Size = ((System.Drawing.Size)(resources.GetObject("lblCopyToClipboard.Size")));
			this.lblCopyToClipboard.TabIndex = ((int)(resources.GetObject("lblCopyToClipboard.TabIndex")));
			this.lblCopyToClipboard.TabStop = true;
			this.lblCopyToClipboard.Text = resources.GetString("lblCopyToClipboard.Text");
			this.lblCopyToClipboard.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCopyToClipboard.TextAlign")));
			this.lblCopyToClipboard.Visible = ((bool)(resources.GetObject("lblCopyToClipboard.Visible")));
			this.lblCopyToClipboard.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCopyToClipboard_LinkClicked);
			// 
			// edtLicRequest
			// 
			this.edtLicRequest.AccessibleDescription = resources.GetString("edtLicRequest.AccessibleDescription");
			this.edtLicRequest.AccessibleName = resources.GetString("edtLicRequest.AccessibleName");
			this.edtLicRequest.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtLicRequest.Anchor")));
			this.edtLicRequest.AutoSize = ((bool)(resources.GetObject("edtLicRequest.AutoSize")));
			this.edtLicRequest.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtLicRequest.BackgroundImage")));
			this.edtLicRequest.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtLicRequest.Dock")));
			this.edtLicRequest.Enabled = ((bool)(resources.GetObject("edtLicRequest.Enabled")));
			this.edtLicRequest.Font = ((System.Drawing.Font)(resources.GetObject("edtLicRequest.Font")));
			this.edtLicRequest.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtLicRequest.ImeMode")));
			this.edtLicRequest.Location = ((System.Drawing.Point)(resources.GetObject("edtLicRequest.Location")));
			this.edtLicRequest.MaxLength = ((int)(resources.GetObject("edtLicRequest.MaxLength")));
			this.edtLicRequest.Multiline = ((bool)(resources.GetObject("edtLicRequest.Multiline")));
			this.edtLicRequest.Name = "edtLicRequest";
			this.edtLicRequest.PasswordChar = ((char)(resources.GetObject("edtLicRequest.PasswordChar")));
			this.edtLicRequest.ReadOnly = true;
			this.edtLicRequest.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtLicRequest.RightToLeft")));
			this.edtLicRequest.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtLicRequest.ScrollBars")));
			this.edtLicRequest.Size = ((System.Drawing.Size)(resources.GetObject("edtLicRequest.Size")));
			this.edtLicRequest.TabIndex = ((int)(resources.GetObject("edtLicRequest.TabIndex")));
			this.edtLicRequest.Text = resources.GetString("edtLicRequest.Text");
			this.edtLicRequest.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtLicRequest.TextAlign")));
			this.edtLicRequest.Visible = ((bool)(resources.GetObject("edtLicRequest.Visible")));
			this.edtLicRequest.WordWrap = ((bool)(resources.GetObject("edtLicRequest.WordWrap")));
			// 
			// label3
			// 
			this.label3.AccessibleDescription = resources.GetString("label3.AccessibleDescription");
			this.label3.AccessibleName = resources.GetString("label3.AccessibleName");
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label3.Anchor")));
			this.label3.AutoSize = ((bool)(resources.GetObject("label3.AutoSize")));
			this.label3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label3.Dock")));
			this.label3.Enabled = ((bool)(resources.GetObject("label3.Enabled")));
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
			// lblSend
			// 
			this.lblSend.AccessibleDescription = resources.GetString("lblSend.AccessibleDescription");
			this.lblSend.AccessibleName = resources.GetString("lblSend.AccessibleName");
			this.lblSend.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSend.Anchor")));
			this.lblSend.AutoSize = ((bool)(resources.GetObject("lblSend.AutoSize")));
			this.lblSend.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSend.Dock")));
			this.lblSend.Enabled = ((bool)(resources.GetObject("lblSend.Enabled")));
			this.lblSend.Font = ((System.Drawing.Font)(resources.GetObject("lblSend.Font")));
			this.lblSend.Image = ((System.Drawing.Image)(resources.GetObject("lblSend.Image")));
			this.lblSend.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSend.ImageAlign")));
			this.lblSend.ImageIndex = ((int)(resources.GetObject("lblSend.ImageIndex")));
			this.lblSend.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSend.ImeMode")));
			this.lblSend.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("lblSend.LinkArea")));
			this.lblSend.Location = ((System.Drawing.Point)(resources.GetObject("lblSend.Location")));
			this.lblSend.Name = "lblSend";
			this.lblSend.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSend.RightToLeft")));
			this.lblSend.Size = ((System.Drawing.Size)(resources.GetObject("lblSend.Size")));
			this.lblSend.TabIndex = ((int)(resources.GetObject("lblSend.TabIndex")));
			this.lblSend.TabStop = true;
			this.lblSend.Text = resources.GetString("lblSend.Text");
			this.lblSend.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSend.TextAlign")));
			this.lblSend.Visible = ((bool)(resources.GetObject("lblSend.Visible")));
			this.lblSend.VisitedLinkColor = System.Drawing.Color.Blue;
			this.lblSend.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSend_LinkClicked);
			// 
			// label2
			// 
			this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
			this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label2.Dock")));
			this.label2.Enabled = ((bool)(resources.GetObject("label2.Enabled")));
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
			// edtName
			// 
			this.edtName.AccessibleDescription = resources.GetString("edtName.AccessibleDescription");
			this.edtName.AccessibleName = resources.GetString("edtName.AccessibleName");
			this.edtName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtName.Anchor")));
			this.edtName.AutoSize = ((bool)(resources.GetObject("edtName.AutoSize")));
			this.edtName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtName.BackgroundImage")));
			this.edtName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtName.Dock")));
			this.edtName.Enabled = ((bool)(resources.GetObject("edtName.Enabled")));
			this.edtName.Font = ((System.Drawing.Font)(resources.GetObject("edtName.Font")));
			this.edtName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtName.ImeMode")));
			this.edtName.Location = ((System.Drawing.Point)(resources.GetObject("edtName.Location")));
			this.edtName.MaxLength = ((int)(resources.GetObject("edtName.MaxLength")));
			this.edtName.Multiline = ((bool)(resources.GetObject("edtName.Multiline")));
			this.edtName.Name = "edtName";
			this.edtName.PasswordChar = ((char)(resources.GetObject("edtName.PasswordChar")));
			this.edtName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtName.RightToLeft")));
			this.edtName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtName.ScrollBars")));
			this.edtName.Size = ((System.Drawing.Size)(resources.GetObject("edtName.Size")));
			this.edtName.TabIndex = ((int)(resources.GetObject("edtName.TabIndex")));
			this.edtName.Text = resources.GetString("edtName.Text");
			this.edtName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtName.TextAlign")));
			this.edtName.Visible = ((bool)(resources.GetObject("edtName.Visible")));
			this.edtName.WordWrap = ((bool)(resources.GetObject("edtName.WordWrap")));
			this.edtName.TextChanged += new System.EventHandler(this.edtName_TextChanged);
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
			// ctlRegRequestLic
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.groupBox1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ctlRegRequestLic";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.ctlRegRequestLic_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Trims on both get and set, so a name of only spaces counts as empty in the guards; the
		/// setter needs a non-null value.
		/// </summary>
		public string UserName
		{
			get { return edtName.Text.Trim(); }
			set { edtName.Text = value.Trim(); }
		}


		private void edtName_TextChanged(object sender, System.EventArgs e)
		{
			// An empty trimmed name clears the field instead of calling fLc.GenLR, so erasing the
			// name also erases the generated value.
			this.edtLicRequest.Text = UserName.Length == 0 ? String.Empty : 
				fLc.GenLR(UserName);
		}


		public const String LicEmail = "support@vendor.example";
		public const String LicFileName = "Request Disk Catalogue license.url";
		public const String RequestOnlineURL = "http://www.vendor.example/order/";
		/// <summary>
		/// Query parameter names that GetCompleteRequestOnlineURLForLic writes into the online URL.
		/// </summary>
		internal const String ExLRVarName = "exlr";
		internal const String ExACVarName = "exac";
		internal const String NewLRVarName = "newlr";

		private String GetFullMailTo()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("mailto:");
			sb.Append(LicEmail);
			// The two pasted old values are trimmed, while the generated value goes in exactly as
			// displayed.
			sb.AppendFormat("?subject=License&Body=I need another Activation Code for the " +
				"Disk Catalogue application. The existing license request is {0}, "+
				"existing activation code is {1}, the license request for the new activation code is {2}",
				edtOldLR.Text.Trim(), edtOldAC.Text.Trim(), edtLicRequest.Text);
			return sb.ToString();
		}

		private void lblSend_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Focuses the name box before the error appears, so the user is placed there once the
			// message closes.
			if (UserName.Length == 0)
			{
				edtName.Focus();
				MiscFunc.ShowError(base.TopLevelControl, UserConfig.Resources.GetString("ctlRegBuyOnline.errEmptyName"), false);
				return;
			}
			try
			{
				System.Diagnostics.ProcessStartInfo psi = new 
					System.Diagnostics.ProcessStartInfo(GetFullMailTo());
				psi.UseShellExecute = true;
				System.Diagnostics.Process.Start(psi);
			}
			catch (Exception ex)
			{
				MiscFunc.ShowError(base.TopLevelControl, ex.Message, false);
			}
		}

		private void lblCopyToClipboard_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Nothing is copied while the field is empty, for example before any name is typed.
			if (this.edtLicRequest.Text.Length > 0) {
				try {
					Clipboard.SetDataObject(edtLicRequest.Text);
				} catch (Exception ex) {
					MiscFunc.ShowError(base.TopLevelControl, ex.Message, false);
				}
			}
		}

		private void lblSaveURL_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if (UserName.Length == 0)
			{
				edtName.Focus();
				MiscFunc.ShowError(base.TopLevelControl, UserConfig.Resources.GetString("ctlRegBuyOnline.errEmptyName"), false);
				return;
			}
			try
			{
				string SaveDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
				// Builds the target path on the user's desktop under the fixed LicFileName.
				String url = MiscFunc.FormatFileName(SaveDir, String.Empty, LicFileName);
				// This inner catch reports create or write failures together with the target path;
				// the outer catch covers failures in resolving the folder or building the path.
				try
				{
					StreamWriter scut = File.CreateText(url);
					try
					{
						// Writes the internet-shortcut layout: a section header, then a URL= entry
						// holding the same mailto link that the send action opens.
						scut.WriteLine("[InternetShortcut]");
						scut.Write("URL=");
						scut.WriteLine(GetFullMailTo());
						MiscFunc.ShowInfo(base.TopLevelControl, 
							String.Format(UserConfig.Resources.GetString("ctlRegRequestLic.msgUrlSaved"),
										  LicFileName, url),
							false);
					} 
					finally 
					{
						// Closes the writer even when writing or the info message throws.
						scut.Close();
					}
				}
				catch (Exception ex)
				{
					MiscFunc.ShowError(base.TopLevelControl, String.Format(
						UserConfig.Resources.GetString("reg.errUnableToSaveShortcut"), 
						url, ex.Message), false);
				}
			}
			catch (Exception ex)
			{
				MiscFunc.ShowError(base.TopLevelControl, ex.Message, false);
			}		
		}

		/// <summary>
		/// Static, so it can be called without a control instance. With origLR "A", origAC "B" and
		/// newLR "C", the result is RequestOnlineURL followed by ?exlr=A&amp;exac=B&amp;newlr=C;
		/// values are appended unchanged, and an empty one gives for example exac=.
		/// </summary>
		public static String GetCompleteRequestOnlineURLForLic(String origLR, String origAC, String newLR)
		{
			StringBuilder sb = new StringBuilder(RequestOnlineURL.Length);
			sb.Append(RequestOnlineURL);
			sb.Append("?");
			sb.Append(ExLRVarName);
			sb.Append("=");
			sb.Append(origLR);
			sb.Append("&");
			sb.Append(ExACVarName);
			sb.Append("=");
			sb.Append(origAC);
			sb.Append("&");
			sb.Append(NewLRVarName);
			sb.Append("=");
			sb.Append(newLR);
			return sb.ToString();
		}

		private void lblRequestOnline_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if (UserName.Length == 0)
			{
				edtName.Focus();
				MiscFunc.ShowError(base.TopLevelControl, UserConfig.Resources.GetString("ctlRegBuyOnline.errEmptyName"), false);
				return;
			}
			try
			{
				// Passes the same three values as the mail body: the old fields trimmed and the
				// generated value as shown.
				System.Diagnostics.ProcessStartInfo psi = new 
					System.Diagnostics.ProcessStartInfo(GetCompleteRequestOnlineURLForLic(
							edtOldLR.Text.Trim(), edtOldAC.Text.Trim(), edtLicRequest.Text));
				psi.UseShellExecute = true;
				System.Diagnostics.Process.Start(psi);
			}
			catch (Exception ex)
			{
				MiscFunc.ShowError(base.TopLevelControl, ex.Message, false);
			}
		}

		private void lblPasteOldLR_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Both paste links call the shared helper on ctlRegEnterCode, each with its own target
			// box.
			ctlRegEnterCode.PasteFromClipboard(edtOldLR);
		}

		private void lblPasteOldAC_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ctlRegEnterCode.PasteFromClipboard(edtOldAC);
		}

		private void ctlRegRequestLic_Load(object sender, System.EventArgs e)
		{
			// Attaches this control's help topic when it loads.
			UserConfig.EnableHelpFor(this, HelpNavigator.Topic, "/Dialogs/RegRequestLic.htm");
		}
	}
}
