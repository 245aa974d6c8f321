using System;
using System.Windows.Forms;

namespace DiskCatalogue
{
    partial class frmDiskSharing
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.CheckBox chkPublic;
        private System.Windows.Forms.Label lblUsers;
        private System.Windows.Forms.CheckedListBox lbxUsers;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.frmDiskSharing));
            this.chkPublic = new System.Windows.Forms.CheckBox();
            this.lblUsers = new System.Windows.Forms.Label();
            this.lbxUsers = new System.Windows.Forms.CheckedListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkPublic
            // 
            resources.ApplyResources(this.chkPublic, "chkPublic");
            this.chkPublic.Name = "chkPublic";
            // 
            // lblUsers
            // 
            resources.ApplyResources(this.lblUsers, "lblUsers");
            this.lblUsers.Name = "lblUsers";
            // 
            // lbxUsers
            // 
            resources.ApplyResources(this.lbxUsers, "lbxUsers");
            this.lbxUsers.CheckOnClick = true;
            this.lbxUsers.Name = "lbxUsers";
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
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // frmDiskSharing
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.chkPublic);
            this.Controls.Add(this.lblUsers);
            this.Controls.Add(this.lbxUsers);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDiskSharing";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
