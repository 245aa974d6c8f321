namespace DiskCatalogue
{
    partial class frmChangePersonalInfo
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.TextBox edtLogin;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.TextBox edtFirstName;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox edtLastName;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox edtEmail;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.TextBox edtPhone;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.TextBox edtAddress;
        private System.Windows.Forms.Label lblNotes;
        private System.Windows.Forms.TextBox edtNotes;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmChangePersonalInfo));
            this.lblLogin = new System.Windows.Forms.Label();
            this.edtLogin = new System.Windows.Forms.TextBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.edtFirstName = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.edtLastName = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.edtEmail = new System.Windows.Forms.TextBox();
            this.lblPhone = new System.Windows.Forms.Label();
            this.edtPhone = new System.Windows.Forms.TextBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.edtAddress = new System.Windows.Forms.TextBox();
            this.lblNotes = new System.Windows.Forms.Label();
            this.edtNotes = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            resources.ApplyResources(this.lblLogin, "lblLogin");
            this.lblLogin.Name = "lblLogin";
            resources.ApplyResources(this.edtLogin, "edtLogin");
            this.edtLogin.Name = "edtLogin";
            this.edtLogin.ReadOnly = true;
            resources.ApplyResources(this.lblFirstName, "lblFirstName");
            this.lblFirstName.Name = "lblFirstName";
            resources.ApplyResources(this.edtFirstName, "edtFirstName");
            this.edtFirstName.Name = "edtFirstName";
            this.edtFirstName.Tag = "FirstName";
            resources.ApplyResources(this.lblLastName, "lblLastName");
            this.lblLastName.Name = "lblLastName";
            resources.ApplyResources(this.edtLastName, "edtLastName");
            this.edtLastName.Name = "edtLastName";
            this.edtLastName.Tag = "LastName";
            resources.ApplyResources(this.lblEmail, "lblEmail");
            this.lblEmail.Name = "lblEmail";
            resources.ApplyResources(this.edtEmail, "edtEmail");
            this.edtEmail.Name = "edtEmail";
            this.edtEmail.Tag = "Email";
            resources.ApplyResources(this.lblPhone, "lblPhone");
            this.lblPhone.Name = "lblPhone";
            resources.ApplyResources(this.edtPhone, "edtPhone");
            this.edtPhone.Name = "edtPhone";
            this.edtPhone.Tag = "Phone";
            resources.ApplyResources(this.lblAddress, "lblAddress");
            this.lblAddress.Name = "lblAddress";
            resources.ApplyResources(this.edtAddress, "edtAddress");
            this.edtAddress.Name = "edtAddress";
            this.edtAddress.Tag = "Address";
            resources.ApplyResources(this.lblNotes, "lblNotes");
            this.lblNotes.Name = "lblNotes";
            resources.ApplyResources(this.edtNotes, "edtNotes");
            this.edtNotes.Multiline = true;
            this.edtNotes.Name = "edtNotes";
            this.edtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edtNotes.Tag = "Notes";
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // frmChangePersonalInfo
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblLogin);
            this.Controls.Add(this.edtLogin);
            this.Controls.Add(this.lblFirstName);
            this.Controls.Add(this.edtFirstName);
            this.Controls.Add(this.lblLastName);
            this.Controls.Add(this.edtLastName);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.edtEmail);
            this.Controls.Add(this.lblPhone);
            this.Controls.Add(this.edtPhone);
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.edtAddress);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.edtNotes);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangePersonalInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
