using System;
using System.Windows.Forms;

namespace DiskCatalogue
{
    partial class frmFileProps
    {
        private System.ComponentModel.Container components = null;
        private DiskCatalogue.ctlFileProps fileProps;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.frmFileProps));
            this.fileProps = new DiskCatalogue.ctlFileProps();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // fileProps
            // 
            resources.ApplyResources(this.fileProps, "fileProps");
            this.fileProps.Name = "fileProps";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Name = "btnClose";
            // 
            // frmFileProps
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.fileProps);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFileProps";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
