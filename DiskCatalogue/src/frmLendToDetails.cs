using System;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Shows which disk is lent to which contact and edits the lend date of the assignment.
    /// The caller saves the contacts data.
    /// </summary>
    public partial class frmLendToDetails : Form
    {
        private ContactsData.LendDiskAssignment assignment = null;

        public frmLendToDetails()
        {
            InitializeComponent();
        }

        public DialogResult ShowDialog(IWin32Window owner, ContactsData.Contact contact,
            ContactsData.LendDiskAssignment assignment, DisksData.Disk disk)
        {
            this.assignment = assignment;
            edtDisk.Text = disk.Label;
            edtContact.Text = contact.IsNickNameNull() ? string.Empty : contact.NickName;
            dtpLendDate.Value = assignment.IsLendDateNull() ? DateTime.Now : assignment.LendDate;
            return ShowDialog(owner);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (assignment.IsLendDateNull() || assignment.LendDate != dtpLendDate.Value)
                assignment.LendDate = dtpLendDate.Value;
        }
    }
}
