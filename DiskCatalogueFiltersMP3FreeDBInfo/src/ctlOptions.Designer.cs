namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	partial class ctlOptions
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblFirstOffset;
		private System.Windows.Forms.NumericUpDown numFirstOffset;
		private System.Windows.Forms.Label lblBetween;
		private System.Windows.Forms.NumericUpDown numBetween;
		private System.Windows.Forms.Label lblCorrection;
		private System.Windows.Forms.NumericUpDown numCorrection;
		private System.Windows.Forms.Button btnFreeDBSettings;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
				if (dlgConfig != null)
					dlgConfig.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlOptions));
			this.lblFirstOffset = new System.Windows.Forms.Label();
			this.numFirstOffset = new System.Windows.Forms.NumericUpDown();
			this.lblBetween = new System.Windows.Forms.Label();
			this.numBetween = new System.Windows.Forms.NumericUpDown();
			this.lblCorrection = new System.Windows.Forms.Label();
			this.numCorrection = new System.Windows.Forms.NumericUpDown();
			this.btnFreeDBSettings = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numFirstOffset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numBetween)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCorrection)).BeginInit();
			this.SuspendLayout();
			// 
			// lblFirstOffset
			// 
			resources.ApplyResources(this.lblFirstOffset, "lblFirstOffset");
			this.lblFirstOffset.Name = "lblFirstOffset";
			// 
			// numFirstOffset
			// 
			resources.ApplyResources(this.numFirstOffset, "numFirstOffset");
			this.numFirstOffset.Maximum = new decimal(100000);
			this.numFirstOffset.Name = "numFirstOffset";
			// 
			// lblBetween
			// 
			resources.ApplyResources(this.lblBetween, "lblBetween");
			this.lblBetween.Name = "lblBetween";
			// 
			// numBetween
			// 
			resources.ApplyResources(this.numBetween, "numBetween");
			this.numBetween.Maximum = new decimal(10000);
			this.numBetween.Minimum = new decimal(-10000);
			this.numBetween.Name = "numBetween";
			// 
			// lblCorrection
			// 
			resources.ApplyResources(this.lblCorrection, "lblCorrection");
			this.lblCorrection.Name = "lblCorrection";
			// 
			// numCorrection
			// 
			resources.ApplyResources(this.numCorrection, "numCorrection");
			this.numCorrection.Maximum = new decimal(10000);
			this.numCorrection.Minimum = new decimal(-10000);
			this.numCorrection.Name = "numCorrection";
			// 
			// btnFreeDBSettings
			// 
			resources.ApplyResources(this.btnFreeDBSettings, "btnFreeDBSettings");
			this.btnFreeDBSettings.Name = "btnFreeDBSettings";
			this.btnFreeDBSettings.Click += new System.EventHandler(this.btnFreeDBSettings_Click);
			// 
			// ctlOptions
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lblFirstOffset);
			this.Controls.Add(this.numFirstOffset);
			this.Controls.Add(this.lblBetween);
			this.Controls.Add(this.numBetween);
			this.Controls.Add(this.lblCorrection);
			this.Controls.Add(this.numCorrection);
			this.Controls.Add(this.btnFreeDBSettings);
			this.Name = "ctlOptions";
			this.Load += new System.EventHandler(this.ctlOptions_Load);
			((System.ComponentModel.ISupportInitialize)(this.numFirstOffset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numBetween)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCorrection)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
