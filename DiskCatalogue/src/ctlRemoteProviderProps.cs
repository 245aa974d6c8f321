/*
 * Lets the user view and edit a remote data provider record: its label, protocol, host, port,
 * optional IIS directory, assembly and class names, and login credentials. The constructor reads
 * the credentials from the record. The Load handler then fills the controls through
 * SetProviderRecord and sets isInitialized, and from that point IsModified and IsValid work on the
 * control values. Each change handler recomputes which controls are enabled, and the handlers for
 * the fields that make up the address also rebuild the URL preview. The autodiscover button asks
 * the remote end for its providers, may prompt for a login when the web request is unauthorized,
 * and fills the assembly and class lists. AcceptChanges writes the control values and working
 * credentials back to the record, and RejectChanges reloads everything from it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue {
	/// <summary>
	/// Summary description for ctlRemoteProviderProps.
	/// </summary>
	public class ctlRemoteProviderProps : System.Windows.Forms.UserControl, IOptionsControl {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.TextBox edtRemoteLabel;
		/// <summary>
		/// Its text only counts when chkHostedByIIS is checked; RemoteIISDir returns an empty
		/// string otherwise.
		/// </summary>
		private System.Windows.Forms.TextBox edtIISDir;
		private System.Windows.Forms.TextBox edtRemoteHost;
		private System.Windows.Forms.Label lblRemoteLabel;
		private System.Windows.Forms.Button btnRemoteAutodiscover;
		private System.Windows.Forms.ComboBox cbxRemoteClassName;
		private System.Windows.Forms.Label lblRemoteClassName;
		private System.Windows.Forms.ComboBox cbxRemoteAsmName;
		private System.Windows.Forms.Label lblRemoteAsmName;
		private System.Windows.Forms.CheckBox chkHostedByIIS;
		private System.Windows.Forms.Label lblRemotePreview;
		private System.Windows.Forms.Label lblIISDir;
		/// <summary>
		/// InitializeComponent limits this spinner to 1 through 65535 and starts it at 80, so
		/// RemotePort always stays in that range.
		/// </summary>
		private System.Windows.Forms.NumericUpDown spnRemotePort;
		private System.Windows.Forms.Label lblRemotePort;
		/// <summary>
		/// Set up in InitializeComponent as a DropDownList with three items loaded from resources,
		/// so the user can only pick one of those items or have nothing selected.
		/// </summary>
		private System.Windows.Forms.ComboBox cbxRemoteProtocol;
		private System.Windows.Forms.Label lblRemoteProtocol;
		private System.Windows.Forms.Label lblRemoteHost;
		/// <summary>
		/// ShowValidationError sets messages on this provider, and passing an empty string removes
		/// the error icon again.
		/// </summary>
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Creates a control to view/edit the properties of the remote provider
		/// </summary>
		/// <param name="provider">Provider record that stores the properties</param>
		public ctlRemoteProviderProps(UserConfig.DataProviderRecord provider)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			//
			this.provider = provider;
			//
			// Get the current set of credentials
			provider.GetCredentials(out origRemoteLogin, out origRemoteDomain, out origRemotePassword, out origRemoteRememberPassword);

			// The remote data set login info is a common property so we use the original values instead
			remoteLogin = origRemoteLogin;
			// The working copies start out equal to the originals. IsModified reports a credential
			// change only after a successful login during autodiscovery replaces them.
			remoteDomain = origRemoteDomain;
			remotePassword = origRemotePassword;
			remoteRememberPassword = origRemoteRememberPassword;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// disposing is true when called through Dispose(), and only then are managed
			// components released; the base class is always called.
			if ( disposing ) {
				if (components != null) {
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlRemoteProviderProps));
			this.edtRemoteLabel = new System.Windows.Forms.TextBox();
			this.edtIISDir = new System.Windows.Forms.TextBox();
			this.edtRemoteHost = new System.Windows.Forms.TextBox();
			this.lblRemoteLabel = new System.Windows.Forms.Label();
			this.btnRemoteAutodiscover = new System.Windows.Forms.Button();
			this.cbxRemoteClassName = new System.Windows.Forms.ComboBox();
			this.lblRemoteClassName = new System.Windows.Forms.Label();
			this.cbxRemoteAsmName = new System.Windows.Forms.ComboBox();
			this.lblRemoteAsmName = new System.Windows.Forms.Label();
			this.chkHostedByIIS = new System.Windows.Forms.CheckBox();
			this.lblRemotePreview = new System.Windows.Forms.Label();
			this.lblIISDir = new System.Windows.Forms.Label();
			this.spnRemotePort = new System.Windows.Forms.NumericUpDown();
			this.lblRemotePort = new System.Windows.Forms.Label();
			this.cbxRemoteProtocol = new System.Windows.Forms.ComboBox();
			this.lblRemoteProtocol = new System.Windows.Forms.Label();
			this.lblRemoteHost = new System.Windows.Forms.Label();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			((System.ComponentModel.ISupportInitialize)(this.spnRemotePort)).BeginInit();
			this.SuspendLayout();
			// 
			// edtRemoteLabel
			// 
			this.edtRemoteLabel.AccessibleDescription = resources.GetString("edtRemoteLabel.AccessibleDescription");
			this.edtRemoteLabel.AccessibleName = resources.GetString("edtRemoteLabel.AccessibleName");
			this.edtRemoteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtRemoteLabel.Anchor")));
			this.edtRemoteLabel.AutoSize = ((bool)(resources.GetObject("edtRemoteLabel.AutoSize")));
			this.edtRemoteLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtRemoteLabel.BackgroundImage")));
			this.edtRemoteLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtRemoteLabel.Dock")));
			this.edtRemoteLabel.Enabled = ((bool)(resources.GetObject("edtRemoteLabel.Enabled")));
			this.errorProvider1.SetError(this.edtRemoteLabel, resources.GetString("edtRemoteLabel.Error"));
			this.edtRemoteLabel.Font = ((System.Drawing.Font)(resources.GetObject("edtRemoteLabel.Font")));
			this.errorProvider1.SetIconAlignment(this.edtRemoteLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("edtRemoteLabel.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.edtRemoteLabel, ((int)(resources.GetObject("edtRemoteLabel.IconPadding"))));
			this.edtRemoteLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtRemoteLabel.ImeMode")));
			this.edtRemoteLabel.Location = ((System.Drawing.Point)(resources.GetObject("edtRemoteLabel.Location")));
			this.edtRemoteLabel.MaxLength = ((int)(resources.GetObject("edtRemoteLabel.MaxLength")));
			this.edtRemoteLabel.Multiline = ((bool)(resources.GetObject("edtRemoteLabel.Multiline")));
			this.edtRemoteLabel.Name = "edtRemoteLabel";
			this.edtRemoteLabel.PasswordChar = ((char)(resources.GetObject("edtRemoteLabel.PasswordChar")));
			this.edtRemoteLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtRemoteLabel.RightToLeft")));
			this.edtRemoteLabel.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtRemoteLabel.ScrollBars")));
			this.edtRemoteLabel.Size = ((System.Drawing.Size)(resources.GetObject("edtRemoteLabel.Size")));
			this.edtRemoteLabel.TabIndex = ((int)(resources.GetObject("edtRemoteLabel.TabIndex")));
			this.edtRemoteLabel.Text = resources.GetString("edtRemoteLabel.Text");
			this.edtRemoteLabel.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtRemoteLabel.TextAlign")));
			this.edtRemoteLabel.Visible = ((bool)(resources.GetObject("edtRemoteLabel.Visible")));
			this.edtRemoteLabel.WordWrap = ((bool)(resources.GetObject("edtRemoteLabel.WordWrap")));
			// 
			// edtIISDir
			// 
			this.edtIISDir.AccessibleDescription = resources.GetString("edtIISDir.AccessibleDescription");
			this.edtIISDir.AccessibleName = resources.GetString("edtIISDir.AccessibleName");
			this.edtIISDir.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtIISDir.Anchor")));
			this.edtIISDir.AutoSize = ((bool)(resources.GetObject("edtIISDir.AutoSize")));
			this.edtIISDir.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtIISDir.BackgroundImage")));
			this.edtIISDir.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtIISDir.Dock")));
			this.edtIISDir.Enabled = ((bool)(resources.GetObject("edtIISDir.Enabled")));
			this.errorProvider1.SetError(this.edtIISDir, resources.GetString("edtIISDir.Error"));
			this.edtIISDir.Font = ((System.Drawing.Font)(resources.GetObject("edtIISDir.Font")));
			this.errorProvider1.SetIconAlignment(this.edtIISDir, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("edtIISDir.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.edtIISDir, ((int)(resources.GetObject("edtIISDir.IconPadding"))));
			this.edtIISDir.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtIISDir.ImeMode")));
			this.edtIISDir.Location = ((System.Drawing.Point)(resources.GetObject("edtIISDir.Location")));
			this.edtIISDir.MaxLength = ((int)(resources.GetObject("edtIISDir.MaxLength")));
			this.edtIISDir.Multiline = ((bool)(resources.GetObject("edtIISDir.Multiline")));
			this.edtIISDir.Name = "edtIISDir";
			this.edtIISDir.PasswordChar = ((char)(resources.GetObject("edtIISDir.PasswordChar")));
			this.edtIISDir.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtIISDir.RightToLeft")));
			this.edtIISDir.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtIISDir.ScrollBars")));
			this.edtIISDir.Size = ((System.Drawing.Size)(resources.GetObject("edtIISDir.Size")));
			this.edtIISDir.TabIndex = ((int)(resources.GetObject("edtIISDir.TabIndex")));
			this.edtIISDir.Text = resources.GetString("edtIISDir.Text");
			this.edtIISDir.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtIISDir.TextAlign")));
			this.edtIISDir.Visible = ((bool)(resources.GetObject("edtIISDir.Visible")));
			this.edtIISDir.WordWrap = ((bool)(resources.GetObject("edtIISDir.WordWrap")));
			// 
			// edtRemoteHost
			// 
			this.edtRemoteHost.AccessibleDescription = resources.GetString("edtRemoteHost.AccessibleDescription");
			this.edtRemoteHost.AccessibleName = resources.GetString("edtRemoteHost.AccessibleName");
			this.edtRemoteHost.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtRemoteHost.Anchor")));
			this.edtRemoteHost.AutoSize = ((bool)(resources.GetObject("edtRemoteHost.AutoSize")));
			this.edtRemoteHost.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtRemoteHost.BackgroundImage")));
			this.edtRemoteHost.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtRemoteHost.Dock")));
			this.edtRemoteHost.Enabled = ((bool)(resources.GetObject("edtRemoteHost.Enabled")));
			this.errorProvider1.SetError(this.edtRemoteHost, resources.GetString("edtRemoteHost.Error"));
			this.edtRemoteHost.Font = ((System.Drawing.Font)(resources.GetObject("edtRemoteHost.Font")));
			this.errorProvider1.SetIconAlignment(this.edtRemoteHost, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("edtRemoteHost.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.edtRemoteHost, ((int)(resources.GetObject("edtRemoteHost.IconPadding"))));
			this.edtRemoteHost.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtRemoteHost.ImeMode")));
			this.edtRemoteHost.Location = ((System.Drawing.Point)(resources.GetObject("edtRemoteHost.Location")));
			this.edtRemoteHost.MaxLength = ((int)(resources.GetObject("edtRemoteHost.MaxLength")));
			this.edtRemoteHost.Multiline = ((bool)(resources.GetObject("edtRemoteHost.Multiline")));
			this.edtRemoteHost.Name = "edtRemoteHost";
			this.edtRemoteHost.PasswordChar = ((char)(resources.GetObject("edtRemoteHost.PasswordChar")));
			this.edtRemoteHost.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtRemoteHost.RightToLeft")));
			this.edtRemoteHost.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtRemoteHost.ScrollBars")));
			this.edtRemoteHost.Size = ((System.Drawing.Size)(resources.GetObject("edtRemoteHost.Size")));
			this.edtRemoteHost.TabIndex = ((int)(resources.GetObject("edtRemoteHost.TabIndex")));
			this.edtRemoteHost.Text = resources.GetString("edtRemoteHost.Text");
			this.edtRemoteHost.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtRemoteHost.TextAlign")));
			this.edtRemoteHost.Visible = ((bool)(resources.GetObject("edtRemoteHost.Visible")));
			this.edtRemoteHost.WordWrap = ((bool)(resources.GetObject("edtRemoteHost.WordWrap")));
			this.edtRemoteHost.TextChanged += new System.EventHandler(this.edtRemoteHost_TextChanged);
			// 
			// lblRemoteLabel
			// 
			this.lblRemoteLabel.AccessibleDescription = resources.GetString("lblRemoteLabel.AccessibleDescription");
			this.lblRemoteLabel.AccessibleName = resources.GetString("lblRemoteLabel.AccessibleName");
			this.lblRemoteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRemoteLabel.Anchor")));
			this.lblRemoteLabel.AutoSize = ((bool)(resources.GetObject("lblRemoteLabel.AutoSize")));
			this.lblRemoteLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRemoteLabel.Dock")));
			this.lblRemoteLabel.Enabled = ((bool)(resources.GetObject("lblRemoteLabel.Enabled")));
			this.errorProvider1.SetError(this.lblRemoteLabel, resources.GetString("lblRemoteLabel.Error"));
			this.lblRemoteLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblRemoteLabel.Font = ((System.Drawing.Font)(resources.GetObject("lblRemoteLabel.Font")));
			this.errorProvider1.SetIconAlignment(this.lblRemoteLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblRemoteLabel.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblRemoteLabel, ((int)(resources.GetObject("lblRemoteLabel.IconPadding"))));
			this.lblRemoteLabel.Image = ((System.Drawing.Image)(resources.GetObject("lblRemoteLabel.Image")));
			this.lblRemoteLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRemoteLabel.ImageAlign")));
			this.lblRemoteLabel.ImageIndex = ((int)(resources.GetObject("lblRemoteLabel.ImageIndex")));
			this.lblRemoteLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblRemoteLabel.ImeMode")));
			this.lblRemoteLabel.Location = ((System.Drawing.Point)(resources.GetObject("lblRemoteLabel.Location")));
			this.lblRemoteLabel.Name = "lblRemoteLabel";
			this.lblRemoteLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblRemoteLabel.RightToLeft")));
			this.lblRemoteLabel.Size = ((System.Drawing.Size)(resources.GetObject("lblRemoteLabel.Size")));
			this.lblRemoteLabel.TabIndex = ((int)(resources.GetObject("lblRemoteLabel.TabIndex")));
			this.lblRemoteLabel.Text = resources.GetString("lblRemoteLabel.Text");
			this.lblRemoteLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRemoteLabel.TextAlign")));
			this.lblRemoteLabel.Visible = ((bool)(resources.GetObject("lblRemoteLabel.Visible")));
			// 
			// btnRemoteAutodiscover
			// 
			this.btnRemoteAutodiscover.AccessibleDescription = resources.GetString("btnRemoteAutodiscover.AccessibleDescription");
			this.btnRemoteAutodiscover.AccessibleName = resources.GetString("btnRemoteAutodiscover.AccessibleName");
			this.btnRemoteAutodiscover.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnRemoteAutodiscover.Anchor")));
			this.btnRemoteAutodiscover.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRemoteAutodiscover.BackgroundImage")));
			this.btnRemoteAutodiscover.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnRemoteAutodiscover.Dock")));
			this.btnRemoteAutodiscover.Enabled = ((bool)(resources.GetObject("btnRemoteAutodiscover.Enabled")));
			this.errorProvider1.SetError(this.btnRemoteAutodiscover, resources.GetString("btnRemoteAutodiscover.Error"));
			this.btnRemoteAutodiscover.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnRemoteAutodiscover.FlatStyle")));
			this.btnRemoteAutodiscover.Font = ((System.Drawing.Font)(resources.GetObject("btnRemoteAutodiscover.Font")));
			this.errorProvider1.SetIconAlignment(this.btnRemoteAutodiscover, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnRemoteAutodiscover.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.btnRemoteAutodiscover, ((int)(resources.GetObject("btnRemoteAutodiscover.IconPadding"))));
			this.btnRemoteAutodiscover.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoteAutodiscover.Image")));
			this.btnRemoteAutodiscover.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnRemoteAutodiscover.ImageAlign")));
			this.btnRemoteAutodiscover.ImageIndex = ((int)(resources.GetObject("btnRemoteAutodiscover.ImageIndex")));
			this.btnRemoteAutodiscover.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnRemoteAutodiscover.ImeMode")));
			this.btnRemoteAutodiscover.Location = ((System.Drawing.Point)(resources.GetObject("btnRemoteAutodiscover.Location")));
			this.btnRemoteAutodiscover.Name = "btnRemoteAutodiscover";
			this.btnRemoteAutodiscover.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnRemoteAutodiscover.RightToLeft")));
			this.btnRemoteAutodiscover.Size = ((System.Drawing.Size)(resources.GetObject("btnRemoteAutodiscover.Size")));
			this.btnRemoteAutodiscover.TabIndex = ((int)(resources.GetObject("btnRemoteAutodiscover.TabIndex")));
			this.btnRemoteAutodiscover.Text = resources.GetString("btnRemoteAutodiscover.Text");
			this.btnRemoteAutodiscover.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnRemoteAutodiscover.TextAlign")));
			this.btnRemoteAutodiscover.Visible = ((bool)(resources.GetObject("btnRemoteAutodiscover.Visible")));
			this.btnRemoteAutodiscover.Click += new System.EventHandler(this.btnRemoteAutodiscover_Click);
			// 
			// cbxRemoteClassName
			// 
			this.cbxRemoteClassName.AccessibleDescription = resources.GetString("cbxRemoteClassName.AccessibleDescription");
			this.cbxRemoteClassName.AccessibleName = resources.GetString("cbxRemoteClassName.AccessibleName");
			this.cbxRemoteClassName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbxRemoteClassName.Anchor")));
			this.cbxRemoteClassName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbxRemoteClassName.BackgroundImage")));
			this.cbxRemoteClassName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbxRemoteClassName.Dock")));
			this.cbxRemoteClassName.Enabled = ((bool)(resources.GetObject("cbxRemoteClassName.Enabled")));
			this.errorProvider1.SetError(this.cbxRemoteClassName, resources.GetString("cbxRemoteClassName.Error"));
			this.cbxRemoteClassName.Font = ((System.Drawing.Font)(resources.GetObject("cbxRemoteClassName.Font")));
			this.errorProvider1.SetIconAlignment(this.cbxRemoteClassName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cbxRemoteClassName.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.cbxRemoteClassName, ((int)(resources.GetObject("cbxRemoteClassName.IconPadding"))));
			this.cbxRemoteClassName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbxRemoteClassName.ImeMode")));
			this.cbxRemoteClassName.IntegralHeight = ((bool)(resources.GetObject("cbxRemoteClassName.IntegralHeight")));
			this.cbxRemoteClassName.ItemHeight = ((int)(resources.GetObject("cbxRemoteClassName.ItemHeight")));
			this.cbxRemoteClassName.Location = ((System.Drawing.Point)(resources.GetObject("cbxRemoteClassName.Location")));
			this.cbxRemoteClassName.MaxDropDownItems = ((int)(resources.GetObject("cbxRemoteClassName.MaxDropDownItems")));
			this.cbxRemoteClassName.MaxLength = ((int)(resources.GetObject("cbxRemoteClassName.MaxLength")));
			this.cbxRemoteClassName.Name = "cbxRemoteClassName";
			this.cbxRemoteClassName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbxRemoteClassName.RightToLeft")));
			this.cbxRemoteClassName.Size = ((System.Drawing.Size)(resources.GetObject("cbxRemoteClassName.Size")));
			this.cbxRemoteClassName.TabIndex = ((int)(resources.GetObject("cbxRemoteClassName.TabIndex")));
			this.cbxRemoteClassName.Text = resources.GetString("cbxRemoteClassName.Text");
			this.cbxRemoteClassName.Visible = ((bool)(resources.GetObject("cbxRemoteClassName.Visible")));
			this.cbxRemoteClassName.TextChanged += new System.EventHandler(this.cbxRemoteClassName_TextChanged);
			// 
			// lblRemoteClassName
			// 
			this.lblRemoteClassName.AccessibleDescription = resources.GetString("lblRemoteClassName.AccessibleDescription");
			this.lblRemoteClassName.AccessibleName = resources.GetString("lblRemoteClassName.AccessibleName");
			this.lblRemoteClassName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRemoteClassName.Anchor")));
			this.lblRemoteClassName.AutoSize = ((bool)(resources.GetObject("lblRemoteClassName.AutoSize")));
			this.lblRemoteClassName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRemoteClassName.Dock")));
			this.lblRemoteClassName.Enabled = ((bool)(resources.GetObject("lblRemoteClassName.Enabled")));
			this.errorProvider1.SetError(this.lblRemoteClassName, resources.GetString("lblRemoteClassName.Error"));
			this.lblRemoteClassName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblRemoteClassName.Font = ((System.Drawing.Font)(resources.GetObject("lblRemoteClassName.Font")));
			this.errorProvider1.SetIconAlignment(this.lblRemoteClassName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblRemoteClassName.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblRemoteClassName, ((int)(resources.GetObject("lblRemoteClassName.IconPadding"))));
			this.lblRemoteClassName.Image = ((System.Drawing.Image)(resources.GetObject("lblRemoteClassName.Image")));
			this.lblRemoteClassName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRemoteClassName.ImageAlign")));
			this.lblRemoteClassName.ImageIndex = ((int)(resources.GetObject("lblRemoteClassName.ImageIndex")));
			this.lblRemoteClassName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblRemoteClassName.ImeMode")));
			this.lblRemoteClassName.Location = ((System.Drawing.Point)(resources.GetObject("lblRemoteClassName.Location")));
			this.lblRemoteClassName.Name = "lblRemoteClassName";
			this.lblRemoteClassName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblRemoteClassName.RightToLeft")));
			this.lblRemoteClassName.Size = ((System.Drawing.Size)(resources.GetObject("lblRemoteClassName.Size")));
			this.lblRemoteClassName.TabIndex = ((int)(resources.GetObject("lblRemoteClassName.TabIndex")));
			this.lblRemoteClassName.Text = resources.GetString("lblRemoteClassName.Text");
			this.lblRemoteClassName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRemoteClassName.TextAlign")));
			this.lblRemoteClassName.Visible = ((bool)(resources.GetObject("lblRemoteClassName.Visible")));
			// 
			// cbxRemoteAsmName
			// 
			this.cbxRemoteAsmName.AccessibleDescription = resources.GetString("cbxRemoteAsmName.AccessibleDescription");
			this.cbxRemoteAsmName.AccessibleName = resources.GetString("cbxRemoteAsmName.AccessibleName");
			this.cbxRemoteAsmName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbxRemoteAsmName.Anchor")));
			this.cbxRemoteAsmName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbxRemoteAsmName.BackgroundImage")));
			this.cbxRemoteAsmName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbxRemoteAsmName.Dock")));
			this.cbxRemoteAsmName.Enabled = ((bool)(resources.GetObject("cbxRemoteAsmName.Enabled")));
			this.errorProvider1.SetError(this.cbxRemoteAsmName, resources.GetString("cbxRemoteAsmName.Error"));
			this.cbxRemoteAsmName.Font = ((System.Drawing.Font)(resources.GetObject("cbxRemoteAsmName.Font")));
			this.errorProvider1.SetIconAlignment(this.cbxRemoteAsmName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cbxRemoteAsmName.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.cbxRemoteAsmName, ((int)(resources.GetObject("cbxRemoteAsmName.IconPadding"))));
			this.cbxRemoteAsmName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbxRemoteAsmName.ImeMode")));
			this.cbxRemoteAsmName.IntegralHeight = ((bool)(resources.GetObject("cbxRemoteAsmName.IntegralHeight")));
			this.cbxRemoteAsmName.ItemHeight = ((int)(resources.GetObject("cbxRemoteAsmName.ItemHeight")));
			this.cbxRemoteAsmName.Location = ((System.Drawing.Point)(resources.GetObject("cbxRemoteAsmName.Location")));
			this.cbxRemoteAsmName.MaxDropDownItems = ((int)(resources.GetObject("cbxRemoteAsmName.MaxDropDownItems")));
			this.cbxRemoteAsmName.MaxLength = ((int)(resources.GetObject("cbxRemoteAsmName.MaxLength")));
			this.cbxRemoteAsmName.Name = "cbxRemoteAsmName";
			this.cbxRemoteAsmName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbxRemoteAsmName.RightToLeft")));
			this.cbxRemoteAsmName.Size = ((System.Drawing.Size)(resources.GetObject("cbxRemoteAsmName.Size")));
			this.cbxRemoteAsmName.TabIndex = ((int)(resources.GetObject("cbxRemoteAsmName.TabIndex")));
			this.cbxRemoteAsmName.Text = resources.GetString("cbxRemoteAsmName.Text");
			this.cbxRemoteAsmName.Visible = ((bool)(resources.GetObject("cbxRemoteAsmName.Visible")));
			this.cbxRemoteAsmName.TextChanged += new System.EventHandler(this.cbxRemoteAsmName_TextChanged);
			// 
			// lblRemoteAsmName
			// 
			this.lblRemoteAsmName.AccessibleDescription = resources.GetString("lblRemoteAsmName.AccessibleDescription");
			this.lblRemoteAsmName.AccessibleName = resources.GetString("lblRemoteAsmName.AccessibleName");
			this.lblRemoteAsmName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRemoteAsmName.Anchor")));
			this.lblRemoteAsmName.AutoSize = ((bool)(resources.GetObject("lblRemoteAsmName.AutoSize")));
			this.lblRemoteAsmName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRemoteAsmName.Dock")));
			this.lblRemoteAsmName.Enabled = ((bool)(resources.GetObject("lblRemoteAsmName.Enabled")));
			this.errorProvider1.SetError(this.lblRemoteAsmName, resources.GetString("lblRemoteAsmName.Error"));
			this.lblRemoteAsmName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblRemoteAsmName.Font = ((System.Drawing.Font)(resources.GetObject("lblRemoteAsmName.Font")));
			this.errorProvider1.SetIconAlignment(this.lblRemoteAsmName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblRemoteAsmName.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblRemoteAsmName, ((int)(resources.GetObject("lblRemoteAsmName.IconPadding"))));
			this.lblRemoteAsmName.Image = ((System.Drawing.Image)(resources.GetObject("lblRemoteAsmName.Image")));
			this.lblRemoteAsmName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRemoteAsmName.ImageAlign")));
			this.lblRemoteAsmName.ImageIndex = ((int)(resources.GetObject("lblRemoteAsmName.ImageIndex")));
			this.lblRemoteAsmName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblRemoteAsmName.ImeMode")));
			this.lblRemoteAsmName.Location = ((System.Drawing.Point)(resources.GetObject("lblRemoteAsmName.Location")));
			this.lblRemoteAsmName.Name = "lblRemoteAsmName";
			this.lblRemoteAsmName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblRemoteAsmName.RightToLeft")));
			this.lblRemoteAsmName.Size = ((System.Drawing.Size)(resources.GetObject("lblRemoteAsmName.Size")));
			this.lblRemoteAsmName.TabIndex = ((int)(resources.GetObject("lblRemoteAsmName.TabIndex")));
			this.lblRemoteAsmName.Text = resources.GetString("lblRemoteAsmName.Text");
			this.lblRemoteAsmName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRemoteAsmName.TextAlign")));
			this.lblRemoteAsmName.Visible = ((bool)(resources.GetObject("lblRemoteAsmName.Visible")));
			// 
			// chkHostedByIIS
			// 
			this.chkHostedByIIS.AccessibleDescription = resources.GetString("chkHostedByIIS.AccessibleDescription");
			this.chkHostedByIIS.AccessibleName = resources.GetString("chkHostedByIIS.AccessibleName");
			this.chkHostedByIIS.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkHostedByIIS.Anchor")));
			this.chkHostedByIIS.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkHostedByIIS.Appearance")));
			this.chkHostedByIIS.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkHostedByIIS.BackgroundImage")));
			this.chkHostedByIIS.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkHostedByIIS.CheckAlign")));
			this.chkHostedByIIS.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkHostedByIIS.Dock")));
			this.chkHostedByIIS.Enabled = ((bool)(resources.GetObject("chkHostedByIIS.Enabled")));
			this.errorProvider1.SetError(this.chkHostedByIIS, resources.GetString("chkHostedByIIS.Error"));
			this.chkHostedByIIS.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkHostedByIIS.FlatStyle")));
			this.chkHostedByIIS.Font = ((System.Drawing.Font)(resources.GetObject("chkHostedByIIS.Font")));
			this.errorProvider1.SetIconAlignment(this.chkHostedByIIS, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("chkHostedByIIS.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.chkHostedByIIS, ((int)(resources.GetObject("chkHostedByIIS.IconPadding"))));
			this.chkHostedByIIS.Image = ((System.Drawing.Image)(resources.GetObject("chkHostedByIIS.Image")));
			this.chkHostedByIIS.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkHostedByIIS.ImageAlign")));
			this.chkHostedByIIS.ImageIndex = ((int)(resources.GetObject("chkHostedByIIS.ImageIndex")));
			this.chkHostedByIIS.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkHostedByIIS.ImeMode")));
			this.chkHostedByIIS.Location = ((System.Drawing.Point)(resources.GetObject("chkHostedByIIS.Location")));
			this.chkHostedByIIS.Name = "chkHostedByIIS";
			this.chkHostedByIIS.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkHostedByIIS.RightToLeft")));
			this.chkHostedByIIS.Size = ((System.Drawing.Size)(resources.GetObject("chkHostedByIIS.Size")));
			this.chkHostedByIIS.TabIndex = ((int)(resources.GetObject("chkHostedByIIS.TabIndex")));
			this.chkHostedByIIS.Text = resources.GetString("chkHostedByIIS.Text");
			this.chkHostedByIIS.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkHostedByIIS.TextAlign")));
			this.chkHostedByIIS.Visible = ((bool)(resources.GetObject("chkHostedByIIS.Visible")));
			this.chkHostedByIIS.CheckedChanged += new System.EventHandler(this.chkHostedByIIS_CheckedChanged);
			// 
			// lblRemotePreview
			// 
			this.lblRemotePreview.AccessibleDescription = resources.GetString("lblRemotePreview.AccessibleDescription");
			this.lblRemotePreview.AccessibleName = resources.GetString("lblRemotePreview.AccessibleName");
			this.lblRemotePreview.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRemotePreview.Anchor")));
			this.lblRemotePreview.AutoSize = ((bool)(resources.GetObject("lblRemotePreview.AutoSize")));
			this.lblRemotePreview.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRemotePreview.Dock")));
			this.lblRemotePreview.Enabled = ((bool)(resources.GetObject("lblRemotePreview.Enabled")));
			this.errorProvider1.SetError(this.lblRemotePreview, resources.GetString("lblRemotePreview.Error"));
			this.lblRemotePreview.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblRemotePreview.Font = ((System.Drawing.Font)(resources.GetObject("lblRemotePreview.Font")));
			this.errorProvider1.SetIconAlignment(this.lblRemotePreview, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblRemotePreview.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblRemotePreview, ((int)(resources.GetObject("lblRemotePreview.IconPadding"))));
			this.lblRemotePreview.Image = ((System.Drawing.Image)(resources.GetObject("lblRemotePreview.Image")));
			this.lblRemotePreview.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRemotePreview.ImageAlign")));
			this.lblRemotePreview.ImageIndex = ((int)(resources.GetObject("lblRemotePreview.ImageIndex")));
			this.lblRemotePreview.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblRemotePreview.ImeMode")));
			this.lblRemotePreview.Location = ((System.Drawing.Point)(resources.GetObject("lblRemotePreview.Location")));
			this.lblRemotePreview.Name = "lblRemotePreview";
			this.lblRemotePreview.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblRemotePreview.RightToLeft")));
			this.lblRemotePreview.Size = ((System.Drawing.Size)(resources.GetObject("lblRemotePreview.Size")));
			this.lblRemotePreview.TabIndex = ((int)(resources.GetObject("lblRemotePreview.TabIndex")));
			this.lblRemotePreview.Text = resources.GetString("lblRemotePreview.Text");
			this.lblRemotePreview.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRemotePreview.TextAlign")));
			this.lblRemotePreview.Visible = ((bool)(resources.GetObject("lblRemotePreview.Visible")));
			// 
			// lblIISDir
			// 
			this.lblIISDir.AccessibleDescription = resources.GetString("lblIISDir.AccessibleDescription");
			this.lblIISDir.AccessibleName = resources.GetString("lblIISDir.AccessibleName");
			this.lblIISDir.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblIISDir.Anchor")));
			this.lblIISDir.AutoSize = ((bool)(resources.GetObject("lblIISDir.AutoSize")));
			this.lblIISDir.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblIISDir.Dock")));
			this.lblIISDir.Enabled = ((bool)(resources.GetObject("lblIISDir.Enabled")));
			this.errorProvider1.SetError(this.lblIISDir, resources.GetString("lblIISDir.Error"));
			this.lblIISDir.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblIISDir.Font = ((System.Drawing.Font)(resources.GetObject("lblIISDir.Font")));
			this.errorProvider1.SetIconAlignment(this.lblIISDir, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblIISDir.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblIISDir, ((int)(resources.GetObject("lblIISDir.IconPadding"))));
			this.lblIISDir.Image = ((System.Drawing.Image)(resources.GetObject("lblIISDir.Image")));
			this.lblIISDir.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblIISDir.ImageAlign")));
			this.lblIISDir.ImageIndex = ((int)(resources.GetObject("lblIISDir.ImageIndex")));
			this.lblIISDir.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblIISDir.ImeMode")));
			this.lblIISDir.Location = ((System.Drawing.Point)(resources.GetObject("lblIISDir.Location")));
			this.lblIISDir.Name = "lblIISDir";
			this.lblIISDir.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblIISDir.RightToLeft")));
			this.lblIISDir.Size = ((System.Drawing.Size)(resources.GetObject("lblIISDir.Size")));
			this.lblIISDir.TabIndex = ((int)(resources.GetObject("lblIISDir.TabIndex")));
			this.lblIISDir.Text = resources.GetString("lblIISDir.Text");
			this.lblIISDir.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblIISDir.TextAlign")));
			this.lblIISDir.Visible = ((bool)(resources.GetObject("lblIISDir.Visible")));
			// 
			// spnRemotePort
			// 
			this.spnRemotePort.AccessibleDescription = resources.GetString("spnRemotePort.AccessibleDescription");
			this.spnRemotePort.AccessibleName = resources.GetString("spnRemotePort.AccessibleName");
			this.spnRemotePort.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("spnRemotePort.Anchor")));
			this.spnRemotePort.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("spnRemotePort.Dock")));
			this.spnRemotePort.Enabled = ((bool)(resources.GetObject("spnRemotePort.Enabled")));
			this.errorProvider1.SetError(this.spnRemotePort, resources.GetString("spnRemotePort.Error"));
			this.spnRemotePort.Font = ((System.Drawing.Font)(resources.GetObject("spnRemotePort.Font")));
			this.errorProvider1.SetIconAlignment(this.spnRemotePort, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("spnRemotePort.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.spnRemotePort, ((int)(resources.GetObject("spnRemotePort.IconPadding"))));
			this.spnRemotePort.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("spnRemotePort.ImeMode")));
			this.spnRemotePort.Location = ((System.Drawing.Point)(resources.GetObject("spnRemotePort.Location")));
			this.spnRemotePort.Maximum = new decimal(new int[] {
																   65535,
																   0,
																   0,
																   0});
			this.spnRemotePort.Minimum = new decimal(new int[] {
																   1,
																   0,
																   0,
																   0});
			this.spnRemotePort.Name = "spnRemotePort";
			this.spnRemotePort.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("spnRemotePort.RightToLeft")));
			this.spnRemotePort.Size = ((System.Drawing.Size)(resources.GetObject("spnRemotePort.Size")));
			this.spnRemotePort.TabIndex = ((int)(resources.GetObject("spnRemotePort.TabIndex")));
			this.spnRemotePort.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("spnRemotePort.TextAlign")));
			this.spnRemotePort.ThousandsSeparator = ((bool)(resources.GetObject("spnRemotePort.ThousandsSeparator")));
			this.spnRemotePort.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("spnRemotePort.UpDownAlign")));
			this.spnRemotePort.Value = new decimal(new int[] {
																 80,
																 0,
																 0,
																 0});
			this.spnRemotePort.Visible = ((bool)(resources.GetObject("spnRemotePort.Visible")));
			this.spnRemotePort.ValueChanged += new System.EventHandler(this.spnRemotePort_ValueChanged);
			// 
			// lblRemotePort
			// 
			this.lblRemotePort.AccessibleDescription = resources.GetString("lblRemotePort.AccessibleDescription");
			this.lblRemotePort.AccessibleName = resources.GetString("lblRemotePort.AccessibleName");
			this.lblRemotePort.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRemotePort.Anchor")));
			this.lblRemotePort.AutoSize = ((bool)(resources.GetObject("lblRemotePort.AutoSize")));
			this.lblRemotePort.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRemotePort.Dock")));
			this.lblRemotePort.Enabled = ((bool)(resources.GetObject("lblRemotePort.Enabled")));
			this.errorProvider1.SetError(this.lblRemotePort, resources.GetString("lblRemotePort.Error"));
			this.lblRemotePort.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblRemotePort.Font = ((System.Drawing.Font)(resources.GetObject("lblRemotePort.Font")));
			this.errorProvider1.SetIconAlignment(this.lblRemotePort, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblRemotePort.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblRemotePort, ((int)(resources.GetObject("lblRemotePort.IconPadding"))));
			this.lblRemotePort.Image = ((System.Drawing.Image)(resources.GetObject("lblRemotePort.Image")));
			this.lblRemotePort.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRemotePort.ImageAlign")));
			this.lblRemotePort.ImageIndex = ((int)(resources.GetObject("lblRemotePort.ImageIndex")));
			this.lblRemotePort.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblRemotePort.ImeMode")));
			this.lblRemotePort.Location = ((System.Drawing.Point)(resources.GetObject("lblRemotePort.Location")));
			this.lblRemotePort.Name = "lblRemotePort";
			this.lblRemotePort.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblRemotePort.RightToLeft")));
			this.lblRemotePort.Size = ((System.Drawing.Size)(resources.GetObject("lblRemotePort.Size")));
			this.lblRemotePort.TabIndex = ((int)(resources.GetObject("lblRemotePort.TabIndex")));
			this.lblRemotePort.Text = resources.GetString("lblRemotePort.Text");
			this.lblRemotePort.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRemotePort.TextAlign")));
			this.lblRemotePort.Visible = ((bool)(resources.GetObject("lblRemotePort.Visible")));
			// 
			// cbxRemoteProtocol
			// 
			this.cbxRemoteProtocol.AccessibleDescription = resources.GetString("cbxRemoteProtocol.AccessibleDescription");
			this.cbxRemoteProtocol.AccessibleName = resources.GetString("cbxRemoteProtocol.AccessibleName");
			this.cbxRemoteProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbxRemoteProtocol.Anchor")));
			this.cbxRemoteProtocol.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbxRemoteProtocol.BackgroundImage")));
			this.cbxRemoteProtocol.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbxRemoteProtocol.Dock")));
			this.cbxRemoteProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxRemoteProtocol.Enabled = ((bool)(resources.GetObject("cbxRemoteProtocol.Enabled")));
			this.errorProvider1.SetError(this.cbxRemoteProtocol, resources.GetString("cbxRemoteProtocol.Error"));
			this.cbxRemoteProtocol.Font = ((System.Drawing.Font)(resources.GetObject("cbxRemoteProtocol.Font")));
			this.errorProvider1.SetIconAlignment(this.cbxRemoteProtocol, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cbxRemoteProtocol.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.cbxRemoteProtocol, ((int)(resources.GetObject("cbxRemoteProtocol.IconPadding"))));
			this.cbxRemoteProtocol.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbxRemoteProtocol.ImeMode")));
			this.cbxRemoteProtocol.IntegralHeight = ((bool)(resources.GetObject("cbxRemoteProtocol.IntegralHeight")));
			this.cbxRemoteProtocol.ItemHeight = ((int)(resources.GetObject("cbxRemoteProtocol.ItemHeight")));
			this.cbxRemoteProtocol.Items.AddRange(new object[] {
																   resources.GetString("cbxRemoteProtocol.Items"),
																   resources.GetString("cbxRemoteProtocol.Items1"),
																   resources.GetString("cbxRemoteProtocol.Items2")});
			this.cbxRemoteProtocol.Location = ((System.Drawing.Point)(resources.GetObject("cbxRemoteProtocol.Location")));
			this.cbxRemoteProtocol.MaxDropDownItems = ((int)(resources.GetObject("cbxRemoteProtocol.MaxDropDownItems")));
			this.cbxRemoteProtocol.MaxLength = ((int)(resources.GetObject("cbxRemoteProtocol.MaxLength")));
			this.cbxRemoteProtocol.Name = "cbxRemoteProtocol";
			this.cbxRemoteProtocol.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbxRemoteProtocol.RightToLeft")));
			this.cbxRemoteProtocol.Size = ((System.Drawing.Size)(resources.GetObject("cbxRemoteProtocol.Size")));
			this.cbxRemoteProtocol.TabIndex = ((int)(resources.GetObject("cbxRemoteProtocol.TabIndex")));
			this.cbxRemoteProtocol.Text = resources.GetString("cbxRemoteProtocol.Text");
			this.cbxRemoteProtocol.Visible = ((bool)(resources.GetObject("cbxRemoteProtocol.Visible")));
			this.cbxRemoteProtocol.SelectedIndexChanged += new System.EventHandler(this.cbxRemoteProtocol_SelectedIndexChanged);
			// 
			// lblRemoteProtocol
			// 
			this.lblRemoteProtocol.AccessibleDescription = resources.GetString("lblRemoteProtocol.AccessibleDescription");
			this.lblRemoteProtocol.AccessibleName = resources.GetString("lblRemoteProtocol.AccessibleName");
			this.lblRemoteProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRemoteProtocol.Anchor")));
			this.lblRemoteProtocol.AutoSize = ((bool)(resources.GetObject("lblRemoteProtocol.AutoSize")));
			this.lblRemoteProtocol.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRemoteProtocol.Dock")));
			this.lblRemoteProtocol.Enabled = ((bool)(resources.GetObject("lblRemoteProtocol.Enabled")));
			this.errorProvider1.SetError(this.lblRemoteProtocol, resources.GetString("lblRemoteProtocol.Error"));
			this.lblRemoteProtocol.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblRemoteProtocol.Font = ((System.Drawing.Font)(resources.GetObject("lblRemoteProtocol.Font")));
			this.errorProvider1.SetIconAlignment(this.lblRemoteProtocol, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblRemoteProtocol.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblRemoteProtocol, ((int)(resources.GetObject("lblRemoteProtocol.IconPadding"))));
			this.lblRemoteProtocol.Image = ((System.Drawing.Image)(resources.GetObject("lblRemoteProtocol.Image")));
			this.lblRemoteProtocol.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRemoteProtocol.ImageAlign")));
			this.lblRemoteProtocol.ImageIndex = ((int)(resources.GetObject("lblRemoteProtocol.ImageIndex")));
			this.lblRemoteProtocol.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblRemoteProtocol.ImeMode")));
			this.lblRemoteProtocol.Location = ((System.Drawing.Point)(resources.GetObject("lblRemoteProtocol.Location")));
			this.lblRemoteProtocol.Name = "lblRemoteProtocol";
			this.lblRemoteProtocol.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblRemoteProtocol.RightToLeft")));
			this.lblRemoteProtocol.Size = ((System.Drawing.Size)(resources.GetObject("lblRemoteProtocol.Size")));
			this.lblRemoteProtocol.TabIndex = ((int)(resources.GetObject("lblRemoteProtocol.TabIndex")));
			this.lblRemoteProtocol.Text = resources.GetString("lblRemoteProtocol.Text");
			this.lblRemoteProtocol.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRemoteProtocol.TextAlign")));
			this.lblRemoteProtocol.Visible = ((bool)(resources.GetObject("lblRemoteProtocol.Visible")));
			// 
			// lblRemoteHost
			// 
			this.lblRemoteHost.AccessibleDescription = resources.GetString("lblRemoteHost.AccessibleDescription");
			this.lblRemoteHost.AccessibleName = resources.GetString("lblRemoteHost.AccessibleName");
			this.lblRemoteHost.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRemoteHost.Anchor")));
			this.lblRemoteHost.AutoSize = ((bool)(resources.GetObject("lblRemoteHost.AutoSize")));
			this.lblRemoteHost.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRemoteHost.Dock")));
			this.lblRemoteHost.Enabled = ((bool)(resources.GetObject("lblRemoteHost.Enabled")));
			this.errorProvider1.SetError(this.lblRemoteHost, resources.GetString("lblRemoteHost.Error"));
			this.lblRemoteHost.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblRemoteHost.Font = ((System.Drawing.Font)(resources.GetObject("lblRemoteHost.Font")));
			this.errorProvider1.SetIconAlignment(this.lblRemoteHost, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("lblRemoteHost.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.lblRemoteHost, ((int)(resources.GetObject("lblRemoteHost.IconPadding"))));
			this.lblRemoteHost.Image = ((System.Drawing.Image)(resources.GetObject("lblRemoteHost.Image")));
			this.lblRemoteHost.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRemoteHost.ImageAlign")));
			this.lblRemoteHost.ImageIndex = ((int)(resources.GetObject("lblRemoteHost.ImageIndex")));
			this.lblRemoteHost.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblRemoteHost.ImeMode")));
			this.lblRemoteHost.Location = ((System.Drawing.Point)(resources.GetObject("lblRemoteHost.Location")));
			this.lblRemoteHost.Name = "lblRemoteHost";
			this.lblRemoteHost.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblRemoteHost.RightToLeft")));
			this.lblRemoteHost.Size = ((System.Drawing.Size)(resources.GetObject("lblRemoteHost.Size")));
			this.lblRemoteHost.TabIndex = ((int)(resources.GetObject("lblRemoteHost.TabIndex")));
			this.lblRemoteHost.Text = resources.GetString("lblRemoteHost.Text");
			this.lblRemoteHost.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRemoteHost.TextAlign")));
			this.lblRemoteHost.Visible = ((bool)(resources.GetObject("lblRemoteHost.Visible")));
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			this.errorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider1.Icon")));
			// 
			// ctlRemoteProviderProps
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.edtRemoteLabel);
			this.Controls.Add(this.edtIISDir);
			this.Controls.Add(this.edtRemoteHost);
			this.Controls.Add(this.lblRemoteLabel);
			this.Controls.Add(this.btnRemoteAutodiscover);
			this.Controls.Add(this.cbxRemoteClassName);
			this.Controls.Add(this.lblRemoteClassName);
			this.Controls.Add(this.cbxRemoteAsmName);
			this.Controls.Add(this.lblRemoteAsmName);
			this.Controls.Add(this.chkHostedByIIS);
			this.Controls.Add(this.lblRemotePreview);
			this.Controls.Add(this.lblIISDir);
			this.Controls.Add(this.spnRemotePort);
			this.Controls.Add(this.lblRemotePort);
			this.Controls.Add(this.cbxRemoteProtocol);
			this.Controls.Add(this.lblRemoteProtocol);
			this.Controls.Add(this.lblRemoteHost);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.errorProvider1.SetError(this, resources.GetString("$this.Error"));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.errorProvider1.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ctlRemoteProviderProps";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.ctlRemoteProviderProps_Load);
			((System.ComponentModel.ISupportInitialize)(this.spnRemotePort)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Private data members

		//
		// We store the current provider to save it back
		//
		private UserConfig.DataProviderRecord provider = null;

		//
		// Set once the controls have been filled from the provider
		//
		private bool isInitialized = false;

		//
		// Remote data set login info
		//
		private string origRemoteLogin = String.Empty;
		/// <summary>
		/// Credentials as read from the provider record. IsModified compares the working copies
		/// against these.
		/// </summary>
		private string origRemoteDomain = String.Empty;
		private string origRemotePassword = String.Empty;
		private bool origRemoteRememberPassword = false;
		//
		private System.String remoteLogin = String.Empty;
		/// <summary>
		/// Working credentials, replaced only by a successful login in btnRemoteAutodiscover_Click
		/// and written back by AcceptChanges.
		/// </summary>
		private System.String remoteDomain = String.Empty;
		private System.String remotePassword = String.Empty;
		private bool remoteRememberPassword = false;
		//
		private System.Net.NetworkCredential credentialsUsed = null;

		#endregion

		#region Properties block

		//
		// Common infon about related remote database
		//
		public string RemoteLabel { get { return edtRemoteLabel.Text; } }
		/// <summary>
		/// The value is trimmed, so a host of only spaces counts as empty for CheckControls,
		/// IsValid and ShowValidationError.
		/// </summary>
		public string RemoteHost { get { return edtRemoteHost.Text.Trim(); } }
		/// <summary>
		/// Returns an empty string when no protocol is selected; IsValid uses that empty value to
		/// reject saving.
		/// </summary>
		public string RemoteProtocol { get { return ((cbxRemoteProtocol.SelectedItem == null) ? string.Empty : cbxRemoteProtocol.SelectedItem.ToString()); } }
		/// <summary>
		/// The spinner holds a decimal, and converting it is exact because its range is whole
		/// numbers from 1 to 65535.
		/// </summary>
		public int RemotePort { get { return Convert.ToInt32(spnRemotePort.Value); } }
		public string RemoteAsmName { get { return cbxRemoteAsmName.Text.Trim(); } }
		public string RemoteClassName { get { return cbxRemoteClassName.Text.Trim(); } }
		/// <summary>
		/// When the box is unchecked, any text left in the directory field is neither saved nor
		/// part of the URL.
		/// </summary>
		public string RemoteIISDir { get { return chkHostedByIIS.Checked ? edtIISDir.Text.Trim() : string.Empty; } }

		public bool IsHostedByIIS { get { return chkHostedByIIS.Checked; } }

		/// <summary>
		/// Built fresh from the current control values on each read, so it is always in step with
		/// the form.
		/// </summary>
		public string RemoteObjectURL { get { return MiscFunc.FormatURI(RemoteProtocol, RemoteHost, RemotePort, RemoteIISDir); } }

		#endregion

		#region Routine that manages enable/disable control states

		//
		// This routine enables/disables controls depending on the relevant checkboxes state
		//
		private void CheckControls() {
			// Discovery needs a selected protocol, a host and a port. The assembly and class
			// fields do not affect it.
			btnRemoteAutodiscover.Enabled = (cbxRemoteProtocol.SelectedIndex > -1) && (RemoteHost.Length > 0) && (RemotePort > 0);
			// The IIS directory label and box follow the checkbox, and appearance settings are
			// reapplied each time the box is enabled.
			lblIISDir.Enabled = IsHostedByIIS;
			edtIISDir.Enabled = lblIISDir.Enabled;
			if (edtIISDir.Enabled) {
				UserConfig.AppearanceSettings.ApplyAppearance(edtIISDir);
			}
		}

		#endregion

		#region Initialization routine

		//
		// Initializes the controls with the data from provider
		//
		private void SetProviderRecord(UserConfig.DataProviderRecord provider) {
			// With a null record the controls keep the values set by InitializeComponent.
			if (provider != null) {
				edtRemoteLabel.Text = provider.RemoteLabel;
				// A stored protocol that is not among the list items falls back to the first item.
				// This means the list must never be empty when this runs.
				if (cbxRemoteProtocol.Items.Contains(provider.RemoteProtocol)) {
					cbxRemoteProtocol.SelectedItem = provider.RemoteProtocol;
				} else {
					cbxRemoteProtocol.SelectedIndex = 0;
				}
				edtRemoteHost.Text = provider.RemoteHost;
				// NumericUpDown rejects values outside its range of 1 to 65535, so a stored port
				// of 0 throws here.
				spnRemotePort.Value = provider.RemotePort;
				cbxRemoteAsmName.Text = provider.AsmName;
				cbxRemoteClassName.Text = provider.ClassName;
				// There is no separate stored flag for IIS hosting. It is inferred from a
				// non-empty directory, so an empty directory always loads unchecked.
				chkHostedByIIS.Checked = provider.RemoteIISDir.Length > 0;
				// The directory text is loaded even when it is empty, which clears any earlier
				// text on a reload.
				edtIISDir.Text = provider.RemoteIISDir;
				//
				// Get the current set of credentials
				provider.GetCredentials(out origRemoteLogin, out origRemoteDomain, out origRemotePassword, out origRemoteRememberPassword);
				// The remote data set login info is a common property so we use the original values instead
				remoteLogin = origRemoteLogin;
				// The credentials are read again here, so a RejectChanges also discards
				// credentials obtained through autodiscovery.
				remoteDomain = origRemoteDomain;
				remotePassword = origRemotePassword;
			    remoteRememberPassword = origRemoteRememberPassword;
			}
		}

		#endregion

		#region IOptionsControl implementation

		//
		// Save the changes to the provider
		//
		public bool AcceptChanges() {
			// With a null record nothing is written, but the method still returns true.
			if (provider != null) {
				provider.RemoteLabel = RemoteLabel;
				provider.RemoteProtocol = RemoteProtocol;
				provider.RemoteHost = RemoteHost;
				provider.RemotePort = RemotePort;
				provider.AsmName = RemoteAsmName;
				provider.ClassName = RemoteClassName;
				// Saving with the IIS box unchecked stores an empty directory, so the next load
				// shows the box unchecked.
				provider.RemoteIISDir = RemoteIISDir;
				//
				// The remote data set login info is a common property so this set will actually update the common provider
				provider.SetCredentials(remoteLogin, remoteDomain, remotePassword, remoteRememberPassword);
			}
			// Saving always reports success. Validation is expected to happen beforehand through
			// IsValid.
			return true;
		}

		//
		// Revert the changes to the provider
		//
		public void RejectChanges() {
			// Reloads controls and credentials from the unchanged record. The change handlers fire
			// again while isInitialized stays true.
			SetProviderRecord(provider);
		}

		//
		// Check whether the controls have stuff modified
		//
		public bool IsModified { get {
			//
			return isInitialized && (provider != null) && (
				(provider.RemoteLabel != RemoteLabel) ||
				(provider.RemoteProtocol != RemoteProtocol) ||
				(provider.RemoteHost != RemoteHost) ||
				(provider.RemotePort != RemotePort) ||
				(provider.AsmName != RemoteAsmName) ||
				(provider.ClassName != RemoteClassName) ||
				(provider.RemoteIISDir != RemoteIISDir) || 
				(origRemoteLogin != remoteLogin) ||
				(origRemoteDomain != remoteDomain) ||
				(origRemotePassword != remotePassword) || 
			    (origRemoteRememberPassword != remoteRememberPassword)
				);
		} }

		#endregion

		#region Event handlers for controls on the page

		//
		// Initializes the controls during the first time load
		//
		private void ctlRemoteProviderProps_Load(object sender, System.EventArgs e) {
			// Setting the controls fires their change handlers. isInitialized is set only
			// afterwards, so IsModified stays false while loading.
			SetProviderRecord(provider);
			isInitialized = true;
		}

		//
		// Control state management event handlers
		//
		private void cbxRemoteProtocol_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Protocol, host, port and the IIS checkbox all feed the URL, so their handlers
			// refresh the enabled states and then the preview.
			CheckControls();
			RefreshURLPreview();
		}

		private void edtRemoteHost_TextChanged(object sender, System.EventArgs e) {
			CheckControls();
			RefreshURLPreview();
		}

		private void spnRemotePort_ValueChanged(object sender, System.EventArgs e) {
			CheckControls();
			RefreshURLPreview();
		}

		/// <summary>
		/// The assembly and class names are not part of the URL, so only the enabled states are
		/// refreshed.
		/// </summary>
		private void cbxRemoteAsmName_TextChanged(object sender, System.EventArgs e) {
			CheckControls();
		}

		private void cbxRemoteClassName_TextChanged(object sender, System.EventArgs e) {
			CheckControls();
		}

		//
		// Refreshes the URL preview
		//
		private void RefreshURLPreview() {
			// Formatting can fail on incomplete input while the user is typing. In that case the
			// preview keeps its previous text.
			try {
				lblRemotePreview.Text = RemoteObjectURL;
			} catch(Exception) {
				//
				// Ignore
				//
			}
		}

		//
		// Try autodiscovering remote database providers
		//
		private void btnRemoteAutodiscover_Click(object sender, System.EventArgs e) {
			//
			DataProviderAutodiscover autodisc = RemotingRoutines.GetAutodiscoverObject(RemoteProtocol, RemoteHost, RemotePort, RemoteIISDir);
			//
			Cursor = Cursors.WaitCursor;
			// GetAutodiscoverObject runs before this try. Only the query and the work that follows
			// it are covered by the error message and the cursor reset.
			try {
				//
				// Reset this
				//
				credentialsUsed = null;
				//
				try {
					// remProvs stays null when the first query throws a WebException and no later
					// login succeeds.
					Hashtable remProvs = null;
					try {
						// Reading this property makes the remote call that returns the table of
						// available providers.
						remProvs = autodisc.AvailableRemoteDataProviders;
					} catch (System.Net.WebException wee) {
						// The login prompt is offered only for a remoting proxy that got an
						// unauthorized web response. Any other WebException leaves remProvs null
						// and falls through to the "nothing found" branch.
						if (RemotingRoutines.IsRemoteObject(autodisc) && MiscFunc.IsWebUnauthorizedException(wee)) {
							//
							// Try extracting channel sink properties
							//
							System.Collections.IDictionary props = System.Runtime.Remoting.Channels.ChannelServices.GetChannelSinkProperties(autodisc);
							//
							// Must talk to the user, show the remote login form
							//
							using (frmRemoteServerLogin frmRSL = new frmRemoteServerLogin()) {
								//
								UserConfig.AppearanceSettings.ApplyAppearance(frmRSL);
								//
								// Set the already saved credentials
								//
								frmRSL.Login = remoteLogin;
								// The dialog is prefilled with the working credentials, which may
								// come from an earlier successful login in this session.
								frmRSL.Domain = remoteDomain;
								frmRSL.Password = remotePassword;
								frmRSL.RememberPassword = remoteRememberPassword;
								//
								while (frmRSL.ShowDialog(this) == DialogResult.OK) {
									//
									// Create new credentials and re-try with them
									//
									System.Net.NetworkCredential newCr = new System.Net.NetworkCredential(frmRSL.Login, frmRSL.Password, frmRSL.Domain);
									// Putting the credentials on the proxy's channel sink makes
									// the retry below authenticate with them. The proxy object
									// itself is reused, not recreated.
									props["credentials"] = newCr;
									//
									try {
										// Each OK in the dialog retries the query with the entered
										// credentials. Cancel ends the loop and leaves remProvs
										// null.
										remProvs = autodisc.AvailableRemoteDataProviders;
									} catch (System.Net.WebException wee1) {
										// A failed retry shows the error, clears the password in
										// the dialog, and loops back to show the dialog again.
										DiskCatalogue.Common.MiscFunc.ShowError(
											this, 
											UserConfig.Resources.GetString("messages.RemoteDiscoverFailedText") + 
											MiscFunc.FormatURI(RemoteProtocol, RemoteHost, RemotePort, RemoteIISDir) + Environment.NewLine + Environment.NewLine + wee1.Message,
											UserConfig.Resources.GetString("messages.RemoteDiscoverFailedCaption"),
											false
											);
										//
										frmRSL.Password = string.Empty;
										//
										continue;
									}
									//
									// Success, remember the credentials locally so we can save them later
									//
									remoteLogin = frmRSL.Login;
									// The working credentials change only on success. The
									// originals stay the same, so IsModified becomes true whenever
									// the new ones differ.
									remoteDomain = frmRSL.Domain;
									remotePassword = frmRSL.Password;
									remoteRememberPassword = frmRSL.RememberPassword;
									credentialsUsed = newCr;
									//
									break;
								}
							}
						}
					}
					//
					if (remProvs == null || remProvs.Count == 0) {
						//
						// we didn't find anything
						//
						HelpNavigator hnSaved = HelpNavigator.Topic;
						// The help topic is swapped only while the message box is shown. The
						// finally block restores the saved topic even if showing the message
						// throws.
						string helpTopicSaved = null;
						// Saves the current help settings so the finally block below can put them
						// back.
						UserConfig.GetHelpParamsFor(this, out hnSaved, out helpTopicSaved);
						UserConfig.EnableHelpFor(this, HelpNavigator.Topic, "/Errors/NoDataProviderFoundAt.htm");
						try {
							//
							DiskCatalogue.Common.MiscFunc.ShowInfo(
								this,
								String.Format(UserConfig.Resources.GetString("messages.NoDataProvidersFoundAt"), RemoteObjectURL),
								UserConfig.Resources.GetString("messages.Information"),
								true
								);
						} finally {
							UserConfig.EnableHelpFor(this, hnSaved, helpTopicSaved);
						}
					}
					else {
						//
						cbxRemoteAsmName.Items.Clear();
						// Both lists are emptied first, so running discovery again replaces the
						// earlier results instead of appending to them.
						cbxRemoteClassName.Items.Clear();
						//
						Graphics grfx = Graphics.FromHwnd(cbxRemoteClassName.Handle);
						try {
							//
							int maxAsmWidth = cbxRemoteAsmName.Width;
							// The widths start at the current box widths, so the drop-down is
							// never narrower than the box itself.
							int maxClassWidth = cbxRemoteClassName.Width;
							//
							foreach (Type t in remProvs.Keys) {
								//
								cbxRemoteAsmName.Items.Add(remProvs[t].ToString());
								// Keys are types that fill the class list, and values fill the
								// assembly list. Both lists are appended in the same loop, so
								// index i in each comes from the same table entry.
								SizeF sizeA = grfx.MeasureString(remProvs[t].ToString(), cbxRemoteAsmName.Font);
								if (sizeA.Width > maxAsmWidth) {
									// Convert.ToInt32 rounds the measured float to the nearest
									// integer, so an entry measuring 173.6 counts as 174.
									maxAsmWidth = Convert.ToInt32(sizeA.Width);
								}
								//
								cbxRemoteClassName.Items.Add(t.ToString());
								SizeF sizeC = grfx.MeasureString(t.ToString(), cbxRemoteClassName.Font);
								if (sizeC.Width > maxClassWidth) {
									maxClassWidth = Convert.ToInt32(sizeC.Width);
								}
								//
							}
							//
							cbxRemoteAsmName.DropDownWidth = maxAsmWidth + 5;
							// A 5 pixel margin is added. For example, a box 150 wide with a widest
							// class entry measuring 173.6 gets 174 + 5 = 179.
							cbxRemoteClassName.DropDownWidth = maxClassWidth + 5;
						} finally {
							// The Graphics object comes from the combo box handle and is released
							// in finally, even if measuring throws.
							grfx.Dispose();
						}
						//
						if (cbxRemoteAsmName.Items.Count > 0) {
							// Selecting the first discovered entry replaces whatever assembly and
							// class names were typed before.
							cbxRemoteAsmName.SelectedIndex = 0;
						}
						// Index 0 in both lists comes from the same table entry, so the chosen
						// assembly and class belong together.
						if (cbxRemoteClassName.Items.Count > 0) {
							cbxRemoteClassName.SelectedIndex = 0;
						}
						//
					}
					//
				} catch(System.Exception ourEx) {
					//
					// Any other exception
					//
					DiskCatalogue.Common.MiscFunc.ShowError(
						this, 
						UserConfig.Resources.GetString("messages.RemoteDiscoverFailedText") + 
						MiscFunc.FormatURI(RemoteProtocol, RemoteHost, RemotePort, RemoteIISDir) + Environment.NewLine + Environment.NewLine + ourEx.Message,
						UserConfig.Resources.GetString("messages.RemoteDiscoverFailedCaption"),
						false
						);
					//
				}
			} finally {
				// The cursor is restored in finally, so it resets even when discovery throws.
				Cursor = Cursors.Default;
			}
		}

		//
		// Check related controls
		//
		private void chkHostedByIIS_CheckedChanged(object sender, System.EventArgs e) {
			// The IIS directory is part of the URL only while the box is checked, so toggling it
			// changes the preview.
			CheckControls();
			RefreshURLPreview();
		}

		#endregion

		#region Validation
		//
		// Checks whether the control can be saved
		//
		public bool IsValid { get {
			//
			return !isInitialized || (
				(RemoteProtocol.Length > 0) &&
				(RemoteHost.Length > 0) &&
				(RemotePort > 0) &&
				(RemoteAsmName.Length > 0) &&
				(RemoteClassName.Length > 0) 
				);
		} }

		/// <summary>
		/// Sets or clears the error icon on every checked field, then focuses the first failing one
		/// in the order protocol, host, port, assembly, class. The IIS directory is not checked.
		/// </summary>
		public void ShowValidationError() {
			//
			// Test host name
			//
			bool isHostOK = RemoteHost.Length > 0;
			// Clearing with String.Empty removes an icon left over from an earlier failed attempt.
			errorProvider1.SetError(edtRemoteHost, isHostOK ? String.Empty : UserConfig.Resources.GetString("messages.SpecifyHostName"));
			//
			// Test port number
			//
			bool isPortOK = RemotePort > 0;
			errorProvider1.SetError(spnRemotePort, isPortOK ? String.Empty : UserConfig.Resources.GetString("messages.SpecifyRemotePort"));
			//
			// Test assembly name
			//
			bool isAssemblyOK = RemoteAsmName.Length > 0;
			errorProvider1.SetError(cbxRemoteAsmName, isAssemblyOK ? String.Empty : UserConfig.Resources.GetString("messages.SpecifyRemoteAsm"));
			//
			// Test class name
			//
			bool isClassOK = RemoteClassName.Length > 0;
			errorProvider1.SetError(cbxRemoteClassName, isClassOK ? String.Empty : UserConfig.Resources.GetString("messages.SpecifyRemoteClass"));
			//
			// Test host protocol
			//
			bool isProtoOK = RemoteProtocol.Length > 0;
			errorProvider1.SetError(cbxRemoteProtocol, isProtoOK ? String.Empty : UserConfig.Resources.GetString("messages.SpecifyRemoteProto"));
			//
			if (!isProtoOK) {
				// Only one control gets focus, even when several fields fail.
				cbxRemoteProtocol.Focus();
			} else if (!isHostOK) {
				edtRemoteHost.Focus();
			} else if (!isPortOK) {
				spnRemotePort.Focus();
			} else if (!isAssemblyOK) {
				cbxRemoteAsmName.Focus();
			} else if (!isClassOK) {
				cbxRemoteClassName.Focus();
			}
		}

		#endregion

		#region Help support
		//
		// Check if help is available
		//
		public bool IsHelpAvailable { get {
			// Help counts as available only when a help keyword is registered for this control.
			return UserConfig.HelpProvider.GetHelpKeyword(this) != null;
		} }

		public bool ShowHelp() {
			// Without help nothing is shown and the method returns false.
			bool res = IsHelpAvailable;
			//
			if (res) {
				try {
					UserConfig.ShowHelp(this);
				} catch(Exception) {
					// Any exception while showing help is caught and reported as false instead of
					// being passed on.
					res = false;
				}
			}
			//
			return res;
		}
		#endregion

	} // Class

} // Namespace
