/*
 * Supplies localized strings from this assembly's "strings" resources, plus one lazily created
 * shared HelpProvider whose help file is the .chm named after this assembly and resolved through
 * MiscFunc.GetLocalizedFileName. EnableHelpFor records a control's navigator and keyword on that
 * provider. ShowHelp later reads them back to open help, shows any exception in an error box and
 * returns false.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Reflection;
using DiskCatalogue.Common;

namespace DiskCatalogue.SqlDataAccessor
{
	public class Loc
	{
		// This ResourceManager uses the satellite DLLs emitted by this C# project
		static private ResourceManager res = new ResourceManager("DiskCatalogue.SqlDataAccessor.strings", typeof(Loc).Assembly);
		private Loc() {}
		public static string GetString(string name) { return res.GetString(name); }

		private static HelpProvider helpProvider = null;
		public static HelpProvider HelpProvider
		{
			get
			{
				if (helpProvider == null)
				{
					helpProvider = new HelpProvider();
					// The assembly path with its extension swapped, reduced to its file name, so
					// C:\App\X.dll yields "X.chm" with no directory.
					string helpFile = System.IO.Path.GetFileName(System.IO.Path.ChangeExtension(typeof(Loc).Assembly.Location, ".chm"));
					helpProvider.HelpNamespace = MiscFunc.GetLocalizedFileName(helpFile);
				}
				return helpProvider;
			}
		}
		public static void EnableHelpFor(Control ctrl, HelpNavigator navigator, string keyword)
		{
			Loc.HelpProvider.SetShowHelp(ctrl, true);
			Loc.HelpProvider.SetHelpNavigator(ctrl, navigator);
			Loc.HelpProvider.SetHelpKeyword(ctrl, keyword);
		}
		public static bool ShowHelp(Control ctrl)
		{
			try
			{
				Help.ShowHelp(ctrl, HelpProvider.HelpNamespace, Loc.HelpProvider.GetHelpNavigator(ctrl), Loc.HelpProvider.GetHelpKeyword(ctrl));
				return true;
			}
			catch (Exception ee)
			{
				MiscFunc.ShowError(Form.ActiveForm, ee.Message, false);
				return false;
			}
		}
	}
}
