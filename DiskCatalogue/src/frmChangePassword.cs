using System;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Changes the password of a user row: the old password must match and the new one must be
    /// typed twice alike. The caller saves the row.
    /// </summary>
    public partial class frmChangePassword : Form
    {
        private static System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmChangePassword));
        private UsersData.User user = null;

        public frmChangePassword()
        {
            InitializeComponent();
        }

        public DialogResult ShowDialog(IWin32Window owner, ref UsersData.User user)
        {
            this.user = user;
            return ShowDialog(owner);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string pwd = user.IsPwdNull() ? string.Empty : user.Pwd;
            errorProvider.SetError(edtOldPassword, edtOldPassword.Text == pwd ? string.Empty : resources.GetString("ErrWrongPassword"));
            errorProvider.SetError(edtConfirmPassword, edtNewPassword.Text == edtConfirmPassword.Text ? string.Empty : resources.GetString("ErrPasswordsDiffer"));
            if (edtOldPassword.Text == pwd && edtNewPassword.Text == edtConfirmPassword.Text)
            {
                user.Pwd = edtNewPassword.Text;
                DialogResult = DialogResult.OK;
            }
        }
    }
}
