/*
 * Collects a login, password, domain and remember-password choice; each property reads or writes
 * its control directly, so callers can prefill the fields before showing the dialog and read them
 * back after it closes.
 */
using System;
using System.Windows.Forms;

namespace DiskCatalogue
{
    /// <summary>
    /// Asks for the credentials of a remoting server that refused access (HTTP 401).
    /// </summary>
    public partial class frmRemoteServerLogin : Form
    {
        public frmRemoteServerLogin()
        {
            // Creates the controls the properties below read and write, so it must run before any
            // of them is used.
            InitializeComponent();
        }

        public string Login
        {
            get { return edtLogin.Text; }
            set { edtLogin.Text = value; }
        }

        public string Password
        {
            get { return edtPassword.Text; }
            set { edtPassword.Text = value; }
        }

        public string Domain
        {
            get { return edtDomain.Text; }
            set { edtDomain.Text = value; }
        }

        public bool RememberPassword
        {
            get { return chkRememberPassword.Checked; }
            set { chkRememberPassword.Checked = value; }
        }
    }
}
