/*
 * Gives static access to this assembly's string resources and to one shared HelpProvider, created
 * on first use, whose help file is named after the assembly with a .chm extension and resolved by
 * MiscFunc.GetLocalizedFileName. EnableHelpFor stores a control's navigator and keyword on that
 * provider so that ShowHelp can read them back. ShowHelp reports any failure in an error box and
 * returns false instead of throwing.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.UserDefinedInfo
{
	/// <summary>
	/// Localizer
	/// </summary>
	public class Loc
	{
		static private ResourceManager res = new ResourceManager("DiskCatalogue.Filters.UserDefinedInfo.strings", typeof(Loc).Assembly);
		static private HelpProvider helpProvider = null;
		private Loc()
		{
		}

		static public string GetString(string name)
		{
			return res.GetString(name);
		}


		static public HelpProvider HelpProvider
		{
			get
			{
				if(helpProvider == null)
				{
					helpProvider = new HelpProvider();
					// An assembly named Foo.dll gives "Foo.chm". The folder part is dropped before
					// the name is localized.
					string helpFile = Path.GetFileName(Path.ChangeExtension(typeof(Loc).Assembly.Location,".chm"));
					helpProvider.HelpNamespace = MiscFunc.GetLocalizedFileName(helpFile);
				}
				return helpProvider;
			}
		}

		static public void EnableHelpFor(Control ctrl, HelpNavigator navigator, string keyword)
		{
			HelpProvider.SetShowHelp(ctrl,true);
			HelpProvider.SetHelpNavigator(ctrl,navigator);
			HelpProvider.SetHelpKeyword(ctrl,keyword);
		}
		static public bool ShowHelp(Control ctrl)
		{
			try
			{
				Help.ShowHelp(ctrl,HelpProvider.HelpNamespace,
					HelpProvider.GetHelpNavigator(ctrl),
					HelpProvider.GetHelpKeyword(ctrl));
				return true;
			}
			catch(Exception ex)
			{
				MiscFunc.ShowError(Form.ActiveForm,ex.Message,false);
				return false;
			}
		}
	}
}
