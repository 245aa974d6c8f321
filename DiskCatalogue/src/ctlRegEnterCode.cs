using System;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Page of fLc where the user enters the name and activation code of a licence. No
    /// registration exists for this program, so every code is refused.
    /// </summary>
    public partial class ctlRegEnterCode : UserControl
    {
        private static System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlRegEnterCode));

        public ctlRegEnterCode()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the text of edt with the trimmed text on the clipboard, if there is any.
        /// </summary>
        public static void PasteFromClipboard(TextBox edt)
        {
            try
            {
                IDataObject data = Clipboard.GetDataObject();
                if (data != null && data.GetDataPresent(DataFormats.Text))
                    edt.Text = ((string)data.GetData(DataFormats.Text)).Trim();
            }
            catch (Exception ex)
            {
                MiscFunc.ShowError(edt.TopLevelControl, ex.Message, false);
            }
        }

        private void lblPasteCode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PasteFromClipboard(edtCode);
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            if (edtName.Text.Trim().Length == 0)
            {
                edtName.Focus();
                MiscFunc.ShowError(TopLevelControl, UserConfig.Resources.GetString("ctlRegBuyOnline.errEmptyName"), false);
                return;
            }
            edtCode.Focus();
            MiscFunc.ShowError(TopLevelControl, resources.GetString("errInvalidCode"), false);
        }

        private void ctlRegEnterCode_Load(object sender, EventArgs e)
        {
            UserConfig.EnableHelpFor(this, HelpNavigator.Topic, "/Dialogs/RegEnterCode.htm");
        }
    }
}
