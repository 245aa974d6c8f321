/*
 * Supplies the image-info filter's localized strings from its embedded strings resource, and one
 * shared help provider, built on first use, that points at a localized .chm named after the
 * assembly. EnableHelpFor tags a control with a help topic on that provider. ShowHelp opens that
 * topic, or shows the error and returns false.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using DiskCatalogue.Common;


namespace DiskCatalogue.Filters.ImageInfo {

	public class Loc {

		private Loc() {}

		static private ResourceManager res = new ResourceManager("DiskCatalogue.Filters.ImageInfo.strings", typeof(Loc).Assembly);

		static public string GetString(string name) {
			return res.GetString(name);
		}

		static private HelpProvider helpProvider = null;

		static public HelpProvider HelpProvider {
			get {
				if (helpProvider == null) {
					helpProvider = new HelpProvider();
					// Only the file name is kept, so an assembly Filter.dll in any folder gives
					// Filter.chm before localization.
					string fileName = Path.GetFileName(Path.ChangeExtension(typeof(Loc).Assembly.Location, ".chm"));
					helpProvider.HelpNamespace = MiscFunc.GetLocalizedFileName(fileName);
				}
				return helpProvider;
			}
		}

		static public void EnableHelpFor(Control ctrl, HelpNavigator navigator, string keyword) {
			HelpProvider.SetShowHelp(ctrl, true);
			HelpProvider.SetHelpNavigator(ctrl, navigator);
			HelpProvider.SetHelpKeyword(ctrl, keyword);
		}

		static public bool ShowHelp(Control ctrl) {
			try {
				Help.ShowHelp(ctrl, HelpProvider.HelpNamespace, HelpProvider.GetHelpNavigator(ctrl), HelpProvider.GetHelpKeyword(ctrl));
				return true;
			}
			catch (Exception ex) {
				MiscFunc.ShowError(Form.ActiveForm, ex.Message, false);
				return false;
			}
		}

	}

}
