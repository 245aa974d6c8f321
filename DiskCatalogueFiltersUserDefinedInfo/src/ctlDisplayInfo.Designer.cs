namespace DiskCatalogue.Filters.UserDefinedInfo
{
	partial class ctlDisplayInfo
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ListBox lbxRecords;
		private System.Windows.Forms.TextBox edtText;
		private System.Windows.Forms.PictureBox picImage;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.Button btnSave;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.Filters.UserDefinedInfo.ctlDisplayInfo));
			this.lbxRecords = new System.Windows.Forms.ListBox();
			this.edtText = new System.Windows.Forms.TextBox();
			this.picImage = new System.Windows.Forms.PictureBox();
			this.lblFile = new System.Windows.Forms.Label();
			this.btnOpen = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this, "$this");
			// 
			// lbxRecords
			// 
			resources.ApplyResources(this.lbxRecords, "lbxRecords");
			this.lbxRecords.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbxRecords.IntegralHeight = false;
			this.lbxRecords.Name = "lbxRecords";
			this.lbxRecords.SelectedIndexChanged += new System.EventHandler(this.lbxRecords_SelectedIndexChanged);
			// 
			// edtText
			// 
			resources.ApplyResources(this.edtText, "edtText");
			this.edtText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.edtText.Multiline = true;
			this.edtText.ReadOnly = true;
			this.edtText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.edtText.Name = "edtText";
			// 
			// picImage
			// 
			resources.ApplyResources(this.picImage, "picImage");
			this.picImage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picImage.Name = "picImage";
			this.picImage.TabStop = false;
			// 
			// lblFile
			// 
			resources.ApplyResources(this.lblFile, "lblFile");
			this.lblFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblFile.Name = "lblFile";
			// 
			// btnOpen
			// 
			resources.ApplyResources(this.btnOpen, "btnOpen");
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// btnSave
			// 
			resources.ApplyResources(this.btnSave, "btnSave");
			this.btnSave.Name = "btnSave";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// ctlDisplayInfo
			// 
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnOpen);
			this.Controls.Add(this.lblFile);
			this.Controls.Add(this.picImage);
			this.Controls.Add(this.edtText);
			this.Controls.Add(this.lbxRecords);
			this.Name = "ctlDisplayInfo";
			((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
