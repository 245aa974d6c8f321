namespace DiskCatalogue.Filters.AudioCDInfo
{
	partial class ctlOptions
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblToc;
		private System.Windows.Forms.CheckBox chkTocAspi;
		private System.Windows.Forms.CheckBox chkTocSpti;
		private System.Windows.Forms.CheckBox chkTocIoctl;
		private System.Windows.Forms.CheckBox chkTocMci;
		private System.Windows.Forms.Label lblText;
		private System.Windows.Forms.CheckBox chkTextAspi;
		private System.Windows.Forms.CheckBox chkTextSpti;
		private System.Windows.Forms.CheckBox chkTextIoctl;
		private System.Windows.Forms.CheckBox chkRenameLabel;
		private System.Windows.Forms.CheckBox chkRenameFiles;
		private System.Windows.Forms.Label lblSite;
		private System.Windows.Forms.TextBox edtSite;
		private System.Windows.Forms.Label lblTimeout;
		private System.Windows.Forms.NumericUpDown numTimeout;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.TextBox edtEmail;
		private System.Windows.Forms.CheckBox chkProxyAuth;
		private System.Windows.Forms.Label lblProxyUser;
		private System.Windows.Forms.TextBox edtProxyUser;
		private System.Windows.Forms.Label lblProxyPwd;
		private System.Windows.Forms.TextBox edtProxyPwd;
		private System.Windows.Forms.CheckBox chkLocal;
		private System.Windows.Forms.TextBox edtLocalFolder;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlOptions));
			this.lblToc = new System.Windows.Forms.Label();
			this.chkTocAspi = new System.Windows.Forms.CheckBox();
			this.chkTocSpti = new System.Windows.Forms.CheckBox();
			this.chkTocIoctl = new System.Windows.Forms.CheckBox();
			this.chkTocMci = new System.Windows.Forms.CheckBox();
			this.lblText = new System.Windows.Forms.Label();
			this.chkTextAspi = new System.Windows.Forms.CheckBox();
			this.chkTextSpti = new System.Windows.Forms.CheckBox();
			this.chkTextIoctl = new System.Windows.Forms.CheckBox();
			this.chkRenameLabel = new System.Windows.Forms.CheckBox();
			this.chkRenameFiles = new System.Windows.Forms.CheckBox();
			this.lblSite = new System.Windows.Forms.Label();
			this.edtSite = new System.Windows.Forms.TextBox();
			this.lblTimeout = new System.Windows.Forms.Label();
			this.numTimeout = new System.Windows.Forms.NumericUpDown();
			this.lblEmail = new System.Windows.Forms.Label();
			this.edtEmail = new System.Windows.Forms.TextBox();
			this.chkProxyAuth = new System.Windows.Forms.CheckBox();
			this.lblProxyUser = new System.Windows.Forms.Label();
			this.edtProxyUser = new System.Windows.Forms.TextBox();
			this.lblProxyPwd = new System.Windows.Forms.Label();
			this.edtProxyPwd = new System.Windows.Forms.TextBox();
			this.chkLocal = new System.Windows.Forms.CheckBox();
			this.edtLocalFolder = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.numTimeout)).BeginInit();
			this.SuspendLayout();
			// 
			// lblToc
			// 
			resources.ApplyResources(this.lblToc, "lblToc");
			this.lblToc.Name = "lblToc";
			// 
			// chkTocAspi
			// 
			resources.ApplyResources(this.chkTocAspi, "chkTocAspi");
			this.chkTocAspi.Name = "chkTocAspi";
			// 
			// chkTocSpti
			// 
			resources.ApplyResources(this.chkTocSpti, "chkTocSpti");
			this.chkTocSpti.Name = "chkTocSpti";
			// 
			// chkTocIoctl
			// 
			resources.ApplyResources(this.chkTocIoctl, "chkTocIoctl");
			this.chkTocIoctl.Name = "chkTocIoctl";
			// 
			// chkTocMci
			// 
			resources.ApplyResources(this.chkTocMci, "chkTocMci");
			this.chkTocMci.Name = "chkTocMci";
			// 
			// lblText
			// 
			resources.ApplyResources(this.lblText, "lblText");
			this.lblText.Name = "lblText";
			// 
			// chkTextAspi
			// 
			resources.ApplyResources(this.chkTextAspi, "chkTextAspi");
			this.chkTextAspi.Name = "chkTextAspi";
			// 
			// chkTextSpti
			// 
			resources.ApplyResources(this.chkTextSpti, "chkTextSpti");
			this.chkTextSpti.Name = "chkTextSpti";
			// 
			// chkTextIoctl
			// 
			resources.ApplyResources(this.chkTextIoctl, "chkTextIoctl");
			this.chkTextIoctl.Name = "chkTextIoctl";
			// 
			// chkRenameLabel
			// 
			resources.ApplyResources(this.chkRenameLabel, "chkRenameLabel");
			this.chkRenameLabel.Name = "chkRenameLabel";
			// 
			// chkRenameFiles
			// 
			resources.ApplyResources(this.chkRenameFiles, "chkRenameFiles");
			this.chkRenameFiles.Name = "chkRenameFiles";
			// 
			// lblSite
			// 
			resources.ApplyResources(this.lblSite, "lblSite");
			this.lblSite.Name = "lblSite";
			// 
			// edtSite
			// 
			resources.ApplyResources(this.edtSite, "edtSite");
			this.edtSite.Name = "edtSite";
			// 
			// lblTimeout
			// 
			resources.ApplyResources(this.lblTimeout, "lblTimeout");
			this.lblTimeout.Name = "lblTimeout";
			// 
			// numTimeout
			// 
			resources.ApplyResources(this.numTimeout, "numTimeout");
			this.numTimeout.Maximum = new decimal(500);
			this.numTimeout.Minimum = new decimal(10);
			this.numTimeout.Value = new decimal(30);
			this.numTimeout.Name = "numTimeout";
			// 
			// lblEmail
			// 
			resources.ApplyResources(this.lblEmail, "lblEmail");
			this.lblEmail.Name = "lblEmail";
			// 
			// edtEmail
			// 
			resources.ApplyResources(this.edtEmail, "edtEmail");
			this.edtEmail.Name = "edtEmail";
			// 
			// chkProxyAuth
			// 
			resources.ApplyResources(this.chkProxyAuth, "chkProxyAuth");
			this.chkProxyAuth.Name = "chkProxyAuth";
			// 
			// lblProxyUser
			// 
			resources.ApplyResources(this.lblProxyUser, "lblProxyUser");
			this.lblProxyUser.Name = "lblProxyUser";
			// 
			// edtProxyUser
			// 
			resources.ApplyResources(this.edtProxyUser, "edtProxyUser");
			this.edtProxyUser.Name = "edtProxyUser";
			// 
			// lblProxyPwd
			// 
			resources.ApplyResources(this.lblProxyPwd, "lblProxyPwd");
			this.lblProxyPwd.Name = "lblProxyPwd";
			// 
			// edtProxyPwd
			// 
			resources.ApplyResources(this.edtProxyPwd, "edtProxyPwd");
			this.edtProxyPwd.PasswordChar = '*';
			this.edtProxyPwd.Name = "edtProxyPwd";
			// 
			// chkLocal
			// 
			resources.ApplyResources(this.chkLocal, "chkLocal");
			this.chkLocal.Name = "chkLocal";
			// 
			// edtLocalFolder
			// 
			resources.ApplyResources(this.edtLocalFolder, "edtLocalFolder");
			this.edtLocalFolder.Name = "edtLocalFolder";
			// 
			// ctlOptions
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lblToc);
			this.Controls.Add(this.chkTocAspi);
			this.Controls.Add(this.chkTocSpti);
			this.Controls.Add(this.chkTocIoctl);
			this.Controls.Add(this.chkTocMci);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.chkTextAspi);
			this.Controls.Add(this.chkTextSpti);
			this.Controls.Add(this.chkTextIoctl);
			this.Controls.Add(this.chkRenameLabel);
			this.Controls.Add(this.chkRenameFiles);
			this.Controls.Add(this.lblSite);
			this.Controls.Add(this.edtSite);
			this.Controls.Add(this.lblTimeout);
			this.Controls.Add(this.numTimeout);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.edtEmail);
			this.Controls.Add(this.chkProxyAuth);
			this.Controls.Add(this.lblProxyUser);
			this.Controls.Add(this.edtProxyUser);
			this.Controls.Add(this.lblProxyPwd);
			this.Controls.Add(this.edtProxyPwd);
			this.Controls.Add(this.chkLocal);
			this.Controls.Add(this.edtLocalFolder);
			this.Name = "ctlOptions";
			((System.ComponentModel.ISupportInitialize)(this.numTimeout)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
