using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.ImageInfo
{
    /// <summary>
    /// Stores the TIFF/EXIF/GPS metadata of image files as one "ImageMetaTags" attribute per
    /// file (a serialized ImageMetaTags) and shows it as a list of labels and values.
    /// Folders and disks are never processed.
    /// </summary>
    public class ImageInfo : IAttributeFilter, IDisposable
    {
        public const String FILTER_NAME = "Image Info";
        private static String[] ATTR_NAMES = { "ImageMetaTags" };

        /// <summary>The image formats whose metadata GDI+ reads.</summary>
        private static String[] EXTENSIONS = { ".jpg", ".jpeg", ".jpe", ".jfif", ".tif", ".tiff", ".png", ".gif" };

        /// <summary>
        /// Binary values longer than this (thumbnail data, maker notes) are not kept: they take
        /// room in every row and mean nothing as text.
        /// </summary>
        private const int MaxBinaryLength = 256;

        public ImageInfo()
        {
        }

        public void Dispose()
        {
        }

        public String FilterName
        {
            get { return FILTER_NAME; }
        }

        public String[] AttributeNames
        {
            get { return ATTR_NAMES; }
        }

        public String LocalizedFilterName
        {
            get { return Loc.GetString("FILTER_NAME"); }
        }

        public String[] LocalizedAttributeNames
        {
            get { return Loc.GetString("ATTR_NAMES").Split(new char[] { '^' }); }
        }

        /// <summary>The serialized metadata of an image file, or null when it has none or is not an image.</summary>
        private static byte[] ReadMetaTags(String fileName)
        {
            try
            {
                // FromFile: libgdiplus reads the Exif items only when it opens the file itself.
                using (Image img = Image.FromFile(fileName))
                {
                    ArrayList items = new ArrayList();
                    foreach (PropertyItem item in img.PropertyItems)
                    {
                        bool binary = item.Type == (short)ImagePropertyTypes.Byte || item.Type == (short)ImagePropertyTypes.Undefined;
                        if (!binary || item.Value == null || item.Value.Length <= MaxBinaryLength)
                            items.Add(item);
                    }
                    if (items.Count == 0)
                        return null;
                    ImageMetaTags tags = new ImageMetaTags();
                    tags.Metas = (PropertyItem[])items.ToArray(typeof(PropertyItem));
                    using (MemoryStream ms = new MemoryStream())
                    {
                        new BinaryFormatter().Serialize(ms, tags);
                        return ms.ToArray();
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void ProcessFile(IDataAccessor dataAccessor, Form parentForm, DisksData data, DisksData.File file, FilterRecord[] attributesToProcess)
        {
            if (file.RowState == DataRowState.Deleted || file.RowState == DataRowState.Detached
                || !MiscFunc.ListContainsExt(EXTENSIONS, Path.GetExtension(file.Name)))
                return;
            foreach (FilterRecord rec in attributesToProcess)
            {
                if (String.Compare(rec.AttributeName, ATTR_NAMES[0], true) != 0)
                    continue;
                byte[] value = ReadMetaTags(MiscFunc.FormatFileName(file.Folder.Disk.DiskRoot, file.Folder.FullName, file.Name));
                if (value == null)
                    continue;
                DisksData.FileAttribute attr = MiscFunc.GetFileAttribute(file, rec.FilterID);
                if (attr == null)
                    data.FileAttributes.AddFileAttribute(file, rec.FilterID, value);
                else
                    attr.AttributeValue = value;
            }
        }

        public void ProcessFolder(IDataAccessor dataAccessor, Form parentForm, DisksData data, DisksData.Folder folder, FilterRecord[] attributesToProcess)
        {
        }

        public void ProcessDisk(IDataAccessor dataAccessor, Form parentForm, DisksData data, DisksData.Disk disk, FilterRecord[] attributesToProcess)
        {
        }

        public Control GetShowInfoControl(DisksData.FileAttribute attribute, String attributeName)
        {
            ctlDisplayImageInfo ctl = new ctlDisplayImageInfo();
            ctl.Attribute = attribute;
            return ctl;
        }

        public Control GetShowInfoControl(DisksData.DiskAttribute attribute, String attributeName)
        {
            return null;
        }

        public Control GetShowInfoControl(DisksData.FolderAttribute attribute, String attributeName)
        {
            return null;
        }

        public void SetInfoControlData(Control control, DisksData.FileAttribute attribute)
        {
            if (control is ctlDisplayImageInfo)
                (control as ctlDisplayImageInfo).Attribute = attribute;
        }

        public void SetInfoControlData(Control control, DisksData.DiskAttribute attribute)
        {
        }

        public void SetInfoControlData(Control control, DisksData.FolderAttribute attribute)
        {
        }

        /// <summary>The filter has no settings.</summary>
        public IOptionsControl GetConfigurationControl()
        {
            return null;
        }

        public void SetConfigString(String configStr)
        {
        }

        public String GetConfigString()
        {
            return String.Empty;
        }

        public MenuItem[] GetDiskMenus(FilterRecord[] filterRecords, DisksData.Disk disk)
        {
            return null;
        }

        public MenuItem[] GetFolderMenus(FilterRecord[] filterRecords, DisksData.Folder folder)
        {
            return null;
        }

        public MenuItem[] GetFileMenus(FilterRecord[] filterRecords, DisksData.File file)
        {
            return null;
        }
    }
}
