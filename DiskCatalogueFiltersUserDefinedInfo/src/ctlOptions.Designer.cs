namespace DiskCatalogue.Filters.UserDefinedInfo
{
	partial class ctlOptions
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblTempFolder;
		private System.Windows.Forms.TextBox edtTempFolder;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Label lblHint;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.Filters.UserDefinedInfo.ctlOptions));
			this.lblTempFolder = new System.Windows.Forms.Label();
			this.edtTempFolder = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.lblHint = new System.Windows.Forms.Label();
			this.SuspendLayout();
			resources.ApplyResources(this, "$this");
			// 
			// lblTempFolder
			// 
			resources.ApplyResources(this.lblTempFolder, "lblTempFolder");
			this.lblTempFolder.Name = "lblTempFolder";
			// 
			// edtTempFolder
			// 
			resources.ApplyResources(this.edtTempFolder, "edtTempFolder");
			this.edtTempFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.edtTempFolder.Name = "edtTempFolder";
			// 
			// btnBrowse
			// 
			resources.ApplyResources(this.btnBrowse, "btnBrowse");
			this.btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// lblHint
			// 
			resources.ApplyResources(this.lblHint, "lblHint");
			this.lblHint.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblHint.Name = "lblHint";
			// 
			// ctlOptions
			// 
			this.Controls.Add(this.lblHint);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.edtTempFolder);
			this.Controls.Add(this.lblTempFolder);
			this.Name = "ctlOptions";
			this.Load += new System.EventHandler(this.ctlOptions_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
