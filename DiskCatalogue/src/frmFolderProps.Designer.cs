using System;
using System.Windows.Forms;

namespace DiskCatalogue
{
    partial class frmFolderProps
    {
        private System.ComponentModel.Container components = null;
        private DiskCatalogue.ctlFolderProps folderProps;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.frmFolderProps));
            this.folderProps = new DiskCatalogue.ctlFolderProps();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // folderProps
            // 
            resources.ApplyResources(this.folderProps, "folderProps");
            this.folderProps.Name = "folderProps";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Name = "btnClose";
            // 
            // frmFolderProps
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.folderProps);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFolderProps";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
