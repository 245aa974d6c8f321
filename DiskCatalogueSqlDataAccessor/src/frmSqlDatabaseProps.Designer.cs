namespace DiskCatalogue.SqlDataAccessor
{
	partial class frmSqlDatabaseProps
	{
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.TextBox edtServer;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.TextBox edtVersion;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.TextBox edtDatabase;
		private System.Windows.Forms.Label lblLogin;
		private System.Windows.Forms.TextBox edtLogin;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.Container components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSqlDatabaseProps));
			this.lblServer = new System.Windows.Forms.Label();
			this.edtServer = new System.Windows.Forms.TextBox();
			this.lblVersion = new System.Windows.Forms.Label();
			this.edtVersion = new System.Windows.Forms.TextBox();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.edtDatabase = new System.Windows.Forms.TextBox();
			this.lblLogin = new System.Windows.Forms.Label();
			this.edtLogin = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			resources.ApplyResources(this.lblServer, "lblServer");
			this.lblServer.Name = "lblServer";
			resources.ApplyResources(this.edtServer, "edtServer");
			this.edtServer.Name = "edtServer";
			this.edtServer.ReadOnly = true;
			resources.ApplyResources(this.lblVersion, "lblVersion");
			this.lblVersion.Name = "lblVersion";
			resources.ApplyResources(this.edtVersion, "edtVersion");
			this.edtVersion.Name = "edtVersion";
			this.edtVersion.ReadOnly = true;
			resources.ApplyResources(this.lblDatabase, "lblDatabase");
			this.lblDatabase.Name = "lblDatabase";
			resources.ApplyResources(this.edtDatabase, "edtDatabase");
			this.edtDatabase.Name = "edtDatabase";
			this.edtDatabase.ReadOnly = true;
			resources.ApplyResources(this.lblLogin, "lblLogin");
			this.lblLogin.Name = "lblLogin";
			resources.ApplyResources(this.edtLogin, "edtLogin");
			this.edtLogin.Name = "edtLogin";
			this.edtLogin.ReadOnly = true;
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Name = "btnClose";
			this.AcceptButton = this.btnClose;
			this.CancelButton = this.btnClose;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lblServer);
			this.Controls.Add(this.edtServer);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.edtVersion);
			this.Controls.Add(this.lblDatabase);
			this.Controls.Add(this.edtDatabase);
			this.Controls.Add(this.lblLogin);
			this.Controls.Add(this.edtLogin);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSqlDatabaseProps";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		#endregion
	}
}
