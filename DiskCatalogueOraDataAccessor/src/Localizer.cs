/*
 * Wraps the assembly's localized string resources and one shared help provider for the data-access
 * dialogs. The help provider is built on first use and points at a help file named after this
 * assembly. EnableHelpFor registers a control's navigator and keyword on that provider, and
 * ShowHelp later reads them back to open help.
 */
using System;
using System.Windows.Forms;

using DBC = DiskCatalogue.Common;

namespace DiskCatalogue.OraDataAccessor
{
    public class Localizer
    {
        /// <summary>
        /// Only static members are used, so the private constructor keeps instances from being
        /// created.
        /// </summary>
        private Localizer() {}

        private static System.Resources.ResourceManager res =
            new System.Resources.ResourceManager("DiskCatalogue.OraDataAccessor.strings",
            typeof(Localizer).Assembly);

        public static string GetString(string name)
        {
            return res.GetString(name);
        }

        public static HelpProvider HelpProvider
        {
            get
            {
                if(helpProvider == null)
                {
                    helpProvider = new HelpProvider();
                    // The help file name comes from the assembly file name with a .chm extension.
                    // For example, "C:\App\Acc.dll" gives "Acc.chm", which is then passed through
                    // the localized file-name lookup.
                    string sKeyWord = System.IO.Path.ChangeExtension(
                        System.IO.Path.GetFileName(typeof(Localizer).Assembly.Location),
                        ".chm");
                    helpProvider.HelpNamespace = DBC.MiscFunc.GetLocalizedFileName(sKeyWord);
                }
                return helpProvider;
            }
        }

        static HelpProvider helpProvider = null;

        public static void EnableHelpFor(Control ctrl, HelpNavigator navigator, string keyword)
        {
            HelpProvider.SetShowHelp(ctrl, true);
            HelpProvider.SetHelpNavigator(ctrl, navigator);
            HelpProvider.SetHelpKeyword(ctrl, keyword);
        }

        public static bool ShowHelp(Control ctrl)
        {
            try
            {
                Help.ShowHelp(ctrl, HelpProvider.HelpNamespace, HelpProvider.GetHelpNavigator(ctrl),
                    HelpProvider.GetHelpKeyword(ctrl));
                return true;
            }
            catch(Exception ex)
            {
                // Any failure to open help is reported to the user against the active form rather
                // than thrown, and the caller gets false.
                DBC.MiscFunc.ShowError(Form.ActiveForm, ex.Message, false);
            };
            return false;
        }
    }
}
