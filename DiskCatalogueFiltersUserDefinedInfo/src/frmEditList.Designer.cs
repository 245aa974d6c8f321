namespace DiskCatalogue.Filters.UserDefinedInfo
{
	partial class frmEditList
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ListBox lbxRecords;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.TextBox edtTitle;
		private System.Windows.Forms.Label lblContent;
		private System.Windows.Forms.TextBox edtText;
		private System.Windows.Forms.PictureBox picImage;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.Button btnAddText;
		private System.Windows.Forms.Button btnAddImage;
		private System.Windows.Forms.Button btnAddFile;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.Filters.UserDefinedInfo.frmEditList));
			this.lbxRecords = new System.Windows.Forms.ListBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.edtTitle = new System.Windows.Forms.TextBox();
			this.lblContent = new System.Windows.Forms.Label();
			this.edtText = new System.Windows.Forms.TextBox();
			this.picImage = new System.Windows.Forms.PictureBox();
			this.lblFile = new System.Windows.Forms.Label();
			this.btnAddText = new System.Windows.Forms.Button();
			this.btnAddImage = new System.Windows.Forms.Button();
			this.btnAddFile = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this, "$this");
			// 
			// lbxRecords
			// 
			resources.ApplyResources(this.lbxRecords, "lbxRecords");
			this.lbxRecords.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.lbxRecords.IntegralHeight = false;
			this.lbxRecords.Name = "lbxRecords";
			this.lbxRecords.SelectedIndexChanged += new System.EventHandler(this.lbxRecords_SelectedIndexChanged);
			// 
			// lblTitle
			// 
			resources.ApplyResources(this.lblTitle, "lblTitle");
			this.lblTitle.Name = "lblTitle";
			// 
			// edtTitle
			// 
			resources.ApplyResources(this.edtTitle, "edtTitle");
			this.edtTitle.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.edtTitle.Name = "edtTitle";
			this.edtTitle.TextChanged += new System.EventHandler(this.edtTitle_TextChanged);
			// 
			// lblContent
			// 
			resources.ApplyResources(this.lblContent, "lblContent");
			this.lblContent.Name = "lblContent";
			// 
			// edtText
			// 
			resources.ApplyResources(this.edtText, "edtText");
			this.edtText.AcceptsReturn = true;
			this.edtText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.edtText.Multiline = true;
			this.edtText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.edtText.Name = "edtText";
			this.edtText.TextChanged += new System.EventHandler(this.edtText_TextChanged);
			// 
			// picImage
			// 
			resources.ApplyResources(this.picImage, "picImage");
			this.picImage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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
			// btnAddText
			// 
			resources.ApplyResources(this.btnAddText, "btnAddText");
			this.btnAddText.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnAddText.Name = "btnAddText";
			this.btnAddText.Click += new System.EventHandler(this.btnAddText_Click);
			// 
			// btnAddImage
			// 
			resources.ApplyResources(this.btnAddImage, "btnAddImage");
			this.btnAddImage.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnAddImage.Name = "btnAddImage";
			this.btnAddImage.Click += new System.EventHandler(this.btnAddImage_Click);
			// 
			// btnAddFile
			// 
			resources.ApplyResources(this.btnAddFile, "btnAddFile");
			this.btnAddFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnAddFile.Name = "btnAddFile";
			this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
			// 
			// btnRemove
			// 
			resources.ApplyResources(this.btnRemove, "btnRemove");
			this.btnRemove.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// frmEditList
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnAddFile);
			this.Controls.Add(this.btnAddImage);
			this.Controls.Add(this.btnAddText);
			this.Controls.Add(this.lblFile);
			this.Controls.Add(this.picImage);
			this.Controls.Add(this.edtText);
			this.Controls.Add(this.lblContent);
			this.Controls.Add(this.edtTitle);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lbxRecords);
			this.MinimizeBox = false;
			this.Name = "frmEditList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.frmEditList_Load);
			((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
