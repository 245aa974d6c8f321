namespace DiskCatalogue
{
    partial class ctlRegEnterCode
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox edtName;
        private System.Windows.Forms.Label lblCode;
        private System.Windows.Forms.TextBox edtCode;
        private System.Windows.Forms.LinkLabel lblPasteCode;
        private System.Windows.Forms.Button btnRegister;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.ctlRegEnterCode));
            this.lblName = new System.Windows.Forms.Label();
            this.edtName = new System.Windows.Forms.TextBox();
            this.lblCode = new System.Windows.Forms.Label();
            this.edtCode = new System.Windows.Forms.TextBox();
            this.lblPasteCode = new System.Windows.Forms.LinkLabel();
            this.btnRegister = new System.Windows.Forms.Button();
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // edtName
            // 
            resources.ApplyResources(this.edtName, "edtName");
            this.edtName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.edtName.Name = "edtName";
            // 
            // lblCode
            // 
            resources.ApplyResources(this.lblCode, "lblCode");
            this.lblCode.Name = "lblCode";
            // 
            // edtCode
            // 
            resources.ApplyResources(this.edtCode, "edtCode");
            this.edtCode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.edtCode.Name = "edtCode";
            // 
            // lblPasteCode
            // 
            resources.ApplyResources(this.lblPasteCode, "lblPasteCode");
            this.lblPasteCode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblPasteCode.Name = "lblPasteCode";
            this.lblPasteCode.TabStop = true;
            this.lblPasteCode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblPasteCode_LinkClicked);
            // 
            // btnRegister
            // 
            resources.ApplyResources(this.btnRegister, "btnRegister");
            this.btnRegister.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // ctlRegEnterCode
            // 
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.lblPasteCode);
            this.Controls.Add(this.edtCode);
            this.Controls.Add(this.lblCode);
            this.Controls.Add(this.edtName);
            this.Controls.Add(this.lblName);
            this.Name = "ctlRegEnterCode";
            this.Load += new System.EventHandler(this.ctlRegEnterCode_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
