namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	partial class frmFreeDBEntry
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblCategory;
		private System.Windows.Forms.TextBox edtBody;
		private System.Windows.Forms.Button btnClose;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFreeDBEntry));
			this.lblCategory = new System.Windows.Forms.Label();
			this.edtBody = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblCategory
			// 
			resources.ApplyResources(this.lblCategory, "lblCategory");
			this.lblCategory.Name = "lblCategory";
			// 
			// edtBody
			// 
			resources.ApplyResources(this.edtBody, "edtBody");
			this.edtBody.Name = "edtBody";
			this.edtBody.ReadOnly = true;
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Name = "btnClose";
			// 
			// frmFreeDBEntry
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnClose;
			this.Controls.Add(this.lblCategory);
			this.Controls.Add(this.edtBody);
			this.Controls.Add(this.btnClose);
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Name = "frmFreeDBEntry";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
