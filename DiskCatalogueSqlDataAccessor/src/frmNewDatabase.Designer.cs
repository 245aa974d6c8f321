namespace DiskCatalogue.SqlDataAccessor
{
	partial class frmNewDatabase
	{
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.TextBox edtServer;
		private System.Windows.Forms.RadioButton rbtnWindowsAuth;
		private System.Windows.Forms.RadioButton rbtnSqlAuth;
		private System.Windows.Forms.Label lblLogin;
		private System.Windows.Forms.TextBox edtLogin;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox edtPassword;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.TextBox edtDatabase;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNewDatabase));
			this.lblServer = new System.Windows.Forms.Label();
			this.edtServer = new System.Windows.Forms.TextBox();
			this.rbtnWindowsAuth = new System.Windows.Forms.RadioButton();
			this.rbtnSqlAuth = new System.Windows.Forms.RadioButton();
			this.lblLogin = new System.Windows.Forms.Label();
			this.edtLogin = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.edtPassword = new System.Windows.Forms.TextBox();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.edtDatabase = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			resources.ApplyResources(this.lblServer, "lblServer");
			this.lblServer.Name = "lblServer";
			resources.ApplyResources(this.edtServer, "edtServer");
			this.edtServer.Name = "edtServer";
			resources.ApplyResources(this.rbtnWindowsAuth, "rbtnWindowsAuth");
			this.rbtnWindowsAuth.Checked = true;
			this.rbtnWindowsAuth.Name = "rbtnWindowsAuth";
			this.rbtnWindowsAuth.TabStop = true;
			this.rbtnWindowsAuth.CheckedChanged += new System.EventHandler(this.UpdateLoginEnabled);
			resources.ApplyResources(this.rbtnSqlAuth, "rbtnSqlAuth");
			this.rbtnSqlAuth.Name = "rbtnSqlAuth";
			this.rbtnSqlAuth.CheckedChanged += new System.EventHandler(this.UpdateLoginEnabled);
			resources.ApplyResources(this.lblLogin, "lblLogin");
			this.lblLogin.Name = "lblLogin";
			resources.ApplyResources(this.edtLogin, "edtLogin");
			this.edtLogin.Name = "edtLogin";
			resources.ApplyResources(this.lblPassword, "lblPassword");
			this.lblPassword.Name = "lblPassword";
			resources.ApplyResources(this.edtPassword, "edtPassword");
			this.edtPassword.Name = "edtPassword";
			this.edtPassword.PasswordChar = '*';
			resources.ApplyResources(this.lblDatabase, "lblDatabase");
			this.lblDatabase.Name = "lblDatabase";
			resources.ApplyResources(this.edtDatabase, "edtDatabase");
			this.edtDatabase.Name = "edtDatabase";
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lblServer);
			this.Controls.Add(this.edtServer);
			this.Controls.Add(this.rbtnWindowsAuth);
			this.Controls.Add(this.rbtnSqlAuth);
			this.Controls.Add(this.lblLogin);
			this.Controls.Add(this.edtLogin);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.edtPassword);
			this.Controls.Add(this.lblDatabase);
			this.Controls.Add(this.edtDatabase);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmNewDatabase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		#endregion
	}
}
