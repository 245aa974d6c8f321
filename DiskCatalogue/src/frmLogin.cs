/*
 * Login dialog that names the data source, prefills the last login name from the settings and
 * saves it back only when OK is clicked.
 */
using System;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Asks for the catalogue login and password; the login name of the last OK is remembered
    /// in the settings.
    /// </summary>
    public partial class frmLogin : Form
    {
        public frmLogin(IDataAccessor accessor, UserConfig.DataProviderRecord provider)
        {
            InitializeComponent();
            // Remote providers show their own label; a null or local provider falls back to the
            // accessor's localized name.
            lblProvider.Text = (provider != null && provider.IsRemoteProvider) ?
                provider.RemoteProviderLabel : accessor.LocalizedProviderName;
            edtLogin.Text = UserConfig.Cfg.LastLoginName;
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

        private void frmLogin_Load(object sender, EventArgs e)
        {
            // With a remembered name, focus starts on the password box.
            if (edtLogin.Text.Length > 0)
                ActiveControl = edtPassword;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Cancel skips this, so the stored name stays unchanged.
            UserConfig.Cfg.LastLoginName = Login;
        }
    }
}
