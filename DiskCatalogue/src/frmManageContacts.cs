/*
 * Lets the user pick or edit contacts kept in the cached contacts set, changing its rows in place
 * through ContactItem list entries and the details group. Selecting an entry fills the details
 * with the loading flag set. Later field edits are written back into the selected row, which is
 * also recorded in changedRows. On OK, managing saves the set and drops it from the cache, while
 * picking just closes. Any other close reverts either the whole set or only the rows touched here.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Adds, renames, edits and deletes the contacts of the logged-in user (the cached contacts
    /// data). Managing saves on OK; picking returns the selected contact and leaves the changes
    /// to the caller, who saves them with the disk, and deletes nothing. Cancel undoes the
    /// changes made here.
    /// </summary>
    public partial class frmManageContacts : Form
    {
        /// <summary>
        /// Used only on OK when not picking, to save the set.
        /// </summary>
        private IDataAccessor accessor = null;
        private bool pickMode = false;
        /// <summary>
        /// Taken from the cache and edited in place; an empty set stands in when the cache has
        /// none.
        /// </summary>
        private ContactsData data = null;
        /// <summary>
        /// Holds each contact added, renamed or edited here, once. In pick mode Cancel reverts only
        /// these rows, so other pending changes in the set survive.
        /// </summary>
        private ArrayList changedRows = new ArrayList();
        /// <summary>
        /// True while the details are being filled from a contact, so the TextChanged events this
        /// raises are not taken for user edits.
        /// </summary>
        private bool loading = false;

        /// <summary>
        /// List entry showing a contact by its nick name.
        /// </summary>
        private class ContactItem
        {
            internal ContactsData.Contact contact;

            internal ContactItem(ContactsData.Contact contact)
            {
                this.contact = contact;
            }

            public override string ToString()
            {
                // A contact without a nick name is listed as an empty line.
                return contact.IsNickNameNull() ? string.Empty : contact.NickName;
            }
        }

        public frmManageContacts(IDataAccessor accessor, bool pickMode, ContactsData.Contact selected)
        {
            InitializeComponent();
            this.accessor = accessor;
            this.pickMode = pickMode;
            data = DataCache.Cache.UserContacts;
            if (data == null)
                data = new ContactsData();
            foreach (ContactsData.Contact contact in data.Contacts)
            {
                int index = lbxContacts.Items.Add(new ContactItem(contact));
                // Matched by reference. Setting SelectedIndex raises SelectedIndexChanged, which
                // fills the details of the preselected contact.
                if (contact == selected)
                    lbxContacts.SelectedIndex = index;
            }
            CheckControls();
        }

        public ContactsData.Contact SelectedContact
        {
            get { return SelectedItem == null ? null : SelectedItem.contact; }
        }

        private ContactItem SelectedItem
        {
            get { return lbxContacts.SelectedItem as ContactItem; }
        }

        private void CheckControls()
        {
            string name = edtNickName.Text.Trim();
            // Add and Rename need a nonblank name: for example "  " trims to empty and disables
            // both. Delete is never offered while picking.
            btnAdd.Enabled = name.Length > 0;
            btnRename.Enabled = name.Length > 0 && SelectedItem != null;
            btnDelete.Enabled = !pickMode && SelectedItem != null;
        }

        private void Changed(ContactsData.Contact contact)
        {
            // The Contains check keeps each row listed once, however many edits it gets.
            if (!changedRows.Contains(contact))
                changedRows.Add(contact);
        }

        private void lbxContacts_SelectedIndexChanged(object sender, EventArgs e)
        {
            loading = true;
            frmChangePersonalInfo.ShowFields(grpDetails, SelectedContact);
            // With nothing selected the nick name box keeps its text, so a typed name can still be
            // added.
            if (SelectedItem != null)
                edtNickName.Text = SelectedItem.ToString();
            grpDetails.Enabled = SelectedItem != null;
            loading = false;
            CheckControls();
        }

        private void edtNickName_TextChanged(object sender, EventArgs e)
        {
            CheckControls();
        }

        private void Detail_TextChanged(object sender, EventArgs e)
        {
            // Skipping while loading keeps a contact that was only viewed out of changedRows.
            if (!loading && SelectedContact != null)
            {
                Changed(SelectedContact);
                frmChangePersonalInfo.StoreFields(grpDetails, SelectedContact);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            ContactsData.Contact contact = data.Contacts.NewContact();
            // The new row belongs to the logged-in user, and its nick name is trimmed the same way
            // CheckControls checked it.
            contact.UserID = DataCache.Cache.LoggedInUser.UserID;
            contact.NickName = edtNickName.Text.Trim();
            data.Contacts.AddContact(contact);
            Changed(contact);
            // Selecting the new entry loads its empty details and enables the group.
            lbxContacts.SelectedIndex = lbxContacts.Items.Add(new ContactItem(contact));
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            int index = lbxContacts.SelectedIndex;
            ContactItem item = SelectedItem;
            // Recorded so that Cancel in pick mode also reverts the new name.
            Changed(item.contact);
            item.contact.NickName = edtNickName.Text.Trim();
            // Putting the item back makes the list show the new name.
            lbxContacts.Items[index] = item;
            // Keeps the renamed entry selected after it is put back.
            lbxContacts.SelectedIndex = index;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            ContactItem item = SelectedItem;
            // Deleting a contact also deletes the lend assignments of its disks.
            item.contact.Delete();
            // Delete is offered only when not picking, and there Cancel rejects the whole set, so
            // the deleted row needs no entry in changedRows.
            lbxContacts.Items.Remove(item);
            CheckControls();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!pickMode && data.HasChanges())
            {
                // A separate reference, because UpdateContacts may hand back another set through
                // ref while data still points at the edited one.
                ContactsData changes = data;
                ErrorCodes err = accessor.UpdateContacts(ref changes);
                if (err != ErrorCodes.Success)
                {
                    // The dialog stays open with the edits kept, so the user can retry or cancel.
                    MiscFunc.ShowError(this, accessor.LastError, false);
                    return;
                }
                // Dropping the cached contacts makes the next reader load the saved state.
                DataCache.Cache.Clear(typeof(ContactsData));
            }
            DialogResult = DialogResult.OK;
        }

        private void frmManageContacts_Closed(object sender, EventArgs e)
        {
            // OK keeps the changes: they are saved when managing and left pending for the caller
            // when picking.
            if (DialogResult == DialogResult.OK)
                return;
            // Managing owns the whole set, so everything is rolled back. Picking undoes only the
            // rows it touched and leaves other pending edits to the caller.
            if (!pickMode)
            {
                data.RejectChanges();
            }
            else
            {
                foreach (ContactsData.Contact contact in changedRows)
                {
                    contact.RejectChanges();
                }
            }
        }
    }
}
