using System;
using System.Windows.Forms;

namespace DiskCatalogue
{
    partial class frmUpdateDisk
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.TextBox edtPath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.CheckBox chkRecursive;
        private System.Windows.Forms.CheckBox chkIgnoreCreationDate;
        private System.Windows.Forms.CheckBox chkIgnoreAttributes;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Button btnDiff;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.frmUpdateDisk));
            this.lblPath = new System.Windows.Forms.Label();
            this.edtPath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.chkRecursive = new System.Windows.Forms.CheckBox();
            this.chkIgnoreCreationDate = new System.Windows.Forms.CheckBox();
            this.chkIgnoreAttributes = new System.Windows.Forms.CheckBox();
            this.lblProgress = new System.Windows.Forms.Label();
            this.btnDiff = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPath
            // 
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.Name = "lblPath";
            // 
            // edtPath
            // 
            resources.ApplyResources(this.edtPath, "edtPath");
            this.edtPath.Name = "edtPath";
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // chkRecursive
            // 
            resources.ApplyResources(this.chkRecursive, "chkRecursive");
            this.chkRecursive.Checked = true;
            this.chkRecursive.Name = "chkRecursive";
            // 
            // chkIgnoreCreationDate
            // 
            resources.ApplyResources(this.chkIgnoreCreationDate, "chkIgnoreCreationDate");
            this.chkIgnoreCreationDate.Name = "chkIgnoreCreationDate";
            // 
            // chkIgnoreAttributes
            // 
            resources.ApplyResources(this.chkIgnoreAttributes, "chkIgnoreAttributes");
            this.chkIgnoreAttributes.Name = "chkIgnoreAttributes";
            // 
            // lblProgress
            // 
            resources.ApplyResources(this.lblProgress, "lblProgress");
            this.lblProgress.Name = "lblProgress";
            // 
            // btnDiff
            // 
            resources.ApplyResources(this.btnDiff, "btnDiff");
            this.btnDiff.Name = "btnDiff";
            this.btnDiff.Click += new System.EventHandler(this.btnDiff_Click);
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
            // frmUpdateDisk
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.edtPath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.chkRecursive);
            this.Controls.Add(this.chkIgnoreCreationDate);
            this.Controls.Add(this.chkIgnoreAttributes);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.btnDiff);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdateDisk";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmUpdateDisk_Closing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
