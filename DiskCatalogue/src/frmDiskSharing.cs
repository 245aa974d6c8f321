/*
 * Edits who may see one disk: a public bit in the disk's SharingFlags and one share row per
 * allowed user. The constructor reads the bit and the current share rows, then lists every user
 * except the disk's owner, pre-checking those who already have a row. On OK, a changed flag is
 * saved first; only after that succeeds are share rows added or deleted to match the checkboxes
 * and sent in one update. Any accessor failure shows its error and leaves the dialog open.
 */
using System;
using System.Data;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Who may see a disk besides its owner: everybody (DiskSharingFlags.Public) or the checked
    /// users (DiskShares rows).
    /// </summary>
    public partial class frmDiskSharing : Form
    {
        private IDataAccessor accessor = null;
        private DisksData.Disk disk = null;
        private DiskSharingData shares = null;

        /// <summary>
        /// The list box shows ToString, so users see the login while the userID travels with the
        /// item.
        /// </summary>
        private class UserItem
        {
            public int userID;
            public string login;
            public UserItem(int userID, string login) { this.userID = userID; this.login = login; }
            public override string ToString() { return login; }
        }

        public frmDiskSharing(IDataAccessor accessor, DisksData.Disk disk)
        {
            InitializeComponent();
            this.accessor = accessor;
            this.disk = disk;
            chkPublic.Checked = !disk.IsSharingFlagsNull() && (disk.SharingFlags & (int)DiskSharingFlags.Public) != 0;

            // On a failed load an empty set is used, so every user starts unchecked.
            if (accessor.GetDiskShareAssignments(disk.DiskID, out shares) != ErrorCodes.Success || shares == null)
                shares = new DiskSharingData();
            UsersData users;
            if (accessor.GetUsers(out users) == ErrorCodes.Success)
            {
                foreach (UsersData.User user in users.Users)
                {
                    // The disk's owner is skipped, so a share row is never created for them here.
                    if (user.UserID != disk.UserID)
                        lbxUsers.Items.Add(new UserItem(user.UserID, user.Login),
                            shares.DiskShares.FindByUserIDDiskID(user.UserID, disk.DiskID) != null);
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int flags = disk.IsSharingFlagsNull() ? 0 : disk.SharingFlags;
            int newFlags = chkPublic.Checked ? flags | (int)DiskSharingFlags.Public : flags & ~(int)DiskSharingFlags.Public;
            // When the box matches the current bit, newFlags equals flags and no disk update is
            // sent.
            if (newFlags != flags)
            {
                // Only this disk's row is sent, so other pending edits of the caller stay local.
                DisksData data = new DisksData();
                DisksData.Disk copy = (DisksData.Disk)data.Disks.NewRow();
                copy.ItemArray = disk.ItemArray;
                data.Disks.Rows.Add(copy);
                // Accepting before the edit makes the copy an unchanged row, so the update sees a
                // modification rather than an insert.
                data.AcceptChanges();
                copy.SharingFlags = newFlags;
                if (accessor.UpdateDisks(ref data) != ErrorCodes.Success)
                {
                    MiscFunc.ShowError(this, accessor.LastError, false);
                    return;
                }
                // The caller's row is changed only after the save succeeds.
                disk.SharingFlags = newFlags;
            }

            for (int i = 0; i < lbxUsers.Items.Count; i++)
            {
                int userID = ((UserItem)lbxUsers.Items[i]).userID;
                DataRow row = shares.DiskShares.FindByUserIDDiskID(userID, disk.DiskID);
                if (lbxUsers.GetItemChecked(i) && row == null)
                {
                    row = shares.DiskShares.NewRow();
                    row["UserID"] = userID;
                    row["DiskID"] = disk.DiskID;
                    shares.DiskShares.Rows.Add(row);
                }
                else if (!lbxUsers.GetItemChecked(i) && row != null)
                {
                    // Marking the row deleted keeps it in the set, so HasChanges sees it and the
                    // update sends the removal.
                    row.Delete();
                }
            }
            if (shares.HasChanges() && accessor.UpdateShareAssignments(ref shares) != ErrorCodes.Success)
            {
                MiscFunc.ShowError(this, accessor.LastError, false);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
