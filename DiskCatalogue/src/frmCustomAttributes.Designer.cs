using System;
using System.Windows.Forms;

namespace DiskCatalogue
{
    partial class frmCustomAttributes
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Panel pnlAttributes;
        private System.Windows.Forms.Label lblNone;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.frmCustomAttributes));
            this.pnlAttributes = new System.Windows.Forms.Panel();
            this.lblNone = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlAttributes.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlAttributes
            // 
            resources.ApplyResources(this.pnlAttributes, "pnlAttributes");
            this.pnlAttributes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pnlAttributes.AutoScroll = true;
            this.pnlAttributes.Controls.Add(this.lblNone);
            this.pnlAttributes.Name = "pnlAttributes";
            // 
            // lblNone
            // 
            resources.ApplyResources(this.lblNone, "lblNone");
            this.lblNone.Name = "lblNone";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Name = "btnClose";
            // 
            // frmCustomAttributes
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.pnlAttributes);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "frmCustomAttributes";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.pnlAttributes.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
