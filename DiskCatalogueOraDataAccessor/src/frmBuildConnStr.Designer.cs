namespace DiskCatalogue.OraDataAccessor
{
	partial class frmBuildConnStr
	{
		private System.Windows.Forms.Label lblHost;
		private System.Windows.Forms.TextBox edtHost;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.NumericUpDown numPort;
		private System.Windows.Forms.Label lblService;
		private System.Windows.Forms.TextBox edtService;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBuildConnStr));
			this.lblHost = new System.Windows.Forms.Label();
			this.edtHost = new System.Windows.Forms.TextBox();
			this.lblPort = new System.Windows.Forms.Label();
			this.numPort = new System.Windows.Forms.NumericUpDown();
			this.lblService = new System.Windows.Forms.Label();
			this.edtService = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.lblHost, "lblHost");
			this.lblHost.Name = "lblHost";
			resources.ApplyResources(this.edtHost, "edtHost");
			this.edtHost.Name = "edtHost";
			resources.ApplyResources(this.lblPort, "lblPort");
			this.lblPort.Name = "lblPort";
			resources.ApplyResources(this.numPort, "numPort");
			this.numPort.Minimum = new decimal(1);
			this.numPort.Maximum = new decimal(65535);
			this.numPort.Value = new decimal(1521);
			this.numPort.Name = "numPort";
			resources.ApplyResources(this.lblService, "lblService");
			this.lblService.Name = "lblService";
			resources.ApplyResources(this.edtService, "edtService");
			this.edtService.Name = "edtService";
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.lblHost);
			this.Controls.Add(this.edtHost);
			this.Controls.Add(this.lblPort);
			this.Controls.Add(this.numPort);
			this.Controls.Add(this.lblService);
			this.Controls.Add(this.edtService);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Name = "frmBuildConnStr";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.frmBuildConnStr_Load);
			((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
