/*
 * Collects the settings of a data provider, either a class in a local library or an object on a
 * remote server, and exposes them through read-only properties once the dialog closes with OK.
 * Every input handler calls CheckControls, which enables the local or the remote group according
 * to the radio choice and enables Register only when the required values are present; the remote
 * handlers also redraw the URL preview. Local class names come from loading the chosen library
 * into the current AppDomain, and remote ones from an autodiscovery call that may prompt for a
 * login. Credentials from a successful login are kept in private fields for the caller to read
 * afterwards.
 */
using System;
using System.Drawing;
using System.Net;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.Remoting.Channels;

using DiskCatalogue.Common;

namespace DiskCatalogue
{
  /// <summary>
  /// Summary description for frmRegisterProvider.
  /// </summary>
  public class frmRegisterProvider : System.Windows.Forms.Form
  {
    private System.Windows.Forms.RadioButton rbtnLocalProvider;
    private System.Windows.Forms.Label lblLocalFileName;
    private System.Windows.Forms.TextBox edtLocalFileName;
    private System.Windows.Forms.Button btnLocalBrowse;
    private System.Windows.Forms.Label lblLocalClassName;
    private System.Windows.Forms.RadioButton rbtnRemoteProvider;
    /// <summary>
    /// RestoreDirectory puts the current directory back after browsing, which matters because
    /// relative file names are resolved with Path.GetFullPath against that directory.
    /// </summary>
    private System.Windows.Forms.OpenFileDialog dlgOpenFile;
    private System.Windows.Forms.Label lblRemoteHost;
    private System.Windows.Forms.TextBox edtRemoteHost;
    private System.Windows.Forms.Label lblRemoteProtocol;
    /// <summary>
    /// Holds three protocol entries from resources; the Load handler selects the first so that
    /// RemoteProtocol has an item to read.
    /// </summary>
    private System.Windows.Forms.ComboBox cbxRemoteProtocol;
    private System.Windows.Forms.Label lblRemotePort;
    /// <summary>
    /// Its range is 1 to 65535 and its starting value is 80, set in InitializeComponent.
    /// </summary>
    private System.Windows.Forms.NumericUpDown spnRemotePort;
    private System.Windows.Forms.Label lblRemotePreview;
    private System.Windows.Forms.CheckBox chkHostedByIIS;
    private System.Windows.Forms.Button btnRegister;
    private System.Windows.Forms.Button btnCancel;
    /// <summary>
    /// A DropDownList, so only names that PopulateClassesCombo found can be chosen; its initial
    /// drop-down width of 350 is replaced on every load.
    /// </summary>
    private System.Windows.Forms.ComboBox cbxLocalClassName;
    private System.Windows.Forms.Label lblIISDir;
    private System.Windows.Forms.TextBox edtIISDir;
    /// <summary>
    /// These two combos keep the default editable style, so a typed name counts as much as one
    /// filled in by autodiscovery.
    /// </summary>
    private System.Windows.Forms.ComboBox cbxRemoteAsmName;
    private System.Windows.Forms.ComboBox cbxRemoteClassName;
    private System.Windows.Forms.Button btnRemoteAutodiscover;
    private System.Windows.Forms.Label lblRemoteAsmName;
    private System.Windows.Forms.Label lblRemoteClassName;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.PictureBox pictureBox2;
    private System.Windows.Forms.TextBox edtRemoteLabel;
    private System.Windows.Forms.Label lblRemoteLabel;
    private System.Windows.Forms.Button btnHelp;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// May be null, which is why PopulateClassesCombo checks it before logging.
    /// </summary>
    private Logger log = null;
    /// <summary>
    /// Copied from the last login that succeeded, and exposed to the caller so it can store them.
    /// </summary>
    private string remoteLogin = string.Empty;
    /// <summary>
    /// These login values are written either by a successful retry in the discovery loop or by
    /// registration when CreateRemoteDataAccessor returns credentials.
    /// </summary>
    private string remoteDomain = string.Empty;
    private string remotePassword = string.Empty;
    private bool remoteRememberPassword = false;
    /// <summary>
    /// Null until a login succeeds, and reset at the start of each discovery; it is passed by ref
    /// to CreateRemoteDataAccessor, so whatever discovery stored is handed over and may be
    /// replaced.
    /// </summary>
    private NetworkCredential credentialsUsed = null;

    /// <summary>
    /// The logger is optional; every control is created before it is stored.
    /// </summary>
    public frmRegisterProvider(Logger log)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      this.log = log;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the designer container is disposed here; the controls belong to the form and are
      // released through base.Dispose.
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
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmRegisterProvider));
      this.rbtnLocalProvider = new System.Windows.Forms.RadioButton();
      this.lblLocalFileName = new System.Windows.Forms.Label();
      this.edtLocalFileName = new System.Windows.Forms.TextBox();
      this.btnLocalBrowse = new System.Windows.Forms.Button();
      this.lblLocalClassName = new System.Windows.Forms.Label();
      this.cbxLocalClassName = new System.Windows.Forms.ComboBox();
      this.rbtnRemoteProvider = new System.Windows.Forms.RadioButton();
      this.dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
      this.lblRemoteHost = new System.Windows.Forms.Label();
      this.edtRemoteHost = new System.Windows.Forms.TextBox();
      this.lblRemoteProtocol = new System.Windows.Forms.Label();
      this.cbxRemoteProtocol = new System.Windows.Forms.ComboBox();
      this.lblRemotePort = new System.Windows.Forms.Label();
      this.spnRemotePort = new System.Windows.Forms.NumericUpDown();
      this.lblIISDir = new System.Windows.Forms.Label();
      this.edtIISDir = new System.Windows.Forms.TextBox();
      this.lblRemotePreview = new System.Windows.Forms.Label();
      this.chkHostedByIIS = new System.Windows.Forms.CheckBox();
      this.btnRegister = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.lblRemoteAsmName = new System.Windows.Forms.Label();
      this.cbxRemoteAsmName = new System.Windows.Forms.ComboBox();
      this.lblRemoteClassName = new System.Windows.Forms.Label();
      this.cbxRemoteClassName = new System.Windows.Forms.ComboBox();
      this.btnRemoteAutodiscover = new System.Windows.Forms.Button();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.pictureBox2 = new System.Windows.Forms.PictureBox();
      this.lblRemoteLabel = new System.Windows.Forms.Label();
      this.edtRemoteLabel = new System.Windows.Forms.TextBox();
      this.btnHelp = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.spnRemotePort)).BeginInit();
      this.SuspendLayout();
      // 
      // rbtnLocalProvider
      // 
      this.rbtnLocalProvider.AccessibleDescription = resources.GetString("rbtnLocalProvider.AccessibleDescription");
      this.rbtnLocalProvider.AccessibleName = resources.GetString("rbtnLocalProvider.AccessibleName");
      this.rbtnLocalProvider.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbtnLocalProvider.Anchor")));
      this.rbtnLocalProvider.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbtnLocalProvider.Appearance")));
      this.rbtnLocalProvider.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rbtnLocalProvider.BackgroundImage")));
      this.rbtnLocalProvider.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbtnLocalProvider.CheckAlign")));
      this.rbtnLocalProvider.Checked = true;
      this.rbtnLocalProvider.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbtnLocalProvider.Dock")));
      this.rbtnLocalProvider.Enabled = ((bool)(resources.GetObject("rbtnLocalProvider.Enabled")));
      this.rbtnLocalProvider.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbtnLocalProvider.FlatStyle")));
      this.rbtnLocalProvider.Font = ((System.Drawing.Font)(resources.GetObject("rbtnLocalProvider.Font")));
      this.rbtnLocalProvider.Image = ((System.Drawing.Image)(resources.GetObject("rbtnLocalProvider.Image")));
      this.rbtnLocalProvider.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbtnLocalProvider.ImageAlign")));
      this.rbtnLocalProvider.ImageIndex = ((int)(resources.GetObject("rbtnLocalProvider.ImageIndex")));
      this.rbtnLocalProvider.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbtnLocalProvider.ImeMode")));
      this.rbtnLocalProvider.Location = ((System.Drawing.Point)(resources.GetObject("rbtnLocalProvider.Location")));
      this.rbtnLocalProvider.Name = "rbtnLocalProvider";
      this.rbtnLocalProvider.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbtnLocalProvider.RightToLeft")));
      this.rbtnLocalProvider.Size = ((System.Drawing.Size)(resources.GetObject("rbtnLocalProvider.Size")));
      this.rbtnLocalProvider.TabIndex = ((int)(resources.GetObject("rbtnLocalProvider.TabIndex")));
      this.rbtnLocalProvider.TabStop = true;
      this.rbtnLocalProvider.Text = resources.GetString("rbtnLocalProvider.Text");
      this.rbtnLocalProvider.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbtnLocalProvider.TextAlign")));
      this.rbtnLocalProvider.Visible = ((bool)(resources.GetObject("rbtnLocalProvider.Visible")));
      this.rbtnLocalProvider.CheckedChanged += new System.EventHandler(this.rbtnLocalProvider_CheckedChanged);
      // 
      // lblLocalFileName
      // 
      this.lblLocalFileName.AccessibleDescription = resources.GetString("lblLocalFileName.AccessibleDescription");
      this.lblLocalFileName.AccessibleName = resources.GetString("lblLocalFileName.AccessibleName");
      this.lblLocalFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblLocalFileName.Anchor")));
      this.lblLocalFileName.AutoSize = ((bool)(resources.GetObject("lblLocalFileName.AutoSize")));
      this.lblLocalFileName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblLocalFileName.Dock")));
      this.lblLocalFileName.Enabled = ((bool)(resources.GetObject("lblLocalFileName.Enabled")));
      this.lblLocalFileName.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblLocalFileName.Font = ((System.Drawing.Font)(resources.GetObject("lblLocalFileName.Font")));
      this.lblLocalFileName.Image = ((System.Drawing.Image)(resources.GetObject("lblLocalFileName.Image")));
      this.lblLocalFileName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLocalFileName.ImageAlign")));
      this.lblLocalFileName.ImageIndex = ((int)(resources.GetObject("lblLocalFileName.ImageIndex")));
      this.lblLocalFileName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblLocalFileName.ImeMode")));
      this.lblLocalFileName.Location = ((System.Drawing.Point)(resources.GetObject("lblLocalFileName.Location")));
      this.lblLocalFileName.Name = "lblLocalFileName";
      this.lblLocalFileName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblLocalFileName.RightToLeft")));
      this.lblLocalFileName.Size = ((System.Drawing.Size)(resources.GetObject("lblLocalFileName.Size")));
      this.lblLocalFileName.TabIndex = ((int)(resources.GetObject("lblLocalFileName.TabIndex")));
      this.lblLocalFileName.Text = resources.GetString("lblLocalFileName.Text");
      this.lblLocalFileName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLocalFileName.TextAlign")));
      this.lblLocalFileName.Visible = ((bool)(resources.GetObject("lblLocalFileName.Visible")));
      // 
      // edtLocalFileName
      // 
      this.edtLocalFileName.AccessibleDescription = resources.GetString("edtLocalFileName.AccessibleDescription");
      this.edtLocalFileName.AccessibleName = resources.GetString("edtLocalFileName.AccessibleName");
      this.edtLocalFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtLocalFileName.Anchor")));
      this.edtLocalFileName.AutoSize = ((bool)(resources.GetObject("edtLocalFileName.AutoSize")));
      this.edtLocalFileName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtLocalFileName.BackgroundImage")));
      this.edtLocalFileName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtLocalFileName.Dock")));
      this.edtLocalFileName.Enabled = ((bool)(resources.GetObject("edtLocalFileName.Enabled")));
      this.edtLocalFileName.Font = ((System.Drawing.Font)(resources.GetObject("edtLocalFileName.Font")));
      this.edtLocalFileName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtLocalFileName.ImeMode")));
      this.edtLocalFileName.Location = ((System.Drawing.Point)(resources.GetObject("edtLocalFileName.Location")));
      this.edtLocalFileName.MaxLength = ((int)(resources.GetObject("edtLocalFileName.MaxLength")));
      this.edtLocalFileName.Multiline = ((bool)(resources.GetObject("edtLocalFileName.Multiline")));
      this.edtLocalFileName.Name = "edtLocalFileName";
      this.edtLocalFileName.PasswordChar = ((char)(resources.GetObject("edtLocalFileName.PasswordChar")));
      this.edtLocalFileName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtLocalFileName.RightToLeft")));
      this.edtLocalFileName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtLocalFileName.ScrollBars")));
      this.edtLocalFileName.Size = ((System.Drawing.Size)(resources.GetObject("edtLocalFileName.Size")));
      this.edtLocalFileName.TabIndex = ((int)(resources.GetObject("edtLocalFileName.TabIndex")));
      this.edtLocalFileName.Text = resources.GetString("edtLocalFileName.Text");
      this.edtLocalFileName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtLocalFileName.TextAlign")));
      this.edtLocalFileName.Visible = ((bool)(resources.GetObject("edtLocalFileName.Visible")));
      this.edtLocalFileName.WordWrap = ((bool)(resources.GetObject("edtLocalFileName.WordWrap")));
      this.edtLocalFileName.Leave += new System.EventHandler(this.edtLocalFileName_Leave);
      // 
      // btnLocalBrowse
      // 
      this.btnLocalBrowse.AccessibleDescription = resources.GetString("btnLocalBrowse.AccessibleDescription");
      this.btnLocalBrowse.AccessibleName = resources.GetString("btnLocalBrowse.AccessibleName");
      this.btnLocalBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnLocalBrowse.Anchor")));
      this.btnLocalBrowse.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLocalBrowse.BackgroundImage")));
      this.btnLocalBrowse.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnLocalBrowse.Dock")));
      this.btnLocalBrowse.Enabled = ((bool)(resources.GetObject("btnLocalBrowse.Enabled")));
      this.btnLocalBrowse.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnLocalBrowse.FlatStyle")));
      this.btnLocalBrowse.Font = ((System.Drawing.Font)(resources.GetObject("btnLocalBrowse.Font")));
      this.btnLocalBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnLocalBrowse.Image")));
      this.btnLocalBrowse.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnLocalBrowse.ImageAlign")));
      this.btnLocalBrowse.ImageIndex = ((int)(resources.GetObject("btnLocalBrowse.ImageIndex")));
      this.btnLocalBrowse.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnLocalBrowse.ImeMode")));
      this.btnLocalBrowse.Location = ((System.Drawing.Point)(resources.GetObject("btnLocalBrowse.Location")));
      this.btnLocalBrowse.Name = "btnLocalBrowse";
      this.btnLocalBrowse.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnLocalBrowse.RightToLeft")));
      this.btnLocalBrowse.Size = ((System.Drawing.Size)(resources.GetObject("btnLocalBrowse.Size")));
      this.btnLocalBrowse.TabIndex = ((int)(resources.GetObject("btnLocalBrowse.TabIndex")));
      this.btnLocalBrowse.Text = resources.GetString("btnLocalBrowse.Text");
      this.btnLocalBrowse.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnLocalBrowse.TextAlign")));
      this.btnLocalBrowse.Visible = ((bool)(resources.GetObject("btnLocalBrowse.Visible")));
      this.btnLocalBrowse.Click += new System.EventHandler(this.btnLocalBrowse_Click);
      // 
      // lblLocalClassName
      // 
      this.lblLocalClassName.AccessibleDescription = resources.GetString("lblLocalClassName.AccessibleDescription");
      this.lblLocalClassName.AccessibleName = resources.GetString("lblLocalClassName.AccessibleName");
      this.lblLocalClassName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblLocalClassName.Anchor")));
      this.lblLocalClassName.AutoSize = ((bool)(resources.GetObject("lblLocalClassName.AutoSize")));
      this.lblLocalClassName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblLocalClassName.Dock")));
      this.lblLocalClassName.Enabled = ((bool)(resources.GetObject("lblLocalClassName.Enabled")));
      this.lblLocalClassName.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblLocalClassName.Font = ((System.Drawing.Font)(resources.GetObject("lblLocalClassName.Font")));
      this.lblLocalClassName.Image = ((System.Drawing.Image)(resources.GetObject("lblLocalClassName.Image")));
      this.lblLocalClassName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLocalClassName.ImageAlign")));
      this.lblLocalClassName.ImageIndex = ((int)(resources.GetObject("lblLocalClassName.ImageIndex")));
      this.lblLocalClassName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblLocalClassName.ImeMode")));
      this.lblLocalClassName.Location = ((System.Drawing.Point)(resources.GetObject("lblLocalClassName.Location")));
      this.lblLocalClassName.Name = "lblLocalClassName";
      this.lblLocalClassName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblLocalClassName.RightToLeft")));
      this.lblLocalClassName.Size = ((System.Drawing.Size)(resources.GetObject("lblLocalClassName.Size")));
      this.lblLocalClassName.TabIndex = ((int)(resources.GetObject("lblLocalClassName.TabIndex")));
      this.lblLocalClassName.Text = resources.GetString("lblLocalClassName.Text");
      this.lblLocalClassName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLocalClassName.TextAlign")));
      this.lblLocalClassName.Visible = ((bool)(resources.GetObject("lblLocalClassName.Visible")));
      // 
      // cbxLocalClassName
      // 
      this.cbxLocalClassName.AccessibleDescription = resources.GetString("cbxLocalClassName.AccessibleDescription");
      this.cbxLocalClassName.AccessibleName = resources.GetString("cbxLocalClassName.AccessibleName");
      this.cbxLocalClassName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbxLocalClassName.Anchor")));
      this.cbxLocalClassName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbxLocalClassName.BackgroundImage")));
      this.cbxLocalClassName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbxLocalClassName.Dock")));
      this.cbxLocalClassName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxLocalClassName.DropDownWidth = 350;
      this.cbxLocalClassName.Enabled = ((bool)(resources.GetObject("cbxLocalClassName.Enabled")));
      this.cbxLocalClassName.Font = ((System.Drawing.Font)(resources.GetObject("cbxLocalClassName.Font")));
      this.cbxLocalClassName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbxLocalClassName.ImeMode")));
      this.cbxLocalClassName.IntegralHeight = ((bool)(resources.GetObject("cbxLocalClassName.IntegralHeight")));
      this.cbxLocalClassName.ItemHeight = ((int)(resources.GetObject("cbxLocalClassName.ItemHeight")));
      this.cbxLocalClassName.Location = ((System.Drawing.Point)(resources.GetObject("cbxLocalClassName.Location")));
      this.cbxLocalClassName.MaxDropDownItems = ((int)(resources.GetObject("cbxLocalClassName.MaxDropDownItems")));
      this.cbxLocalClassName.MaxLength = ((int)(resources.GetObject("cbxLocalClassName.MaxLength")));
      this.cbxLocalClassName.Name = "cbxLocalClassName";
      this.cbxLocalClassName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbxLocalClassName.RightToLeft")));
      this.cbxLocalClassName.Size = ((System.Drawing.Size)(resources.GetObject("cbxLocalClassName.Size")));
      this.cbxLocalClassName.TabIndex = ((int)(resources.GetObject("cbxLocalClassName.TabIndex")));
      this.cbxLocalClassName.Text = resources.GetString("cbxLocalClassName.Text");
      this.cbxLocalClassName.Visible = ((bool)(resources.GetObject("cbxLocalClassName.Visible")));
      this.cbxLocalClassName.SelectedIndexChanged += new System.EventHandler(this.cbxLocalClassName_SelectedIndexChanged);
      // 
      // rbtnRemoteProvider
      // 
      this.rbtnRemoteProvider.AccessibleDescription = resources.GetString("rbtnRemoteProvider.AccessibleDescription");
      this.rbtnRemoteProvider.AccessibleName = resources.GetString("rbtnRemoteProvider.AccessibleName");
      this.rbtnRemoteProvider.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbtnRemoteProvider.Anchor")));
      this.rbtnRemoteProvider.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbtnRemoteProvider.Appearance")));
      this.rbtnRemoteProvider.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rbtnRemoteProvider.BackgroundImage")));
      this.rbtnRemoteProvider.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbtnRemoteProvider.CheckAlign")));
      this.rbtnRemoteProvider.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbtnRemoteProvider.Dock")));
      this.rbtnRemoteProvider.Enabled = ((bool)(resources.GetObject("rbtnRemoteProvider.Enabled")));
      this.rbtnRemoteProvider.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbtnRemoteProvider.FlatStyle")));
      this.rbtnRemoteProvider.Font = ((System.Drawing.Font)(resources.GetObject("rbtnRemoteProvider.Font")));
      this.rbtnRemoteProvider.Image = ((System.Drawing.Image)(resources.GetObject("rbtnRemoteProvider.Image")));
      this.rbtnRemoteProvider.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbtnRemoteProvider.ImageAlign")));
      this.rbtnRemoteProvider.ImageIndex = ((int)(resources.GetObject("rbtnRemoteProvider.ImageIndex")));
      this.rbtnRemoteProvider.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbtnRemoteProvider.ImeMode")));
      this.rbtnRemoteProvider.Location = ((System.Drawing.Point)(resources.GetObject("rbtnRemoteProvider.Location")));
      this.rbtnRemoteProvider.Name = "rbtnRemoteProvider";
      this.rbtnRemoteProvider.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbtnRemoteProvider.RightToLeft")));
      this.rbtnRemoteProvider.Size = ((System.Drawing.Size)(resources.GetObject("rbtnRemoteProvider.Size")));
      this.rbtnRemoteProvider.TabIndex = ((int)(resources.GetObject("rbtnRemoteProvider.TabIndex")));
      this.rbtnRemoteProvider.Text = resources.GetString("rbtnRemoteProvider.Text");
      this.rbtnRemoteProvider.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbtnRemoteProvider.TextAlign")));
      this.rbtnRemoteProvider.Visible = ((bool)(resources.GetObject("rbtnRemoteProvider.Visible")));
      // 
      // dlgOpenFile
      // 
      this.dlgOpenFile.Filter = resources.GetString("dlgOpenFile.Filter");
      this.dlgOpenFile.RestoreDirectory = true;
      this.dlgOpenFile.Title = resources.GetString("dlgOpenFile.Title");
      // 
      // lblRemoteHost
      // 
      this.lblRemoteHost.AccessibleDescription = resources.GetString("lblRemoteHost.AccessibleDescription");
      this.lblRemoteHost.AccessibleName = resources.GetString("lblRemoteHost.AccessibleName");
      this.lblRemoteHost.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRemoteHost.Anchor")));
      this.lblRemoteHost.AutoSize = ((bool)(resources.GetObject("lblRemoteHost.AutoSize")));
      this.lblRemoteHost.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRemoteHost.Dock")));
      this.lblRemoteHost.Enabled = ((bool)(resources.GetObject("lblRemoteHost.Enabled")));
      this.lblRemoteHost.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblRemoteHost.Font = ((System.Drawing.Font)(resources.GetObject("lblRemoteHost.Font")));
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
      // edtRemoteHost
      // 
      this.edtRemoteHost.AccessibleDescription = resources.GetString("edtRemoteHost.AccessibleDescription");
      this.edtRemoteHost.AccessibleName = resources.GetString("edtRemoteHost.AccessibleName");
      this.edtRemoteHost.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtRemoteHost.Anchor")));
      this.edtRemoteHost.AutoSize = ((bool)(resources.GetObject("edtRemoteHost.AutoSize")));
      this.edtRemoteHost.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtRemoteHost.BackgroundImage")));
      this.edtRemoteHost.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtRemoteHost.Dock")));
      this.edtRemoteHost.Enabled = ((bool)(resources.GetObject("edtRemoteHost.Enabled")));
      this.edtRemoteHost.Font = ((System.Drawing.Font)(resources.GetObject("edtRemoteHost.Font")));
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
      // lblRemoteProtocol
      // 
      this.lblRemoteProtocol.AccessibleDescription = resources.GetString("lblRemoteProtocol.AccessibleDescription");
      this.lblRemoteProtocol.AccessibleName = resources.GetString("lblRemoteProtocol.AccessibleName");
      this.lblRemoteProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRemoteProtocol.Anchor")));
      this.lblRemoteProtocol.AutoSize = ((bool)(resources.GetObject("lblRemoteProtocol.AutoSize")));
      this.lblRemoteProtocol.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRemoteProtocol.Dock")));
      this.lblRemoteProtocol.Enabled = ((bool)(resources.GetObject("lblRemoteProtocol.Enabled")));
      this.lblRemoteProtocol.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblRemoteProtocol.Font = ((System.Drawing.Font)(resources.GetObject("lblRemoteProtocol.Font")));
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
      // cbxRemoteProtocol
      // 
      this.cbxRemoteProtocol.AccessibleDescription = resources.GetString("cbxRemoteProtocol.AccessibleDescription");
      this.cbxRemoteProtocol.AccessibleName = resources.GetString("cbxRemoteProtocol.AccessibleName");
      this.cbxRemoteProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbxRemoteProtocol.Anchor")));
      this.cbxRemoteProtocol.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbxRemoteProtocol.BackgroundImage")));
      this.cbxRemoteProtocol.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbxRemoteProtocol.Dock")));
      this.cbxRemoteProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxRemoteProtocol.Enabled = ((bool)(resources.GetObject("cbxRemoteProtocol.Enabled")));
      this.cbxRemoteProtocol.Font = ((System.Drawing.Font)(resources.GetObject("cbxRemoteProtocol.Font")));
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
      // lblRemotePort
      // 
      this.lblRemotePort.AccessibleDescription = resources.GetString("lblRemotePort.AccessibleDescription");
      this.lblRemotePort.AccessibleName = resources.GetString("lblRemotePort.AccessibleName");
      this.lblRemotePort.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRemotePort.Anchor")));
      this.lblRemotePort.AutoSize = ((bool)(resources.GetObject("lblRemotePort.AutoSize")));
      this.lblRemotePort.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRemotePort.Dock")));
      this.lblRemotePort.Enabled = ((bool)(resources.GetObject("lblRemotePort.Enabled")));
      this.lblRemotePort.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblRemotePort.Font = ((System.Drawing.Font)(resources.GetObject("lblRemotePort.Font")));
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
      // spnRemotePort
      // 
      this.spnRemotePort.AccessibleDescription = resources.GetString("spnRemotePort.AccessibleDescription");
      this.spnRemotePort.AccessibleName = resources.GetString("spnRemotePort.AccessibleName");
      this.spnRemotePort.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("spnRemotePort.Anchor")));
      this.spnRemotePort.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("spnRemotePort.Dock")));
      this.spnRemotePort.Enabled = ((bool)(resources.GetObject("spnRemotePort.Enabled")));
      this.spnRemotePort.Font = ((System.Drawing.Font)(resources.GetObject("spnRemotePort.Font")));
      this.spnRemotePort.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("spnRemotePort.ImeMode")));
      this.spnRemotePort.Location = ((System.Drawing.Point)(resources.GetObject("spnRemotePort.Location")));
      this.spnRemotePort.Maximum = new System.Decimal(new int[] {
                                                                  65535,
                                                                  0,
                                                                  0,
                                                                  0});
      this.spnRemotePort.Minimum = new System.Decimal(new int[] {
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
      this.spnRemotePort.Value = new System.Decimal(new int[] {
                                                                80,
                                                                0,
                                                                0,
                                                                0});
      this.spnRemotePort.Visible = ((bool)(resources.GetObject("spnRemotePort.Visible")));
      this.spnRemotePort.ValueChanged += new System.EventHandler(this.spnRemotePort_ValueChanged);
      // 
      // lblIISDir
      // 
      this.lblIISDir.AccessibleDescription = resources.GetString("lblIISDir.AccessibleDescription");
      this.lblIISDir.AccessibleName = resources.GetString("lblIISDir.AccessibleName");
      this.lblIISDir.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblIISDir.Anchor")));
      this.lblIISDir.AutoSize = ((bool)(resources.GetObject("lblIISDir.AutoSize")));
      this.lblIISDir.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblIISDir.Dock")));
      this.lblIISDir.Enabled = ((bool)(resources.GetObject("lblIISDir.Enabled")));
      this.lblIISDir.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblIISDir.Font = ((System.Drawing.Font)(resources.GetObject("lblIISDir.Font")));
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
      // edtIISDir
      // 
      this.edtIISDir.AccessibleDescription = resources.GetString("edtIISDir.AccessibleDescription");
      this.edtIISDir.AccessibleName = resources.GetString("edtIISDir.AccessibleName");
      this.edtIISDir.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtIISDir.Anchor")));
      this.edtIISDir.AutoSize = ((bool)(resources.GetObject("edtIISDir.AutoSize")));
      this.edtIISDir.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtIISDir.BackgroundImage")));
      this.edtIISDir.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtIISDir.Dock")));
      this.edtIISDir.Enabled = ((bool)(resources.GetObject("edtIISDir.Enabled")));
      this.edtIISDir.Font = ((System.Drawing.Font)(resources.GetObject("edtIISDir.Font")));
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
      this.edtIISDir.TextChanged += new System.EventHandler(this.edtURI_TextChanged);
      // 
      // lblRemotePreview
      // 
      this.lblRemotePreview.AccessibleDescription = resources.GetString("lblRemotePreview.AccessibleDescription");
      this.lblRemotePreview.AccessibleName = resources.GetString("lblRemotePreview.AccessibleName");
      this.lblRemotePreview.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRemotePreview.Anchor")));
      this.lblRemotePreview.AutoSize = ((bool)(resources.GetObject("lblRemotePreview.AutoSize")));
      this.lblRemotePreview.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRemotePreview.Dock")));
      this.lblRemotePreview.Enabled = ((bool)(resources.GetObject("lblRemotePreview.Enabled")));
      this.lblRemotePreview.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblRemotePreview.Font = ((System.Drawing.Font)(resources.GetObject("lblRemotePreview.Font")));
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
      this.chkHostedByIIS.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkHostedByIIS.FlatStyle")));
      this.chkHostedByIIS.Font = ((System.Drawing.Font)(resources.GetObject("chkHostedByIIS.Font")));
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
      // btnRegister
      // 
      this.btnRegister.AccessibleDescription = resources.GetString("btnRegister.AccessibleDescription");
      this.btnRegister.AccessibleName = resources.GetString("btnRegister.AccessibleName");
      this.btnRegister.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnRegister.Anchor")));
      this.btnRegister.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRegister.BackgroundImage")));
      this.btnRegister.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnRegister.Dock")));
      this.btnRegister.Enabled = ((bool)(resources.GetObject("btnRegister.Enabled")));
      this.btnRegister.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnRegister.FlatStyle")));
      this.btnRegister.Font = ((System.Drawing.Font)(resources.GetObject("btnRegister.Font")));
      this.btnRegister.Image = ((System.Drawing.Image)(resources.GetObject("btnRegister.Image")));
      this.btnRegister.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnRegister.ImageAlign")));
      this.btnRegister.ImageIndex = ((int)(resources.GetObject("btnRegister.ImageIndex")));
      this.btnRegister.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnRegister.ImeMode")));
      this.btnRegister.Location = ((System.Drawing.Point)(resources.GetObject("btnRegister.Location")));
      this.btnRegister.Name = "btnRegister";
      this.btnRegister.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnRegister.RightToLeft")));
      this.btnRegister.Size = ((System.Drawing.Size)(resources.GetObject("btnRegister.Size")));
      this.btnRegister.TabIndex = ((int)(resources.GetObject("btnRegister.TabIndex")));
      this.btnRegister.Text = resources.GetString("btnRegister.Text");
      this.btnRegister.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnRegister.TextAlign")));
      this.btnRegister.Visible = ((bool)(resources.GetObject("btnRegister.Visible")));
      this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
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
      // lblRemoteAsmName
      // 
      this.lblRemoteAsmName.AccessibleDescription = resources.GetString("lblRemoteAsmName.AccessibleDescription");
      this.lblRemoteAsmName.AccessibleName = resources.GetString("lblRemoteAsmName.AccessibleName");
      this.lblRemoteAsmName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRemoteAsmName.Anchor")));
      this.lblRemoteAsmName.AutoSize = ((bool)(resources.GetObject("lblRemoteAsmName.AutoSize")));
      this.lblRemoteAsmName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRemoteAsmName.Dock")));
      this.lblRemoteAsmName.Enabled = ((bool)(resources.GetObject("lblRemoteAsmName.Enabled")));
      this.lblRemoteAsmName.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblRemoteAsmName.Font = ((System.Drawing.Font)(resources.GetObject("lblRemoteAsmName.Font")));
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
      // cbxRemoteAsmName
      // 
      this.cbxRemoteAsmName.AccessibleDescription = resources.GetString("cbxRemoteAsmName.AccessibleDescription");
      this.cbxRemoteAsmName.AccessibleName = resources.GetString("cbxRemoteAsmName.AccessibleName");
      this.cbxRemoteAsmName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbxRemoteAsmName.Anchor")));
      this.cbxRemoteAsmName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbxRemoteAsmName.BackgroundImage")));
      this.cbxRemoteAsmName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbxRemoteAsmName.Dock")));
      this.cbxRemoteAsmName.Enabled = ((bool)(resources.GetObject("cbxRemoteAsmName.Enabled")));
      this.cbxRemoteAsmName.Font = ((System.Drawing.Font)(resources.GetObject("cbxRemoteAsmName.Font")));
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
      // lblRemoteClassName
      // 
      this.lblRemoteClassName.AccessibleDescription = resources.GetString("lblRemoteClassName.AccessibleDescription");
      this.lblRemoteClassName.AccessibleName = resources.GetString("lblRemoteClassName.AccessibleName");
      this.lblRemoteClassName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRemoteClassName.Anchor")));
      this.lblRemoteClassName.AutoSize = ((bool)(resources.GetObject("lblRemoteClassName.AutoSize")));
      this.lblRemoteClassName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRemoteClassName.Dock")));
      this.lblRemoteClassName.Enabled = ((bool)(resources.GetObject("lblRemoteClassName.Enabled")));
      this.lblRemoteClassName.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblRemoteClassName.Font = ((System.Drawing.Font)(resources.GetObject("lblRemoteClassName.Font")));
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
      // cbxRemoteClassName
      // 
      this.cbxRemoteClassName.AccessibleDescription = resources.GetString("cbxRemoteClassName.AccessibleDescription");
      this.cbxRemoteClassName.AccessibleName = resources.GetString("cbxRemoteClassName.AccessibleName");
      this.cbxRemoteClassName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbxRemoteClassName.Anchor")));
      this.cbxRemoteClassName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbxRemoteClassName.BackgroundImage")));
      this.cbxRemoteClassName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbxRemoteClassName.Dock")));
      this.cbxRemoteClassName.Enabled = ((bool)(resources.GetObject("cbxRemoteClassName.Enabled")));
      this.cbxRemoteClassName.Font = ((System.Drawing.Font)(resources.GetObject("cbxRemoteClassName.Font")));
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
      // btnRemoteAutodiscover
      // 
      this.btnRemoteAutodiscover.AccessibleDescription = resources.GetString("btnRemoteAutodiscover.AccessibleDescription");
      this.btnRemoteAutodiscover.AccessibleName = resources.GetString("btnRemoteAutodiscover.AccessibleName");
      this.btnRemoteAutodiscover.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnRemoteAutodiscover.Anchor")));
      this.btnRemoteAutodiscover.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRemoteAutodiscover.BackgroundImage")));
      this.btnRemoteAutodiscover.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnRemoteAutodiscover.Dock")));
      this.btnRemoteAutodiscover.Enabled = ((bool)(resources.GetObject("btnRemoteAutodiscover.Enabled")));
      this.btnRemoteAutodiscover.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnRemoteAutodiscover.FlatStyle")));
      this.btnRemoteAutodiscover.Font = ((System.Drawing.Font)(resources.GetObject("btnRemoteAutodiscover.Font")));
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
      // pictureBox1
      // 
      this.pictureBox1.AccessibleDescription = resources.GetString("pictureBox1.AccessibleDescription");
      this.pictureBox1.AccessibleName = resources.GetString("pictureBox1.AccessibleName");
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
      // pictureBox2
      // 
      this.pictureBox2.AccessibleDescription = resources.GetString("pictureBox2.AccessibleDescription");
      this.pictureBox2.AccessibleName = resources.GetString("pictureBox2.AccessibleName");
      this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBox2.Anchor")));
      this.pictureBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox2.BackgroundImage")));
      this.pictureBox2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBox2.Dock")));
      this.pictureBox2.Enabled = ((bool)(resources.GetObject("pictureBox2.Enabled")));
      this.pictureBox2.Font = ((System.Drawing.Font)(resources.GetObject("pictureBox2.Font")));
      this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
      this.pictureBox2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureBox2.ImeMode")));
      this.pictureBox2.Location = ((System.Drawing.Point)(resources.GetObject("pictureBox2.Location")));
      this.pictureBox2.Name = "pictureBox2";
      this.pictureBox2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureBox2.RightToLeft")));
      this.pictureBox2.Size = ((System.Drawing.Size)(resources.GetObject("pictureBox2.Size")));
      this.pictureBox2.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBox2.SizeMode")));
      this.pictureBox2.TabIndex = ((int)(resources.GetObject("pictureBox2.TabIndex")));
      this.pictureBox2.TabStop = false;
      this.pictureBox2.Text = resources.GetString("pictureBox2.Text");
      this.pictureBox2.Visible = ((bool)(resources.GetObject("pictureBox2.Visible")));
      // 
      // lblRemoteLabel
      // 
      this.lblRemoteLabel.AccessibleDescription = resources.GetString("lblRemoteLabel.AccessibleDescription");
      this.lblRemoteLabel.AccessibleName = resources.GetString("lblRemoteLabel.AccessibleName");
      this.lblRemoteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRemoteLabel.Anchor")));
      this.lblRemoteLabel.AutoSize = ((bool)(resources.GetObject("lblRemoteLabel.AutoSize")));
      this.lblRemoteLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRemoteLabel.Dock")));
      this.lblRemoteLabel.Enabled = ((bool)(resources.GetObject("lblRemoteLabel.Enabled")));
      this.lblRemoteLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblRemoteLabel.Font = ((System.Drawing.Font)(resources.GetObject("lblRemoteLabel.Font")));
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
      // edtRemoteLabel
      // 
      this.edtRemoteLabel.AccessibleDescription = resources.GetString("edtRemoteLabel.AccessibleDescription");
      this.edtRemoteLabel.AccessibleName = resources.GetString("edtRemoteLabel.AccessibleName");
      this.edtRemoteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtRemoteLabel.Anchor")));
      this.edtRemoteLabel.AutoSize = ((bool)(resources.GetObject("edtRemoteLabel.AutoSize")));
      this.edtRemoteLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtRemoteLabel.BackgroundImage")));
      this.edtRemoteLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtRemoteLabel.Dock")));
      this.edtRemoteLabel.Enabled = ((bool)(resources.GetObject("edtRemoteLabel.Enabled")));
      this.edtRemoteLabel.Font = ((System.Drawing.Font)(resources.GetObject("edtRemoteLabel.Font")));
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
      // frmRegisterProvider
      // 
      this.AcceptButton = this.btnRegister;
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
      this.Controls.Add(this.edtRemoteLabel);
      this.Controls.Add(this.edtIISDir);
      this.Controls.Add(this.edtRemoteHost);
      this.Controls.Add(this.edtLocalFileName);
      this.Controls.Add(this.lblRemoteLabel);
      this.Controls.Add(this.pictureBox2);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.btnRemoteAutodiscover);
      this.Controls.Add(this.cbxRemoteClassName);
      this.Controls.Add(this.lblRemoteClassName);
      this.Controls.Add(this.cbxRemoteAsmName);
      this.Controls.Add(this.lblRemoteAsmName);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnRegister);
      this.Controls.Add(this.chkHostedByIIS);
      this.Controls.Add(this.lblRemotePreview);
      this.Controls.Add(this.lblIISDir);
      this.Controls.Add(this.spnRemotePort);
      this.Controls.Add(this.lblRemotePort);
      this.Controls.Add(this.cbxRemoteProtocol);
      this.Controls.Add(this.lblRemoteProtocol);
      this.Controls.Add(this.lblRemoteHost);
      this.Controls.Add(this.rbtnRemoteProvider);
      this.Controls.Add(this.cbxLocalClassName);
      this.Controls.Add(this.lblLocalClassName);
      this.Controls.Add(this.btnLocalBrowse);
      this.Controls.Add(this.lblLocalFileName);
      this.Controls.Add(this.rbtnLocalProvider);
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
      this.Name = "frmRegisterProvider";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.ShowInTaskbar = false;
      this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
      this.Text = resources.GetString("$this.Text");
      this.Load += new System.EventHandler(this.frmRegisterProvider_Load);
      ((System.ComponentModel.ISupportInitialize)(this.spnRemotePort)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Applies the enable rules of the whole dialog from the current input; it reads the public
    /// properties rather than the controls, so trimming and the IIS rule apply in the same way as
    /// on registration.
    /// </summary>
    private void CheckControls()
    {
      //local
      bool bLocal = !IsRemoteProvider;
      lblLocalFileName.Enabled = bLocal;
      edtLocalFileName.Enabled = bLocal;
      btnLocalBrowse.Enabled = bLocal;
      lblLocalClassName.Enabled = bLocal;
      cbxLocalClassName.Enabled = bLocal; 
      //remote
      lblRemoteProtocol.Enabled = !bLocal;
      // Each input follows its label, so both change together when the radio choice flips.
      cbxRemoteProtocol.Enabled = lblRemoteProtocol.Enabled;
      lblRemoteLabel.Enabled = !bLocal;
      edtRemoteLabel.Enabled = lblRemoteLabel.Enabled;
      lblRemoteHost.Enabled = !bLocal;
      edtRemoteHost.Enabled = lblRemoteHost.Enabled;
      lblRemotePort.Enabled = !bLocal;
      spnRemotePort.Enabled = lblRemotePort.Enabled;
      lblRemoteAsmName.Enabled = !bLocal;
      cbxRemoteAsmName.Enabled = lblRemoteAsmName.Enabled;
      lblRemoteClassName.Enabled = !bLocal;
      cbxRemoteClassName.Enabled = lblRemoteClassName.Enabled;
            
      // Autodiscovery needs protocol, host and port. The port is always at least 1, because of the
      // spinner's minimum.
      btnRemoteAutodiscover.Enabled = !bLocal && (RemoteProtocol.Length > 0) && (RemoteHost.Length > 0) && (RemotePort > 0);
      // The IIS directory is editable only in remote mode and only while the IIS box is checked.
      chkHostedByIIS.Enabled = !bLocal;
      lblIISDir.Enabled = !bLocal && IsHostedByIIS;
      edtIISDir.Enabled = lblIISDir.Enabled;
      lblRemotePreview.Enabled = !bLocal;

      //button
      if (bLocal)
      {
        // GetFullPath resolves a relative name against the current directory, so a relative path
        // passes only if it is valid from there.
        btnRegister.Enabled = MiscFunc.IsValidFileName(LocalFileName) && File.Exists(Path.GetFullPath(LocalFileName)) && (LocalClassName.Length > 0);
      }
      else
      { 
        // A server hosted by IIS needs no protocol. Otherwise host, port, assembly and class are
        // required either way.
        if (IsHostedByIIS)
          btnRegister.Enabled = RemoteHost.Length > 0 && RemotePort > 0 && 
                                RemoteAsmName.Length > 0 && RemoteClassName.Length > 0;
        else
          btnRegister.Enabled = RemoteProtocol.Length > 0 && RemoteHost.Length > 0 && RemotePort > 0 && 
                                RemoteAsmName.Length > 0 && RemoteClassName.Length > 0;
      }

      // This runs on every keystroke and selection change, since every input handler calls
      // CheckControls.
      UserConfig.AppearanceSettings.ApplyAppearance(this);
    }


    public bool IsRemoteProvider
    {
      // Derived from the local radio button alone, so remote is assumed whenever local is not
      // checked.
      get { return !rbtnLocalProvider.Checked; }
    }

    public string RemoteObjectURL
    {
      // Built from the same four values as discovery and registration, so the preview matches the
      // address actually used.
      get 
        { 
          // RemoteIISDir is empty unless the IIS box is checked, so unchecking it drops the
          // directory from the URL while the text box keeps its text.
          return MiscFunc.FormatURI(RemoteProtocol, 
                                    RemoteHost, 
                                    RemotePort, 
                                    RemoteIISDir
                                   );
        }
    }
    
    public string LocalFileName
    {
      // Trimmed, so surrounding spaces neither fail the validity test nor reach the path
      // functions.
      get { return edtLocalFileName.Text.Trim(); }
    }

    /// <summary>
    /// Empty when nothing is selected, which keeps Register disabled.
    /// </summary>
    public string LocalClassName
    {
      get { return (cbxLocalClassName.SelectedItem != null) ? cbxLocalClassName.SelectedItem.ToString() : string.Empty; }
    }

    public string RemoteLabel
    {
      // Unlike the other text values, the label is returned untrimmed and is not checked by
      // CheckControls, so it may be empty.
      get { return edtRemoteLabel.Text; }
    }

    public string RemoteHost
    {
      get { return edtRemoteHost.Text.Trim(); }
    }

    public string RemoteProtocol
    {
      // Casts nothing; the selected item's text is returned as it stands, and with no selection
      // the call throws.
      get { return cbxRemoteProtocol.SelectedItem.ToString(); }
    }

    public int RemotePort
    {
      // Within 1 to 65535, the spinner's range, with 80 as the default.
      get { return Convert.ToInt32(spnRemotePort.Value); }
    }

    public string RemoteAsmName
    {
      // Reads Text rather than SelectedItem, so a typed assembly name counts.
      get { return cbxRemoteAsmName.Text.Trim(); }
    }

    public string RemoteClassName
    {
      get { return cbxRemoteClassName.Text.Trim(); }
    }

    public string RemoteIISDir
    {
      // Masking here, rather than in each caller, keeps the preview, discovery and registration in
      // agreement.
      get { return IsHostedByIIS ? edtIISDir.Text.Trim() : string.Empty; }
    }
    
    public bool IsHostedByIIS
    {
      get { return chkHostedByIIS.Checked; }
    }

    /// <summary>
    /// Called after every change that can alter the URL; the label shows whatever RemoteObjectURL
    /// builds, even in local mode.
    /// </summary>
    private void RefreshURLPreview()
    {
      // Errors are swallowed so that a half-filled form never breaks editing. For instance,
      // RemoteProtocol throws before a protocol is selected.
      try
      {
        lblRemotePreview.Text = RemoteObjectURL;
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Runs once when the dialog is shown and sets up the starting state before the first
    /// validation pass.
    /// </summary>
    private void frmRegisterProvider_Load(object sender, System.EventArgs e)
    {
      // Registers the dialog's own help topic; the autodiscovery error path swaps it out for a
      // while and then restores it.
      UserConfig.EnableHelpFor(this, HelpNavigator.Topic, "/Dialogs/RegisterDataProviderDialog.htm");

      cbxLocalClassName.Items.Clear();
      // Must precede CheckControls and RefreshURLPreview, because RemoteProtocol reads
      // SelectedItem and throws while no protocol is selected.
      cbxRemoteProtocol.SelectedIndex = 0;
      // Blanked first, so if the preview cannot be built the label stays empty rather than showing
      // designer text.
      lblRemotePreview.Text = string.Empty;
      CheckControls();
      RefreshURLPreview();
    }

    /// <summary>
    /// Only the local button has a handler; the two radio buttons share one group, so checking the
    /// remote one unchecks this one and raises this event too.
    /// </summary>
    private void rbtnLocalProvider_CheckedChanged(object sender, System.EventArgs e)
    {
      CheckControls();
    }

    /// <summary>
    /// Loads the library named in the file box and fills the class combo with the names
    /// MiscFunc.GetIDataAccessorImpls returns, widening the drop-down to fit them.
    /// </summary>
    private void PopulateClassesCombo()
    {
      // Cleared first, so a failed load leaves no class selected and CheckControls keeps Register
      // disabled.
      cbxLocalClassName.Items.Clear();

      // The wait cursor is reset in the finally block, whatever happens.
      this.Cursor = Cursors.WaitCursor;
      try 
      {
        // An invalid name or a missing file ends the method silently, with the list left empty.
        if (MiscFunc.IsValidFileName(LocalFileName))
        {
          string fileName = Path.GetFullPath(LocalFileName);
          if (File.Exists(fileName))
          {
            AssemblyName name = new AssemblyName();
            // The assembly is identified only by its file location through CodeBase.
            name.CodeBase = fileName;

            // Runs before the load, with the library's own folder.
            MiscFunc.AppendPrivatePath(Path.GetDirectoryName(fileName));
            try
            {
              // A loaded assembly stays in the current AppDomain for the life of the process, so
              // browsing to several libraries loads each of them.
              Assembly asm = AppDomain.CurrentDomain.Load(name);
              // Only these returned names become choices; an assembly with none leaves the combo
              // empty without an error.
              string[] classNames = MiscFunc.GetIDataAccessorImpls(asm);
       
              // A Graphics object from the combo's own window, so the strings are measured in the
              // combo's font; the using block releases it.
              using (Graphics gfx = Graphics.FromHwnd(cbxLocalClassName.Handle))
              { 
                int maxWidth = cbxLocalClassName.Width;
                // The width starts at the combo's own width, so the drop-down never becomes
                // narrower than the box.
                foreach(string s in classNames)
                {
                  cbxLocalClassName.Items.Add(s);

                  SizeF size = gfx.MeasureString(s, cbxLocalClassName.Font);
                  if (size.Width > maxWidth)
                    maxWidth = Convert.ToInt32(size.Width);
                }
                // The drop-down is the wider of the combo and its longest entry, plus 5 px. For
                // example, with a width of 200 and a longest entry measuring 312.6,
                // Convert.ToInt32 rounds to 313 and DropDownWidth becomes 318.
                cbxLocalClassName.DropDownWidth = maxWidth + 5;
              }

              // Selecting the first entry makes LocalClassName non-empty, which lets CheckControls
              // enable Register.
              if (cbxLocalClassName.Items.Count > 0)
                cbxLocalClassName.SelectedIndex = 0;
            }

            catch (Exception ex)
            {
              // Errors are always logged when a logger exists, but shown to the user only when the
              // owner is frmMain.
              if (log != null)
                log.error(ex);
              // With any other owner the failure is only logged and the combo simply stays empty.
              if (Owner is frmMain)
                MiscFunc.ShowError(this, ex.Message, false);
            }
          }
        }
      }
      catch (Exception)
      {
      }
      finally
      {
        // Restored in every case, including when the outer catch swallows an error.
        this.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Reloads the class list whenever focus leaves the file box, even if the text did not change.
    /// </summary>
    private void edtLocalFileName_Leave(object sender, System.EventArgs e)
    {
      // Made relative before PopulateClassesCombo, so the classes are loaded from the same path
      // that will be stored.
      if (MiscFunc.IsValidFileName(LocalFileName) && UserConfig.Cfg.UseRelativePaths)
        edtLocalFileName.Text = MiscFunc.GetRelativePath(LocalFileName);

      // Must run before CheckControls, which needs the selected class to decide on Register.
      PopulateClassesCombo();
      CheckControls();
    }

    private void btnLocalBrowse_Click(object sender, System.EventArgs e)
    {
      // Nothing changes when the dialog is cancelled.
      if (dlgOpenFile.ShowDialog(this) == DialogResult.OK)
      {
        // The chosen path is converted in the same way as typed text, so both routes store the
        // same form.
        if (UserConfig.Cfg.UseRelativePaths)
          edtLocalFileName.Text = MiscFunc.GetRelativePath(dlgOpenFile.FileName);
        else
          edtLocalFileName.Text = dlgOpenFile.FileName;
      
        PopulateClassesCombo();
        CheckControls();
      }
    }

    /// <summary>
    /// A new class selection only needs revalidation, since the URL preview does not depend on it.
    /// </summary>
    private void cbxLocalClassName_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      CheckControls();
    }

    /// <summary>
    /// Host, protocol, port, IIS directory and IIS flag all feed the URL, so each of their handlers
    /// also refreshes the preview.
    /// </summary>
    private void edtRemoteHost_TextChanged(object sender, System.EventArgs e)
    {
      CheckControls();
      RefreshURLPreview();
    }

    private void cbxRemoteProtocol_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      CheckControls();
      RefreshURLPreview();
    }

    private void spnRemotePort_ValueChanged(object sender, System.EventArgs e)
    {
      CheckControls();
      RefreshURLPreview();
    }

    /// <summary>
    /// Wired to the IIS directory box.
    /// </summary>
    private void edtURI_TextChanged(object sender, System.EventArgs e)
    {
      CheckControls();
      RefreshURLPreview();
    }

    private void chkHostedByIIS_CheckedChanged(object sender, System.EventArgs e)
    {
      CheckControls();
      RefreshURLPreview();
    }

    private void btnRegister_Click(object sender, System.EventArgs e)
    {
      // Only a remote provider is tried out before the dialog closes.
      if (IsRemoteProvider)
      {
        this.Cursor = Cursors.WaitCursor;
        try 
        {
          // Seeded with the current remember choice, so it carries over unless the call changes
          // it.
          bool bRemember = RemoteRememberPassword;
          // CreateRemoteDataAccessor may replace both ref arguments. The credential fields below
          // are overwritten only when it returns an accessor and credentials.
          IDataAccessor accessor = RemotingRoutines.CreateRemoteDataAccessor(this,
                                                                             RemoteProtocol,
                                                                             RemoteHost, 
                                                                             RemotePort, 
                                                                             RemoteIISDir, 
                                                                             RemoteAsmName, 
                                                                             RemoteClassName,
                                                                             ref credentialsUsed,
                                                                             ref bRemember
                                                                            );
          // A null accessor without an exception leaves the dialog open and shows no message.
          if (accessor != null)
          {
            // Null when the server needed no login, and in that case the stored login fields stay
            // as they were.
            if (credentialsUsed != null)
            {
              remoteLogin = credentialsUsed.UserName;
              remoteDomain = credentialsUsed.Domain;
              remotePassword = credentialsUsed.Password;
              remoteRememberPassword = bRemember;
            }
            // The accessor is released at once, because the dialog only checks that it can be
            // created before closing with OK.
            RemotingRoutines.DoneRemoteAccessor(accessor);
            // Setting DialogResult on a modal form closes it; the caller then reads the
            // properties.
            this.DialogResult = DialogResult.OK;
          }
        }
        catch (Exception ex)
        {
          // On failure the dialog stays open, so the user can correct the settings and retry.
          MiscFunc.ShowError(this, 
                             UserConfig.Resources.GetString("messages.UnableToInstRemoteText") + Environment.NewLine + Environment.NewLine +
                             ex.Message,
                             UserConfig.Resources.GetString("messages.UnableToInstRemoteCaption"),
                             false
                            );
        }
        finally
        {
          this.Cursor = Cursors.Default;
        }
      }
      else
      {
        // A local provider is not loaded again here. CheckControls has already required an
        // existing file and a selected class.
        this.DialogResult = DialogResult.OK;
      }
    }

    /// <summary>
    /// Asks the server at the current URL which data providers it offers and fills the assembly and
    /// class combos with the answer, prompting for a login when the server refuses anonymous
    /// access.
    /// </summary>
    private void btnRemoteAutodiscover_Click(object sender, System.EventArgs e)
    {
      // Built from the current protocol, host, port and IIS directory, before the wait cursor is
      // set.
      DataProviderAutodiscover autoDiscover = RemotingRoutines.GetAutodiscoverObject(RemoteProtocol, 
                                                                                     RemoteHost, 
                                                                                     RemotePort, 
                                                                                     RemoteIISDir
                                                                                    );
      this.Cursor = Cursors.WaitCursor;
      // Reset so that RemoteRequiresAuth describes only this discovery. The login, domain and
      // password fields are not cleared here and may still hold values from an earlier login.
      credentialsUsed = null;
      try 
      {
        Hashtable dataProviders = null;
        try
        { 
          // The first attempt uses no credentials from this dialog.
          dataProviders = autoDiscover.AvailableRemoteDataProviders;
        }
        //try to get cfg from server with supplied login/passwd
        catch (WebException ex)
        {
          // Only an unauthorized response from a real remote proxy triggers the login prompt. Any
          // other WebException leaves the list null and ends in the "no providers found" message.
          if ((RemotingRoutines.IsRemoteObject(autoDiscover)) && 
              MiscFunc.IsWebUnauthorizedException(ex)
             )
          {
            // Fetched once outside the loop; each retry overwrites the credentials entry in the
            // same dictionary.
            IDictionary props = ChannelServices.GetChannelSinkProperties(autoDiscover);
            using (frmRemoteServerLogin dlg = new frmRemoteServerLogin())
            {
              // The login dialog gets the same appearance settings as this one.
              UserConfig.AppearanceSettings.ApplyAppearance(dlg);
              // Each OK retries discovery with the entered login; Cancel leaves the list of
              // providers null, which falls through to the "no providers found" message below.
              while (dlg.ShowDialog(this) == DialogResult.OK)
              {
                // NetworkCredential takes user name, password and domain in that order, which
                // differs from the dialog's field order.
                NetworkCredential ncred = new NetworkCredential(dlg.Login,
                                                                dlg.Password,
                                                                dlg.Domain
                                                               );
                // The credentials go into the proxy's channel sink properties, so the retried
                // property read on the same proxy sends them.
                props["credentials"] = ncred;
                try 
                {
                  // A non-web exception here escapes to the outer catch, which reports it and ends
                  // discovery.
                  dataProviders = autoDiscover.AvailableRemoteDataProviders;
                }
                catch (WebException wex)
                {
                  MiscFunc.ShowError(this, 
                                     UserConfig.Resources.GetString("messages.RemoteDiscoverFailedText") +
                                     MiscFunc.FormatURI(RemoteProtocol, RemoteHost, RemotePort, RemoteIISDir) + Environment.NewLine + Environment.NewLine +
                                     wex.Message,
                                     UserConfig.Resources.GetString("messages.RemoteDiscoverFailedCaption"),
                                     false
                                    );
                  // After a failed login only the password is cleared, so the login and domain
                  // stay filled in for the next try.
                  dlg.Password = string.Empty;
                  continue;
                }

                // Reached only when the retried read did not throw; the values typed, including
                // the remember choice, become the ones the caller reads.
                remoteLogin = dlg.Login;
                remoteDomain = dlg.Domain;
                remotePassword = dlg.Password;
                remoteRememberPassword = dlg.RememberPassword;
                // Setting this makes RemoteRequiresAuth true for the caller.
                credentialsUsed = ncred;
                break;
              }
            }
          }
        }
        // A null list means either that login was cancelled or that a non-authorization web error
        // occurred; an empty list means the server offered nothing.
        if ((dataProviders == null) || (dataProviders.Count == 0))
        {
          // The dialog's help topic is swapped for the error page while the message shows, and the
          // finally block restores it even if ShowInfo throws.
          HelpNavigator oldHelpNavigator = HelpNavigator.Topic;
          string oldHelpKeyword = null;
          // The current help settings are read first so they can be put back; the initial values
          // only satisfy the out parameters.
          UserConfig.GetHelpParamsFor(this, out oldHelpNavigator, out oldHelpKeyword);

          UserConfig.EnableHelpFor(this, HelpNavigator.Topic, "/Errors/NoDataProviderFoundAt.htm");
          try
          {
            MiscFunc.ShowInfo(this, 
                              string.Format(UserConfig.Resources.GetString("messages.NoDataProvidersFoundAt"), RemoteObjectURL),
                              UserConfig.Resources.GetString("messages.Information"),
                              true
                             );
          }
          finally
          {
            UserConfig.EnableHelpFor(this, oldHelpNavigator, oldHelpKeyword);
          } 
        }
        else {
          // Old entries are removed before filling, so stale names from an earlier server do not
          // remain.
          cbxRemoteAsmName.Items.Clear();
          cbxRemoteClassName.Items.Clear();
          using (Graphics gfx = Graphics.FromHwnd(cbxRemoteClassName.Handle))
          {
            // As with the local combo, each drop-down starts at its box width and grows to its
            // widest measured entry.
            int maxAsmWidth = cbxRemoteAsmName.Width;
            int maxClsWidth = cbxRemoteClassName.Width;

            // Both combos are filled in the same key order, so the items at one index belong
            // together: the value is the assembly name and the key type is the class.
            foreach (Type classType in dataProviders.Keys)
            {
              // The table value's text is the assembly name, paired with its key's class name
              // added just below.
              cbxRemoteAsmName.Items.Add(dataProviders[classType].ToString());
              
              SizeF size = gfx.MeasureString(dataProviders[classType].ToString(), cbxRemoteAsmName.Font);
              if (size.Width > maxAsmWidth)
                maxAsmWidth = Convert.ToInt32(size.Width);
              cbxRemoteClassName.Items.Add(classType.ToString());
              
              size = gfx.MeasureString(classType.ToString(), cbxRemoteClassName.Font);
              if (size.Width > maxClsWidth)
                maxClsWidth = Convert.ToInt32(size.Width);
            }
            // The same 5-pixel margin is added as in the local class combo.
            cbxRemoteAsmName.DropDownWidth = maxAsmWidth + 5; 
            cbxRemoteClassName.DropDownWidth = maxClsWidth + 5;
          }
          // Preselecting the first pair fills both text values, which lets CheckControls enable
          // Register.
          if (cbxRemoteAsmName.Items.Count > 0)
            cbxRemoteAsmName.SelectedIndex = 0;
          if (cbxRemoteClassName.Items.Count > 0)
                cbxRemoteClassName.SelectedIndex = 0;
            }
          }
        catch (Exception ex)
        {
          // Any other failure, including one while filling the combos, is logged and reported
          // together with the URL that was tried.
          log.error(ex);
          MiscFunc.ShowError(this, 
                             UserConfig.Resources.GetString("messages.RemoteDiscoverFailedText") +
                             MiscFunc.FormatURI(RemoteProtocol, RemoteHost, RemotePort, RemoteIISDir) + Environment.NewLine + Environment.NewLine +
                             ex.Message,
                             UserConfig.Resources.GetString("messages.RemoteDiscoverFailedCaption"),
                             false
                            );
        }
        finally
        {
          this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Typing in either remote combo revalidates at once, since their text is required for
    /// Register.
    /// </summary>
    private void cbxRemoteAsmName_TextChanged(object sender, System.EventArgs e)
    {
      CheckControls();
    }

    private void cbxRemoteClassName_TextChanged(object sender, System.EventArgs e)
    {
      CheckControls();
    }

    /// <summary>
    /// Opens the help that the Load handler registered for this form.
    /// </summary>
    private void btnHelp_Click(object sender, System.EventArgs e)
    {
      UserConfig.ShowHelp(this);
    }

    /// <summary>
    /// True only when the last discovery or registration succeeded with credentials. Null means no
    /// login was needed.
    /// </summary>
    public bool RemoteRequiresAuth 
    { 
      get { return credentialsUsed != null; }
         }

    /// <summary>
    /// Empty until a login succeeds in discovery or registration.
    /// </summary>
    public string RemoteLogin
    {
      get { return remoteLogin; }
    }

    public string RemoteDomain
      {
      get { return remoteDomain; }
    }

    public string RemotePassword
    {
      get { return remotePassword; }
    }

    /// <summary>
    /// Holds the choice from the last successful login and is also the starting value passed to
    /// CreateRemoteDataAccessor.
    /// </summary>
    public bool RemoteRememberPassword
    {
      get { return remoteRememberPassword; }
    }
  }
}
