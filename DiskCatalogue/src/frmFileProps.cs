/*
 * Shows one catalogued file's properties in ctlFileProps and sizes the dialog to fit that control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// File properties: shows ctlFileProps for one catalogued file.
    /// </summary>
    public partial class frmFileProps : Form
    {
        public frmFileProps(IDataAccessor accessor, FiltersManager filters, DisksData.File file)
        {
            InitializeComponent();
            fileProps.SetFile(file);
            // Client width is at least 250; a control 200 wide with bottom 300 gives 250 by 340.
            ClientSize = new Size(Math.Max(fileProps.Width, 250), fileProps.Bottom + 40);
        }
    }
}
