using System;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Owner and category pickers above the disk tree. Changing a pick raises OwnerChanged or
    /// CategoryChanged while notifications are enabled.
    /// </summary>
    public partial class ctlDiskFilters : UserControl
    {
        public delegate void FilterChangedEventHandler(object sender, FilterChangedEventArgs e);

        public class FilterChangedEventArgs : EventArgs
        {
        }

        /// <summary>
        /// A picker entry: a user or category ID with its display text.
        /// </summary>
        private class Item
        {
            public int ID;
            public string Text;

            public Item(int id, string text)
            {
                ID = id;
                Text = text;
            }

            public override string ToString()
            {
                return Text;
            }
        }

        private const int AllID = -1;
        private const int UncategorizedID = -2;

        private static System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlDiskFilters));
        private bool notificationsEnabled = true;
        private bool refilling = false;
        private UsersData users = null;

        public event FilterChangedEventHandler CategoryChanged;
        public event FilterChangedEventHandler OwnerChanged;

        public ctlDiskFilters()
        {
            InitializeComponent();
            FillCategories(null);
            RebindUsers(null);
        }

        public bool NotificationsEnabled
        {
            get { return notificationsEnabled; }
            set { notificationsEnabled = value; }
        }

        public bool IsAllUsersSelected
        {
            get { return SelectedID(cbxOwner) == AllID; }
        }

        public int SelectedUser
        {
            get { return SelectedID(cbxOwner); }
        }

        public bool IsAllCategoriesSelected
        {
            get { return SelectedID(cbxCategory) == AllID; }
        }

        public bool IsUncategorizedSelected
        {
            get { return SelectedID(cbxCategory) == UncategorizedID; }
        }

        public int SelectedCategory
        {
            get { return SelectedID(cbxCategory); }
        }

        /// <summary>
        /// The user of the owner list with this ID, or null.
        /// </summary>
        public UsersData.User FindUser(int userID)
        {
            return users == null ? null : users.Users.FindByUserID(userID);
        }

        /// <summary>
        /// Refills the category list from the cache, keeping the pick when it still exists.
        /// </summary>
        public void RebindCategories()
        {
            FillCategories(DataCache.Cache.Categories);
        }

        private void FillCategories(CategoriesData categories)
        {
            int selected = SelectedID(cbxCategory);
            refilling = true;
            cbxCategory.Items.Clear();
            cbxCategory.Items.Add(new Item(AllID, resources.GetString("AllCategories")));
            cbxCategory.Items.Add(new Item(UncategorizedID, resources.GetString("Uncategorized")));
            if (categories != null)
                foreach (CategoriesData.Category c in categories.Categories)
                    cbxCategory.Items.Add(new Item(c.CategoryID, c["CategoryName"].ToString()));
            SelectID(cbxCategory, selected);
        }

        /// <summary>
        /// Refills the owner list with the users of the accessor's catalogue (only the logged-in
        /// user when the list of all users is not available), keeping the pick when it still
        /// exists.
        /// </summary>
        public void RebindUsers(IDataAccessor accessor)
        {
            int selected = SelectedID(cbxOwner);
            users = null;
            if (accessor != null && accessor.IsLoggedIn)
            {
                if (accessor.GetUsers(out users) != ErrorCodes.Success)
                    users = accessor.LoggedInUser;
            }
            refilling = true;
            cbxOwner.Items.Clear();
            cbxOwner.Items.Add(new Item(AllID, resources.GetString("AllUsers")));
            if (users != null)
                foreach (UsersData.User u in users.Users)
                    cbxOwner.Items.Add(new Item(u.UserID, u.Login));
            SelectID(cbxOwner, selected);
        }

        private static int SelectedID(ComboBox cbx)
        {
            Item item = cbx.SelectedItem as Item;
            return item == null ? AllID : item.ID;
        }

        /// <summary>
        /// Selects the entry with this ID, or the first one, after a refill; the change event is
        /// raised only when the picked ID differs from before.
        /// </summary>
        private void SelectID(ComboBox cbx, int id)
        {
            int index = 0;
            for (int i = 0; i < cbx.Items.Count; i++)
                if (((Item)cbx.Items[i]).ID == id)
                    index = i;
            cbx.SelectedIndex = index;
            refilling = false;
            if (SelectedID(cbx) != id)
            {
                if (cbx == cbxOwner)
                    cbxOwner_SelectedIndexChanged(cbx, EventArgs.Empty);
                else
                    cbxCategory_SelectedIndexChanged(cbx, EventArgs.Empty);
            }
        }

        private void cbxOwner_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (notificationsEnabled && !refilling && OwnerChanged != null)
                OwnerChanged(this, new FilterChangedEventArgs());
        }

        private void cbxCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (notificationsEnabled && !refilling && CategoryChanged != null)
                CategoryChanged(this, new FilterChangedEventArgs());
        }
    }
}
