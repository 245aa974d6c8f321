namespace DiskCatalogue
{
    partial class frmManageUsers
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.ListBox lbxUsers;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.TextBox edtLogin;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.GroupBox grpDetails;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.TextBox edtFirstName;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox edtLastName;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox edtEmail;
        private System.Windows.Forms.CheckBox chkDisabled;
        private System.Windows.Forms.Label lblRoles;
        private System.Windows.Forms.CheckedListBox clbRoles;
        private System.Windows.Forms.Button btnResetPassword;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManageUsers));
            this.lbxUsers = new System.Windows.Forms.ListBox();
            this.lblLogin = new System.Windows.Forms.Label();
            this.edtLogin = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.grpDetails = new System.Windows.Forms.GroupBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.edtFirstName = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.edtLastName = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.edtEmail = new System.Windows.Forms.TextBox();
            this.chkDisabled = new System.Windows.Forms.CheckBox();
            this.lblRoles = new System.Windows.Forms.Label();
            this.clbRoles = new System.Windows.Forms.CheckedListBox();
            this.btnResetPassword = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpDetails.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.lbxUsers, "lbxUsers");
            this.lbxUsers.IntegralHeight = false;
            this.lbxUsers.Name = "lbxUsers";
            this.lbxUsers.SelectedIndexChanged += new System.EventHandler(this.lbxUsers_SelectedIndexChanged);
            resources.ApplyResources(this.lblLogin, "lblLogin");
            this.lblLogin.Name = "lblLogin";
            resources.ApplyResources(this.edtLogin, "edtLogin");
            this.edtLogin.Name = "edtLogin";
            this.edtLogin.TextChanged += new System.EventHandler(this.edtLogin_TextChanged);
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            resources.ApplyResources(this.grpDetails, "grpDetails");
            this.grpDetails.Controls.Add(this.lblFirstName);
            this.grpDetails.Controls.Add(this.edtFirstName);
            this.grpDetails.Controls.Add(this.lblLastName);
            this.grpDetails.Controls.Add(this.edtLastName);
            this.grpDetails.Controls.Add(this.lblEmail);
            this.grpDetails.Controls.Add(this.edtEmail);
            this.grpDetails.Controls.Add(this.chkDisabled);
            this.grpDetails.Controls.Add(this.lblRoles);
            this.grpDetails.Controls.Add(this.clbRoles);
            this.grpDetails.Controls.Add(this.btnResetPassword);
            this.grpDetails.Name = "grpDetails";
            resources.ApplyResources(this.lblFirstName, "lblFirstName");
            this.lblFirstName.Name = "lblFirstName";
            resources.ApplyResources(this.edtFirstName, "edtFirstName");
            this.edtFirstName.Name = "edtFirstName";
            this.edtFirstName.Tag = "FirstName";
            this.edtFirstName.TextChanged += new System.EventHandler(this.Detail_TextChanged);
            resources.ApplyResources(this.lblLastName, "lblLastName");
            this.lblLastName.Name = "lblLastName";
            resources.ApplyResources(this.edtLastName, "edtLastName");
            this.edtLastName.Name = "edtLastName";
            this.edtLastName.Tag = "LastName";
            this.edtLastName.TextChanged += new System.EventHandler(this.Detail_TextChanged);
            resources.ApplyResources(this.lblEmail, "lblEmail");
            this.lblEmail.Name = "lblEmail";
            resources.ApplyResources(this.edtEmail, "edtEmail");
            this.edtEmail.Name = "edtEmail";
            this.edtEmail.Tag = "Email";
            this.edtEmail.TextChanged += new System.EventHandler(this.Detail_TextChanged);
            resources.ApplyResources(this.chkDisabled, "chkDisabled");
            this.chkDisabled.Name = "chkDisabled";
            this.chkDisabled.CheckedChanged += new System.EventHandler(this.chkDisabled_CheckedChanged);
            resources.ApplyResources(this.lblRoles, "lblRoles");
            this.lblRoles.Name = "lblRoles";
            resources.ApplyResources(this.clbRoles, "clbRoles");
            this.clbRoles.CheckOnClick = true;
            this.clbRoles.IntegralHeight = false;
            this.clbRoles.Name = "clbRoles";
            this.clbRoles.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbRoles_ItemCheck);
            resources.ApplyResources(this.btnResetPassword, "btnResetPassword");
            this.btnResetPassword.Name = "btnResetPassword";
            this.btnResetPassword.Click += new System.EventHandler(this.btnResetPassword_Click);
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // frmManageUsers
            // 
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lbxUsers);
            this.Controls.Add(this.lblLogin);
            this.Controls.Add(this.edtLogin);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.grpDetails);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmManageUsers";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.grpDetails.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
