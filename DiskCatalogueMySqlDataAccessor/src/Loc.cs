/*
 * Provides static helpers for localized strings and context-sensitive help. GetString reads from
 * resources loaded from this assembly, while the help provider is created on first access and
 * pointed at a localized .chm file named after the assembly. EnableHelpFor stores per-control help
 * settings on that provider, and ShowHelp later reads them back to open help.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using DiskCatalogue.Common;


namespace DiskCatalogue.MySqlDataAccessor
{
    /////////////////////////////////////////////////////////////////////////////
    // Loc: shortcuts to functions used when loading localized strings
    public class Loc
    {
        // disable construction
        private Loc()
        {}
        // load a localized string
        public static string GetString(string name)
        {
            return res.GetString(name);
        }
        // static helper provider
        public static HelpProvider HelpProvider
        {
            get
            {
                if (helpProvider == null)
                {
                    helpProvider = new HelpProvider();
                    // For an assembly at dir\Name.dll this yields dir\Name.chm, and the next line
                    // keeps only Name.chm so MiscFunc can resolve the localized path.
                    string localName = Path.ChangeExtension(typeof(Loc).Assembly.Location, ".chm");
                    localName = Path.GetFileName(localName);
                    helpProvider.HelpNamespace = MiscFunc.GetLocalizedFileName(localName);
                }
                return helpProvider;
            }
        }
        // enable context-sensitive help on a control
        public static void EnableHelpFor(Control ctrl, HelpNavigator navigator, string keyword)
        {
            HelpProvider.SetShowHelp(ctrl, true);
            HelpProvider.SetHelpNavigator(ctrl, navigator);
            HelpProvider.SetHelpKeyword(ctrl, keyword);
        }
        // display context-sensitive help on a control
        public static bool ShowHelp(Control ctrl)
        {
            try
            {
                // Uses the navigator and keyword stored by EnableHelpFor for this control.
                Help.ShowHelp(ctrl, HelpProvider.HelpNamespace, HelpProvider.GetHelpNavigator(ctrl), HelpProvider.GetHelpKeyword(ctrl));
                return true;
            }
            catch (Exception ex)
            {
                // Failures are reported in a message over the active form and turned into a false
                // return instead of propagating.
                MiscFunc.ShowError(Form.ActiveForm, ex.Message, false);
                return false;
            }
        }

        private static ResourceManager res = new ResourceManager("DiskCatalogue.MySqlDataAccessor.strings", typeof(Loc).Assembly);
        private static HelpProvider helpProvider = null;
    }
}
