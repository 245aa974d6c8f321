namespace DiskCatalogue
{
    partial class fLc
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.TabControl tabPages;
        private System.Windows.Forms.TabPage tabEnterCode;
        private System.Windows.Forms.TabPage tabRequest;
        private DiskCatalogue.ctlRegEnterCode ctlEnterCode;
        private DiskCatalogue.ctlRegRequestLic ctlRequest;
        private System.Windows.Forms.Button btnClose;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.fLc));
            this.lblInfo = new System.Windows.Forms.Label();
            this.tabPages = new System.Windows.Forms.TabControl();
            this.tabEnterCode = new System.Windows.Forms.TabPage();
            this.tabRequest = new System.Windows.Forms.TabPage();
            this.ctlEnterCode = new DiskCatalogue.ctlRegEnterCode();
            this.ctlRequest = new DiskCatalogue.ctlRegRequestLic();
            this.btnClose = new System.Windows.Forms.Button();
            this.tabPages.SuspendLayout();
            this.tabEnterCode.SuspendLayout();
            this.tabRequest.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            // 
            // lblInfo
            // 
            resources.ApplyResources(this.lblInfo, "lblInfo");
            this.lblInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblInfo.Name = "lblInfo";
            // 
            // tabPages
            // 
            resources.ApplyResources(this.tabPages, "tabPages");
            this.tabPages.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabPages.Controls.Add(this.tabEnterCode);
            this.tabPages.Controls.Add(this.tabRequest);
            this.tabPages.Name = "tabPages";
            this.tabPages.SelectedIndex = 0;
            // 
            // tabEnterCode
            // 
            resources.ApplyResources(this.tabEnterCode, "tabEnterCode");
            this.tabEnterCode.AutoScroll = true;
            this.tabEnterCode.Controls.Add(this.ctlEnterCode);
            this.tabEnterCode.Name = "tabEnterCode";
            // 
            // tabRequest
            // 
            resources.ApplyResources(this.tabRequest, "tabRequest");
            this.tabRequest.AutoScroll = true;
            this.tabRequest.Controls.Add(this.ctlRequest);
            this.tabRequest.Name = "tabRequest";
            // 
            // ctlEnterCode
            // 
            this.ctlEnterCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEnterCode.Name = "ctlEnterCode";
            // 
            // ctlRequest
            // 
            this.ctlRequest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlRequest.Name = "ctlRequest";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // fLc
            // 
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.tabPages);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fLc";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.fLc_Load);
            this.tabEnterCode.ResumeLayout(false);
            this.tabRequest.ResumeLayout(false);
            this.tabPages.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
