using System;
using System.Windows.Forms;

namespace DiskCatalogue
{
    partial class frmIgnoreAccDenied
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnIgnoreAll;
        private System.Windows.Forms.Button btnSkip;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.frmIgnoreAccDenied));
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnIgnoreAll = new System.Windows.Forms.Button();
            this.btnSkip = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // btnIgnoreAll
            // 
            resources.ApplyResources(this.btnIgnoreAll, "btnIgnoreAll");
            this.btnIgnoreAll.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.btnIgnoreAll.Name = "btnIgnoreAll";
            // 
            // btnSkip
            // 
            resources.ApplyResources(this.btnSkip, "btnSkip");
            this.btnSkip.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnSkip.Name = "btnSkip";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // frmIgnoreAccDenied
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnSkip;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnIgnoreAll);
            this.Controls.Add(this.btnSkip);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmIgnoreAccDenied";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
