using System;
using System.Windows.Forms;
using DiskCatalogue.Common;
using System.Reflection;
using System.Resources;
using System.IO;
using System.Web;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	/// <summary>
	/// Localization services.
	/// </summary>
	public class Loc
	{
		// - private to avoid instantiation

		/// <summary>
		/// - private to avoid instantiation.
		/// </summary>
		private Loc () {}


		/// <summary>
		/// Strings come from the resource named strings embedded in this assembly.
		/// </summary>
		private static System.Resources.ResourceManager res = new ResourceManager
			(
			"DiskCatalogue.Filters.MP3FreeDBInfo.strings",
			typeof(Loc).Assembly
			);


		/// <summary>
		/// Main function to get localized strings in the application.
		/// </summary>
		/// <param name="name">Name of string entry in the Resources collection</param>
		/// <returns>Found localized string, or null if the entry is not found</returns>
		public static string GetString(string name)
		{
			// Returns null when the entry is not found.
			return res.GetString (name);
		}

		private static HelpProvider helpProvider = null;

		/// <summary>
		/// Returns help provider for the application.
		/// </summary>
		public static HelpProvider HelpProvider
		{
			get
			{
				// Created once on first use; the help file has the assembly's name with a .chm
				// extension.
				if (helpProvider == null)
				{
					helpProvider = new HelpProvider ();

					string hlpFile = Path.GetFileName (Path.ChangeExtension (
						typeof(Loc).Assembly.Location, 
						".chm"));
					helpProvider.HelpNamespace = MiscFunc.GetLocalizedFileName (hlpFile);
				}
			
				return helpProvider;
			}
		}

		/// <summary>
		/// Enable to use Help Provider for the given control with given HelpNavigator and help keyword.
		/// </summary>
		/// <param name="ctrl">Control to enable Help Provider for.</param>
		/// <param name="navigator">Type of help navigator.</param>
		/// <param name="keyword">String keyword passed to HTML Help Viewer.</param>
		public static void EnableHelpFor (Control ctrl, HelpNavigator navigator, string keyword)
		{
			HelpProvider.SetShowHelp (ctrl, true);
			HelpProvider.SetHelpNavigator (ctrl, navigator);
			HelpProvider.SetHelpKeyword (ctrl, keyword);
		}

		/// <summary>
		/// Shows help for the given control.
		/// </summary>
		public static bool ShowHelp (Control ctrl)
		{
			try
			{
				// Any failure opening help is shown to the user and reported as false instead of
				// thrown.
				Help.ShowHelp (ctrl, HelpProvider.HelpNamespace, 
					HelpProvider.GetHelpNavigator (ctrl), HelpProvider.GetHelpKeyword (ctrl));
				return true;
			}
			catch (Exception ex)
			{
				MiscFunc.ShowError (System.Windows.Forms.Form.ActiveForm, ex.Message, false);
				return false;
			}
		}
	}
}
