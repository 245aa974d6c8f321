using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Disk properties: ctlDiskProps, editable for the disk's owner. OK writes the label, the
    /// root and the checked categories into the rows; frmMain then saves the disk, the disk
    /// categories and the lend changes that ctlDiskProps made in the contacts.
    /// </summary>
    public partial class frmDiskProps : Form
    {
        private DisksData.Disk disk = null;

        public frmDiskProps(IDataAccessor accessor, FiltersManager filters, DisksData.Disk disk)
        {
            InitializeComponent();
            this.disk = disk;
            UsersData.User user = DataCache.Cache.LoggedInUser;
            bool isOwner = user != null && user.UserID == disk.UserID;
            diskProps.ReadOnly = !isOwner;
            diskProps.SetDisk(accessor, disk);
            diskProps.DisplayLendTo = isOwner;
            diskProps.EnableLendTo = isOwner;
            ClientSize = new Size(Math.Max(diskProps.Width, 250), diskProps.Bottom + 40);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!diskProps.ReadOnly)
            {
                if (!ValidateChildren())
                    return;
                string label = diskProps.edtDiskLabel.Text.Trim();
                if ((disk["Label"] as string) != label)
                    disk.Label = label;
                string root = diskProps.edtRootFolder.Text.Trim();
                if ((disk["DiskRoot"] as string) != root)
                    disk.DiskRoot = root;

                DiskCategoriesData cats = DataCache.Cache.DiskCategories;
                CheckedListBox lbx = diskProps.lbxCategories;
                for (int i = 0; cats != null && i < lbx.Items.Count; i++)
                {
                    int categoryID = ((ctlDiskProps.CategListItem)lbx.Items[i]).categoryID;
                    DataRow row = cats.DiskCategories.FindByDiskIDCategoryID(disk.DiskID, categoryID);
                    if (lbx.GetItemChecked(i) && row == null)
                    {
                        row = cats.DiskCategories.NewRow();
                        row["DiskID"] = disk.DiskID;
                        row["CategoryID"] = categoryID;
                        cats.DiskCategories.Rows.Add(row);
                    }
                    else if (!lbx.GetItemChecked(i) && row != null)
                    {
                        row.Delete();
                    }
                }
            }
            DialogResult = DialogResult.OK;
        }

        private void frmDiskProps_Closed(object sender, EventArgs e)
        {
            // Lend-outs made in the control are dropped with the rest of a cancelled dialog.
            if (DialogResult != DialogResult.OK && DataCache.Cache.UserContacts != null)
                DataCache.Cache.UserContacts.RejectChanges();
        }
    }
}
