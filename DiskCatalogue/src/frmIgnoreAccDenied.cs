using System;
using System.Windows.Forms;

namespace DiskCatalogue
{
    /// <summary>
    /// Asked during a scan when a folder cannot be listed: Abort ignores all such folders,
    /// Ignore skips this folder, Cancel stops the scan (DiskIterator.ShowIgnoreAccessDeniedPrompt).
    /// </summary>
    public partial class frmIgnoreAccDenied : Form
    {
        public frmIgnoreAccDenied(string message)
        {
            InitializeComponent();
            lblMessage.Text = message;
        }
    }
}
