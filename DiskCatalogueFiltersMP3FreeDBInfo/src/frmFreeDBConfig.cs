/*
 * Provides a modal dialog for editing FreeDB lookup settings: server, timeout, user email, proxy
 * credentials and a local FreeDB folder. The caller fills the controls from FilterConfig.Cfg with
 * SetValuesFromConfig. The Load handler then snapshots the shown values, and Cancel writes that
 * snapshot back into the controls. Every relevant control change goes through CheckControls, which
 * enables the dependent fields and decides whether OK can be pressed. IsModified compares the
 * current control values against FilterConfig.Cfg, and nothing in this class writes to that
 * config.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using DiskCatalogue.Common;
using DiskCatalogue.Controls;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	public class frmFreeDBConfig : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbxServers;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox edtScriptPath;
		private System.Windows.Forms.NumericUpDown edtTimeout;
		private System.Windows.Forms.Label lblScriptPath;
		private System.Windows.Forms.TextBox edtEmail;
		private System.Windows.Forms.CheckBox chkProxyReqAuth;
		private System.Windows.Forms.Label lblProxyUser;
		private System.Windows.Forms.TextBox edtProxyUser;
		private System.Windows.Forms.Label lblProxyPwd;
		private System.Windows.Forms.TextBox edtProxyPwd;
		private System.Windows.Forms.Button btnQuerySites;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.CheckBox chkEnableLocalFreeDB;
		private System.Windows.Forms.Label lblLocalFreeDBPath;
		private System.Windows.Forms.TextBox edtLocalFreeDBPath;
		private System.Windows.Forms.Button btnSelectLocalFreeDBPath;
		private System.Windows.Forms.FolderBrowserDialog dlgBrowseFolder;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmFreeDBConfig()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmFreeDBConfig));
			this.label1 = new System.Windows.Forms.Label();
			this.cbxServers = new System.Windows.Forms.ComboBox();
			this.lblScriptPath = new System.Windows.Forms.Label();
			this.edtScriptPath = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.edtTimeout = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.edtEmail = new System.Windows.Forms.TextBox();
			this.chkProxyReqAuth = new System.Windows.Forms.CheckBox();
			this.lblProxyUser = new System.Windows.Forms.Label();
			this.edtProxyUser = new System.Windows.Forms.TextBox();
			this.lblProxyPwd = new System.Windows.Forms.Label();
			this.edtProxyPwd = new System.Windows.Forms.TextBox();
			this.btnQuerySites = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.chkEnableLocalFreeDB = new System.Windows.Forms.CheckBox();
			this.lblLocalFreeDBPath = new System.Windows.Forms.Label();
			this.edtLocalFreeDBPath = new System.Windows.Forms.TextBox();
			this.btnSelectLocalFreeDBPath = new System.Windows.Forms.Button();
			this.dlgBrowseFolder = new System.Windows.Forms.FolderBrowserDialog();
			((System.ComponentModel.ISupportInitialize)(this.edtTimeout)).BeginInit();
			this.SuspendLayout();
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
			// cbxServers
			// 
			this.cbxServers.AccessibleDescription = resources.GetString("cbxServers.AccessibleDescription");
			this.cbxServers.AccessibleName = resources.GetString("cbxServers.AccessibleName");
			this.cbxServers.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbxServers.Anchor")));
			this.cbxServers.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbxServers.BackgroundImage")));
			this.cbxServers.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbxServers.Dock")));
			this.cbxServers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxServers.DropDownWidth = 350;
			this.cbxServers.Enabled = ((bool)(resources.GetObject("cbxServers.Enabled")));
			this.cbxServers.Font = ((System.Drawing.Font)(resources.GetObject("cbxServers.Font")));
			this.cbxServers.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbxServers.ImeMode")));
			this.cbxServers.IntegralHeight = ((bool)(resources.GetObject("cbxServers.IntegralHeight")));
			this.cbxServers.ItemHeight = ((int)(resources.GetObject("cbxServers.ItemHeight")));
			this.cbxServers.Location = ((System.Drawing.Point)(resources.GetObject("cbxServers.Location")));
			this.cbxServers.MaxDropDownItems = ((int)(resources.GetObject("cbxServers.MaxDropDownItems")));
			this.cbxServers.MaxLength = ((int)(resources.GetObject("cbxServers.MaxLength")));
			this.cbxServers.Name = "cbxServers";
			this.cbxServers.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbxServers.RightToLeft")));
			this.cbxServers.Size = ((System.Drawing.Size)(resources.GetObject("cbxServers.Size")));
			this.cbxServers.TabIndex = ((int)(resources.GetObject("cbxServers.TabIndex")));
			this.cbxServers.Text = resources.GetString("cbxServers.Text");
			this.cbxServers.Visible = ((bool)(resources.GetObject("cbxServers.Visible")));
			this.cbxServers.SelectedIndexChanged += new System.EventHandler(this.cbxServers_SelectedIndexChanged);
			// 
			// lblScriptPath
			// 
			this.lblScriptPath.AccessibleDescription = resources.GetString("lblScriptPath.AccessibleDescription");
			this.lblScriptPath.AccessibleName = resources.GetString("lblScriptPath.AccessibleName");
			this.lblScriptPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblScriptPath.Anchor")));
			this.lblScriptPath.AutoSize = ((bool)(resources.GetObject("lblScriptPath.AutoSize")));
			this.lblScriptPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblScriptPath.Dock")));
			this.lblScriptPath.Enabled = ((bool)(resources.GetObject("lblScriptPath.Enabled")));
			this.lblScriptPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblScriptPath.Font = ((System.Drawing.Font)(resources.GetObject("lblScriptPath.Font")));
			this.lblScriptPath.Image = ((System.Drawing.Image)(resources.GetObject("lblScriptPath.Image")));
			this.lblScriptPath.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblScriptPath.ImageAlign")));
			this.lblScriptPath.ImageIndex = ((int)(resources.GetObject("lblScriptPath.ImageIndex")));
			this.lblScriptPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblScriptPath.ImeMode")));
			this.lblScriptPath.Location = ((System.Drawing.Point)(resources.GetObject("lblScriptPath.Location")));
			this.lblScriptPath.Name = "lblScriptPath";
			this.lblScriptPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblScriptPath.RightToLeft")));
			this.lblScriptPath.Size = ((System.Drawing.Size)(resources.GetObject("lblScriptPath.Size")));
			this.lblScriptPath.TabIndex = ((int)(resources.GetObject("lblScriptPath.TabIndex")));
			this.lblScriptPath.Text = resources.GetString("lblScriptPath.Text");
			this.lblScriptPath.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblScriptPath.TextAlign")));
			this.lblScriptPath.Visible = ((bool)(resources.GetObject("lblScriptPath.Visible")));
			// 
			// edtScriptPath
			// 
			this.edtScriptPath.AccessibleDescription = resources.GetString("edtScriptPath.AccessibleDescription");
			this.edtScriptPath.AccessibleName = resources.GetString("edtScriptPath.AccessibleName");
			this.edtScriptPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtScriptPath.Anchor")));
			this.edtScriptPath.AutoSize = ((bool)(resources.GetObject("edtScriptPath.AutoSize")));
			this.edtScriptPath.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtScriptPath.BackgroundImage")));
			this.edtScriptPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtScriptPath.Dock")));
			this.edtScriptPath.Enabled = ((bool)(resources.GetObject("edtScriptPath.Enabled")));
			this.edtScriptPath.Font = ((System.Drawing.Font)(resources.GetObject("edtScriptPath.Font")));
			this.edtScriptPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtScriptPath.ImeMode")));
			this.edtScriptPath.Location = ((System.Drawing.Point)(resources.GetObject("edtScriptPath.Location")));
			this.edtScriptPath.MaxLength = ((int)(resources.GetObject("edtScriptPath.MaxLength")));
			this.edtScriptPath.Multiline = ((bool)(resources.GetObject("edtScriptPath.Multiline")));
			this.edtScriptPath.Name = "edtScriptPath";
			this.edtScriptPath.PasswordChar = ((char)(resources.GetObject("edtScriptPath.PasswordChar")));
			this.edtScriptPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtScriptPath.RightToLeft")));
			this.edtScriptPath.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtScriptPath.ScrollBars")));
			this.edtScriptPath.Size = ((System.Drawing.Size)(resources.GetObject("edtScriptPath.Size")));
			this.edtScriptPath.TabIndex = ((int)(resources.GetObject("edtScriptPath.TabIndex")));
			this.edtScriptPath.Text = resources.GetString("edtScriptPath.Text");
			this.edtScriptPath.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtScriptPath.TextAlign")));
			this.edtScriptPath.Visible = ((bool)(resources.GetObject("edtScriptPath.Visible")));
			this.edtScriptPath.WordWrap = ((bool)(resources.GetObject("edtScriptPath.WordWrap")));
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
			// edtTimeout
			// 
			this.edtTimeout.AccessibleDescription = resources.GetString("edtTimeout.AccessibleDescription");
			this.edtTimeout.AccessibleName = resources.GetString("edtTimeout.AccessibleName");
			this.edtTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtTimeout.Anchor")));
			this.edtTimeout.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtTimeout.Dock")));
			this.edtTimeout.Enabled = ((bool)(resources.GetObject("edtTimeout.Enabled")));
			this.edtTimeout.Font = ((System.Drawing.Font)(resources.GetObject("edtTimeout.Font")));
			this.edtTimeout.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtTimeout.ImeMode")));
			this.edtTimeout.Location = ((System.Drawing.Point)(resources.GetObject("edtTimeout.Location")));
			this.edtTimeout.Maximum = new System.Decimal(new int[] {
																	   500,
																	   0,
																	   0,
																	   0});
			this.edtTimeout.Minimum = new System.Decimal(new int[] {
																	   10,
																	   0,
																	   0,
																	   0});
			this.edtTimeout.Name = "edtTimeout";
			this.edtTimeout.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtTimeout.RightToLeft")));
			this.edtTimeout.Size = ((System.Drawing.Size)(resources.GetObject("edtTimeout.Size")));
			this.edtTimeout.TabIndex = ((int)(resources.GetObject("edtTimeout.TabIndex")));
			this.edtTimeout.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtTimeout.TextAlign")));
			this.edtTimeout.ThousandsSeparator = ((bool)(resources.GetObject("edtTimeout.ThousandsSeparator")));
			this.edtTimeout.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("edtTimeout.UpDownAlign")));
			this.edtTimeout.Value = new System.Decimal(new int[] {
																	 30,
																	 0,
																	 0,
																	 0});
			this.edtTimeout.Visible = ((bool)(resources.GetObject("edtTimeout.Visible")));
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
			// edtEmail
			// 
			this.edtEmail.AccessibleDescription = resources.GetString("edtEmail.AccessibleDescription");
			this.edtEmail.AccessibleName = resources.GetString("edtEmail.AccessibleName");
			this.edtEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtEmail.Anchor")));
			this.edtEmail.AutoSize = ((bool)(resources.GetObject("edtEmail.AutoSize")));
			this.edtEmail.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtEmail.BackgroundImage")));
			this.edtEmail.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtEmail.Dock")));
			this.edtEmail.Enabled = ((bool)(resources.GetObject("edtEmail.Enabled")));
			this.edtEmail.Font = ((System.Drawing.Font)(resources.GetObject("edtEmail.Font")));
			this.edtEmail.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtEmail.ImeMode")));
			this.edtEmail.Location = ((System.Drawing.Point)(resources.GetObject("edtEmail.Location")));
			this.edtEmail.MaxLength = ((int)(resources.GetObject("edtEmail.MaxLength")));
			this.edtEmail.Multiline = ((bool)(resources.GetObject("edtEmail.Multiline")));
			this.edtEmail.Name = "edtEmail";
			this.edtEmail.PasswordChar = ((char)(resources.GetObject("edtEmail.PasswordChar")));
			this.edtEmail.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtEmail.RightToLeft")));
			this.edtEmail.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtEmail.ScrollBars")));
			this.edtEmail.Size = ((System.Drawing.Size)(resources.GetObject("edtEmail.Size")));
			this.edtEmail.TabIndex = ((int)(resources.GetObject("edtEmail.TabIndex")));
			this.edtEmail.Text = resources.GetString("edtEmail.Text");
			this.edtEmail.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtEmail.TextAlign")));
			this.edtEmail.Visible = ((bool)(resources.GetObject("edtEmail.Visible")));
			this.edtEmail.WordWrap = ((bool)(resources.GetObject("edtEmail.WordWrap")));
			// 
			// chkProxyReqAuth
			// 
			this.chkProxyReqAuth.AccessibleDescription = resources.GetString("chkProxyReqAuth.AccessibleDescription");
			this.chkProxyReqAuth.AccessibleName = resources.GetString("chkProxyReqAuth.AccessibleName");
			this.chkProxyReqAuth.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkProxyReqAuth.Anchor")));
			this.chkProxyReqAuth.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkProxyReqAuth.Appearance")));
			this.chkProxyReqAuth.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkProxyReqAuth.BackgroundImage")));
			this.chkProxyReqAuth.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkProxyReqAuth.CheckAlign")));
			this.chkProxyReqAuth.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkProxyReqAuth.Dock")));
			this.chkProxyReqAuth.Enabled = ((bool)(resources.GetObject("chkProxyReqAuth.Enabled")));
			this.chkProxyReqAuth.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkProxyReqAuth.FlatStyle")));
			this.chkProxyReqAuth.Font = ((System.Drawing.Font)(resources.GetObject("chkProxyReqAuth.Font")));
			this.chkProxyReqAuth.Image = ((System.Drawing.Image)(resources.GetObject("chkProxyReqAuth.Image")));
			this.chkProxyReqAuth.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkProxyReqAuth.ImageAlign")));
			this.chkProxyReqAuth.ImageIndex = ((int)(resources.GetObject("chkProxyReqAuth.ImageIndex")));
			this.chkProxyReqAuth.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkProxyReqAuth.ImeMode")));
			this.chkProxyReqAuth.Location = ((System.Drawing.Point)(resources.GetObject("chkProxyReqAuth.Location")));
			this.chkProxyReqAuth.Name = "chkProxyReqAuth";
			this.chkProxyReqAuth.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkProxyReqAuth.RightToLeft")));
			this.chkProxyReqAuth.Size = ((System.Drawing.Size)(resources.GetObject("chkProxyReqAuth.Size")));
			this.chkProxyReqAuth.TabIndex = ((int)(resources.GetObject("chkProxyReqAuth.TabIndex")));
			this.chkProxyReqAuth.Text = resources.GetString("chkProxyReqAuth.Text");
			this.chkProxyReqAuth.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkProxyReqAuth.TextAlign")));
			this.chkProxyReqAuth.Visible = ((bool)(resources.GetObject("chkProxyReqAuth.Visible")));
			this.chkProxyReqAuth.CheckedChanged += new System.EventHandler(this.chkProxyReqAuth_CheckedChanged);
			// 
			// lblProxyUser
			// 
			this.lblProxyUser.AccessibleDescription = resources.GetString("lblProxyUser.AccessibleDescription");
			this.lblProxyUser.AccessibleName = resources.GetString("lblProxyUser.AccessibleName");
			this.lblProxyUser.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblProxyUser.Anchor")));
			this.lblProxyUser.AutoSize = ((bool)(resources.GetObject("lblProxyUser.AutoSize")));
			this.lblProxyUser.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblProxyUser.Dock")));
			this.lblProxyUser.Enabled = ((bool)(resources.GetObject("lblProxyUser.Enabled")));
			this.lblProxyUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblProxyUser.Font = ((System.Drawing.Font)(resources.GetObject("lblProxyUser.Font")));
			this.lblProxyUser.Image = ((System.Drawing.Image)(resources.GetObject("lblProxyUser.Image")));
			this.lblProxyUser.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblProxyUser.ImageAlign")));
			this.lblProxyUser.ImageIndex = ((int)(resources.GetObject("lblProxyUser.ImageIndex")));
			this.lblProxyUser.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblProxyUser.ImeMode")));
			this.lblProxyUser.Location = ((System.Drawing.Point)(resources.GetObject("lblProxyUser.Location")));
			this.lblProxyUser.Name = "lblProxyUser";
			this.lblProxyUser.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblProxyUser.RightToLeft")));
			this.lblProxyUser.Size = ((System.Drawing.Size)(resources.GetObject("lblProxyUser.Size")));
			this.lblProxyUser.TabIndex = ((int)(resources.GetObject("lblProxyUser.TabIndex")));
			this.lblProxyUser.Text = resources.GetString("lblProxyUser.Text");
			this.lblProxyUser.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblProxyUser.TextAlign")));
			this.lblProxyUser.Visible = ((bool)(resources.GetObject("lblProxyUser.Visible")));
			// 
			// edtProxyUser
			// 
			this.edtProxyUser.AccessibleDescription = resources.GetString("edtProxyUser.AccessibleDescription");
			this.edtProxyUser.AccessibleName = resources.GetString("edtProxyUser.AccessibleName");
			this.edtProxyUser.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtProxyUser.Anchor")));
			this.edtProxyUser.AutoSize = ((bool)(resources.GetObject("edtProxyUser.AutoSize")));
			this.edtProxyUser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtProxyUser.BackgroundImage")));
			this.edtProxyUser.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtProxyUser.Dock")));
			this.edtProxyUser.Enabled = ((bool)(resources.GetObject("edtProxyUser.Enabled")));
			this.edtProxyUser.Font = ((System.Drawing.Font)(resources.GetObject("edtProxyUser.Font")));
			this.edtProxyUser.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtProxyUser.ImeMode")));
			this.edtProxyUser.Location = ((System.Drawing.Point)(resources.GetObject("edtProxyUser.Location")));
			this.edtProxyUser.MaxLength = ((int)(resources.GetObject("edtProxyUser.MaxLength")));
			this.edtProxyUser.Multiline = ((bool)(resources.GetObject("edtProxyUser.Multiline")));
			this.edtProxyUser.Name = "edtProxyUser";
			this.edtProxyUser.PasswordChar = ((char)(resources.GetObject("edtProxyUser.PasswordChar")));
			this.edtProxyUser.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtProxyUser.RightToLeft")));
			this.edtProxyUser.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtProxyUser.ScrollBars")));
			this.edtProxyUser.Size = ((System.Drawing.Size)(resources.GetObject("edtProxyUser.Size")));
			this.edtProxyUser.TabIndex = ((int)(resources.GetObject("edtProxyUser.TabIndex")));
			this.edtProxyUser.Text = resources.GetString("edtProxyUser.Text");
			this.edtProxyUser.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtProxyUser.TextAlign")));
			this.edtProxyUser.Visible = ((bool)(resources.GetObject("edtProxyUser.Visible")));
			this.edtProxyUser.WordWrap = ((bool)(resources.GetObject("edtProxyUser.WordWrap")));
			this.edtProxyUser.TextChanged += new System.EventHandler(this.edtProxyUser_TextChanged);
			// 
			// lblProxyPwd
			// 
			this.lblProxyPwd.AccessibleDescription = resources.GetString("lblProxyPwd.AccessibleDescription");
			this.lblProxyPwd.AccessibleName = resources.GetString("lblProxyPwd.AccessibleName");
			this.lblProxyPwd.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblProxyPwd.Anchor")));
			this.lblProxyPwd.AutoSize = ((bool)(resources.GetObject("lblProxyPwd.AutoSize")));
			this.lblProxyPwd.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblProxyPwd.Dock")));
			this.lblProxyPwd.Enabled = ((bool)(resources.GetObject("lblProxyPwd.Enabled")));
			this.lblProxyPwd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblProxyPwd.Font = ((System.Drawing.Font)(resources.GetObject("lblProxyPwd.Font")));
			this.lblProxyPwd.Image = ((System.Drawing.Image)(resources.GetObject("lblProxyPwd.Image")));
			this.lblProxyPwd.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblProxyPwd.ImageAlign")));
			this.lblProxyPwd.ImageIndex = ((int)(resources.GetObject("lblProxyPwd.ImageIndex")));
			this.lblProxyPwd.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblProxyPwd.ImeMode")));
			this.lblProxyPwd.Location = ((System.Drawing.Point)(resources.GetObject("lblProxyPwd.Location")));
			this.lblProxyPwd.Name = "lblProxyPwd";
			this.lblProxyPwd.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblProxyPwd.RightToLeft")));
			this.lblProxyPwd.Size = ((System.Drawing.Size)(resources.GetObject("lblProxyPwd.Size")));
			this.lblProxyPwd.TabIndex = ((int)(resources.GetObject("lblProxyPwd.TabIndex")));
			this.lblProxyPwd.Text = resources.GetString("lblProxyPwd.Text");
			this.lblProxyPwd.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblProxyPwd.TextAlign")));
			this.lblProxyPwd.Visible = ((bool)(resources.GetObject("lblProxyPwd.Visible")));
			// 
			// edtProxyPwd
			// 
			this.edtProxyPwd.AccessibleDescription = resources.GetString("edtProxyPwd.AccessibleDescription");
			this.edtProxyPwd.AccessibleName = resources.GetString("edtProxyPwd.AccessibleName");
			this.edtProxyPwd.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtProxyPwd.Anchor")));
			this.edtProxyPwd.AutoSize = ((bool)(resources.GetObject("edtProxyPwd.AutoSize")));
			this.edtProxyPwd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtProxyPwd.BackgroundImage")));
			this.edtProxyPwd.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtProxyPwd.Dock")));
			this.edtProxyPwd.Enabled = ((bool)(resources.GetObject("edtProxyPwd.Enabled")));
			this.edtProxyPwd.Font = ((System.Drawing.Font)(resources.GetObject("edtProxyPwd.Font")));
			this.edtProxyPwd.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtProxyPwd.ImeMode")));
			this.edtProxyPwd.Location = ((System.Drawing.Point)(resources.GetObject("edtProxyPwd.Location")));
			this.edtProxyPwd.MaxLength = ((int)(resources.GetObject("edtProxyPwd.MaxLength")));
			this.edtProxyPwd.Multiline = ((bool)(resources.GetObject("edtProxyPwd.Multiline")));
			this.edtProxyPwd.Name = "edtProxyPwd";
			this.edtProxyPwd.PasswordChar = ((char)(resources.GetObject("edtProxyPwd.PasswordChar")));
			this.edtProxyPwd.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtProxyPwd.RightToLeft")));
			this.edtProxyPwd.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtProxyPwd.ScrollBars")));
			this.edtProxyPwd.Size = ((System.Drawing.Size)(resources.GetObject("edtProxyPwd.Size")));
			this.edtProxyPwd.TabIndex = ((int)(resources.GetObject("edtProxyPwd.TabIndex")));
			this.edtProxyPwd.Text = resources.GetString("edtProxyPwd.Text");
			this.edtProxyPwd.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtProxyPwd.TextAlign")));
			this.edtProxyPwd.Visible = ((bool)(resources.GetObject("edtProxyPwd.Visible")));
			this.edtProxyPwd.WordWrap = ((bool)(resources.GetObject("edtProxyPwd.WordWrap")));
			this.edtProxyPwd.TextChanged += new System.EventHandler(this.edtProxyPwd_TextChanged);
			// 
			// btnQuerySites
			// 
			this.btnQuerySites.AccessibleDescription = resources.GetString("btnQuerySites.AccessibleDescription");
			this.btnQuerySites.AccessibleName = resources.GetString("btnQuerySites.AccessibleName");
			this.btnQuerySites.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnQuerySites.Anchor")));
			this.btnQuerySites.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnQuerySites.BackgroundImage")));
			this.btnQuerySites.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnQuerySites.Dock")));
			this.btnQuerySites.Enabled = ((bool)(resources.GetObject("btnQuerySites.Enabled")));
			this.btnQuerySites.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnQuerySites.FlatStyle")));
			this.btnQuerySites.Font = ((System.Drawing.Font)(resources.GetObject("btnQuerySites.Font")));
			this.btnQuerySites.Image = ((System.Drawing.Image)(resources.GetObject("btnQuerySites.Image")));
			this.btnQuerySites.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnQuerySites.ImageAlign")));
			this.btnQuerySites.ImageIndex = ((int)(resources.GetObject("btnQuerySites.ImageIndex")));
			this.btnQuerySites.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnQuerySites.ImeMode")));
			this.btnQuerySites.Location = ((System.Drawing.Point)(resources.GetObject("btnQuerySites.Location")));
			this.btnQuerySites.Name = "btnQuerySites";
			this.btnQuerySites.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnQuerySites.RightToLeft")));
			this.btnQuerySites.Size = ((System.Drawing.Size)(resources.GetObject("btnQuerySites.Size")));
			this.btnQuerySites.TabIndex = ((int)(resources.GetObject("btnQuerySites.TabIndex")));
			this.btnQuerySites.Text = resources.GetString("btnQuerySites.Text");
			this.btnQuerySites.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnQuerySites.TextAlign")));
			this.btnQuerySites.Visible = ((bool)(resources.GetObject("btnQuerySites.Visible")));
			this.btnQuerySites.Click += new System.EventHandler(this.btnQuerySites_Click);
			// 
			// btnOk
			// 
			this.btnOk.AccessibleDescription = resources.GetString("btnOk.AccessibleDescription");
			this.btnOk.AccessibleName = resources.GetString("btnOk.AccessibleName");
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnOk.Anchor")));
			this.btnOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOk.BackgroundImage")));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnOk.Dock")));
			this.btnOk.Enabled = ((bool)(resources.GetObject("btnOk.Enabled")));
			this.btnOk.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnOk.FlatStyle")));
			this.btnOk.Font = ((System.Drawing.Font)(resources.GetObject("btnOk.Font")));
			this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
			this.btnOk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOk.ImageAlign")));
			this.btnOk.ImageIndex = ((int)(resources.GetObject("btnOk.ImageIndex")));
			this.btnOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnOk.ImeMode")));
			this.btnOk.Location = ((System.Drawing.Point)(resources.GetObject("btnOk.Location")));
			this.btnOk.Name = "btnOk";
			this.btnOk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnOk.RightToLeft")));
			this.btnOk.Size = ((System.Drawing.Size)(resources.GetObject("btnOk.Size")));
			this.btnOk.TabIndex = ((int)(resources.GetObject("btnOk.TabIndex")));
			this.btnOk.Text = resources.GetString("btnOk.Text");
			this.btnOk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOk.TextAlign")));
			this.btnOk.Visible = ((bool)(resources.GetObject("btnOk.Visible")));
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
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
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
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
			// panel1
			// 
			this.panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
			this.panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
			this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
			this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
			this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
			this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
			this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
			this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
			this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
			this.panel1.Name = "panel1";
			this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
			this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
			this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
			this.panel1.Text = resources.GetString("panel1.Text");
			this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
			// 
			// panel2
			// 
			this.panel2.AccessibleDescription = resources.GetString("panel2.AccessibleDescription");
			this.panel2.AccessibleName = resources.GetString("panel2.AccessibleName");
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel2.Anchor")));
			this.panel2.AutoScroll = ((bool)(resources.GetObject("panel2.AutoScroll")));
			this.panel2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMargin")));
			this.panel2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMinSize")));
			this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel2.Dock")));
			this.panel2.Enabled = ((bool)(resources.GetObject("panel2.Enabled")));
			this.panel2.Font = ((System.Drawing.Font)(resources.GetObject("panel2.Font")));
			this.panel2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel2.ImeMode")));
			this.panel2.Location = ((System.Drawing.Point)(resources.GetObject("panel2.Location")));
			this.panel2.Name = "panel2";
			this.panel2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel2.RightToLeft")));
			this.panel2.Size = ((System.Drawing.Size)(resources.GetObject("panel2.Size")));
			this.panel2.TabIndex = ((int)(resources.GetObject("panel2.TabIndex")));
			this.panel2.Text = resources.GetString("panel2.Text");
			this.panel2.Visible = ((bool)(resources.GetObject("panel2.Visible")));
			// 
			// chkEnableLocalFreeDB
			// 
			this.chkEnableLocalFreeDB.AccessibleDescription = resources.GetString("chkEnableLocalFreeDB.AccessibleDescription");
			this.chkEnableLocalFreeDB.AccessibleName = resources.GetString("chkEnableLocalFreeDB.AccessibleName");
			this.chkEnableLocalFreeDB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkEnableLocalFreeDB.Anchor")));
			this.chkEnableLocalFreeDB.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkEnableLocalFreeDB.Appearance")));
			this.chkEnableLocalFreeDB.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkEnableLocalFreeDB.BackgroundImage")));
			this.chkEnableLocalFreeDB.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkEnableLocalFreeDB.CheckAlign")));
			this.chkEnableLocalFreeDB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkEnableLocalFreeDB.Dock")));
			this.chkEnableLocalFreeDB.Enabled = ((bool)(resources.GetObject("chkEnableLocalFreeDB.Enabled")));
			this.chkEnableLocalFreeDB.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkEnableLocalFreeDB.FlatStyle")));
			this.chkEnableLocalFreeDB.Font = ((System.Drawing.Font)(resources.GetObject("chkEnableLocalFreeDB.Font")));
			this.chkEnableLocalFreeDB.Image = ((System.Drawing.Image)(resources.GetObject("chkEnableLocalFreeDB.Image")));
			this.chkEnableLocalFreeDB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkEnableLocalFreeDB.ImageAlign")));
			this.chkEnableLocalFreeDB.ImageIndex = ((int)(resources.GetObject("chkEnableLocalFreeDB.ImageIndex")));
			this.chkEnableLocalFreeDB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkEnableLocalFreeDB.ImeMode")));
			this.chkEnableLocalFreeDB.Location = ((System.Drawing.Point)(resources.GetObject("chkEnableLocalFreeDB.Location")));
			this.chkEnableLocalFreeDB.Name = "chkEnableLocalFreeDB";
			this.chkEnableLocalFreeDB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkEnableLocalFreeDB.RightToLeft")));
			this.chkEnableLocalFreeDB.Size = ((System.Drawing.Size)(resources.GetObject("chkEnableLocalFreeDB.Size")));
			this.chkEnableLocalFreeDB.TabIndex = ((int)(resources.GetObject("chkEnableLocalFreeDB.TabIndex")));
			this.chkEnableLocalFreeDB.Text = resources.GetString("chkEnableLocalFreeDB.Text");
			this.chkEnableLocalFreeDB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkEnableLocalFreeDB.TextAlign")));
			this.chkEnableLocalFreeDB.Visible = ((bool)(resources.GetObject("chkEnableLocalFreeDB.Visible")));
			this.chkEnableLocalFreeDB.CheckedChanged += new System.EventHandler(this.chkEnableLocalFreeDB_CheckedChanged);
			// 
			// lblLocalFreeDBPath
			// 
			this.lblLocalFreeDBPath.AccessibleDescription = resources.GetString("lblLocalFreeDBPath.AccessibleDescription");
			this.lblLocalFreeDBPath.AccessibleName = resources.GetString("lblLocalFreeDBPath.AccessibleName");
			this.lblLocalFreeDBPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblLocalFreeDBPath.Anchor")));
			this.lblLocalFreeDBPath.AutoSize = ((bool)(resources.GetObject("lblLocalFreeDBPath.AutoSize")));
			this.lblLocalFreeDBPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblLocalFreeDBPath.Dock")));
			this.lblLocalFreeDBPath.Enabled = ((bool)(resources.GetObject("lblLocalFreeDBPath.Enabled")));
			this.lblLocalFreeDBPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblLocalFreeDBPath.Font = ((System.Drawing.Font)(resources.GetObject("lblLocalFreeDBPath.Font")));
			this.lblLocalFreeDBPath.Image = ((System.Drawing.Image)(resources.GetObject("lblLocalFreeDBPath.Image")));
			this.lblLocalFreeDBPath.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLocalFreeDBPath.ImageAlign")));
			this.lblLocalFreeDBPath.ImageIndex = ((int)(resources.GetObject("lblLocalFreeDBPath.ImageIndex")));
			this.lblLocalFreeDBPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblLocalFreeDBPath.ImeMode")));
			this.lblLocalFreeDBPath.Location = ((System.Drawing.Point)(resources.GetObject("lblLocalFreeDBPath.Location")));
			this.lblLocalFreeDBPath.Name = "lblLocalFreeDBPath";
			this.lblLocalFreeDBPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblLocalFreeDBPath.RightToLeft")));
			this.lblLocalFreeDBPath.Size = ((System.Drawing.Size)(resources.GetObject("lblLocalFreeDBPath.Size")));
			this.lblLocalFreeDBPath.TabIndex = ((int)(resources.GetObject("lblLocalFreeDBPath.TabIndex")));
			this.lblLocalFreeDBPath.Text = resources.GetString("lblLocalFreeDBPath.Text");
			this.lblLocalFreeDBPath.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLocalFreeDBPath.TextAlign")));
			this.lblLocalFreeDBPath.Visible = ((bool)(resources.GetObject("lblLocalFreeDBPath.Visible")));
			// 
			// edtLocalFreeDBPath
			// 
			this.edtLocalFreeDBPath.AccessibleDescription = resources.GetString("edtLocalFreeDBPath.AccessibleDescription");
			this.edtLocalFreeDBPath.AccessibleName = resources.GetString("edtLocalFreeDBPath.AccessibleName");
			this.edtLocalFreeDBPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtLocalFreeDBPath.Anchor")));
			this.edtLocalFreeDBPath.AutoSize = ((bool)(resources.GetObject("edtLocalFreeDBPath.AutoSize")));
			this.edtLocalFreeDBPath.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtLocalFreeDBPath.BackgroundImage")));
			this.edtLocalFreeDBPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtLocalFreeDBPath.Dock")));
			this.edtLocalFreeDBPath.Enabled = ((bool)(resources.GetObject("edtLocalFreeDBPath.Enabled")));
			this.edtLocalFreeDBPath.Font = ((System.Drawing.Font)(resources.GetObject("edtLocalFreeDBPath.Font")));
			this.edtLocalFreeDBPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtLocalFreeDBPath.ImeMode")));
			this.edtLocalFreeDBPath.Location = ((System.Drawing.Point)(resources.GetObject("edtLocalFreeDBPath.Location")));
			this.edtLocalFreeDBPath.MaxLength = ((int)(resources.GetObject("edtLocalFreeDBPath.MaxLength")));
			this.edtLocalFreeDBPath.Multiline = ((bool)(resources.GetObject("edtLocalFreeDBPath.Multiline")));
			this.edtLocalFreeDBPath.Name = "edtLocalFreeDBPath";
			this.edtLocalFreeDBPath.PasswordChar = ((char)(resources.GetObject("edtLocalFreeDBPath.PasswordChar")));
			this.edtLocalFreeDBPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtLocalFreeDBPath.RightToLeft")));
			this.edtLocalFreeDBPath.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtLocalFreeDBPath.ScrollBars")));
			this.edtLocalFreeDBPath.Size = ((System.Drawing.Size)(resources.GetObject("edtLocalFreeDBPath.Size")));
			this.edtLocalFreeDBPath.TabIndex = ((int)(resources.GetObject("edtLocalFreeDBPath.TabIndex")));
			this.edtLocalFreeDBPath.Text = resources.GetString("edtLocalFreeDBPath.Text");
			this.edtLocalFreeDBPath.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtLocalFreeDBPath.TextAlign")));
			this.edtLocalFreeDBPath.Visible = ((bool)(resources.GetObject("edtLocalFreeDBPath.Visible")));
			this.edtLocalFreeDBPath.WordWrap = ((bool)(resources.GetObject("edtLocalFreeDBPath.WordWrap")));
			// 
			// btnSelectLocalFreeDBPath
			// 
			this.btnSelectLocalFreeDBPath.AccessibleDescription = resources.GetString("btnSelectLocalFreeDBPath.AccessibleDescription");
			this.btnSelectLocalFreeDBPath.AccessibleName = resources.GetString("btnSelectLocalFreeDBPath.AccessibleName");
			this.btnSelectLocalFreeDBPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnSelectLocalFreeDBPath.Anchor")));
			this.btnSelectLocalFreeDBPath.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSelectLocalFreeDBPath.BackgroundImage")));
			this.btnSelectLocalFreeDBPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnSelectLocalFreeDBPath.Dock")));
			this.btnSelectLocalFreeDBPath.Enabled = ((bool)(resources.GetObject("btnSelectLocalFreeDBPath.Enabled")));
			this.btnSelectLocalFreeDBPath.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnSelectLocalFreeDBPath.FlatStyle")));
			this.btnSelectLocalFreeDBPath.Font = ((System.Drawing.Font)(resources.GetObject("btnSelectLocalFreeDBPath.Font")));
			this.btnSelectLocalFreeDBPath.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectLocalFreeDBPath.Image")));
			this.btnSelectLocalFreeDBPath.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSelectLocalFreeDBPath.ImageAlign")));
			this.btnSelectLocalFreeDBPath.ImageIndex = ((int)(resources.GetObject("btnSelectLocalFreeDBPath.ImageIndex")));
			this.btnSelectLocalFreeDBPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnSelectLocalFreeDBPath.ImeMode")));
			this.btnSelectLocalFreeDBPath.Location = ((System.Drawing.Point)(resources.GetObject("btnSelectLocalFreeDBPath.Location")));
			this.btnSelectLocalFreeDBPath.Name = "btnSelectLocalFreeDBPath";
			this.btnSelectLocalFreeDBPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnSelectLocalFreeDBPath.RightToLeft")));
			this.btnSelectLocalFreeDBPath.Size = ((System.Drawing.Size)(resources.GetObject("btnSelectLocalFreeDBPath.Size")));
			this.btnSelectLocalFreeDBPath.TabIndex = ((int)(resources.GetObject("btnSelectLocalFreeDBPath.TabIndex")));
			this.btnSelectLocalFreeDBPath.Text = resources.GetString("btnSelectLocalFreeDBPath.Text");
			this.btnSelectLocalFreeDBPath.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSelectLocalFreeDBPath.TextAlign")));
			this.btnSelectLocalFreeDBPath.Visible = ((bool)(resources.GetObject("btnSelectLocalFreeDBPath.Visible")));
			this.btnSelectLocalFreeDBPath.Click += new System.EventHandler(this.btnSelectLocalFreeDBPath_Click);
			// 
			// dlgBrowseFolder
			// 
			this.dlgBrowseFolder.Description = resources.GetString("dlgBrowseFolder.Description");
			this.dlgBrowseFolder.SelectedPath = resources.GetString("dlgBrowseFolder.SelectedPath");
			this.dlgBrowseFolder.ShowNewFolderButton = false;
			// 
			// frmFreeDBConfig
			// 
			this.AcceptButton = this.btnOk;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.btnCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.btnSelectLocalFreeDBPath);
			this.Controls.Add(this.edtLocalFreeDBPath);
			this.Controls.Add(this.lblLocalFreeDBPath);
			this.Controls.Add(this.edtProxyPwd);
			this.Controls.Add(this.lblProxyPwd);
			this.Controls.Add(this.edtProxyUser);
			this.Controls.Add(this.lblProxyUser);
			this.Controls.Add(this.edtEmail);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.edtScriptPath);
			this.Controls.Add(this.lblScriptPath);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.chkEnableLocalFreeDB);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnQuerySites);
			this.Controls.Add(this.chkProxyReqAuth);
			this.Controls.Add(this.edtTimeout);
			this.Controls.Add(this.cbxServers);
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
			this.Name = "frmFreeDBConfig";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.frmFreeDBConfig_Load);
			((System.ComponentModel.ISupportInitialize)(this.edtTimeout)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Private members
		
		/// <summary>
		/// These initializers read FilterConfig.Cfg at construction. frmFreeDBConfig_Load
		/// overwrites all of them with the control values, so Cancel restores the state the dialog
		/// showed when it opened.
		/// </summary>
		private FreeDBComms.SiteEntry initialFreeDBSite = FilterConfig.Cfg.freeDBSite;
		private int initialTimeout = FilterConfig.Cfg.freeDBTimeout;
		private string initialUserEmail = FilterConfig.Cfg.freeDBUserEmail;
		private bool initialProxyRequiresAuthencication = FilterConfig.Cfg.proxyRequiresAuth;
		private string initialProxyUser = FilterConfig.Cfg.proxyUserName;
		private string initialProxyPassword = FilterConfig.Cfg.proxyPassword;
		private bool initialEnableLocalFreeDB = FilterConfig.Cfg.localFreeDBEnabled;
		private string initialFreeDBPath = FilterConfig.Cfg.localFreeDbFolder;

		/// <summary>
		/// Call this before showing the form so that Load snapshots these values. Setting
		/// SelectedItem raises SelectedIndexChanged, which fills the script path and runs
		/// CheckControls.
		/// </summary>
		internal void SetValuesFromConfig()
		{
			this.PopulateSites(null);
			// A configured site that is not among the defaults is appended so it can still be
			// selected.
			if ( ! this.cbxServers.Items.Contains(FilterConfig.Cfg.freeDBSite) ) this.cbxServers.Items.Add(FilterConfig.Cfg.freeDBSite);
			this.cbxServers.SelectedItem = FilterConfig.Cfg.freeDBSite;
			this.edtTimeout.Value = (Decimal)FilterConfig.Cfg.freeDBTimeout;
			this.edtEmail.Text = FilterConfig.Cfg.freeDBUserEmail;
			this.chkProxyReqAuth.Checked = FilterConfig.Cfg.proxyRequiresAuth;
			this.edtProxyUser.Text = FilterConfig.Cfg.proxyUserName;
			this.edtProxyPwd.Text = FilterConfig.Cfg.proxyPassword;
            this.chkEnableLocalFreeDB.Checked = FilterConfig.Cfg.localFreeDBEnabled;
            this.edtLocalFreeDBPath.Text = FilterConfig.Cfg.localFreeDbFolder;

			this.CheckControls();
		}

		#endregion

		#region Public interface

		public bool IsModified
		{
			get
			{
				// UserEmail, ProxyUser and ProxyPassword are trimmed, so trailing spaces typed
				// there do not count as a change. LocalFreeDBPath is not trimmed, so spaces there
				// do count.
				return (
					(FilterConfig.Cfg.freeDBSite != FreeDBSite) ||
					(FilterConfig.Cfg.freeDBTimeout != Timeout) ||
					(FilterConfig.Cfg.freeDBUserEmail != UserEmail) ||
					(FilterConfig.Cfg.proxyRequiresAuth != ProxyRequiresAuthencication) ||
					(FilterConfig.Cfg.proxyUserName != ProxyUser) ||
					(FilterConfig.Cfg.proxyPassword != ProxyPassword) ||
					(FilterConfig.Cfg.localFreeDBEnabled != EnableLocalFreeDB) ||
					(FilterConfig.Cfg.localFreeDbFolder != LocalFreeDBPath) 
					);
			}
		}

		// Properties

		public FreeDBComms.SiteEntry FreeDBSite
		{
			get 
			{
				// Returns null while nothing is selected. CheckControls relies on this null to
				// keep OK disabled.
				if ( this.cbxServers.SelectedIndex > -1 )
					return (FreeDBComms.SiteEntry)this.cbxServers.SelectedItem;
				else
					return null;
			}
		}

		public int Timeout
		{
			// The NumericUpDown limits the value to 10..500 (default 30), and 30 is also passed to
			// Str2IntDef as its fallback.
			get { return (
					  MiscFunc.Str2IntDef(this.edtTimeout.Value, 30)
					  ); 
				}
		}

		public string UserEmail
		{
			get { return this.edtEmail.Text.Trim(); }
		}

		public bool ProxyRequiresAuthencication
		{
			get { return this.chkProxyReqAuth.Checked; }
		}

		public string ProxyUser
		{
			get { return this.edtProxyUser.Text.Trim(); }
		}

		public string ProxyPassword
		{
			get { return this.edtProxyPwd.Text.Trim(); }
		}

		public bool EnableLocalFreeDB
		{
			get { return this.chkEnableLocalFreeDB.Checked; }
		}

		public string LocalFreeDBPath
		{
			get { return this.edtLocalFreeDBPath.Text; }
		}
		#endregion

		#region Private helper methods

		private void CheckControls()
		{
			// OK starts out enabled only when a server is selected. The proxy check further down
			// may narrow this.
			this.btnOk.Enabled			= (FreeDBSite != null);
			this.edtProxyUser.Enabled	= this.chkProxyReqAuth.Checked;
			this.lblProxyUser.Enabled	= this.edtProxyUser.Enabled;
			this.edtProxyPwd.Enabled	= this.edtProxyUser.Enabled;
			this.lblProxyPwd.Enabled	= this.edtProxyPwd.Enabled;
			// Chained assignment: the path label, text box and browse button all follow the local
			// FreeDB checkbox.
			this.lblLocalFreeDBPath.Enabled =
				this.edtLocalFreeDBPath.Enabled =
				this.btnSelectLocalFreeDBPath.Enabled =
				this.chkEnableLocalFreeDB.Checked;

			if ( this.edtProxyUser.Enabled )
			{
				AppearanceSettings.Settings.ApplyAppearance(this.edtProxyUser);
				AppearanceSettings.Settings.ApplyAppearance(this.edtProxyPwd);
			}
			else
			{
				// Disabled boxes get the plain control color instead of the configured appearance,
				// so they look inactive.
				this.edtProxyUser.BackColor = this.edtProxyPwd.BackColor = SystemColors.Control;
			}

			if ( this.edtLocalFreeDBPath.Enabled )
				AppearanceSettings.Settings.ApplyAppearance(this.edtLocalFreeDBPath);
			else
				this.edtLocalFreeDBPath.BackColor = SystemColors.Control;

			// With proxy authentication on, both the user name and the password must be non-empty
			// after trimming. For example, a password of "  " trims to length 0, and OK stays
			// disabled.
			if ( this.ProxyRequiresAuthencication )
			{
				this.btnOk.Enabled = 
					this.btnOk.Enabled &&
					(this.ProxyUser.Length > 0) &&
					(this.ProxyPassword.Length > 0);
			}
		}

		/// <summary>
		/// Merges sites into the list rather than replacing it: existing items stay, and entries
		/// already present are skipped via Contains. Passing null loads FreeDBComms.DefSites. The
		/// previous selection is restored if it is still in the list.
		/// </summary>
		private void PopulateSites(FreeDBComms.SiteEntry[] sites)
		{
			//get currently selected site
			FreeDBComms.SiteEntry selSite = this.FreeDBSite;

			if ( sites == null ) 
			{
				//fill list with default sites
				sites = FreeDBComms.DefSites;
			}

			// Guards against DefSites itself being null.
			if ( sites != null )
			{
				//items
				foreach ( FreeDBComms.SiteEntry siteEntry in sites )
				{
					if ( ! this.cbxServers.Items.Contains(siteEntry) ) this.cbxServers.Items.Add(siteEntry);
				}
			}

			// The selection is read before the list changes so it can be reapplied afterwards.
			if ( (selSite != null) && (this.cbxServers.Items.IndexOf(selSite) > -1) )
				this.cbxServers.SelectedItem = selSite;

			this.CheckControls();
		}

		#endregion
		#region Event handlers

		private void frmFreeDBConfig_Load(object sender, System.EventArgs e)
		{
			// Registers the help topic before the snapshot and appearance steps run.
			Loc.EnableHelpFor(this, HelpNavigator.Topic, "FreeDBParamsDialog.htm");

			//remember initial values
			this.initialFreeDBSite					= this.FreeDBSite;
			this.initialTimeout						= this.Timeout;
			this.initialUserEmail					= this.UserEmail;
			this.initialProxyRequiresAuthencication	= this.ProxyRequiresAuthencication;
			this.initialProxyUser					= this.ProxyUser;
			this.initialProxyPassword				= this.ProxyPassword;
			this.initialEnableLocalFreeDB			= this.EnableLocalFreeDB;
			this.initialFreeDBPath					= this.LocalFreeDBPath;

			//applying controls appearance
			AppearanceSettings.Settings.ApplyAppearance(this);
		}

		/// <summary>
		/// Queries the server list through a progress dialog. A null result leaves the combo box as
		/// it was, and a non-null result is merged in by PopulateSites.
		/// </summary>
		private void btnQuerySites_Click(object sender, System.EventArgs e)
		{
			try
			{
				using ( frmFreeDBProgress frm = new frmFreeDBProgress() )
				{
					FreeDBComms.SiteEntry[] sites = frm.QuerySites(this);
					if ( sites != null ) this.PopulateSites(sites);
				}
			}
			catch (System.Threading.ThreadAbortException)
			{
				// Without ResetAbort, a ThreadAbortException is re-raised at the end of the catch
				// block and would end the UI thread.
				System.Threading.Thread.ResetAbort();
			}
		}

		/// <summary>
		/// Copies the selected site's address into the script path box, then re-evaluates OK.
		/// </summary>
		private void cbxServers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//update script path
			if ( this.FreeDBSite != null )
				this.edtScriptPath.Text = this.FreeDBSite.address;
			
			this.CheckControls();
		}

		private void chkProxyReqAuth_CheckedChanged(object sender, System.EventArgs e)
		{
			this.CheckControls();
		}

		private void edtProxyUser_TextChanged(object sender, System.EventArgs e)
		{
			this.CheckControls();
		}

		private void edtProxyPwd_TextChanged(object sender, System.EventArgs e)
		{
			this.CheckControls();
		}

		#endregion

		#region Button handlers

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// restore settings
			if ( this.cbxServers.Items.Contains(this.initialFreeDBSite) ) this.cbxServers.SelectedItem = this.initialFreeDBSite;
			this.edtTimeout.Value				 = (Decimal)this.initialTimeout;
			this.edtEmail.Text					 = this.initialUserEmail;
			this.chkProxyReqAuth.Checked		 = this.initialProxyRequiresAuthencication;
			this.edtProxyUser.Text				 = this.initialProxyUser;
			this.edtProxyPwd.Text				 = this.initialProxyPassword;
			this.chkEnableLocalFreeDB.Checked	 = this.initialEnableLocalFreeDB;
			this.edtLocalFreeDBPath.Text		 = this.initialFreeDBPath;
		}

		/// <summary>
		/// The form closes with OK through the button's DialogResult, and this handler adds
		/// nothing.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			Loc.ShowHelp(this);
		}

		private void chkEnableLocalFreeDB_CheckedChanged(object sender, System.EventArgs e)
		{
			this.CheckControls();
		}

		private void btnSelectLocalFreeDBPath_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Pre-selects the current folder only when the normalized text is longer than one
				// character and exists on disk. Any exception from malformed path text is
				// swallowed, so the browser still opens.
				string freeDBFolder = MiscFunc.NormalizePath(this.edtLocalFreeDBPath.Text);
				if ( (freeDBFolder.Length > 1) && Directory.Exists(freeDBFolder) )
					this.dlgBrowseFolder.SelectedPath = this.edtLocalFreeDBPath.Text;
			}
			catch(Exception)
			{
			}

			// Only an OK result replaces the text box contents; cancelling the browser keeps the
			// old path.
			if ( this.dlgBrowseFolder.ShowDialog(this) == DialogResult.OK )
				this.edtLocalFreeDBPath.Text = this.dlgBrowseFolder.SelectedPath;
		}
		#endregion

	}
}
