using System;
using System.Windows.Forms;

namespace DiskCatalogue
{
    partial class frmAddDisk
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label lblRoot;
        private System.Windows.Forms.TextBox edtRoot;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblLabel;
        private System.Windows.Forms.TextBox edtLabel;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ProgressBar prgFiles;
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

        #region Designer Windows Generated Code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.frmAddDisk));
            this.lblRoot = new System.Windows.Forms.Label();
            this.edtRoot = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblLabel = new System.Windows.Forms.Label();
            this.edtLabel = new System.Windows.Forms.TextBox();
            this.lblProgress = new System.Windows.Forms.Label();
            this.prgFiles = new System.Windows.Forms.ProgressBar();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblRoot
            // 
            resources.ApplyResources(this.lblRoot, "lblRoot");
            this.lblRoot.Name = "lblRoot";
            // 
            // edtRoot
            // 
            resources.ApplyResources(this.edtRoot, "edtRoot");
            this.edtRoot.Name = "edtRoot";
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblLabel
            // 
            resources.ApplyResources(this.lblLabel, "lblLabel");
            this.lblLabel.Name = "lblLabel";
            // 
            // edtLabel
            // 
            resources.ApplyResources(this.edtLabel, "edtLabel");
            this.edtLabel.Name = "edtLabel";
            // 
            // lblProgress
            // 
            resources.ApplyResources(this.lblProgress, "lblProgress");
            this.lblProgress.Name = "lblProgress";
            // 
            // prgFiles
            // 
            resources.ApplyResources(this.prgFiles, "prgFiles");
            this.prgFiles.Name = "prgFiles";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmAddDisk
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblRoot);
            this.Controls.Add(this.edtRoot);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblLabel);
            this.Controls.Add(this.edtLabel);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.prgFiles);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddDisk";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAddDisk_Closing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
