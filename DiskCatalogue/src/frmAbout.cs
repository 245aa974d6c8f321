/*
 * Fills an about box with the assembly version, formatted through a resource string, and one line
 * per installed plug-in naming its localized filter name and assembly.
 */
using System;
using System.Windows.Forms;

namespace DiskCatalogue
{
    /// <summary>
    /// Shows the program version and the plug-ins the filters manager has loaded.
    /// </summary>
    public partial class frmAbout : Form
    {
        private static System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAbout));

        public frmAbout(FiltersManager filtersManager)
        {
            InitializeComponent();
            lblVersion.Text = string.Format(resources.GetString("VersionFormat"),
                typeof(frmAbout).Assembly.GetName().Version);
            // Entries are fetched by index up to InstalledFilterCount; the sorted list box
            // reorders them.
            for (int i = 0; i < filtersManager.InstalledFilterCount; i++)
            {
                FiltersManager.FilterRec rec = filtersManager.GetInstalledFilter(i);
                lbxPlugins.Items.Add(string.Format("{0} ({1})", rec.Filter.LocalizedFilterName, rec.AsmName));
            }
        }
    }
}
