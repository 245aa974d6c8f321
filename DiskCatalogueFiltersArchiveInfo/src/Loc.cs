/*
 * Serves localized strings from the "strings" resource set embedded in this assembly, and context
 * help from a .chm file named after the assembly. The HelpProvider is created on first use, with
 * its help file resolved through MiscFunc.GetLocalizedFileName. EnableHelpFor stores a navigator
 * and keyword per control, and ShowHelp later opens help with those stored values.
 */
using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.ArchiveInfo
{
	#region Class Loc
	internal class Loc
	{
		#region Class variables
		static private ResourceManager res = new ResourceManager("DiskCatalogue.Filters.ArchiveInfo.strings", 
			typeof(Loc).Assembly);
		static private HelpProvider helpProvider = null;
		#endregion

		#region Constructors / Destructor
		private Loc () {}
		#endregion

		static public string GetString(string name)
		{
			return res.GetString(name);
		}
		#region HelpProvider methods
		static public HelpProvider HelpProvider
		{
			get
			{
				if (helpProvider == null)
				{
					string locFile;

					helpProvider = new System.Windows.Forms.HelpProvider();
					// Example: an assembly at C:\app\Filters.dll yields "Filters.chm"; only the
					// file name is kept, and the localized path comes from GetLocalizedFileName.
					locFile = Path.GetFileName(Path.ChangeExtension(typeof(Loc).Assembly.Location, ".chm"));
					helpProvider.HelpNamespace = MiscFunc.GetLocalizedFileName(locFile);
				}
				return helpProvider;
			}
		}
		static public void EnableHelpFor(Control ctrl, HelpNavigator navigator, string keyword)
		{
			HelpProvider.SetShowHelp(ctrl, true);
			HelpProvider.SetHelpNavigator(ctrl, navigator);
			HelpProvider.SetHelpKeyword(ctrl, keyword);
		}
		/// <summary>
		/// Any exception from opening help is shown through MiscFunc.ShowError over the active form
		/// and turned into a false return.
		/// </summary>
		static public bool ShowHelp(Control ctrl)
		{
			try
			{
				Help.ShowHelp(ctrl, HelpProvider.HelpNamespace, HelpProvider.GetHelpNavigator(ctrl), HelpProvider.GetHelpKeyword(ctrl));
				return true;
			}
			catch(Exception ex)
			{
				MiscFunc.ShowError(Form.ActiveForm, ex.Message, false);
				return false;
			}
		}
		#endregion
	}
	#endregion
}
