namespace DiskCatalogue
{
    partial class frmManageContacts
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.ListBox lbxContacts;
        private System.Windows.Forms.Label lblNickName;
        private System.Windows.Forms.TextBox edtNickName;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRename;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.GroupBox grpDetails;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.TextBox edtFirstName;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox edtLastName;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox edtEmail;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.TextBox edtPhone;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmManageContacts));
            this.lbxContacts = new System.Windows.Forms.ListBox();
            this.lblNickName = new System.Windows.Forms.Label();
            this.edtNickName = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRename = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.grpDetails = new System.Windows.Forms.GroupBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.edtFirstName = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.edtLastName = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.edtEmail = new System.Windows.Forms.TextBox();
            this.lblPhone = new System.Windows.Forms.Label();
            this.edtPhone = new System.Windows.Forms.TextBox();
            this.lblNotes = new System.Windows.Forms.Label();
            this.edtNotes = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpDetails.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.lbxContacts, "lbxContacts");
            this.lbxContacts.IntegralHeight = false;
            this.lbxContacts.Name = "lbxContacts";
            this.lbxContacts.SelectedIndexChanged += new System.EventHandler(this.lbxContacts_SelectedIndexChanged);
            resources.ApplyResources(this.lblNickName, "lblNickName");
            this.lblNickName.Name = "lblNickName";
            resources.ApplyResources(this.edtNickName, "edtNickName");
            this.edtNickName.Name = "edtNickName";
            this.edtNickName.TextChanged += new System.EventHandler(this.edtNickName_TextChanged);
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            resources.ApplyResources(this.btnRename, "btnRename");
            this.btnRename.Name = "btnRename";
            this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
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
            this.grpDetails.Controls.Add(this.lblPhone);
            this.grpDetails.Controls.Add(this.edtPhone);
            this.grpDetails.Controls.Add(this.lblNotes);
            this.grpDetails.Controls.Add(this.edtNotes);
            this.grpDetails.Enabled = false;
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
            resources.ApplyResources(this.lblPhone, "lblPhone");
            this.lblPhone.Name = "lblPhone";
            resources.ApplyResources(this.edtPhone, "edtPhone");
            this.edtPhone.Name = "edtPhone";
            this.edtPhone.Tag = "Phone";
            this.edtPhone.TextChanged += new System.EventHandler(this.Detail_TextChanged);
            resources.ApplyResources(this.lblNotes, "lblNotes");
            this.lblNotes.Name = "lblNotes";
            resources.ApplyResources(this.edtNotes, "edtNotes");
            this.edtNotes.Multiline = true;
            this.edtNotes.Name = "edtNotes";
            this.edtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edtNotes.Tag = "Notes";
            this.edtNotes.TextChanged += new System.EventHandler(this.Detail_TextChanged);
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // frmManageContacts
            // 
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lbxContacts);
            this.Controls.Add(this.lblNickName);
            this.Controls.Add(this.edtNickName);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRename);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.grpDetails);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmManageContacts";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Closed += new System.EventHandler(this.frmManageContacts_Closed);
            this.grpDetails.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
