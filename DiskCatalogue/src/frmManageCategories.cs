/*
 * Shows the categories from the accessor in a list, where each entry wraps one category so edits
 * reach the shared data object. Every name edit or selection change re-runs CheckControls to
 * enable only the buttons whose inputs are present. Add, rename and delete change only the
 * in-memory data. OK saves any changes through the accessor and clears the cached categories; on
 * failure it shows the error and keeps the dialog open.
 */
using System;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Adds, renames and deletes disk categories; OK saves them and drops the cached categories.
    /// </summary>
    public partial class frmManageCategories : Form
    {
        private IDataAccessor accessor = null;
        private CategoriesData data = null;

        /// <summary>
        /// List entry showing a category by its name.
        /// </summary>
        private class CategoryItem
        {
            internal CategoriesData.Category category;

            internal CategoryItem(CategoriesData.Category category)
            {
                this.category = category;
            }

            public override string ToString()
            {
                return category.CategoryName;
            }
        }

        public frmManageCategories(IDataAccessor accessor)
        {
            InitializeComponent();
            this.accessor = accessor;
            accessor.GetCategories(out data);
            // A null result becomes an empty set, so adding still works.
            if (data == null)
                data = new CategoriesData();
            foreach (CategoriesData.Category category in data.Categories)
                lbxCategories.Items.Add(new CategoryItem(category));
            CheckControls();
        }

        private CategoryItem SelectedItem
        {
            get { return lbxCategories.SelectedItem as CategoryItem; }
        }

        private void CheckControls()
        {
            string name = edtName.Text.Trim();
            btnAdd.Enabled = name.Length > 0;
            // Rename needs both a non-blank name and a selection, while delete needs only a
            // selection.
            btnRename.Enabled = name.Length > 0 && SelectedItem != null;
            btnDelete.Enabled = SelectedItem != null;
        }

        private void lbxCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When the selection is cleared the typed text stays as it is.
            if (SelectedItem != null)
                edtName.Text = SelectedItem.category.CategoryName;
            CheckControls();
        }

        private void edtName_TextChanged(object sender, EventArgs e)
        {
            CheckControls();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            CategoriesData.Category category = data.Categories.NewCategory();
            category.CategoryName = edtName.Text.Trim();
            data.Categories.AddCategory(category);
            // Selecting the new entry raises SelectedIndexChanged, which copies its name back into
            // the box and re-checks the buttons.
            lbxCategories.SelectedIndex = lbxCategories.Items.Add(new CategoryItem(category));
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            int index = lbxCategories.SelectedIndex;
            CategoryItem item = SelectedItem;
            item.category.CategoryName = edtName.Text.Trim();
            // Putting the item back makes the list show the new name.
            lbxCategories.Items[index] = item;
            lbxCategories.SelectedIndex = index;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The category is deleted while its entry is still selected, because the next line
            // finds that entry through SelectedItem.
            SelectedItem.category.Delete();
            lbxCategories.Items.Remove(SelectedItem);
            CheckControls();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (data.HasChanges())
            {
                // Data goes by reference so the accessor can replace it with the saved result.
                ErrorCodes err = accessor.UpdateCategories(ref data);
                if (err != ErrorCodes.Success)
                {
                    MiscFunc.ShowError(this, accessor.LastError, false);
                    return;
                }
                // The cache is cleared only after a successful save, and with no changes OK simply
                // closes.
                DataCache.Cache.Clear(typeof(CategoriesData));
            }
            DialogResult = DialogResult.OK;
        }
    }
}
