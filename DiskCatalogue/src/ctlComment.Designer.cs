namespace DiskCatalogue
{
    partial class ctlComment
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.TextBox edtComment;
        private System.Windows.Forms.Button btnSave;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Windows Generated Code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.ctlComment));
            this.edtComment = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            // 
            // edtComment
            // 
            resources.ApplyResources(this.edtComment, "edtComment");
            this.edtComment.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.edtComment.Multiline = true;
            this.edtComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edtComment.Name = "edtComment";
            this.edtComment.TextChanged += new System.EventHandler(this.edtComment_TextChanged);
            this.edtComment.Validated += new System.EventHandler(this.edtComment_Validated);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnSave.Enabled = false;
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // ctlComment
            // 
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.edtComment);
            this.Name = "ctlComment";
            this.Load += new System.EventHandler(this.ctlComment_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
