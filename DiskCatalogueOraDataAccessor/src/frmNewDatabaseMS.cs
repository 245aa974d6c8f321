/*
 * A modal dialog that collects database connection settings (either a server alias or a direct
 * connection string, plus a login and a password) and, when a new database is being created, an
 * optional tablespace name and file. Callers open it through GetNewDBParams or
 * GetExistingDBParams, which set the mode before ShowDialog. On Load, the form fills the server
 * list from a static history shared by all instances and hides the tablespace panel when opening
 * an existing database. Every edit goes through CheckControls, which decides whether Create is
 * enabled. On accept, the alias is recorded in the history, and the caller reads ConnectionString
 * and the other properties afterwards.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using DiskCatalogue.Common;
using static DiskCatalogue.Controls.AppearanceSettings;

namespace DiskCatalogue.OraDataAccessor
{
	/// <summary>
	/// Database connection settings dialog
	/// </summary>
	public class frmNewDatabaseMS : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnCreate;
		private System.Windows.Forms.TextBox edtPassword;
		private System.Windows.Forms.TextBox edtLogin;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.Label lblLogin;
		private System.Windows.Forms.ComboBox cbxServer;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox chkCreateTablespace;
		private System.Windows.Forms.Label lblTablespaceName;
		private System.Windows.Forms.TextBox edtTablespaceName;
		private System.Windows.Forms.Label lblTablespaceFile;
		private System.Windows.Forms.TextBox edtTablespaceFile;
		/// <summary>
		/// Holds the tablespace checkbox, the name and file fields, and their labels, so Load can
		/// hide them all at once and shrink the form by this panel's height.
		/// </summary>
		private System.Windows.Forms.Panel pnlTableSpace;

		/// <summary>
		/// Shared by every instance for the life of the process: key is the trimmed server text,
		/// value is the login first used with it. Only alias connections are recorded.
		/// </summary>
		private static Hashtable svrHistory = new Hashtable();
		/// <summary>
		/// Switches between alias mode (cbxServer) and direct mode (edtConnStr with
		/// btnBuildConnStr); the UseConnectionString setter moves the enabled state between the two
		/// groups.
		/// </summary>
		private System.Windows.Forms.CheckBox chkUseConnectionString;
		private System.Windows.Forms.Label lblConnStr;
		private System.Windows.Forms.TextBox edtConnStr;
        private System.Windows.Forms.Button btnBuildConnStr;
        private System.Windows.Forms.Label lblServerAlias;
		private System.Windows.Forms.Button btnHelp;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Backing field for IsNewDatabase; both entry methods assign it before showing the dialog,
		/// so this default matters only if ShowDialog is called directly.
		/// </summary>
		private bool isNewDatabase = true;

        public frmNewDatabaseMS(bool enableDirectConnection)
        {
            InitializeComponent();
            if (!enableDirectConnection)
            {
                // The checkbox is still unchecked after InitializeComponent, so Checked is not
                // reassigned and no event fires, but the setter still disables the connection
                // string controls and runs CheckControls.
                UseConnectionString = false;
                chkUseConnectionString.Enabled = false;
            }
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmNewDatabaseMS));
			this.label5 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnCreate = new System.Windows.Forms.Button();
			this.edtPassword = new System.Windows.Forms.TextBox();
			this.edtLogin = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.lblLogin = new System.Windows.Forms.Label();
			this.cbxServer = new System.Windows.Forms.ComboBox();
			this.lblServerAlias = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.chkCreateTablespace = new System.Windows.Forms.CheckBox();
			this.lblTablespaceName = new System.Windows.Forms.Label();
			this.edtTablespaceName = new System.Windows.Forms.TextBox();
			this.lblTablespaceFile = new System.Windows.Forms.Label();
			this.edtTablespaceFile = new System.Windows.Forms.TextBox();
			this.pnlTableSpace = new System.Windows.Forms.Panel();
			this.chkUseConnectionString = new System.Windows.Forms.CheckBox();
			this.lblConnStr = new System.Windows.Forms.Label();
			this.edtConnStr = new System.Windows.Forms.TextBox();
			this.btnBuildConnStr = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.pnlTableSpace.SuspendLayout();
			this.SuspendLayout();
			// 
			// label5
			// 
			this.label5.AccessibleDescription = resources.GetString("label5.AccessibleDescription");
			this.label5.AccessibleName = resources.GetString("label5.AccessibleName");
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label5.Anchor")));
			this.label5.AutoSize = ((bool)(resources.GetObject("label5.AutoSize")));
			this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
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
			// pictureBox1
			// 
			this.pictureBox1.AccessibleDescription = resources.GetString("pictureBox1.AccessibleDescription");
			this.pictureBox1.AccessibleName = resources.GetString("pictureBox1.AccessibleName");
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBox1.Anchor")));
			this.pictureBox1.BackColor = System.Drawing.SystemColors.Control;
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
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
			this.btnCancel.AccessibleName = resources.GetString("btnCancel.AccessibleName");
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCancel.Anchor")));
			this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnCancel.Dock")));
			this.btnCancel.Enabled = ((bool)(resources.GetObject("btnCancel.Enabled")));
			this.btnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnCancel.FlatStyle")));
			this.btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("btnCancel.Font")));
			this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
			this.btnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.ImageAlign")));
			this.btnCancel.ImageIndex = ((int)(resources.GetObject("btnCancel.ImageIndex")));
			this.btnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnCancel.ImeMode")));
			this.btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("btnCancel.Location")));
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCancel.RightToLeft")));
			this.btnCancel.Size = ((System.Drawing.Size)(resources.GetObject("btnCancel.Size")));
			this.btnCancel.TabIndex = ((int)(resources.GetObject("btnCancel.TabIndex")));
			this.btnCancel.Text = resources.GetString("btnCancel.Text");
			this.btnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.TextAlign")));
			this.btnCancel.Visible = ((bool)(resources.GetObject("btnCancel.Visible")));
			// 
			// btnCreate
			// 
			this.btnCreate.AccessibleDescription = resources.GetString("btnCreate.AccessibleDescription");
			this.btnCreate.AccessibleName = resources.GetString("btnCreate.AccessibleName");
			this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCreate.Anchor")));
			this.btnCreate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCreate.BackgroundImage")));
			this.btnCreate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnCreate.Dock")));
			this.btnCreate.Enabled = ((bool)(resources.GetObject("btnCreate.Enabled")));
			this.btnCreate.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnCreate.FlatStyle")));
			this.btnCreate.Font = ((System.Drawing.Font)(resources.GetObject("btnCreate.Font")));
			this.btnCreate.Image = ((System.Drawing.Image)(resources.GetObject("btnCreate.Image")));
			this.btnCreate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCreate.ImageAlign")));
			this.btnCreate.ImageIndex = ((int)(resources.GetObject("btnCreate.ImageIndex")));
			this.btnCreate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnCreate.ImeMode")));
			this.btnCreate.Location = ((System.Drawing.Point)(resources.GetObject("btnCreate.Location")));
			this.btnCreate.Name = "btnCreate";
			this.btnCreate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCreate.RightToLeft")));
			this.btnCreate.Size = ((System.Drawing.Size)(resources.GetObject("btnCreate.Size")));
			this.btnCreate.TabIndex = ((int)(resources.GetObject("btnCreate.TabIndex")));
			this.btnCreate.Text = resources.GetString("btnCreate.Text");
			this.btnCreate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCreate.TextAlign")));
			this.btnCreate.Visible = ((bool)(resources.GetObject("btnCreate.Visible")));
			this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
			// 
			// edtPassword
			// 
			this.edtPassword.AccessibleDescription = resources.GetString("edtPassword.AccessibleDescription");
			this.edtPassword.AccessibleName = resources.GetString("edtPassword.AccessibleName");
			this.edtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtPassword.Anchor")));
			this.edtPassword.AutoSize = ((bool)(resources.GetObject("edtPassword.AutoSize")));
			this.edtPassword.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtPassword.BackgroundImage")));
			this.edtPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtPassword.Dock")));
			this.edtPassword.Enabled = ((bool)(resources.GetObject("edtPassword.Enabled")));
			this.edtPassword.Font = ((System.Drawing.Font)(resources.GetObject("edtPassword.Font")));
			this.edtPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtPassword.ImeMode")));
			this.edtPassword.Location = ((System.Drawing.Point)(resources.GetObject("edtPassword.Location")));
			this.edtPassword.MaxLength = ((int)(resources.GetObject("edtPassword.MaxLength")));
			this.edtPassword.Multiline = ((bool)(resources.GetObject("edtPassword.Multiline")));
			this.edtPassword.Name = "edtPassword";
			this.edtPassword.PasswordChar = ((char)(resources.GetObject("edtPassword.PasswordChar")));
			this.edtPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtPassword.RightToLeft")));
			this.edtPassword.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtPassword.ScrollBars")));
			this.edtPassword.Size = ((System.Drawing.Size)(resources.GetObject("edtPassword.Size")));
			this.edtPassword.TabIndex = ((int)(resources.GetObject("edtPassword.TabIndex")));
			this.edtPassword.Text = resources.GetString("edtPassword.Text");
			this.edtPassword.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtPassword.TextAlign")));
			this.edtPassword.Visible = ((bool)(resources.GetObject("edtPassword.Visible")));
			this.edtPassword.WordWrap = ((bool)(resources.GetObject("edtPassword.WordWrap")));
			this.edtPassword.TextChanged += new System.EventHandler(this.edtPassword_TextChanged);
			// 
			// edtLogin
			// 
			this.edtLogin.AccessibleDescription = resources.GetString("edtLogin.AccessibleDescription");
			this.edtLogin.AccessibleName = resources.GetString("edtLogin.AccessibleName");
			this.edtLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtLogin.Anchor")));
			this.edtLogin.AutoSize = ((bool)(resources.GetObject("edtLogin.AutoSize")));
			this.edtLogin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtLogin.BackgroundImage")));
			this.edtLogin.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtLogin.Dock")));
			this.edtLogin.Enabled = ((bool)(resources.GetObject("edtLogin.Enabled")));
			this.edtLogin.Font = ((System.Drawing.Font)(resources.GetObject("edtLogin.Font")));
			this.edtLogin.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtLogin.ImeMode")));
			this.edtLogin.Location = ((System.Drawing.Point)(resources.GetObject("edtLogin.Location")));
			this.edtLogin.MaxLength = ((int)(resources.GetObject("edtLogin.MaxLength")));
			this.edtLogin.Multiline = ((bool)(resources.GetObject("edtLogin.Multiline")));
			this.edtLogin.Name = "edtLogin";
			this.edtLogin.PasswordChar = ((char)(resources.GetObject("edtLogin.PasswordChar")));
			this.edtLogin.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtLogin.RightToLeft")));
			this.edtLogin.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtLogin.ScrollBars")));
			this.edtLogin.Size = ((System.Drawing.Size)(resources.GetObject("edtLogin.Size")));
			this.edtLogin.TabIndex = ((int)(resources.GetObject("edtLogin.TabIndex")));
			this.edtLogin.Text = resources.GetString("edtLogin.Text");
			this.edtLogin.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtLogin.TextAlign")));
			this.edtLogin.Visible = ((bool)(resources.GetObject("edtLogin.Visible")));
			this.edtLogin.WordWrap = ((bool)(resources.GetObject("edtLogin.WordWrap")));
			this.edtLogin.TextChanged += new System.EventHandler(this.edtLogin_TextChanged);
			// 
			// lblPassword
			// 
			this.lblPassword.AccessibleDescription = resources.GetString("lblPassword.AccessibleDescription");
			this.lblPassword.AccessibleName = resources.GetString("lblPassword.AccessibleName");
			this.lblPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblPassword.Anchor")));
			this.lblPassword.AutoSize = ((bool)(resources.GetObject("lblPassword.AutoSize")));
			this.lblPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblPassword.Dock")));
			this.lblPassword.Enabled = ((bool)(resources.GetObject("lblPassword.Enabled")));
			this.lblPassword.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblPassword.Font = ((System.Drawing.Font)(resources.GetObject("lblPassword.Font")));
			this.lblPassword.Image = ((System.Drawing.Image)(resources.GetObject("lblPassword.Image")));
			this.lblPassword.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPassword.ImageAlign")));
			this.lblPassword.ImageIndex = ((int)(resources.GetObject("lblPassword.ImageIndex")));
			this.lblPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblPassword.ImeMode")));
			this.lblPassword.Location = ((System.Drawing.Point)(resources.GetObject("lblPassword.Location")));
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblPassword.RightToLeft")));
			this.lblPassword.Size = ((System.Drawing.Size)(resources.GetObject("lblPassword.Size")));
			this.lblPassword.TabIndex = ((int)(resources.GetObject("lblPassword.TabIndex")));
			this.lblPassword.Text = resources.GetString("lblPassword.Text");
			this.lblPassword.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPassword.TextAlign")));
			this.lblPassword.Visible = ((bool)(resources.GetObject("lblPassword.Visible")));
			// 
			// lblLogin
			// 
			this.lblLogin.AccessibleDescription = resources.GetString("lblLogin.AccessibleDescription");
			this.lblLogin.AccessibleName = resources.GetString("lblLogin.AccessibleName");
			this.lblLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblLogin.Anchor")));
			this.lblLogin.AutoSize = ((bool)(resources.GetObject("lblLogin.AutoSize")));
			this.lblLogin.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblLogin.Dock")));
			this.lblLogin.Enabled = ((bool)(resources.GetObject("lblLogin.Enabled")));
			this.lblLogin.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblLogin.Font = ((System.Drawing.Font)(resources.GetObject("lblLogin.Font")));
			this.lblLogin.Image = ((System.Drawing.Image)(resources.GetObject("lblLogin.Image")));
			this.lblLogin.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLogin.ImageAlign")));
			this.lblLogin.ImageIndex = ((int)(resources.GetObject("lblLogin.ImageIndex")));
			this.lblLogin.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblLogin.ImeMode")));
			this.lblLogin.Location = ((System.Drawing.Point)(resources.GetObject("lblLogin.Location")));
			this.lblLogin.Name = "lblLogin";
			this.lblLogin.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblLogin.RightToLeft")));
			this.lblLogin.Size = ((System.Drawing.Size)(resources.GetObject("lblLogin.Size")));
			this.lblLogin.TabIndex = ((int)(resources.GetObject("lblLogin.TabIndex")));
			this.lblLogin.Text = resources.GetString("lblLogin.Text");
			this.lblLogin.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLogin.TextAlign")));
			this.lblLogin.Visible = ((bool)(resources.GetObject("lblLogin.Visible")));
			// 
			// cbxServer
			// 
			this.cbxServer.AccessibleDescription = resources.GetString("cbxServer.AccessibleDescription");
			this.cbxServer.AccessibleName = resources.GetString("cbxServer.AccessibleName");
			this.cbxServer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbxServer.Anchor")));
			this.cbxServer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbxServer.BackgroundImage")));
			this.cbxServer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbxServer.Dock")));
			this.cbxServer.Enabled = ((bool)(resources.GetObject("cbxServer.Enabled")));
			this.cbxServer.Font = ((System.Drawing.Font)(resources.GetObject("cbxServer.Font")));
			this.cbxServer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbxServer.ImeMode")));
			this.cbxServer.IntegralHeight = ((bool)(resources.GetObject("cbxServer.IntegralHeight")));
			this.cbxServer.ItemHeight = ((int)(resources.GetObject("cbxServer.ItemHeight")));
			this.cbxServer.Location = ((System.Drawing.Point)(resources.GetObject("cbxServer.Location")));
			this.cbxServer.MaxDropDownItems = ((int)(resources.GetObject("cbxServer.MaxDropDownItems")));
			this.cbxServer.MaxLength = ((int)(resources.GetObject("cbxServer.MaxLength")));
			this.cbxServer.Name = "cbxServer";
			this.cbxServer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbxServer.RightToLeft")));
			this.cbxServer.Size = ((System.Drawing.Size)(resources.GetObject("cbxServer.Size")));
			this.cbxServer.TabIndex = ((int)(resources.GetObject("cbxServer.TabIndex")));
			this.cbxServer.Text = resources.GetString("cbxServer.Text");
			this.cbxServer.Visible = ((bool)(resources.GetObject("cbxServer.Visible")));
			this.cbxServer.TextChanged += new System.EventHandler(this.cbxServer_TextChanged);
			this.cbxServer.SelectedIndexChanged += new System.EventHandler(this.cbxServer_SelectedIndexChanged);
			// 
			// lblServerAlias
			// 
			this.lblServerAlias.AccessibleDescription = resources.GetString("lblServerAlias.AccessibleDescription");
			this.lblServerAlias.AccessibleName = resources.GetString("lblServerAlias.AccessibleName");
			this.lblServerAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblServerAlias.Anchor")));
			this.lblServerAlias.AutoSize = ((bool)(resources.GetObject("lblServerAlias.AutoSize")));
			this.lblServerAlias.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblServerAlias.Dock")));
			this.lblServerAlias.Enabled = ((bool)(resources.GetObject("lblServerAlias.Enabled")));
			this.lblServerAlias.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblServerAlias.Font = ((System.Drawing.Font)(resources.GetObject("lblServerAlias.Font")));
			this.lblServerAlias.Image = ((System.Drawing.Image)(resources.GetObject("lblServerAlias.Image")));
			this.lblServerAlias.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblServerAlias.ImageAlign")));
			this.lblServerAlias.ImageIndex = ((int)(resources.GetObject("lblServerAlias.ImageIndex")));
			this.lblServerAlias.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblServerAlias.ImeMode")));
			this.lblServerAlias.Location = ((System.Drawing.Point)(resources.GetObject("lblServerAlias.Location")));
			this.lblServerAlias.Name = "lblServerAlias";
			this.lblServerAlias.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblServerAlias.RightToLeft")));
			this.lblServerAlias.Size = ((System.Drawing.Size)(resources.GetObject("lblServerAlias.Size")));
			this.lblServerAlias.TabIndex = ((int)(resources.GetObject("lblServerAlias.TabIndex")));
			this.lblServerAlias.Text = resources.GetString("lblServerAlias.Text");
			this.lblServerAlias.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblServerAlias.TextAlign")));
			this.lblServerAlias.Visible = ((bool)(resources.GetObject("lblServerAlias.Visible")));
			// 
			// label2
			// 
			this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
			this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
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
			// chkCreateTablespace
			// 
			this.chkCreateTablespace.AccessibleDescription = resources.GetString("chkCreateTablespace.AccessibleDescription");
			this.chkCreateTablespace.AccessibleName = resources.GetString("chkCreateTablespace.AccessibleName");
			this.chkCreateTablespace.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkCreateTablespace.Anchor")));
			this.chkCreateTablespace.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkCreateTablespace.Appearance")));
			this.chkCreateTablespace.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkCreateTablespace.BackgroundImage")));
			this.chkCreateTablespace.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkCreateTablespace.CheckAlign")));
			this.chkCreateTablespace.Checked = true;
			this.chkCreateTablespace.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkCreateTablespace.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkCreateTablespace.Dock")));
			this.chkCreateTablespace.Enabled = ((bool)(resources.GetObject("chkCreateTablespace.Enabled")));
			this.chkCreateTablespace.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkCreateTablespace.FlatStyle")));
			this.chkCreateTablespace.Font = ((System.Drawing.Font)(resources.GetObject("chkCreateTablespace.Font")));
			this.chkCreateTablespace.Image = ((System.Drawing.Image)(resources.GetObject("chkCreateTablespace.Image")));
			this.chkCreateTablespace.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkCreateTablespace.ImageAlign")));
			this.chkCreateTablespace.ImageIndex = ((int)(resources.GetObject("chkCreateTablespace.ImageIndex")));
			this.chkCreateTablespace.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkCreateTablespace.ImeMode")));
			this.chkCreateTablespace.Location = ((System.Drawing.Point)(resources.GetObject("chkCreateTablespace.Location")));
			this.chkCreateTablespace.Name = "chkCreateTablespace";
			this.chkCreateTablespace.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkCreateTablespace.RightToLeft")));
			this.chkCreateTablespace.Size = ((System.Drawing.Size)(resources.GetObject("chkCreateTablespace.Size")));
			this.chkCreateTablespace.TabIndex = ((int)(resources.GetObject("chkCreateTablespace.TabIndex")));
			this.chkCreateTablespace.Text = resources.GetString("chkCreateTablespace.Text");
			this.chkCreateTablespace.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkCreateTablespace.TextAlign")));
			this.chkCreateTablespace.Visible = ((bool)(resources.GetObject("chkCreateTablespace.Visible")));
			this.chkCreateTablespace.CheckedChanged += new System.EventHandler(this.chkCreateTablespace_CheckedChanged);
			// 
			// lblTablespaceName
			// 
			this.lblTablespaceName.AccessibleDescription = resources.GetString("lblTablespaceName.AccessibleDescription");
			this.lblTablespaceName.AccessibleName = resources.GetString("lblTablespaceName.AccessibleName");
			this.lblTablespaceName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTablespaceName.Anchor")));
			this.lblTablespaceName.AutoSize = ((bool)(resources.GetObject("lblTablespaceName.AutoSize")));
			this.lblTablespaceName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTablespaceName.Dock")));
			this.lblTablespaceName.Enabled = ((bool)(resources.GetObject("lblTablespaceName.Enabled")));
			this.lblTablespaceName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblTablespaceName.Font = ((System.Drawing.Font)(resources.GetObject("lblTablespaceName.Font")));
			this.lblTablespaceName.Image = ((System.Drawing.Image)(resources.GetObject("lblTablespaceName.Image")));
			this.lblTablespaceName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTablespaceName.ImageAlign")));
			this.lblTablespaceName.ImageIndex = ((int)(resources.GetObject("lblTablespaceName.ImageIndex")));
			this.lblTablespaceName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTablespaceName.ImeMode")));
			this.lblTablespaceName.Location = ((System.Drawing.Point)(resources.GetObject("lblTablespaceName.Location")));
			this.lblTablespaceName.Name = "lblTablespaceName";
			this.lblTablespaceName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTablespaceName.RightToLeft")));
			this.lblTablespaceName.Size = ((System.Drawing.Size)(resources.GetObject("lblTablespaceName.Size")));
			this.lblTablespaceName.TabIndex = ((int)(resources.GetObject("lblTablespaceName.TabIndex")));
			this.lblTablespaceName.Text = resources.GetString("lblTablespaceName.Text");
			this.lblTablespaceName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTablespaceName.TextAlign")));
			this.lblTablespaceName.Visible = ((bool)(resources.GetObject("lblTablespaceName.Visible")));
			// 
			// edtTablespaceName
			// 
			this.edtTablespaceName.AccessibleDescription = resources.GetString("edtTablespaceName.AccessibleDescription");
			this.edtTablespaceName.AccessibleName = resources.GetString("edtTablespaceName.AccessibleName");
			this.edtTablespaceName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtTablespaceName.Anchor")));
			this.edtTablespaceName.AutoSize = ((bool)(resources.GetObject("edtTablespaceName.AutoSize")));
			this.edtTablespaceName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtTablespaceName.BackgroundImage")));
			this.edtTablespaceName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtTablespaceName.Dock")));
			this.edtTablespaceName.Enabled = ((bool)(resources.GetObject("edtTablespaceName.Enabled")));
			this.edtTablespaceName.Font = ((System.Drawing.Font)(resources.GetObject("edtTablespaceName.Font")));
			this.edtTablespaceName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtTablespaceName.ImeMode")));
			this.edtTablespaceName.Location = ((System.Drawing.Point)(resources.GetObject("edtTablespaceName.Location")));
			this.edtTablespaceName.MaxLength = ((int)(resources.GetObject("edtTablespaceName.MaxLength")));
			this.edtTablespaceName.Multiline = ((bool)(resources.GetObject("edtTablespaceName.Multiline")));
			this.edtTablespaceName.Name = "edtTablespaceName";
			this.edtTablespaceName.PasswordChar = ((char)(resources.GetObject("edtTablespaceName.PasswordChar")));
			this.edtTablespaceName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtTablespaceName.RightToLeft")));
			this.edtTablespaceName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtTablespaceName.ScrollBars")));
			this.edtTablespaceName.Size = ((System.Drawing.Size)(resources.GetObject("edtTablespaceName.Size")));
			this.edtTablespaceName.TabIndex = ((int)(resources.GetObject("edtTablespaceName.TabIndex")));
			this.edtTablespaceName.Text = resources.GetString("edtTablespaceName.Text");
			this.edtTablespaceName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtTablespaceName.TextAlign")));
			this.edtTablespaceName.Visible = ((bool)(resources.GetObject("edtTablespaceName.Visible")));
			this.edtTablespaceName.WordWrap = ((bool)(resources.GetObject("edtTablespaceName.WordWrap")));
			// 
			// lblTablespaceFile
			// 
			this.lblTablespaceFile.AccessibleDescription = resources.GetString("lblTablespaceFile.AccessibleDescription");
			this.lblTablespaceFile.AccessibleName = resources.GetString("lblTablespaceFile.AccessibleName");
			this.lblTablespaceFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTablespaceFile.Anchor")));
			this.lblTablespaceFile.AutoSize = ((bool)(resources.GetObject("lblTablespaceFile.AutoSize")));
			this.lblTablespaceFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTablespaceFile.Dock")));
			this.lblTablespaceFile.Enabled = ((bool)(resources.GetObject("lblTablespaceFile.Enabled")));
			this.lblTablespaceFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblTablespaceFile.Font = ((System.Drawing.Font)(resources.GetObject("lblTablespaceFile.Font")));
			this.lblTablespaceFile.Image = ((System.Drawing.Image)(resources.GetObject("lblTablespaceFile.Image")));
			this.lblTablespaceFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTablespaceFile.ImageAlign")));
			this.lblTablespaceFile.ImageIndex = ((int)(resources.GetObject("lblTablespaceFile.ImageIndex")));
			this.lblTablespaceFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTablespaceFile.ImeMode")));
			this.lblTablespaceFile.Location = ((System.Drawing.Point)(resources.GetObject("lblTablespaceFile.Location")));
			this.lblTablespaceFile.Name = "lblTablespaceFile";
			this.lblTablespaceFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTablespaceFile.RightToLeft")));
			this.lblTablespaceFile.Size = ((System.Drawing.Size)(resources.GetObject("lblTablespaceFile.Size")));
			this.lblTablespaceFile.TabIndex = ((int)(resources.GetObject("lblTablespaceFile.TabIndex")));
			this.lblTablespaceFile.Text = resources.GetString("lblTablespaceFile.Text");
			this.lblTablespaceFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTablespaceFile.TextAlign")));
			this.lblTablespaceFile.Visible = ((bool)(resources.GetObject("lblTablespaceFile.Visible")));
			// 
			// edtTablespaceFile
			// 
			this.edtTablespaceFile.AccessibleDescription = resources.GetString("edtTablespaceFile.AccessibleDescription");
			this.edtTablespaceFile.AccessibleName = resources.GetString("edtTablespaceFile.AccessibleName");
			this.edtTablespaceFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtTablespaceFile.Anchor")));
			this.edtTablespaceFile.AutoSize = ((bool)(resources.GetObject("edtTablespaceFile.AutoSize")));
			this.edtTablespaceFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtTablespaceFile.BackgroundImage")));
			this.edtTablespaceFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtTablespaceFile.Dock")));
			this.edtTablespaceFile.Enabled = ((bool)(resources.GetObject("edtTablespaceFile.Enabled")));
			this.edtTablespaceFile.Font = ((System.Drawing.Font)(resources.GetObject("edtTablespaceFile.Font")));
			this.edtTablespaceFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtTablespaceFile.ImeMode")));
			this.edtTablespaceFile.Location = ((System.Drawing.Point)(resources.GetObject("edtTablespaceFile.Location")));
			this.edtTablespaceFile.MaxLength = ((int)(resources.GetObject("edtTablespaceFile.MaxLength")));
			this.edtTablespaceFile.Multiline = ((bool)(resources.GetObject("edtTablespaceFile.Multiline")));
			this.edtTablespaceFile.Name = "edtTablespaceFile";
			this.edtTablespaceFile.PasswordChar = ((char)(resources.GetObject("edtTablespaceFile.PasswordChar")));
			this.edtTablespaceFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtTablespaceFile.RightToLeft")));
			this.edtTablespaceFile.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtTablespaceFile.ScrollBars")));
			this.edtTablespaceFile.Size = ((System.Drawing.Size)(resources.GetObject("edtTablespaceFile.Size")));
			this.edtTablespaceFile.TabIndex = ((int)(resources.GetObject("edtTablespaceFile.TabIndex")));
			this.edtTablespaceFile.Text = resources.GetString("edtTablespaceFile.Text");
			this.edtTablespaceFile.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtTablespaceFile.TextAlign")));
			this.edtTablespaceFile.Visible = ((bool)(resources.GetObject("edtTablespaceFile.Visible")));
			this.edtTablespaceFile.WordWrap = ((bool)(resources.GetObject("edtTablespaceFile.WordWrap")));
			// 
			// pnlTableSpace
			// 
			this.pnlTableSpace.AccessibleDescription = resources.GetString("pnlTableSpace.AccessibleDescription");
			this.pnlTableSpace.AccessibleName = resources.GetString("pnlTableSpace.AccessibleName");
			this.pnlTableSpace.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlTableSpace.Anchor")));
			this.pnlTableSpace.AutoScroll = ((bool)(resources.GetObject("pnlTableSpace.AutoScroll")));
			this.pnlTableSpace.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlTableSpace.AutoScrollMargin")));
			this.pnlTableSpace.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlTableSpace.AutoScrollMinSize")));
			this.pnlTableSpace.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTableSpace.BackgroundImage")));
			this.pnlTableSpace.Controls.Add(this.edtTablespaceFile);
			this.pnlTableSpace.Controls.Add(this.label2);
			this.pnlTableSpace.Controls.Add(this.chkCreateTablespace);
			this.pnlTableSpace.Controls.Add(this.edtTablespaceName);
			this.pnlTableSpace.Controls.Add(this.lblTablespaceFile);
			this.pnlTableSpace.Controls.Add(this.lblTablespaceName);
			this.pnlTableSpace.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlTableSpace.Dock")));
			this.pnlTableSpace.Enabled = ((bool)(resources.GetObject("pnlTableSpace.Enabled")));
			this.pnlTableSpace.Font = ((System.Drawing.Font)(resources.GetObject("pnlTableSpace.Font")));
			this.pnlTableSpace.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlTableSpace.ImeMode")));
			this.pnlTableSpace.Location = ((System.Drawing.Point)(resources.GetObject("pnlTableSpace.Location")));
			this.pnlTableSpace.Name = "pnlTableSpace";
			this.pnlTableSpace.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlTableSpace.RightToLeft")));
			this.pnlTableSpace.Size = ((System.Drawing.Size)(resources.GetObject("pnlTableSpace.Size")));
			this.pnlTableSpace.TabIndex = ((int)(resources.GetObject("pnlTableSpace.TabIndex")));
			this.pnlTableSpace.Text = resources.GetString("pnlTableSpace.Text");
			this.pnlTableSpace.Visible = ((bool)(resources.GetObject("pnlTableSpace.Visible")));
			// 
			// chkUseConnectionString
			// 
			this.chkUseConnectionString.AccessibleDescription = resources.GetString("chkUseConnectionString.AccessibleDescription");
			this.chkUseConnectionString.AccessibleName = resources.GetString("chkUseConnectionString.AccessibleName");
			this.chkUseConnectionString.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkUseConnectionString.Anchor")));
			this.chkUseConnectionString.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkUseConnectionString.Appearance")));
			this.chkUseConnectionString.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkUseConnectionString.BackgroundImage")));
			this.chkUseConnectionString.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkUseConnectionString.CheckAlign")));
			this.chkUseConnectionString.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkUseConnectionString.Dock")));
			this.chkUseConnectionString.Enabled = ((bool)(resources.GetObject("chkUseConnectionString.Enabled")));
			this.chkUseConnectionString.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkUseConnectionString.FlatStyle")));
			this.chkUseConnectionString.Font = ((System.Drawing.Font)(resources.GetObject("chkUseConnectionString.Font")));
			this.chkUseConnectionString.Image = ((System.Drawing.Image)(resources.GetObject("chkUseConnectionString.Image")));
			this.chkUseConnectionString.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkUseConnectionString.ImageAlign")));
			this.chkUseConnectionString.ImageIndex = ((int)(resources.GetObject("chkUseConnectionString.ImageIndex")));
			this.chkUseConnectionString.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkUseConnectionString.ImeMode")));
			this.chkUseConnectionString.Location = ((System.Drawing.Point)(resources.GetObject("chkUseConnectionString.Location")));
			this.chkUseConnectionString.Name = "chkUseConnectionString";
			this.chkUseConnectionString.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkUseConnectionString.RightToLeft")));
			this.chkUseConnectionString.Size = ((System.Drawing.Size)(resources.GetObject("chkUseConnectionString.Size")));
			this.chkUseConnectionString.TabIndex = ((int)(resources.GetObject("chkUseConnectionString.TabIndex")));
			this.chkUseConnectionString.Text = resources.GetString("chkUseConnectionString.Text");
			this.chkUseConnectionString.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkUseConnectionString.TextAlign")));
			this.chkUseConnectionString.Visible = ((bool)(resources.GetObject("chkUseConnectionString.Visible")));
			this.chkUseConnectionString.CheckedChanged += new System.EventHandler(this.chkUseConnectionString_CheckedChanged);
			// 
			// lblConnStr
			// 
			this.lblConnStr.AccessibleDescription = resources.GetString("lblConnStr.AccessibleDescription");
			this.lblConnStr.AccessibleName = resources.GetString("lblConnStr.AccessibleName");
			this.lblConnStr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblConnStr.Anchor")));
			this.lblConnStr.AutoSize = ((bool)(resources.GetObject("lblConnStr.AutoSize")));
			this.lblConnStr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblConnStr.Dock")));
			this.lblConnStr.Enabled = ((bool)(resources.GetObject("lblConnStr.Enabled")));
			this.lblConnStr.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblConnStr.Font = ((System.Drawing.Font)(resources.GetObject("lblConnStr.Font")));
			this.lblConnStr.Image = ((System.Drawing.Image)(resources.GetObject("lblConnStr.Image")));
			this.lblConnStr.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblConnStr.ImageAlign")));
			this.lblConnStr.ImageIndex = ((int)(resources.GetObject("lblConnStr.ImageIndex")));
			this.lblConnStr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblConnStr.ImeMode")));
			this.lblConnStr.Location = ((System.Drawing.Point)(resources.GetObject("lblConnStr.Location")));
			this.lblConnStr.Name = "lblConnStr";
			this.lblConnStr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblConnStr.RightToLeft")));
			this.lblConnStr.Size = ((System.Drawing.Size)(resources.GetObject("lblConnStr.Size")));
			this.lblConnStr.TabIndex = ((int)(resources.GetObject("lblConnStr.TabIndex")));
			this.lblConnStr.Text = resources.GetString("lblConnStr.Text");
			this.lblConnStr.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblConnStr.TextAlign")));
			this.lblConnStr.Visible = ((bool)(resources.GetObject("lblConnStr.Visible")));
			// 
			// edtConnStr
			// 
			this.edtConnStr.AccessibleDescription = resources.GetString("edtConnStr.AccessibleDescription");
			this.edtConnStr.AccessibleName = resources.GetString("edtConnStr.AccessibleName");
			this.edtConnStr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtConnStr.Anchor")));
			this.edtConnStr.AutoSize = ((bool)(resources.GetObject("edtConnStr.AutoSize")));
			this.edtConnStr.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtConnStr.BackgroundImage")));
			this.edtConnStr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtConnStr.Dock")));
			this.edtConnStr.Enabled = ((bool)(resources.GetObject("edtConnStr.Enabled")));
			this.edtConnStr.Font = ((System.Drawing.Font)(resources.GetObject("edtConnStr.Font")));
			this.edtConnStr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtConnStr.ImeMode")));
			this.edtConnStr.Location = ((System.Drawing.Point)(resources.GetObject("edtConnStr.Location")));
			this.edtConnStr.MaxLength = ((int)(resources.GetObject("edtConnStr.MaxLength")));
			this.edtConnStr.Multiline = ((bool)(resources.GetObject("edtConnStr.Multiline")));
			this.edtConnStr.Name = "edtConnStr";
			this.edtConnStr.PasswordChar = ((char)(resources.GetObject("edtConnStr.PasswordChar")));
			this.edtConnStr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtConnStr.RightToLeft")));
			this.edtConnStr.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtConnStr.ScrollBars")));
			this.edtConnStr.Size = ((System.Drawing.Size)(resources.GetObject("edtConnStr.Size")));
			this.edtConnStr.TabIndex = ((int)(resources.GetObject("edtConnStr.TabIndex")));
			this.edtConnStr.Text = resources.GetString("edtConnStr.Text");
			this.edtConnStr.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtConnStr.TextAlign")));
			this.edtConnStr.Visible = ((bool)(resources.GetObject("edtConnStr.Visible")));
			this.edtConnStr.WordWrap = ((bool)(resources.GetObject("edtConnStr.WordWrap")));
			this.edtConnStr.TextChanged += new System.EventHandler(this.edtConnStr_TextChanged);
			// 
			// btnBuildConnStr
			// 
			this.btnBuildConnStr.AccessibleDescription = resources.GetString("btnBuildConnStr.AccessibleDescription");
			this.btnBuildConnStr.AccessibleName = resources.GetString("btnBuildConnStr.AccessibleName");
			this.btnBuildConnStr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnBuildConnStr.Anchor")));
			this.btnBuildConnStr.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnBuildConnStr.BackgroundImage")));
			this.btnBuildConnStr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnBuildConnStr.Dock")));
			this.btnBuildConnStr.Enabled = ((bool)(resources.GetObject("btnBuildConnStr.Enabled")));
			this.btnBuildConnStr.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnBuildConnStr.FlatStyle")));
			this.btnBuildConnStr.Font = ((System.Drawing.Font)(resources.GetObject("btnBuildConnStr.Font")));
			this.btnBuildConnStr.Image = ((System.Drawing.Image)(resources.GetObject("btnBuildConnStr.Image")));
			this.btnBuildConnStr.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnBuildConnStr.ImageAlign")));
			this.btnBuildConnStr.ImageIndex = ((int)(resources.GetObject("btnBuildConnStr.ImageIndex")));
			this.btnBuildConnStr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnBuildConnStr.ImeMode")));
			this.btnBuildConnStr.Location = ((System.Drawing.Point)(resources.GetObject("btnBuildConnStr.Location")));
			this.btnBuildConnStr.Name = "btnBuildConnStr";
			this.btnBuildConnStr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnBuildConnStr.RightToLeft")));
			this.btnBuildConnStr.Size = ((System.Drawing.Size)(resources.GetObject("btnBuildConnStr.Size")));
			this.btnBuildConnStr.TabIndex = ((int)(resources.GetObject("btnBuildConnStr.TabIndex")));
			this.btnBuildConnStr.Text = resources.GetString("btnBuildConnStr.Text");
			this.btnBuildConnStr.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnBuildConnStr.TextAlign")));
			this.btnBuildConnStr.Visible = ((bool)(resources.GetObject("btnBuildConnStr.Visible")));
			this.btnBuildConnStr.Click += new System.EventHandler(this.btnBuildConnStr_Click);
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
			// frmNewDatabaseMS
			// 
			this.AcceptButton = this.btnCreate;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.btnCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnBuildConnStr);
			this.Controls.Add(this.edtConnStr);
			this.Controls.Add(this.edtPassword);
			this.Controls.Add(this.edtLogin);
			this.Controls.Add(this.lblConnStr);
			this.Controls.Add(this.chkUseConnectionString);
			this.Controls.Add(this.pnlTableSpace);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnCreate);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.lblLogin);
			this.Controls.Add(this.cbxServer);
			this.Controls.Add(this.lblServerAlias);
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
			this.Name = "frmNewDatabaseMS";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.frmNewDatabaseMS_Load);
			this.pnlTableSpace.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmNewDatabaseMS_Load(object sender, System.EventArgs e)
		{
			Localizer.EnableHelpFor(this, HelpNavigator.Topic, "NewDatabase.htm");
			string lastLogin = string.Empty;

            // Hashtable enumeration does not follow insertion order, so lastLogin and the selected
            // item both come from whichever key enumerates last. The selected item's key gives the
            // same login, so they agree.
            foreach (string svr in svrHistory.Keys)
            {
                lastLogin = svrHistory [svr].ToString ();
                cbxServer.Items.Add (svr);
            }

            if (cbxServer.Items.Count > 0)
            {
                // Setting SelectedIndex also changes the combo text, so both combo handlers run
                // here, and each clears the password and rechecks the controls.
                cbxServer.SelectedIndex = cbxServer.Items.Count - 1;
            }

            // Runs after the selection's handler has already set the login. Changing the login
            // text clears the password again.
            Login = lastLogin;

            // Opening an existing database drops the tablespace panel and shrinks the form by its
            // height. The Visible check stops a second shrink when the dialog is shown again. Once
            // the panel is hidden, CreateTablespace reads false.
            if (!IsNewDatabase && pnlTableSpace.Visible)
            {
                pnlTableSpace.Visible = false;
                this.Height -= pnlTableSpace.Height;
            }

            // Run again after the panel may have been hidden, so the tablespace fields stop gating
            // Create for an existing database.
            CheckControls ();

            Settings.ApplyAppearance (this);
        }

        /// <summary>
        /// Must be set before ShowDialog, because Load reads it to decide whether the tablespace
        /// panel stays.
        /// </summary>
        bool IsNewDatabase
        {
            get { return isNewDatabase; }
            set
            {
                // Only the button caption and the window title follow the mode here; the
                // tablespace panel itself is changed in Load.
                isNewDatabase = value;
                btnCreate.Text = Localizer.GetString (value ? "frmNewDatabase.btnCapCreate"
                                                      : "frmNewDatabase.btnCapOpen");
                this.Text = Localizer.GetString (value ? "frmNewDatabase.CaptionCreate"
                                                 : "frmNewDatabase.CaptionOpen");
            }
        }

        /// <summary>
        /// Any change of server, login or connection string clears the password, so a password is
        /// never carried over to another target.
        /// </summary>
        private void cbxServer_SelectedIndexChanged (object sender, System.EventArgs e)
        {
            Password = string.Empty;
            CheckControls ();
            // Looks up the untrimmed text while history keys are stored trimmed, so a hit normally
            // comes from an item picked from the list, since those items were added from the keys.
            if (svrHistory.ContainsKey (cbxServer.Text))
            {
                // Setting Login fires edtLogin_TextChanged, which clears the password once more.
                Login = svrHistory [cbxServer.Text].ToString ();
            }
        }

        private void edtLogin_TextChanged (object sender, System.EventArgs e)
        {
            Password = string.Empty;
            CheckControls ();
        }

        /// <summary>
        /// Only re-evaluates; an empty password never blocks Create.
        /// </summary>
        private void edtPassword_TextChanged (object sender, System.EventArgs e)
        {
            CheckControls ();
        }

        /// <summary>
        /// Handles typed server text; unlike the selection handler, it does not fill the login from
        /// history.
        /// </summary>
        private void cbxServer_TextChanged (object sender, System.EventArgs e)
        {
            Password = string.Empty;
            CheckControls ();
        }

        public string ServerAlias
        {
            get
            {
                // Trimmed and encoded, unlike the history key, which stores the trimmed raw text.
                return MiscFunc.EncodeConnectionValue (cbxServer.Text.Trim ());
            }
            set
            {
                // Assigns the raw text, which fires cbxServer_TextChanged and so clears the
                // password.
                cbxServer.Text = value;
            }
        }

        public string DirectConnectionString
        {
            // Trimmed but not passed through EncodeConnectionValue, unlike ServerAlias.
            get { return edtConnStr.Text.Trim (); }
            set
            {
                // A null value throws here because Trim is called on it; the assignment fires
                // edtConnStr_TextChanged, which clears the password.
                edtConnStr.Text = value.Trim ();
            }
        }

        public bool UseConnectionString
        {
            get { return chkUseConnectionString.Checked; }
            set
            {
                // Setting Checked fires chkUseConnectionString_CheckedChanged, which calls this
                // setter again. The guard ends that second pass, and the enable states below still
                // run when the value is unchanged.
                if (chkUseConnectionString.Checked != value)
                    chkUseConnectionString.Checked = value;

                // Chained assignments: the alias controls are enabled only in alias mode, and the
                // connection string controls only in direct mode.
                lblServerAlias.Enabled = cbxServer.Enabled = !value;
                lblConnStr.Enabled = edtConnStr.Enabled = btnBuildConnStr.Enabled = value;

                CheckControls ();
            }
        }

        public string Login
        {
            get
            {
                // Not trimmed, unlike ServerAlias, so surrounding spaces reach both the Create
                // check and the connection string, in whatever form the encoding returns.
                return MiscFunc.EncodeConnectionValue (edtLogin.Text);
            }
            set
            {
                edtLogin.Text = value;
            }
        }

        public string Password
        {
            get
            {
                // The encoded value is what ConnectionString embeds; Length checks elsewhere never
                // require it.
                return MiscFunc.EncodeConnectionValue (edtPassword.Text);
            }
            set
            {
                edtPassword.Text = value;
            }
        }

        public bool CreateTablespace
        {
            get
            {
                // Stays false whenever the checkbox is hidden with its panel, even if it is
                // checked.
                return chkCreateTablespace.Visible && chkCreateTablespace.Checked;
            }
            set
            {
                // Setting Checked fires chkCreateTablespace_CheckedChanged, which reruns
                // CheckControls; the getter still reads false while the panel is hidden.
                chkCreateTablespace.Checked = value;
            }
        }

        public string Tablespace
        {
            get
            {
                return edtTablespaceName.Text.Trim ();
            }
            set
            {
                edtTablespaceName.Text = value.Trim ();
            }
        }

        public string TablespaceFile
        {
            get
            {
                return edtTablespaceFile.Text.Trim ();
            }
            set
            {
                edtTablespaceFile.Text = value.Trim ();
            }
        }

        /// <summary>
        /// Example: alias DB1, login u1, password p1 give "Data Source=DB1;User ID=u1;Password=p1"
        /// when the encoding leaves them unchanged.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // In direct mode the whole trimmed connection string text becomes the Data Source
                // value, and the login and password are still appended from their own fields.
                return (string.Format ("Data Source={0};User ID={1};Password={2}"
                                        , UseConnectionString ?
                                            DirectConnectionString : ServerAlias
                                        , Login, Password));
            }
        }

        /// <summary>
        /// Create needs a server alias or connection string, depending on the mode, and a login.
        /// The password may be empty. When a tablespace is requested, its name and file are also
        /// required.
        /// </summary>
        void CheckControls ()
        {
            // An alias made only of spaces trims to empty and keeps Create disabled in alias mode,
            // whatever the login holds.
            btnCreate.Enabled = (UseConnectionString ? DirectConnectionString.Length > 0
                                                    : ServerAlias.Length > 0)
                                && Login.Length > 0;

            bool createTb = CreateTablespace;
            // The tablespace fields are enabled exactly when CreateTablespace is true, so hiding
            // the panel or unchecking the box disables them together.
            edtTablespaceName.Enabled = edtTablespaceFile.Enabled =
                lblTablespaceName.Enabled = lblTablespaceFile.Enabled = createTb;
            // Appearance is applied again after the fields are enabled.
            if (edtTablespaceName.Enabled)
            {
                Settings.ApplyAppearance (edtTablespaceName);
                Settings.ApplyAppearance (edtTablespaceFile);
            }

            // Only narrows an already enabled button: with the connection fields valid, the
            // tablespace name and file must both be non-empty after trimming, so a name of "TS"
            // with a blank file keeps Create disabled.
            if (btnCreate.Enabled && createTb)
            {
                btnCreate.Enabled = Tablespace.Length > 0
                    && TablespaceFile.Length > 0;
            }
        }

        public DialogResult GetNewDBParams (IWin32Window owner)
        {
            IsNewDatabase = true;

            // Before the dialog is shown, its controls report Visible as false, so
            // CreateTablespace reads false in this pass; Load sets the button state again.
            CheckControls ();

            return ShowDialog (owner);
        }

        public DialogResult GetExistingDBParams (IWin32Window owner)
        {
            // With this mode, Load removes the tablespace panel, so the tablespace fields never
            // gate Create.
            IsNewDatabase = false;
            CheckControls ();
            return ShowDialog (owner);
        }

        #region Event handlers
        /// <summary>
        /// btnCreate has no DialogResult of its own, so OK is set only here. Setting None keeps the
        /// dialog open.
        /// </summary>
        private void btnCreate_Click (object sender, System.EventArgs e)
        {
            // Re-evaluates right before accepting, so the decision uses the current field values
            // rather than those seen by the last handler.
            CheckControls ();
            if (btnCreate.Enabled)
            {
                // History holds at most 300 servers. An existing entry keeps its first login and
                // is not updated.
                if (!UseConnectionString && svrHistory.Count < 300
                    && !svrHistory.ContainsKey (cbxServer.Text.Trim ()))
                {
                    // The key is the trimmed raw server text and the value is the encoded Login,
                    // which Load and the selection handler later write back into edtLogin.
                    svrHistory.Add (cbxServer.Text.Trim (), Login);
                }

                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.None;
            }
        }

        private void chkCreateTablespace_CheckedChanged (object sender, System.EventArgs e)
        {
            CheckControls ();
        }

        private void edtConnStr_TextChanged (object sender, System.EventArgs e)
        {
            Password = string.Empty;
            CheckControls ();
        }

        private void chkUseConnectionString_CheckedChanged (object sender, System.EventArgs e)
        {
            // Routes clicks through the UseConnectionString setter, so the enabled states and
            // CheckControls follow the checkbox.
            this.UseConnectionString = (sender as CheckBox).Checked;
        }

        private void btnBuildConnStr_Click (object sender, System.EventArgs e)
        {
            using (frmBuildConnStr frm = new frmBuildConnStr ())
            {
                // The builder starts from the current trimmed string, and the using block disposes
                // it however ShowDialog ends.
                frm.ConnectionString = this.DirectConnectionString;

                // The built string replaces the current one only on OK. Replacing it clears the
                // password.
                if (frm.ShowDialog (this) == DialogResult.OK)
                    this.DirectConnectionString = frm.ConnectionString;
            }
        }
        #endregion

        private void btnHelp_Click (object sender, System.EventArgs e)
        {
            Localizer.ShowHelp (this);
        }
	}
}
