/*
 * Builds a read-only view of the custom attributes of one disk, folder or file. Each constructor
 * runs InitializeComponent first, because ShowAttributes needs pnlAttributes and lblNone, and then
 * passes on the matching attribute rows. ShowAttributes looks up each row's plug-in filter and its
 * database record, asks the filter for a display control, and stacks a bold caption and that
 * control down the panel.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// The plug-ins' display controls for the attributes of one disk, folder or file, one under
    /// the other, each headed by the attribute's localized name (as frmMain.ShowAttributes
    /// builds them for the Custom attributes pane).
    /// </summary>
    public partial class frmCustomAttributes : Form
    {
        public frmCustomAttributes(IDataAccessor accessor, DisksData.Disk disk, FiltersManager filters)
        {
            InitializeComponent();
            ShowAttributes(disk.GetDiskAttributes(), filters);
        }

        public frmCustomAttributes(IDataAccessor accessor, DisksData.Folder folder, FiltersManager filters)
        {
            InitializeComponent();
            ShowAttributes(folder.GetFolderAttributes(), filters);
        }

        public frmCustomAttributes(IDataAccessor accessor, DisksData.File file, FiltersManager filters)
        {
            InitializeComponent();
            ShowAttributes(file.GetFileAttributes(), filters);
        }

        private void ShowAttributes(DataRow[] attributes, FiltersManager filters)
        {
            // Next free y position in the panel. It stays 0 until a control is added, so it also
            // tells whether anything was shown.
            int top = 0;
            foreach (DataRow attribute in attributes)
            {
                int filterID = (int)attribute["FilterID"];
                IAttributeFilter filter = filters.GetAvailableFilterByFilterID(filterID);
                FiltersData.Filter filterData = filters.GetDatabaseFilter(filterID);
                // Rows whose filter is not loaded, or that has no database record, are skipped.
                if (filter == null || filterData == null)
                    continue;

                Control ctl;
                // The row's runtime type picks the GetShowInfoControl overload. Any row that is
                // neither a disk nor a folder attribute is cast to FileAttribute.
                if (attribute is DisksData.DiskAttribute)
                    ctl = filter.GetShowInfoControl((DisksData.DiskAttribute)attribute, filterData.AttributeName);
                else if (attribute is DisksData.FolderAttribute)
                    ctl = filter.GetShowInfoControl((DisksData.FolderAttribute)attribute, filterData.AttributeName);
                else
                    ctl = filter.GetShowInfoControl((DisksData.FileAttribute)attribute, filterData.AttributeName);
                if (ctl == null)
                    continue;

                Label caption = new Label();
                caption.Text = filters.GetLocalizedAttrName(filterID);
                caption.Font = new System.Drawing.Font(caption.Font, System.Drawing.FontStyle.Bold);
                caption.SetBounds(0, top, pnlAttributes.ClientSize.Width, caption.PreferredHeight);
                // Example: a caption at 0 with a preferred height of 13 ends at 13, so the control
                // starts at 15, and if the control is 40 high the next caption starts at 63.
                top = caption.Bottom + 2;
                ctl.SetBounds(0, top, pnlAttributes.ClientSize.Width, ctl.Height);
                caption.Anchor = ctl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                top = ctl.Bottom + 8;
                pnlAttributes.Controls.Add(caption);
                pnlAttributes.Controls.Add(ctl);
                UserConfig.AppearanceSettings.ApplyAppearance(ctl);
            }
            lblNone.Visible = top == 0;
        }
    }
}
