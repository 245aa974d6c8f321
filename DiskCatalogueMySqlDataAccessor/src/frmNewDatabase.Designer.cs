namespace DiskCatalogue.MySqlDataAccessor
{
	partial class frmNewDatabase
	{
		private System.Windows.Forms.Label lblDriver;
		private System.Windows.Forms.ComboBox cbxDriver;
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.TextBox edtServer;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.NumericUpDown nudPort;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.TextBox edtDatabase;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox edtUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox edtPassword;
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
			this.lblDriver = new System.Windows.Forms.Label();
			this.cbxDriver = new System.Windows.Forms.ComboBox();
			this.lblServer = new System.Windows.Forms.Label();
			this.edtServer = new System.Windows.Forms.TextBox();
			this.lblPort = new System.Windows.Forms.Label();
			this.nudPort = new System.Windows.Forms.NumericUpDown();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.edtDatabase = new System.Windows.Forms.TextBox();
			this.lblUserName = new System.Windows.Forms.Label();
			this.edtUserName = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.edtPassword = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.lblDriver, "lblDriver");
			this.lblDriver.Name = "lblDriver";
			resources.ApplyResources(this.cbxDriver, "cbxDriver");
			this.cbxDriver.Name = "cbxDriver";
			resources.ApplyResources(this.lblServer, "lblServer");
			this.lblServer.Name = "lblServer";
			resources.ApplyResources(this.edtServer, "edtServer");
			this.edtServer.Name = "edtServer";
			resources.ApplyResources(this.lblPort, "lblPort");
			this.lblPort.Name = "lblPort";
			resources.ApplyResources(this.nudPort, "nudPort");
			this.nudPort.Maximum = new decimal(65535);
			this.nudPort.Minimum = new decimal(1);
			this.nudPort.Name = "nudPort";
			this.nudPort.Value = new decimal(3306);
			resources.ApplyResources(this.lblDatabase, "lblDatabase");
			this.lblDatabase.Name = "lblDatabase";
			resources.ApplyResources(this.edtDatabase, "edtDatabase");
			this.edtDatabase.Name = "edtDatabase";
			resources.ApplyResources(this.lblUserName, "lblUserName");
			this.lblUserName.Name = "lblUserName";
			resources.ApplyResources(this.edtUserName, "edtUserName");
			this.edtUserName.Name = "edtUserName";
			resources.ApplyResources(this.lblPassword, "lblPassword");
			this.lblPassword.Name = "lblPassword";
			resources.ApplyResources(this.edtPassword, "edtPassword");
			this.edtPassword.Name = "edtPassword";
			this.edtPassword.PasswordChar = '*';
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// frmNewDatabase
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lblDriver);
			this.Controls.Add(this.cbxDriver);
			this.Controls.Add(this.lblServer);
			this.Controls.Add(this.edtServer);
			this.Controls.Add(this.lblPort);
			this.Controls.Add(this.nudPort);
			this.Controls.Add(this.lblDatabase);
			this.Controls.Add(this.edtDatabase);
			this.Controls.Add(this.lblUserName);
			this.Controls.Add(this.edtUserName);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.edtPassword);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmNewDatabase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
