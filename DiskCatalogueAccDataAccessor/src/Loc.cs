/*
 * Supplies this assembly's localized strings from its embedded resource table and one shared help
 * provider, pointed at a compiled help file named after the assembly, used to attach and open
 * context help on controls.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue.AccDataAccessor {
    public class Loc {
        private Loc() {
        }

        private static ResourceManager res = new ResourceManager("DiskCatalogue.AccDataAccessor.strings", typeof(Loc).Assembly);

        public static string GetString(string name) { return res.GetString(name); }

        private static HelpProvider helpProvider = null;
        public static HelpProvider HelpProvider {
            get {
                // The provider is created on first access and then reused by every later call.
                if (helpProvider == null) {
                    helpProvider = new HelpProvider();
                    // For an assembly at C:\app\Foo.dll this yields Foo.chm, keeping only the file
                    // name and dropping the folder.
                    string fileName = Path.GetFileName(Path.ChangeExtension(typeof(Loc).Assembly.Location, ".chm"));
                    helpProvider.HelpNamespace = MiscFunc.GetLocalizedFileName(fileName);
                }
                return helpProvider;
            }
        }
        public static void EnableHelpFor(Control ctrl, HelpNavigator navigator, string keyword) {
            HelpProvider.SetShowHelp(ctrl, true);
            HelpProvider.SetHelpNavigator(ctrl, navigator);
            HelpProvider.SetHelpKeyword(ctrl, keyword);
        }
        public static bool ShowHelp(Control ctrl) {
            try {
                Help.ShowHelp(ctrl, HelpProvider.HelpNamespace, HelpProvider.GetHelpNavigator(ctrl), HelpProvider.GetHelpKeyword(ctrl));
                return true;
            }
            catch (Exception exc) {
                MiscFunc.ShowError(Form.ActiveForm, exc.Message, false);
                return false;
            }
        }
    }
}
