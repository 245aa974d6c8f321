/*
 * Drives dialogs through their own controls with no user present. Modal dialogs get a Shown
 * handler that fills in text boxes and clicks buttons, while modeless ones are shown and clicked
 * directly. Dialogs that load and save through IDataAccessor get FakeAccessor's transparent proxy,
 * which answers every call, hands out prepared data sets and keeps what the dialog saves. The
 * tests then check the saved data sets or the changed rows.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using DiskCatalogue.Common;
using Xunit;

namespace DiskCatalogue.Tests
{
    /// <summary>
    /// The dialogs of the catalogue, users and options, driven through their own buttons.
    /// </summary>
    public class DialogsTests
    {
        /// <summary>
        /// An IDataAccessor that hands out the data sets put in Data (by method name) and keeps
        /// the data set of each Update call in Updated; every call succeeds.
        /// </summary>
        private class FakeAccessor : RealProxy
        {
            /// <summary>
            /// Data is keyed by method name, and its value is placed in the call's last argument,
            /// which reaches the caller as that out or ref parameter.
            /// </summary>
            public Hashtable Data = new Hashtable();
            /// <summary>
            /// Updated is keyed by method name and holds the first argument of the latest call to
            /// that method.
            /// </summary>
            public Hashtable Updated = new Hashtable();

            public FakeAccessor() : base(typeof(IDataAccessor))
            {
            }

            public IDataAccessor Accessor
            {
                // Every call on the returned proxy arrives in Invoke.
                get { return (IDataAccessor)GetTransparentProxy(); }
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                object[] args = call.Args;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                // The result depends on the return type: ErrorCodes.Success for ErrorCodes, an
                // empty string for string, and null for anything else.
                object result = type == typeof(ErrorCodes) ? (object)ErrorCodes.Success : (type == typeof(string) ? string.Empty : null);
                if (call.MethodName.StartsWith("Update"))
                    Updated[call.MethodName] = args[0];
                else if (args.Length > 0 && Data.Contains(call.MethodName))
                    args[args.Length - 1] = Data[call.MethodName];
                // The args array, with its last element possibly replaced, is handed back as the
                // out arguments, so the dialog's out or ref parameter receives the prepared data
                // set.
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// texts holds pairs of control name and text, and it must be set before the dialog is
        /// shown.
        /// </summary>
        private string[] texts;

        private static Control Find(Control form, string name)
        {
            // The search includes nested controls and takes the first match. A name that is not
            // found makes the indexer throw.
            return form.Controls.Find(name, true)[0];
        }

        private static void Click(Control form, string name)
        {
            ((Button)Find(form, name)).PerformClick();
        }

        /// <summary>
        /// Shown handler of a modal dialog: types the texts (name, text, ...), presses OK and,
        /// when the dialog refuses to close, Cancel.
        /// </summary>
        private void TypeAndPressOK(object sender, EventArgs e)
        {
            Form form = (Form)sender;
            // The loop steps by two because texts alternates control names and values.
            for (int i = 0; i < texts.Length; i += 2)
                Find(form, texts[i]).Text = texts[i + 1];
            Click(form, "btnOK");
            // DialogResult still None after OK means the dialog refused the input. Clicking Cancel
            // then closes it, so ShowDialog returns Cancel instead of blocking the test.
            if (form.DialogResult == DialogResult.None)
                Click(form, "btnCancel");
        }

        private DialogResult ChangePassword(UsersData.User user, string oldPwd, string newPwd, string confirmPwd)
        {
            texts = new string[] { "edtOldPassword", oldPwd, "edtNewPassword", newPwd, "edtConfirmPassword", confirmPwd };
            using (frmChangePassword dlg = new frmChangePassword())
            {
                dlg.Shown += new EventHandler(TypeAndPressOK);
                return dlg.ShowDialog(null, ref user);
            }
        }

        [Fact]
        public void ChangePasswordRefusesWrongOldOrDifferingPasswordsAndSetsTheNewOne()
        {
            UsersData users = new UsersData();
            UsersData.User user = users.Users.AddUser("Joe", "", "", "old", DateTime.Now, false, DateTime.Now, "", "", "", "");

            // Differing new passwords and a wrong old password both end in Cancel and leave Pwd as
            // "old".
            Assert.Equal(DialogResult.Cancel, ChangePassword(user, "old", "new1", "new2"));
            Assert.Equal(DialogResult.Cancel, ChangePassword(user, "wrong", "new", "new"));
            Assert.Equal("old", user.Pwd);
            Assert.Equal(DialogResult.OK, ChangePassword(user, "old", "new", "new"));
            Assert.Equal("new", user.Pwd);
        }

        [Fact]
        public void ManageUsersKeepsThePredefinedAdminAndSavesTheOtherChanges()
        {
            UsersData users = new UsersData();
            users.Users.AddUser("Admin", "", "", "", DateTime.Now, false, DateTime.Now, "", "", "", "");
            users.Users.AddUser("Joe", "", "", "pwd", DateTime.Now, false, DateTime.Now, "", "", "", "");
            // AcceptChanges marks both users unchanged, so any later row state comes from the
            // dialog.
            users.AcceptChanges();
            FakeAccessor fake = new FakeAccessor();
            fake.Data["GetUsers"] = users;
            fake.Data["GetRoles"] = new RolesData();

            using (frmManageUsers dlg = new frmManageUsers(fake.Accessor))
            {
                dlg.Show();
                ListBox list = (ListBox)Find(dlg, "lbxUsers");
                // Deleting the first, predefined user is expected to leave its row unchanged.
                // Reset Password on the last user sets that user's password to empty, and btnAdd
                // adds a third login.
                list.SelectedIndex = 0;
                Click(dlg, "btnDelete");
                list.SelectedIndex = list.Items.Count - 1;
                Click(dlg, "btnResetPassword");
                Find(dlg, "edtLogin").Text = "Ann";
                Click(dlg, "btnAdd");
                Click(dlg, "btnOK");
            }

            // The data set passed to UpdateUsers when OK is pressed is what gets checked.
            UsersData saved = (UsersData)fake.Updated["UpdateUsers"];
            Assert.Equal(DataRowState.Unchanged, saved.Users[0].RowState);
            Assert.Equal("", saved.Users[1].Pwd);
            Assert.Equal("Ann", saved.Users[2].Login);
        }

        [Fact]
        public void ManageCategoriesAddsRenamesAndDeletes()
        {
            CategoriesData categories = new CategoriesData();
            categories.Categories.AddCategory(categories.Categories.NewCategory());
            categories.Categories[0].CategoryName = "Music";
            categories.Categories.AddCategory(categories.Categories.NewCategory());
            categories.Categories[1].CategoryName = "Films";
            // AcceptChanges makes the Deleted state and the renamed row below come only from the
            // dialog.
            categories.AcceptChanges();
            FakeAccessor fake = new FakeAccessor();
            fake.Data["GetCategories"] = categories;

            using (frmManageCategories dlg = new frmManageCategories(fake.Accessor))
            {
                dlg.Show();
                ListBox list = (ListBox)Find(dlg, "lbxCategories");
                list.SelectedIndex = 0;
                Click(dlg, "btnDelete");
                // After the delete, the list holds only the other category, so index 0 now selects
                // the row that gets renamed.
                list.SelectedIndex = 0;
                Find(dlg, "edtName").Text = "Movies";
                Click(dlg, "btnRename");
                Find(dlg, "edtName").Text = "Books";
                Click(dlg, "btnAdd");
                Click(dlg, "btnOK");
            }

            CategoriesData saved = (CategoriesData)fake.Updated["UpdateCategories"];
            // The deleted category stays in the table with state Deleted, ahead of the renamed and
            // added rows.
            Assert.Equal(DataRowState.Deleted, saved.Categories[0].RowState);
            Assert.Equal("Movies", saved.Categories[1].CategoryName);
            Assert.Equal("Books", saved.Categories[2].CategoryName);
        }

        [Fact]
        public void LendToDetailsStoresTheLendDate()
        {
            ContactsData contacts = new ContactsData();
            ContactsData.Contact contact = contacts.Contacts.AddContact(1, "Bob", "", "", "", "", "");
            ContactsData.LendDiskAssignment lend = contacts.LendDiskAssignments.NewLendDiskAssignment();
            lend.ContactID = contact.ContactID;
            lend.DiskID = 7;
            lend.LendDate = DateTime.Now;
            contacts.LendDiskAssignments.AddLendDiskAssignment(lend);
            DisksData disks = new DisksData();
            DisksData.Disk disk = disks.Disks.NewDisk();
            disk.Label = "Backup";

            using (frmLendToDetails dlg = new frmLendToDetails())
            {
                // No texts are typed. SetDateAndPressOK sets the date picker before TypeAndPressOK
                // presses OK.
                texts = new string[0];
                dlg.Shown += new EventHandler(SetDateAndPressOK);
                Assert.Equal(DialogResult.OK, dlg.ShowDialog(null, contact, lend, disk));
            }
            // Only the date part is compared, since the stored value may carry a time.
            Assert.Equal(new DateTime(2020, 5, 1), lend.LendDate.Date);
        }

        private void SetDateAndPressOK(object sender, EventArgs e)
        {
            ((DateTimePicker)Find((Form)sender, "dtpLendDate")).Value = new DateTime(2020, 5, 1);
            TypeAndPressOK(sender, e);
        }
    }
}
