/*
 * Shows one catalogued file's properties in read-only boxes beside an icon. SetFile fills the
 * boxes from a data row, or calls Clear for null, which blanks every text box and restores the
 * default picture from resources.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace DiskCatalogue
{
    public partial class ctlFileProps : UserControl
    {
        /// <summary>
        /// Shared by all instances so Clear and SetFile can reload the default picture.
        /// </summary>
        private static System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlFileProps));

        public ctlFileProps()
        {
            InitializeComponent();
        }

        public void Clear()
        {
            // Only direct child TextBoxes are blanked, so labels keep their captions.
            foreach (Control ctl in Controls)
            {
                if (ctl is TextBox)
                    (ctl as TextBox).Text = String.Empty;
            }
            pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
        }

        public void SetFile(Common.DisksData.File file)
        {
            if (file != null)
            {
                edtName.Text = file.Name;
                // A folder without a disk gets an empty root.
                edtPath.Text = Common.MiscFunc.FormatFileName(file.Folder.Disk == null ? String.Empty : file.Folder.Disk.DiskRoot,
                    file.Folder.FullName, String.Empty);
                // For example, 1234567 gives "1,234,567 bytes" (separator per culture).
                edtFileSize.Text = String.Format("{0:#,0 bytes}", file.FileSize);
                edtCreatedTime.Text = file.IsDateCreatedNull() ? String.Empty : String.Format("{0:f}", file.DateCreated);
                edtModifiedTime.Text = file.IsLastWriteTimeNull() ? String.Empty : String.Format("{0:f}", file.LastWriteTime);
                // Last access uses the long date alone, while the other times use "f", which adds
                // a short time.
                edtLastAccessTime.Text = file.IsLastAccessTimeNull() ? String.Empty : String.Format("{0:D}", file.LastAccessTime);
                edtAttributes.Text = file.IsAttributesNull() ? String.Empty : String.Join(Environment.NewLine, Common.MiscFunc.GetFileAttributesArray(file.Attributes));

                string fileType = file.IsFileTypeNull() ? String.Empty : Common.MiscFunc.SafeToString(file.FileType, String.Empty);

                Image img = ShellFileInfos.Infos.GetImage(fileType, false);
                // Falls back to the default picture when no shell image exists for the type,
                // including an empty type.
                pictureBox1.Image = (img == null) ? (pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")))) : img;
            }
            else Clear();
        }

        private void ctlFileProps_Load(object sender, EventArgs e)
        {
            UserConfig.AppearanceSettings.ApplyAppearance(this);
        }
    }
}
