/*
 * Shows a read-only dialog with the server, version, ODBC driver, database and logged-in user of
 * the connection held by a MySqlDataAccessor. The constructor builds the controls from resources
 * and then sets every text box to a localized "unknown" text. The Load handler replaces those
 * texts from connection properties and a USER() query, registers the help topic and applies
 * appearance settings. The Help button shows the topic registered in Load. The Close button is
 * both accept and cancel button, so Enter and Escape both close the dialog with
 * DialogResult.Cancel.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

using DiskCatalogue.Common;
using DiskCatalogue.Controls;

#endregion

namespace DiskCatalogue.MySqlDataAccessor
{
	/// <summary>
	/// Provides a dialog box that displays properties of an MySQL database.
	/// </summary>
	public class frmMySqlDatabaseProps : System.Windows.Forms.Form
	{
		#region Constructor

		/// <summary>
		/// The one and only constructor for this dialog box.
		/// </summary>
		/// <param name="dataAccessor">A reference to the current MySQL data accessor.</param>
		public frmMySqlDatabaseProps(MySqlDataAccessor dataAccessor)
		{
			// This must run before the default texts are set, because it creates the text boxes.
			InitializeComponent();
			// The accessor is only stored here and is first read in the Load handler, so a null
			// accessor is accepted and simply leaves all fields at their defaults.
			this.dataAccessor = dataAccessor;

			// Initialize the controls to a default value: unknown.
			// That way, in the event of an error, the dialog shows something rather than blank text fields.
			this.edtServer.Text     =
			this.edtVersion.Text    =
			this.edtOdbcDriver.Text =
			this.edtDatabase.Text   =
			this.edtLogin.Text      = Loc.GetString("frmMySqlDatabaseProps.Unknown");
		}

		/// <summary>
		/// Disposes of resources used by this dialog box.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on an explicit Dispose call, not when the
			// finalizer runs.
			if( disposing )
			{
				// Nothing in the shown code assigns components, so this guard keeps Dispose from
				// dereferencing null.
				if(components != null)
					components.Dispose();
			}
			// Form's own disposal also releases the child controls added to Controls in
			// InitializeComponent.
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code

		// Windows Form Designer generated code
		/// <exclude/>
		private void InitializeComponent()
		{
			this.edtVersion = new System.Windows.Forms.TextBox();
			this.edtLogin = new System.Windows.Forms.TextBox();
			this.edtDatabase = new System.Windows.Forms.TextBox();
			this.edtServer = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.lblLogin = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.edtOdbcDriver = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnHelp = new System.Windows.Forms.Button();
			this.SuspendLayout();

			// resources for edtVersion
			System.Resources.ResourceManager a = new System.Resources.ResourceManager(typeof(frmMySqlDatabaseProps));
			this.edtVersion.AccessibleDescription = ((string)(a.GetObject("edtVersion.AccessibleDescription")));
			this.edtVersion.AccessibleName = ((string)(a.GetObject("edtVersion.AccessibleName")));
			this.edtVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(a.GetObject("edtVersion.Anchor")));
			this.edtVersion.AutoSize = ((bool)(a.GetObject("edtVersion.AutoSize")));
			this.edtVersion.BackgroundImage = ((System.Drawing.Image)(a.GetObject("edtVersion.BackgroundImage")));
			this.edtVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtVersion.Dock = ((System.Windows.Forms.DockStyle)(a.GetObject("edtVersion.Dock")));
			this.edtVersion.Enabled = ((bool)(a.GetObject("edtVersion.Enabled")));
			this.edtVersion.Font = ((System.Drawing.Font)(a.GetObject("edtVersion.Font")));
			this.edtVersion.ImeMode = ((System.Windows.Forms.ImeMode)(a.GetObject("edtVersion.ImeMode")));
			this.edtVersion.Location = ((System.Drawing.Point)(a.GetObject("edtVersion.Location")));
			this.edtVersion.MaxLength = ((int)(a.GetObject("edtVersion.MaxLength")));
			this.edtVersion.Multiline = ((bool)(a.GetObject("edtVersion.Multiline")));
			this.edtVersion.Name = "edtVersion";
			this.edtVersion.PasswordChar = ((char)(a.GetObject("edtVersion.PasswordChar")));
			this.edtVersion.ReadOnly = true;
			this.edtVersion.RightToLeft = ((System.Windows.Forms.RightToLeft)(a.GetObject("edtVersion.RightToLeft")));
			this.edtVersion.ScrollBars = ((System.Windows.Forms.ScrollBars)(a.GetObject("edtVersion.ScrollBars")));
			this.edtVersion.Size = ((System.Drawing.Size)(a.GetObject("edtVersion.Size")));
			this.edtVersion.TabIndex = ((int)(a.GetObject("edtVersion.TabIndex")));
			this.edtVersion.TabStop = false;
			this.edtVersion.Text = a.GetString("edtVersion.Text");
			this.edtVersion.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(a.GetObject("edtVersion.TextAlign")));
			this.edtVersion.Visible = ((bool)(a.GetObject("edtVersion.Visible")));
			this.edtVersion.WordWrap = ((bool)(a.GetObject("edtVersion.WordWrap")));

			// resources for edtLogin
			this.edtLogin.AccessibleDescription = ((string)(a.GetObject("edtLogin.AccessibleDescription")));
			this.edtLogin.AccessibleName = ((string)(a.GetObject("edtLogin.AccessibleName")));
			this.edtLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(a.GetObject("edtLogin.Anchor")));
			this.edtLogin.AutoSize = ((bool)(a.GetObject("edtLogin.AutoSize")));
			this.edtLogin.BackgroundImage = ((System.Drawing.Image)(a.GetObject("edtLogin.BackgroundImage")));
			this.edtLogin.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtLogin.Dock = ((System.Windows.Forms.DockStyle)(a.GetObject("edtLogin.Dock")));
			this.edtLogin.Enabled = ((bool)(a.GetObject("edtLogin.Enabled")));
			this.edtLogin.Font = ((System.Drawing.Font)(a.GetObject("edtLogin.Font")));
			this.edtLogin.ImeMode = ((System.Windows.Forms.ImeMode)(a.GetObject("edtLogin.ImeMode")));
			this.edtLogin.Location = ((System.Drawing.Point)(a.GetObject("edtLogin.Location")));
			this.edtLogin.MaxLength = ((int)(a.GetObject("edtLogin.MaxLength")));
			this.edtLogin.Multiline = ((bool)(a.GetObject("edtLogin.Multiline")));
			this.edtLogin.Name = "edtLogin";
			this.edtLogin.PasswordChar = ((char)(a.GetObject("edtLogin.PasswordChar")));
			this.edtLogin.ReadOnly = true;
			this.edtLogin.RightToLeft = ((System.Windows.Forms.RightToLeft)(a.GetObject("edtLogin.RightToLeft")));
			this.edtLogin.ScrollBars = ((System.Windows.Forms.ScrollBars)(a.GetObject("edtLogin.ScrollBars")));
			this.edtLogin.Size = ((System.Drawing.Size)(a.GetObject("edtLogin.Size")));
			this.edtLogin.TabIndex = ((int)(a.GetObject("edtLogin.TabIndex")));
			this.edtLogin.TabStop = false;
			this.edtLogin.Text = a.GetString("edtLogin.Text");
			this.edtLogin.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(a.GetObject("edtLogin.TextAlign")));
			this.edtLogin.Visible = ((bool)(a.GetObject("edtLogin.Visible")));
			this.edtLogin.WordWrap = ((bool)(a.GetObject("edtLogin.WordWrap")));

			// resources for edtDatabase
			this.edtDatabase.AccessibleDescription = ((string)(a.GetObject("edtDatabase.AccessibleDescription")));
			this.edtDatabase.AccessibleName = ((string)(a.GetObject("edtDatabase.AccessibleName")));
			this.edtDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(a.GetObject("edtDatabase.Anchor")));
			this.edtDatabase.AutoSize = ((bool)(a.GetObject("edtDatabase.AutoSize")));
			this.edtDatabase.BackgroundImage = ((System.Drawing.Image)(a.GetObject("edtDatabase.BackgroundImage")));
			this.edtDatabase.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtDatabase.Dock = ((System.Windows.Forms.DockStyle)(a.GetObject("edtDatabase.Dock")));
			this.edtDatabase.Enabled = ((bool)(a.GetObject("edtDatabase.Enabled")));
			this.edtDatabase.Font = ((System.Drawing.Font)(a.GetObject("edtDatabase.Font")));
			this.edtDatabase.ImeMode = ((System.Windows.Forms.ImeMode)(a.GetObject("edtDatabase.ImeMode")));
			this.edtDatabase.Location = ((System.Drawing.Point)(a.GetObject("edtDatabase.Location")));
			this.edtDatabase.MaxLength = ((int)(a.GetObject("edtDatabase.MaxLength")));
			this.edtDatabase.Multiline = ((bool)(a.GetObject("edtDatabase.Multiline")));
			this.edtDatabase.Name = "edtDatabase";
			this.edtDatabase.PasswordChar = ((char)(a.GetObject("edtDatabase.PasswordChar")));
			this.edtDatabase.ReadOnly = true;
			this.edtDatabase.RightToLeft = ((System.Windows.Forms.RightToLeft)(a.GetObject("edtDatabase.RightToLeft")));
			this.edtDatabase.ScrollBars = ((System.Windows.Forms.ScrollBars)(a.GetObject("edtDatabase.ScrollBars")));
			this.edtDatabase.Size = ((System.Drawing.Size)(a.GetObject("edtDatabase.Size")));
			this.edtDatabase.TabIndex = ((int)(a.GetObject("edtDatabase.TabIndex")));
			this.edtDatabase.TabStop = false;
			this.edtDatabase.Text = a.GetString("edtDatabase.Text");
			this.edtDatabase.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(a.GetObject("edtDatabase.TextAlign")));
			this.edtDatabase.Visible = ((bool)(a.GetObject("edtDatabase.Visible")));
			this.edtDatabase.WordWrap = ((bool)(a.GetObject("edtDatabase.WordWrap")));

			// resources for edtServer
			this.edtServer.AccessibleDescription = ((string)(a.GetObject("edtServer.AccessibleDescription")));
			this.edtServer.AccessibleName = ((string)(a.GetObject("edtServer.AccessibleName")));
			this.edtServer.Anchor = ((System.Windows.Forms.AnchorStyles)(a.GetObject("edtServer.Anchor")));
			this.edtServer.AutoSize = ((bool)(a.GetObject("edtServer.AutoSize")));
			this.edtServer.BackgroundImage = ((System.Drawing.Image)(a.GetObject("edtServer.BackgroundImage")));
			this.edtServer.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtServer.Dock = ((System.Windows.Forms.DockStyle)(a.GetObject("edtServer.Dock")));
			this.edtServer.Enabled = ((bool)(a.GetObject("edtServer.Enabled")));
			this.edtServer.Font = ((System.Drawing.Font)(a.GetObject("edtServer.Font")));
			this.edtServer.ImeMode = ((System.Windows.Forms.ImeMode)(a.GetObject("edtServer.ImeMode")));
			this.edtServer.Location = ((System.Drawing.Point)(a.GetObject("edtServer.Location")));
			this.edtServer.MaxLength = ((int)(a.GetObject("edtServer.MaxLength")));
			this.edtServer.Multiline = ((bool)(a.GetObject("edtServer.Multiline")));
			this.edtServer.Name = "edtServer";
			this.edtServer.PasswordChar = ((char)(a.GetObject("edtServer.PasswordChar")));
			this.edtServer.ReadOnly = true;
			this.edtServer.RightToLeft = ((System.Windows.Forms.RightToLeft)(a.GetObject("edtServer.RightToLeft")));
			this.edtServer.ScrollBars = ((System.Windows.Forms.ScrollBars)(a.GetObject("edtServer.ScrollBars")));
			this.edtServer.Size = ((System.Drawing.Size)(a.GetObject("edtServer.Size")));
			this.edtServer.TabIndex = ((int)(a.GetObject("edtServer.TabIndex")));
			this.edtServer.TabStop = false;
			this.edtServer.Text = a.GetString("edtServer.Text");
			this.edtServer.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(a.GetObject("edtServer.TextAlign")));
			this.edtServer.Visible = ((bool)(a.GetObject("edtServer.Visible")));
			this.edtServer.WordWrap = ((bool)(a.GetObject("edtServer.WordWrap")));

			// resources for label4
			this.label4.AccessibleDescription = ((string)(a.GetObject("label4.AccessibleDescription")));
			this.label4.AccessibleName = ((string)(a.GetObject("label4.AccessibleName")));
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(a.GetObject("label4.Anchor")));
			this.label4.AutoSize = ((bool)(a.GetObject("label4.AutoSize")));
			this.label4.Dock = ((System.Windows.Forms.DockStyle)(a.GetObject("label4.Dock")));
			this.label4.Enabled = ((bool)(a.GetObject("label4.Enabled")));
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Font = ((System.Drawing.Font)(a.GetObject("label4.Font")));
			this.label4.Image = ((System.Drawing.Image)(a.GetObject("label4.Image")));
			this.label4.ImageAlign = ((System.Drawing.ContentAlignment)(a.GetObject("label4.ImageAlign")));
			this.label4.ImageIndex = ((int)(a.GetObject("label4.ImageIndex")));
			this.label4.ImeMode = ((System.Windows.Forms.ImeMode)(a.GetObject("label4.ImeMode")));
			this.label4.Location = ((System.Drawing.Point)(a.GetObject("label4.Location")));
			this.label4.Name = "label4";
			this.label4.RightToLeft = ((System.Windows.Forms.RightToLeft)(a.GetObject("label4.RightToLeft")));
			this.label4.Size = ((System.Drawing.Size)(a.GetObject("label4.Size")));
			this.label4.TabIndex = ((int)(a.GetObject("label4.TabIndex")));
			this.label4.Text = a.GetString("label4.Text");
			this.label4.TextAlign = ((System.Drawing.ContentAlignment)(a.GetObject("label4.TextAlign")));
			this.label4.Visible = ((bool)(a.GetObject("label4.Visible")));

			// resources for label2
			this.label2.AccessibleDescription = ((string)(a.GetObject("label2.AccessibleDescription")));
			this.label2.AccessibleName = ((string)(a.GetObject("label2.AccessibleName")));
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(a.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(a.GetObject("label2.AutoSize")));
			this.label2.Dock = ((System.Windows.Forms.DockStyle)(a.GetObject("label2.Dock")));
			this.label2.Enabled = ((bool)(a.GetObject("label2.Enabled")));
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Font = ((System.Drawing.Font)(a.GetObject("label2.Font")));
			this.label2.Image = ((System.Drawing.Image)(a.GetObject("label2.Image")));
			this.label2.ImageAlign = ((System.Drawing.ContentAlignment)(a.GetObject("label2.ImageAlign")));
			this.label2.ImageIndex = ((int)(a.GetObject("label2.ImageIndex")));
			this.label2.ImeMode = ((System.Windows.Forms.ImeMode)(a.GetObject("label2.ImeMode")));
			this.label2.Location = ((System.Drawing.Point)(a.GetObject("label2.Location")));
			this.label2.Name = "label2";
			this.label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(a.GetObject("label2.RightToLeft")));
			this.label2.Size = ((System.Drawing.Size)(a.GetObject("label2.Size")));
			this.label2.TabIndex = ((int)(a.GetObject("label2.TabIndex")));
			this.label2.Text = a.GetString("label2.Text");
			this.label2.TextAlign = ((System.Drawing.ContentAlignment)(a.GetObject("label2.TextAlign")));
			this.label2.Visible = ((bool)(a.GetObject("label2.Visible")));

			// resources for pictureBox1
			this.pictureBox1.AccessibleDescription = ((string)(a.GetObject("pictureBox1.AccessibleDescription")));
			this.pictureBox1.AccessibleName = ((string)(a.GetObject("pictureBox1.AccessibleName")));
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(a.GetObject("pictureBox1.Anchor")));
			this.pictureBox1.BackColor = System.Drawing.SystemColors.Control;
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(a.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.Dock = ((System.Windows.Forms.DockStyle)(a.GetObject("pictureBox1.Dock")));
			this.pictureBox1.Enabled = ((bool)(a.GetObject("pictureBox1.Enabled")));
			this.pictureBox1.Font = ((System.Drawing.Font)(a.GetObject("pictureBox1.Font")));
			this.pictureBox1.Image = ((System.Drawing.Image)(a.GetObject("pictureBox1.Image")));
			this.pictureBox1.ImeMode = ((System.Windows.Forms.ImeMode)(a.GetObject("pictureBox1.ImeMode")));
			this.pictureBox1.Location = ((System.Drawing.Point)(a.GetObject("pictureBox1.Location")));
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(a.GetObject("pictureBox1.RightToLeft")));
			this.pictureBox1.Size = ((System.Drawing.Size)(a.GetObject("pictureBox1.Size")));
			this.pictureBox1.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(a.GetObject("pictureBox1.SizeMode")));
			this.pictureBox1.TabIndex = ((int)(a.GetObject("pictureBox1.TabIndex")));
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Text = a.GetString("pictureBox1.Text");
			this.pictureBox1.Visible = ((bool)(a.GetObject("pictureBox1.Visible")));

			// resources for btnClose
			this.btnClose.AccessibleDescription = ((string)(a.GetObject("btnClose.AccessibleDescription")));
			this.btnClose.AccessibleName = ((string)(a.GetObject("btnClose.AccessibleName")));
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(a.GetObject("btnClose.Anchor")));
			this.btnClose.BackgroundImage = ((System.Drawing.Image)(a.GetObject("btnClose.BackgroundImage")));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Dock = ((System.Windows.Forms.DockStyle)(a.GetObject("btnClose.Dock")));
			this.btnClose.Enabled = ((bool)(a.GetObject("btnClose.Enabled")));
			this.btnClose.FlatStyle = ((System.Windows.Forms.FlatStyle)(a.GetObject("btnClose.FlatStyle")));
			this.btnClose.Font = ((System.Drawing.Font)(a.GetObject("btnClose.Font")));
			this.btnClose.Image = ((System.Drawing.Image)(a.GetObject("btnClose.Image")));
			this.btnClose.ImageAlign = ((System.Drawing.ContentAlignment)(a.GetObject("btnClose.ImageAlign")));
			this.btnClose.ImageIndex = ((int)(a.GetObject("btnClose.ImageIndex")));
			this.btnClose.ImeMode = ((System.Windows.Forms.ImeMode)(a.GetObject("btnClose.ImeMode")));
			this.btnClose.Location = ((System.Drawing.Point)(a.GetObject("btnClose.Location")));
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = ((System.Windows.Forms.RightToLeft)(a.GetObject("btnClose.RightToLeft")));
			this.btnClose.Size = ((System.Drawing.Size)(a.GetObject("btnClose.Size")));
			this.btnClose.TabIndex = ((int)(a.GetObject("btnClose.TabIndex")));
			this.btnClose.Text = a.GetString("btnClose.Text");
			this.btnClose.TextAlign = ((System.Drawing.ContentAlignment)(a.GetObject("btnClose.TextAlign")));
			this.btnClose.Visible = ((bool)(a.GetObject("btnClose.Visible")));

			// resources for lblLogin
			this.lblLogin.AccessibleDescription = ((string)(a.GetObject("lblLogin.AccessibleDescription")));
			this.lblLogin.AccessibleName = ((string)(a.GetObject("lblLogin.AccessibleName")));
			this.lblLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(a.GetObject("lblLogin.Anchor")));
			this.lblLogin.AutoSize = ((bool)(a.GetObject("lblLogin.AutoSize")));
			this.lblLogin.Dock = ((System.Windows.Forms.DockStyle)(a.GetObject("lblLogin.Dock")));
			this.lblLogin.Enabled = ((bool)(a.GetObject("lblLogin.Enabled")));
			this.lblLogin.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblLogin.Font = ((System.Drawing.Font)(a.GetObject("lblLogin.Font")));
			this.lblLogin.Image = ((System.Drawing.Image)(a.GetObject("lblLogin.Image")));
			this.lblLogin.ImageAlign = ((System.Drawing.ContentAlignment)(a.GetObject("lblLogin.ImageAlign")));
			this.lblLogin.ImageIndex = ((int)(a.GetObject("lblLogin.ImageIndex")));
			this.lblLogin.ImeMode = ((System.Windows.Forms.ImeMode)(a.GetObject("lblLogin.ImeMode")));
			this.lblLogin.Location = ((System.Drawing.Point)(a.GetObject("lblLogin.Location")));
			this.lblLogin.Name = "lblLogin";
			this.lblLogin.RightToLeft = ((System.Windows.Forms.RightToLeft)(a.GetObject("lblLogin.RightToLeft")));
			this.lblLogin.Size = ((System.Drawing.Size)(a.GetObject("lblLogin.Size")));
			this.lblLogin.TabIndex = ((int)(a.GetObject("lblLogin.TabIndex")));
			this.lblLogin.Text = a.GetString("lblLogin.Text");
			this.lblLogin.TextAlign = ((System.Drawing.ContentAlignment)(a.GetObject("lblLogin.TextAlign")));
			this.lblLogin.Visible = ((bool)(a.GetObject("lblLogin.Visible")));

			// resources for label1
			this.label1.AccessibleDescription = ((string)(a.GetObject("label1.AccessibleDescription")));
			this.label1.AccessibleName = ((string)(a.GetObject("label1.AccessibleName")));
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(a.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(a.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(a.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(a.GetObject("label1.Enabled")));
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Font = ((System.Drawing.Font)(a.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(a.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(a.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(a.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(a.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(a.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(a.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(a.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(a.GetObject("label1.TabIndex")));
			this.label1.Text = a.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(a.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(a.GetObject("label1.Visible")));

			// resources for edtOdbcDriver
			this.edtOdbcDriver.AccessibleDescription = ((string)(a.GetObject("edtOdbcDriver.AccessibleDescription")));
			this.edtOdbcDriver.AccessibleName = ((string)(a.GetObject("edtOdbcDriver.AccessibleName")));
			this.edtOdbcDriver.Anchor = ((System.Windows.Forms.AnchorStyles)(a.GetObject("edtOdbcDriver.Anchor")));
			this.edtOdbcDriver.AutoSize = ((bool)(a.GetObject("edtOdbcDriver.AutoSize")));
			this.edtOdbcDriver.BackgroundImage = ((System.Drawing.Image)(a.GetObject("edtOdbcDriver.BackgroundImage")));
			this.edtOdbcDriver.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtOdbcDriver.Dock = ((System.Windows.Forms.DockStyle)(a.GetObject("edtOdbcDriver.Dock")));
			this.edtOdbcDriver.Enabled = ((bool)(a.GetObject("edtOdbcDriver.Enabled")));
			this.edtOdbcDriver.Font = ((System.Drawing.Font)(a.GetObject("edtOdbcDriver.Font")));
			this.edtOdbcDriver.ImeMode = ((System.Windows.Forms.ImeMode)(a.GetObject("edtOdbcDriver.ImeMode")));
			this.edtOdbcDriver.Location = ((System.Drawing.Point)(a.GetObject("edtOdbcDriver.Location")));
			this.edtOdbcDriver.MaxLength = ((int)(a.GetObject("edtOdbcDriver.MaxLength")));
			this.edtOdbcDriver.Multiline = ((bool)(a.GetObject("edtOdbcDriver.Multiline")));
			this.edtOdbcDriver.Name = "edtOdbcDriver";
			this.edtOdbcDriver.PasswordChar = ((char)(a.GetObject("edtOdbcDriver.PasswordChar")));
			this.edtOdbcDriver.ReadOnly = true;
			this.edtOdbcDriver.RightToLeft = ((System.Windows.Forms.RightToLeft)(a.GetObject("edtOdbcDriver.RightToLeft")));
			this.edtOdbcDriver.ScrollBars = ((System.Windows.Forms.ScrollBars)(a.GetObject("edtOdbcDriver.ScrollBars")));
			this.edtOdbcDriver.Size = ((System.Drawing.Size)(a.GetObject("edtOdbcDriver.Size")));
			this.edtOdbcDriver.TabIndex = ((int)(a.GetObject("edtOdbcDriver.TabIndex")));
			this.edtOdbcDriver.TabStop = false;
			this.edtOdbcDriver.Text = a.GetString("edtOdbcDriver.Text");
			this.edtOdbcDriver.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(a.GetObject("edtOdbcDriver.TextAlign")));
			this.edtOdbcDriver.Visible = ((bool)(a.GetObject("edtOdbcDriver.Visible")));
			this.edtOdbcDriver.WordWrap = ((bool)(a.GetObject("edtOdbcDriver.WordWrap")));

			// resources for label3
			this.label3.AccessibleDescription = ((string)(a.GetObject("label3.AccessibleDescription")));
			this.label3.AccessibleName = ((string)(a.GetObject("label3.AccessibleName")));
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(a.GetObject("label3.Anchor")));
			this.label3.AutoSize = ((bool)(a.GetObject("label3.AutoSize")));
			this.label3.Dock = ((System.Windows.Forms.DockStyle)(a.GetObject("label3.Dock")));
			this.label3.Enabled = ((bool)(a.GetObject("label3.Enabled")));
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Font = ((System.Drawing.Font)(a.GetObject("label3.Font")));
			this.label3.Image = ((System.Drawing.Image)(a.GetObject("label3.Image")));
			this.label3.ImageAlign = ((System.Drawing.ContentAlignment)(a.GetObject("label3.ImageAlign")));
			this.label3.ImageIndex = ((int)(a.GetObject("label3.ImageIndex")));
			this.label3.ImeMode = ((System.Windows.Forms.ImeMode)(a.GetObject("label3.ImeMode")));
			this.label3.Location = ((System.Drawing.Point)(a.GetObject("label3.Location")));
			this.label3.Name = "label3";
			this.label3.RightToLeft = ((System.Windows.Forms.RightToLeft)(a.GetObject("label3.RightToLeft")));
			this.label3.Size = ((System.Drawing.Size)(a.GetObject("label3.Size")));
			this.label3.TabIndex = ((int)(a.GetObject("label3.TabIndex")));
			this.label3.Text = a.GetString("label3.Text");
			this.label3.TextAlign = ((System.Drawing.ContentAlignment)(a.GetObject("label3.TextAlign")));
			this.label3.Visible = ((bool)(a.GetObject("label3.Visible")));

			// resources for btnHelp
			this.btnHelp.AccessibleDescription = ((string)(a.GetObject("btnHelp.AccessibleDescription")));
			this.btnHelp.AccessibleName = ((string)(a.GetObject("btnHelp.AccessibleName")));
			this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(a.GetObject("btnHelp.Anchor")));
			this.btnHelp.BackgroundImage = ((System.Drawing.Image)(a.GetObject("btnHelp.BackgroundImage")));
			this.btnHelp.Dock = ((System.Windows.Forms.DockStyle)(a.GetObject("btnHelp.Dock")));
			this.btnHelp.Enabled = ((bool)(a.GetObject("btnHelp.Enabled")));
			this.btnHelp.FlatStyle = ((System.Windows.Forms.FlatStyle)(a.GetObject("btnHelp.FlatStyle")));
			this.btnHelp.Font = ((System.Drawing.Font)(a.GetObject("btnHelp.Font")));
			this.btnHelp.Image = ((System.Drawing.Image)(a.GetObject("btnHelp.Image")));
			this.btnHelp.ImageAlign = ((System.Drawing.ContentAlignment)(a.GetObject("btnHelp.ImageAlign")));
			this.btnHelp.ImageIndex = ((int)(a.GetObject("btnHelp.ImageIndex")));
			this.btnHelp.ImeMode = ((System.Windows.Forms.ImeMode)(a.GetObject("btnHelp.ImeMode")));
			this.btnHelp.Location = ((System.Drawing.Point)(a.GetObject("btnHelp.Location")));
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.RightToLeft = ((System.Windows.Forms.RightToLeft)(a.GetObject("btnHelp.RightToLeft")));
			this.btnHelp.Size = ((System.Drawing.Size)(a.GetObject("btnHelp.Size")));
			this.btnHelp.TabIndex = ((int)(a.GetObject("btnHelp.TabIndex")));
			this.btnHelp.Text = a.GetString("btnHelp.Text");
			this.btnHelp.TextAlign = ((System.Drawing.ContentAlignment)(a.GetObject("btnHelp.TextAlign")));
			this.btnHelp.Visible = ((bool)(a.GetObject("btnHelp.Visible")));
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);

			// resources for this form
			this.AcceptButton = this.btnClose;
			this.AccessibleDescription = ((string)(a.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(a.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(a.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(a.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(a.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(a.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(a.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.btnClose;
			this.ClientSize = ((System.Drawing.Size)(a.GetObject("$this.ClientSize")));
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.edtOdbcDriver);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.edtVersion);
			this.Controls.Add(this.edtLogin);
			this.Controls.Add(this.edtDatabase);
			this.Controls.Add(this.edtServer);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblLogin);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.btnClose);
			this.Enabled = ((bool)(a.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(a.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(a.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(a.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(a.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(a.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(a.GetObject("$this.MinimumSize")));
			this.Name = "frmMySqlDatabaseProps";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(a.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(a.GetObject("$this.StartPosition")));
			this.Text = a.GetString("$this.Text");
			this.Load += new System.EventHandler(this.frmMySqlDatabaseProps_Load);
			this.ResumeLayout(false);
		}

		#endregion

		#region Private data members

		// Private data members
		private System.Windows.Forms.TextBox edtVersion;
		/// <summary>
		/// Unlike the other text boxes, this one is filled from a query result rather than from a
		/// connection property.
		/// </summary>
		private System.Windows.Forms.TextBox edtLogin;
		private System.Windows.Forms.TextBox edtDatabase;
		private System.Windows.Forms.TextBox edtServer;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label lblLogin;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox edtOdbcDriver;
		private System.Windows.Forms.Button btnHelp;

		/// <exclude/>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// May be null; the Load handler checks it before any use.
		/// </summary>
		private MySqlDataAccessor dataAccessor = null;

		#endregion
		
		#region Event handlers

		// This function configures the controls in the dialog box and is called when the form is loaded.
		private void frmMySqlDatabaseProps_Load(object sender, System.EventArgs e)
		{
			// Set the help context.
			Loc.EnableHelpFor(this, HelpNavigator.Topic, "DatabaseProperties.htm");

			// Without a data accessor every field keeps the "unknown" text, but help and
			// appearance are still applied below.
			if(this.dataAccessor != null)
			{
				// These four assignments replace the defaults with whatever the connection
				// reports.
				this.edtServer.Text     = this.dataAccessor.Connection.DataSource;
				this.edtVersion.Text    = this.dataAccessor.Connection.ServerVersion;
				this.edtOdbcDriver.Text = this.dataAccessor.Connection.Driver;
				this.edtDatabase.Text   = this.dataAccessor.Connection.Database;

				// we can't get the active user from ODBC or MySQL
				// so we have to query it direclty
				DataSet ds = new DataSet();
				// The logged-in user comes from a query rather than from a connection property.
				// Any failure code, missing table, column or row leaves the login field at its
				// default.
				ErrorCodes code = this.dataAccessor.Execute("select USER()", this.dataAccessor.Connection, null, ref ds);
				// The tests run left to right so each index is checked before it is used. For
				// example, a result with one table, one column and zero rows passes this test but
				// fails the row check below, so the login text is not changed.
				if(code == ErrorCodes.Success && ds != null && ds.Tables.Count>0 &&
					ds.Tables[0].Columns.Count>0)
				{
					// The field's current text, the "unknown" default, is passed as the second
					// argument in case the first cell can't be used.
					if(ds.Tables[0].Rows.Count>0)
						this.edtLogin.Text = MiscFunc.SafeToString(ds.Tables[0].Rows[0][0],
							this.edtLogin.Text);
				}
			}

			// Apply the current appearance settings.
			AppearanceSettings.Settings.ApplyAppearance(this);
		}

		// This method displays HTML-based help for the MySQL Database Properties dialog box.
		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			// This relies on the help topic registered for this form in the Load handler.
			Loc.ShowHelp(this);
		}
		
		#endregion
	}
}
