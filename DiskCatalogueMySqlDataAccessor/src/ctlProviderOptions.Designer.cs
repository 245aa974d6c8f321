namespace DiskCatalogue.MySqlDataAccessor
{
	partial class ctlProviderOptions
	{
		private System.Windows.Forms.Label lblCommandTimeout;
		private System.Windows.Forms.NumericUpDown nudCommandTimeout;
		private System.Windows.Forms.Label lblConnectionTimeout;
		private System.Windows.Forms.NumericUpDown nudConnectionTimeout;
		private System.ComponentModel.Container components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlProviderOptions));
			this.lblCommandTimeout = new System.Windows.Forms.Label();
			this.nudCommandTimeout = new System.Windows.Forms.NumericUpDown();
			this.lblConnectionTimeout = new System.Windows.Forms.Label();
			this.nudConnectionTimeout = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.nudCommandTimeout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudConnectionTimeout)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.lblCommandTimeout, "lblCommandTimeout");
			this.lblCommandTimeout.Name = "lblCommandTimeout";
			resources.ApplyResources(this.nudCommandTimeout, "nudCommandTimeout");
			this.nudCommandTimeout.Maximum = new decimal(3600);
			this.nudCommandTimeout.Minimum = new decimal(30);
			this.nudCommandTimeout.Name = "nudCommandTimeout";
			this.nudCommandTimeout.Value = new decimal(30);
			resources.ApplyResources(this.lblConnectionTimeout, "lblConnectionTimeout");
			this.lblConnectionTimeout.Name = "lblConnectionTimeout";
			resources.ApplyResources(this.nudConnectionTimeout, "nudConnectionTimeout");
			this.nudConnectionTimeout.Maximum = new decimal(600);
			this.nudConnectionTimeout.Minimum = new decimal(15);
			this.nudConnectionTimeout.Name = "nudConnectionTimeout";
			this.nudConnectionTimeout.Value = new decimal(15);
			// 
			// ctlProviderOptions
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lblCommandTimeout);
			this.Controls.Add(this.nudCommandTimeout);
			this.Controls.Add(this.lblConnectionTimeout);
			this.Controls.Add(this.nudConnectionTimeout);
			this.Name = "ctlProviderOptions";
			((System.ComponentModel.ISupportInitialize)(this.nudCommandTimeout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudConnectionTimeout)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
