/*
 * Loads the users and the roles through the accessor, then lists the roles in a checked list in
 * their table order and the users by login. Selecting a user fills the details, the disabled box
 * and the role checks, with the loading flag set so that filling them does not count as an edit.
 * After that, every edit goes straight into the users rows: name fields, disabled state, role
 * assignment rows and password. OK sends the set to UpdateUsers only when it has changes. No
 * handler rejects anything on Cancel.
 */
using System;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Administration of the users: add and delete users (the predefined Admin is never
    /// deleted), edit their names, roles and disabled state, reset a password to empty.
    /// OK saves all changes.
    /// </summary>
    public partial class frmManageUsers : Form
    {
        private IDataAccessor accessor = null;
        private UsersData users = null;
        /// <summary>
        /// Its UserRoles order matches the clbRoles items, so item i stands for roles.UserRoles[i].
        /// </summary>
        private RolesData roles = null;
        /// <summary>
        /// True while the details are being filled from a user, so the resulting change events are
        /// not written back.
        /// </summary>
        private bool loading = false;

        /// <summary>
        /// List entry showing a user by the login name.
        /// </summary>
        private class UserItem
        {
            internal UsersData.User user;

            internal UserItem(UsersData.User user)
            {
                this.user = user;
            }

            public override string ToString()
            {
                // The login is also what CheckControls compares to find duplicates.
                return user.Login;
            }
        }

        public frmManageUsers(IDataAccessor accessor)
        {
            InitializeComponent();
            this.accessor = accessor;
            // Either result may come back null, and then an empty set is used so the lists simply
            // stay empty.
            accessor.GetUsers(out users);
            accessor.GetRoles(out roles);
            if (users == null)
                users = new UsersData();
            if (roles == null)
                roles = new RolesData();
            foreach (RolesData.UserRole role in roles.UserRoles)
                clbRoles.Items.Add(role.RoleName);
            foreach (UsersData.User user in users.Users)
                lbxUsers.Items.Add(new UserItem(user));
            CheckControls();
        }

        private UsersData.User SelectedUser
        {
            get { return lbxUsers.SelectedItem == null ? null : ((UserItem)lbxUsers.SelectedItem).user; }
        }

        private UsersData.UserRoleAssignment FindAssignment(UsersData.User user, int roleID)
        {
            // Scans the user's assignment rows in order and returns the first one for the role, or
            // null when none matches.
            foreach (UsersData.UserRoleAssignment assignment in user.GetUserRoleAssignments())
            {
                if (assignment.RoleID == roleID)
                    return assignment;
            }
            return null;
        }

        private void CheckControls()
        {
            string login = edtLogin.Text.Trim();
            bool exists = false;
            foreach (UserItem item in lbxUsers.Items)
                exists |= string.Compare(item.user.Login, login, true) == 0;
            btnAdd.Enabled = login.Length > 0 && !exists;
            btnDelete.Enabled = SelectedUser != null && !MiscFunc.IsPredefinedUser(SelectedUser.Login);
            // With no selection the whole group is disabled, so its handlers only ever run with a
            // selected user.
            grpDetails.Enabled = SelectedUser != null;
        }

        private void lbxUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            UsersData.User user = SelectedUser;
            loading = true;
            frmChangePersonalInfo.ShowFields(grpDetails, user);
            // A null IsDisabled counts as enabled.
            chkDisabled.Checked = user != null && !user.IsIsDisabledNull() && user.IsDisabled;
            for (int i = 0; i < clbRoles.Items.Count; i++)
                clbRoles.SetItemChecked(i, user != null && FindAssignment(user, roles.UserRoles[i].RoleID) != null);
            loading = false;
            CheckControls();
        }

        private void edtLogin_TextChanged(object sender, EventArgs e)
        {
            CheckControls();
        }

        private void Detail_TextChanged(object sender, EventArgs e)
        {
            if (!loading && SelectedUser != null)
                frmChangePersonalInfo.StoreFields(grpDetails, SelectedUser);
        }

        private void chkDisabled_CheckedChanged(object sender, EventArgs e)
        {
            if (!loading && SelectedUser != null)
                SelectedUser.IsDisabled = chkDisabled.Checked;
        }

        /// <summary>
        /// ItemCheck fires before the check changes, so e.NewValue holds the state being set.
        /// </summary>
        private void clbRoles_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (loading || SelectedUser == null)
                return;
            int roleID = roles.UserRoles[e.Index].RoleID;
            UsersData.UserRoleAssignment assignment = FindAssignment(SelectedUser, roleID);
            // An assignment is added only when missing and deleted only when present, so one click
            // never creates a duplicate row for a role.
            if (e.NewValue == CheckState.Checked && assignment == null)
                users.UserRoleAssignments.AddUserRoleAssignment(SelectedUser, roleID);
            else if (e.NewValue != CheckState.Checked && assignment != null)
                assignment.Delete();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // A new user starts with an empty password, like the Admin of a new database.
            UsersData.User user = users.Users.AddUser(edtLogin.Text.Trim(), string.Empty, string.Empty,
                string.Empty, DateTime.Now, false, DateTime.Now,
                string.Empty, string.Empty, string.Empty, string.Empty);
            // Selecting the new entry raises SelectedIndexChanged, whose CheckControls now finds
            // the login listed and disables Add.
            lbxUsers.SelectedIndex = lbxUsers.Items.Add(new UserItem(user));
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Repeats the conditions CheckControls uses to enable the button.
            if (SelectedUser == null || MiscFunc.IsPredefinedUser(SelectedUser.Login))
                return;
            // Out of the list first: Mono raises SelectedIndexChanged (CheckControls reads every
            // listed user) before RemoveAt takes the item out.
            UsersData.User user = SelectedUser;
            lbxUsers.Items.RemoveAt(lbxUsers.SelectedIndex);
            // Only marks the row deleted; the deletion is sent to the database on OK.
            user.Delete();
            CheckControls();
        }

        private void btnResetPassword_Click(object sender, EventArgs e)
        {
            // Only the row changes; the empty password is stored by OK.
            SelectedUser.Pwd = string.Empty;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (users.HasChanges())
            {
                // UpdateUsers may replace users through ref. On failure the dialog stays open with
                // the edits kept.
                ErrorCodes err = accessor.UpdateUsers(ref users);
                if (err != ErrorCodes.Success)
                {
                    MiscFunc.ShowError(this, accessor.LastError, false);
                    return;
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
