using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.ImageInfo
{
    /// <summary>
    /// Lists the image metadata of one file attribute: the property's label and its value.
    /// </summary>
    public partial class ctlDisplayImageInfo : UserControl
    {
        public ctlDisplayImageInfo()
        {
            InitializeComponent();
        }

        /// <summary>Shows the attribute's items; null or unreadable data leaves the list empty.</summary>
        public DisksData.FileAttribute Attribute
        {
            set
            {
                lvwTags.BeginUpdate();
                lvwTags.Items.Clear();
                try
                {
                    if (value != null && !value.IsAttributeValueNull())
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Binder = new OwnTypesBinder(typeof(ImageMetaTags).Assembly);
                        ImageMetaTags tags = (ImageMetaTags)formatter.Deserialize(new MemoryStream(value.AttributeValue));
                        foreach (ImageMetaTags.MetaItem item in tags.metas)
                        {
                            // The owner lets resolutions find their unit tag.
                            item.metaOwner = tags;
                            string text;
                            try { text = item.Value; }
                            catch (Exception) { text = item.AsString; }
                            lvwTags.Items.Add(new ListViewItem(new string[] { item.PropDescription, text }));
                        }
                    }
                }
                catch (Exception)
                {
                }
                lvwTags.EndUpdate();
            }
        }
    }
}
