using System;
using System.Windows.Forms;

namespace DiskCatalogue
{
    /// <summary>
    /// Asks for the secret key that protects a connection file.
    /// </summary>
    public partial class frmSecretKey : Form
    {
        public frmSecretKey()
        {
            InitializeComponent();
        }

        public string SecretKey
        {
            get { return edtSecretKey.Text; }
            set { edtSecretKey.Text = value; }
        }
    }
}
