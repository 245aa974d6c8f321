namespace DiskCatalogue
{
    partial class frmDataProviders
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label lblProviders;
        private System.Windows.Forms.ListBox lbxProviders;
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

        #region Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDataProviders));
            this.lblProviders = new System.Windows.Forms.Label();
            this.lbxProviders = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            resources.ApplyResources(this.lblProviders, "lblProviders");
            this.lblProviders.Name = "lblProviders";
            resources.ApplyResources(this.lbxProviders, "lbxProviders");
            this.lbxProviders.IntegralHeight = false;
            this.lbxProviders.Name = "lbxProviders";
            this.lbxProviders.Sorted = true;
            this.lbxProviders.SelectedIndexChanged += new System.EventHandler(this.lbxProviders_SelectedIndexChanged);
            this.lbxProviders.DoubleClick += new System.EventHandler(this.lbxProviders_DoubleClick);
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // frmDataProviders
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblProviders);
            this.Controls.Add(this.lbxProviders);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDataProviders";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
