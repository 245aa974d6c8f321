namespace DiskCatalogue.OraDataAccessor
{
	partial class ctlProviderOptions
	{
		private System.Windows.Forms.Label lblCommandTimeout;
		private System.Windows.Forms.NumericUpDown numCommandTimeout;
		private System.Windows.Forms.Label lblConnectionTimeout;
		private System.Windows.Forms.NumericUpDown numConnectionTimeout;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlProviderOptions));
			this.lblCommandTimeout = new System.Windows.Forms.Label();
			this.numCommandTimeout = new System.Windows.Forms.NumericUpDown();
			this.lblConnectionTimeout = new System.Windows.Forms.Label();
			this.numConnectionTimeout = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.numCommandTimeout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numConnectionTimeout)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.lblCommandTimeout, "lblCommandTimeout");
			this.lblCommandTimeout.Name = "lblCommandTimeout";
			resources.ApplyResources(this.numCommandTimeout, "numCommandTimeout");
			this.numCommandTimeout.Minimum = new decimal(30);
			this.numCommandTimeout.Maximum = new decimal(3600);
			this.numCommandTimeout.Name = "numCommandTimeout";
			resources.ApplyResources(this.lblConnectionTimeout, "lblConnectionTimeout");
			this.lblConnectionTimeout.Name = "lblConnectionTimeout";
			resources.ApplyResources(this.numConnectionTimeout, "numConnectionTimeout");
			this.numConnectionTimeout.Minimum = new decimal(15);
			this.numConnectionTimeout.Maximum = new decimal(600);
			this.numConnectionTimeout.Name = "numConnectionTimeout";
			this.Controls.Add(this.lblCommandTimeout);
			this.Controls.Add(this.numCommandTimeout);
			this.Controls.Add(this.lblConnectionTimeout);
			this.Controls.Add(this.numConnectionTimeout);
			this.Name = "ctlProviderOptions";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.numCommandTimeout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numConnectionTimeout)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
