/*
 * Lists the enabled data providers from the user configuration so the user can pick one, which is
 * returned through SelectedProvider. Remote providers are listed under their configured label.
 * Local ones are loaded briefly to read their localized name and then released. OK is enabled only
 * while an item is selected, and a double-click on a selected item closes the dialog with OK.
 */
using System;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Lets the user choose one of the enabled data providers for a new or an existing database.
    /// </summary>
    public partial class frmDataProviders : Form
    {
        /// <summary>
        /// List entry: a provider record shown under its label.
        /// </summary>
        private class ProviderItem
        {
            internal UserConfig.DataProviderRecord provider;
            private string label;

            internal ProviderItem(UserConfig.DataProviderRecord provider, string label)
            {
                this.provider = provider;
                this.label = label;
            }

            /// <summary>
            /// The ListBox shows items by this text and, with Sorted set, orders them by it too, so
            /// the list is alphabetical by label rather than in configuration order.
            /// </summary>
            public override string ToString()
            {
                return label;
            }
        }

        public frmDataProviders()
        {
            InitializeComponent();
            UserConfig cfg = UserConfig.Cfg;
            for (int i = 0; i < cfg.DataProviderCount; i++)
            {
                UserConfig.DataProviderRecord rec = cfg.GetProvider(i);
                if (rec.IsDisabled)
                    continue;
                if (rec.IsRemoteProvider)
                {
                    lbxProviders.Items.Add(new ProviderItem(rec, rec.RemoteProviderLabel));
                }
                else
                {
                    // A local provider is named by its accessor; one that cannot be loaded is left out.
                    IDataAccessor accessor = DataInterface.GetNewDataAccessorInstance(this, rec, false);
                    if (accessor != null)
                    {
                        lbxProviders.Items.Add(new ProviderItem(rec, accessor.LocalizedProviderName));
                        // Only the record is kept. The accessor is released as soon as its name
                        // has been read.
                        DataInterface.DoneDataAccessor(accessor);
                    }
                }
            }
            // With no providers nothing is selected, and CheckControls leaves OK disabled.
            if (lbxProviders.Items.Count > 0)
                lbxProviders.SelectedIndex = 0;
            CheckControls();
        }

        public UserConfig.DataProviderRecord SelectedProvider
        {
            get
            {
                ProviderItem item = lbxProviders.SelectedItem as ProviderItem;
                return item == null ? null : item.provider;
            }
        }

        private void CheckControls()
        {
            btnOK.Enabled = lbxProviders.SelectedItem != null;
        }

        private void lbxProviders_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckControls();
        }

        private void lbxProviders_DoubleClick(object sender, EventArgs e)
        {
            if (SelectedProvider != null)
                DialogResult = DialogResult.OK;
        }
    }
}
