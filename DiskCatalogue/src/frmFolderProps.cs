/*
 * Dialog that shows one folder in ctlFolderProps and sizes itself around that control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Folder properties: shows ctlFolderProps for one catalogued folder.
    /// </summary>
    public partial class frmFolderProps : Form
    {
        public frmFolderProps(IDataAccessor accessor, FiltersManager filters, DisksData.Folder folder)
        {
            InitializeComponent();
            folderProps.SetFolder(folder);
            // Width is at least 250, and height leaves 40 pixels under the control for the Close
            // button.
            ClientSize = new Size(Math.Max(folderProps.Width, 250), folderProps.Bottom + 40);
        }
    }
}
