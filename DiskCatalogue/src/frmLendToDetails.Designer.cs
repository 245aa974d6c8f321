namespace DiskCatalogue
{
    partial class frmLendToDetails
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label lblDisk;
        private System.Windows.Forms.TextBox edtDisk;
        private System.Windows.Forms.Label lblContact;
        private System.Windows.Forms.TextBox edtContact;
        private System.Windows.Forms.Label lblLendDate;
        private System.Windows.Forms.DateTimePicker dtpLendDate;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLendToDetails));
            this.lblDisk = new System.Windows.Forms.Label();
            this.edtDisk = new System.Windows.Forms.TextBox();
            this.lblContact = new System.Windows.Forms.Label();
            this.edtContact = new System.Windows.Forms.TextBox();
            this.lblLendDate = new System.Windows.Forms.Label();
            this.dtpLendDate = new System.Windows.Forms.DateTimePicker();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            resources.ApplyResources(this.lblDisk, "lblDisk");
            this.lblDisk.Name = "lblDisk";
            resources.ApplyResources(this.edtDisk, "edtDisk");
            this.edtDisk.Name = "edtDisk";
            this.edtDisk.ReadOnly = true;
            resources.ApplyResources(this.lblContact, "lblContact");
            this.lblContact.Name = "lblContact";
            resources.ApplyResources(this.edtContact, "edtContact");
            this.edtContact.Name = "edtContact";
            this.edtContact.ReadOnly = true;
            resources.ApplyResources(this.lblLendDate, "lblLendDate");
            this.lblLendDate.Name = "lblLendDate";
            resources.ApplyResources(this.dtpLendDate, "dtpLendDate");
            this.dtpLendDate.Name = "dtpLendDate";
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // frmLendToDetails
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblDisk);
            this.Controls.Add(this.edtDisk);
            this.Controls.Add(this.lblContact);
            this.Controls.Add(this.edtContact);
            this.Controls.Add(this.lblLendDate);
            this.Controls.Add(this.dtpLendDate);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLendToDetails";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
