using System;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.FolderInfo
{
	/// <summary>
	/// Provides localization string values and help
	/// </summary>
	public class Loc
	{
		static private ResourceManager res = new ResourceManager( "DiskCatalogue.Filters.FolderInfo.strings", typeof( Loc).Assembly);

		/// <summary>
		/// Constructor
		/// </summary>
		private Loc()
		{
		}

		/// <summary>
		/// Get localized string value
		/// </summary>
		/// <param name="name">String name</param>
		/// <returns>Localized language string</returns>
		public static string GetString( string name)
		{
			return res.GetString( name);
		}

		static private HelpProvider helpProvider = null;

		public static HelpProvider HelpProvider
		{
			get
			{
				// The provider is created once and shared by every control given help.
				if ( helpProvider == null)
				{
					helpProvider = new HelpProvider();
					// The help file takes the assembly's name with a .chm extension; only the file
					// name is passed on for localisation.
					string fileName = Path.GetFileName( Path.ChangeExtension( typeof(Loc).Assembly.Location, ".chm"));
					helpProvider.HelpNamespace = MiscFunc.GetLocalizedFileName( fileName);
				}
				return helpProvider;
			}
		}

		/// <summary>
		/// Define help context for the control
		/// </summary>
		/// <param name="ctrl">Control</param>
		/// <param name="navigator">Help navigator</param>
		/// <param name="keyword">Context to navigate</param>
		public static void EnableHelpFor( Control ctrl, HelpNavigator navigator, string keyword)
		{
			HelpProvider.SetShowHelp( ctrl, true);
			HelpProvider.SetHelpNavigator( ctrl, navigator);
			HelpProvider.SetHelpKeyword( ctrl, keyword);
		}

		/// <summary>
		/// Show help for the control
		/// </summary>
		/// <param name="ctrl"></param>
		/// <returns>True - help shown</returns>
		public static bool ShowHelp( Control ctrl)
		{
			try
			{
				Help.ShowHelp( ctrl, HelpProvider.HelpNamespace, HelpProvider.GetHelpNavigator( ctrl), HelpProvider.GetHelpKeyword( ctrl));
				return true;
			}
			catch ( Exception exc)
			{
				MiscFunc.ShowError( Form.ActiveForm, exc.Message, false);
				return false;
			}
		}
	}
}
