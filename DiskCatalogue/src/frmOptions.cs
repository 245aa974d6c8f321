using System;
using System.Collections;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Options: the program's own pages, one page per registered remote provider, and the
    /// options pages of the active local provider and of every installed plug-in. OK accepts
    /// the pages that were shown (a page loads its values when first shown) and stores the
    /// provider and plug-in config strings in the settings.
    /// </summary>
    public partial class frmOptions : Form
    {
        private static System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmOptions));
        private UserConfig Cfg { get { return UserConfig.Cfg; } }
        private FiltersManager filtersManager = new FiltersManager();
        private IDataAccessor accessor = DataCache.Cache.DataAccessor;
        private IOptionsControl providerPage = null;
        private Hashtable filterPages = new Hashtable();
        private Hashtable visited = new Hashtable();

        public frmOptions()
        {
            InitializeComponent();
            AddPage(new ctlOptionsGeneral(), resources.GetString("GeneralPage"));
            AddPage(new ctlOptionsDataProviders(), resources.GetString("DataProvidersPage"));
            for (int i = 0; i < Cfg.DataProviderCount; i++)
            {
                UserConfig.DataProviderRecord rec = Cfg.GetProvider(i);
                if (rec.IsRemoteProvider)
                    AddPage(new ctlRemoteProviderProps(rec), rec.RemoteLabel);
            }
            // A remote accessor's page would live in the server, so only a local one is offered.
            if (accessor != null && !RemotingRoutines.IsRemoteObject(accessor))
            {
                providerPage = accessor.GetConfigurationControl();
                if (providerPage != null)
                    AddPage(providerPage, accessor.LocalizedProviderName);
            }
            for (int i = 0; i < filtersManager.InstalledFilterCount; i++)
            {
                FiltersManager.FilterRec rec = filtersManager.GetInstalledFilter(i);
                IOptionsControl page = rec.Filter.GetConfigurationControl();
                if (page != null)
                {
                    filterPages[page] = rec;
                    AddPage(page, rec.Filter.LocalizedFilterName);
                }
            }
            tabPages_SelectedIndexChanged(this, EventArgs.Empty);
        }

        private void AddPage(IOptionsControl page, string caption)
        {
            Control ctl = (Control)page;
            ctl.Dock = DockStyle.Fill;
            TabPage tab = new TabPage(caption);
            tab.Controls.Add(ctl);
            tabPages.TabPages.Add(tab);
        }

        private static IOptionsControl PageOf(TabPage tab)
        {
            return (IOptionsControl)tab.Controls[0];
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (TabPage tab in tabPages.TabPages)
            {
                if (visited.Contains(tab) && !PageOf(tab).IsValid)
                {
                    tabPages.SelectedTab = tab;
                    PageOf(tab).ShowValidationError();
                    return;
                }
            }
            // Accepted from the last page back, so the remote provider pages are stored before
            // the data providers page may unregister one of them.
            for (int i = tabPages.TabPages.Count - 1; i >= 0; i--)
            {
                if (visited.Contains(tabPages.TabPages[i]) && !PageOf(tabPages.TabPages[i]).AcceptChanges())
                {
                    tabPages.SelectedIndex = i;
                    return;
                }
            }
            if (providerPage != null && visited.Contains(((Control)providerPage).Parent))
            {
                string config = accessor.GetConfigString();
                // Writing a list record also updates the active record when both are the same provider.
                for (int i = 0; i < Cfg.DataProviderCount; i++)
                {
                    if (Cfg.GetProvider(i).Equals(Cfg.ActiveDataProvider))
                        Cfg.GetProvider(i).ConfigString = config;
                }
                Cfg.ActiveDataProvider.ConfigString = config;
            }
            foreach (DictionaryEntry page in filterPages)
            {
                FiltersManager.FilterRec rec = (FiltersManager.FilterRec)page.Value;
                if (visited.Contains(((Control)page.Key).Parent))
                    rec.FilterConfig.ConfigString = rec.Filter.GetConfigString();
            }
            DialogResult = DialogResult.OK;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            if (tabPages.SelectedTab != null)
                PageOf(tabPages.SelectedTab).ShowHelp();
        }

        private void tabPages_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabPages.SelectedTab != null)
                visited[tabPages.SelectedTab] = true;
            btnHelp.Enabled = tabPages.SelectedTab != null && PageOf(tabPages.SelectedTab).IsHelpAvailable;
        }
    }
}
