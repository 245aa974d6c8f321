using System;
using System.IO;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.UserDefinedInfo
{
	/// <summary>
	/// Options page of this plug-in: the folder for the temporary files that opening a record
	/// writes.
	/// </summary>
	public partial class ctlOptions : UserControl, IOptionsControl
	{
		public ctlOptions()
		{
			InitializeComponent();
			RejectChanges();
		}

		public bool AcceptChanges()
		{
			FilterConfig.Cfg.TempFolder = edtTempFolder.Text;
			return true;
		}

		public void RejectChanges()
		{
			edtTempFolder.Text = FilterConfig.Cfg.TempFolder;
		}

		public bool IsModified
		{
			get { return edtTempFolder.Text.Trim() != FilterConfig.Cfg.TempFolder; }
		}

		/// <summary>
		/// An empty folder (the system's temporary folder) or an existing one.
		/// </summary>
		public bool IsValid
		{
			get { return edtTempFolder.Text.Trim().Length == 0 || Directory.Exists(edtTempFolder.Text.Trim()); }
		}

		public void ShowValidationError()
		{
			edtTempFolder.Focus();
			MiscFunc.ShowError(TopLevelControl, String.Format(Loc.GetString("ctlOptions.errNoFolder"), edtTempFolder.Text.Trim()), false);
		}

		public bool IsHelpAvailable
		{
			get { return true; }
		}

		public bool ShowHelp()
		{
			return Loc.ShowHelp(this);
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				dlg.SelectedPath = edtTempFolder.Text.Trim();
				if (dlg.ShowDialog(this) == DialogResult.OK)
					edtTempFolder.Text = dlg.SelectedPath;
			}
		}

		private void ctlOptions_Load(object sender, EventArgs e)
		{
			Loc.EnableHelpFor(this, HelpNavigator.Topic, "PluginOptions.htm");
		}
	}
}
