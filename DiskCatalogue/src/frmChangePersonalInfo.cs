using System;
using System.Data;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Edits the personal data of a user row. The caller saves the row. The text boxes name
    /// their column in Tag; the field helpers here serve the user and contact dialogs too.
    /// </summary>
    public partial class frmChangePersonalInfo : Form
    {
        private UsersData.User user = null;

        public frmChangePersonalInfo()
        {
            InitializeComponent();
        }

        public DialogResult ShowDialog(IWin32Window owner, ref UsersData.User user)
        {
            this.user = user;
            edtLogin.Text = user.Login;
            ShowFields(this, user);
            return ShowDialog(owner);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            StoreFields(this, user);
        }

        /// <summary>
        /// Fills every text box of the parent whose Tag names a column from the row (empty for none).
        /// </summary>
        internal static void ShowFields(Control parent, DataRow row)
        {
            foreach (Control ctl in parent.Controls)
            {
                if (ctl is TextBox && ctl.Tag is string)
                    ctl.Text = (row == null || row.IsNull((string)ctl.Tag)) ? string.Empty : row[(string)ctl.Tag].ToString();
            }
        }

        /// <summary>
        /// Writes the text boxes that name a column back to the row; only changed values are
        /// written, so an untouched row stays unchanged.
        /// </summary>
        internal static void StoreFields(Control parent, DataRow row)
        {
            foreach (Control ctl in parent.Controls)
            {
                if (ctl is TextBox && ctl.Tag is string)
                {
                    string column = (string)ctl.Tag;
                    if ((row.IsNull(column) ? string.Empty : row[column].ToString()) != ctl.Text)
                        row[column] = ctl.Text;
                }
            }
        }
    }
}
