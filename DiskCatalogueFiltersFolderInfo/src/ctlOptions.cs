using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.FolderInfo
{
	/// <summary>
	/// Options page of the plug-in: the description file names (one a line), the byte limit and
	/// the display font of FilterConfig.Cfg.
	/// </summary>
	public partial class ctlOptions : UserControl, IOptionsControl
	{
		private Font font;

		public ctlOptions()
		{
			InitializeComponent();
			SetInitialValues();
			Loc.EnableHelpFor( this, HelpNavigator.Topic, "PluginOptions.htm");
		}

		private void SetInitialValues()
		{
			edtNames.Lines = (string[])FilterConfig.Cfg.NamesList.ToArray( typeof( string));
			chkEnableLimit.Checked = FilterConfig.Cfg.EnableLimit;
			spnMaxBytes.Enabled = chkEnableLimit.Checked;
			spnMaxBytes.Value = Math.Min( FilterConfig.Cfg.MaxBytes, (int)spnMaxBytes.Maximum);
			SetFont( FilterConfig.Cfg.Font);
		}

		private void SetFont( Font value)
		{
			font = value;
			edtFont.Text = string.Format( "{0}, {1}pt", font.Name, font.SizeInPoints);
		}

		private ArrayList Names
		{
			get
			{
				ArrayList names = new ArrayList();
				foreach ( string line in edtNames.Lines)
				{
					if ( line.Trim().Length > 0)
						names.Add( line.Trim());
				}
				return names;
			}
		}

		#region IOptionsControl Members
		public bool AcceptChanges()
		{
			FilterConfig.Cfg.NamesList = Names;
			FilterConfig.Cfg.EnableLimit = chkEnableLimit.Checked;
			FilterConfig.Cfg.MaxBytes = (int)spnMaxBytes.Value;
			FilterConfig.Cfg.Font = font;
			return true;
		}

		public void RejectChanges()
		{
			SetInitialValues();
		}

		public bool IsModified
		{
			get
			{
				return !MiscFunc.AreListsEqual( Names, FilterConfig.Cfg.NamesList) || chkEnableLimit.Checked != FilterConfig.Cfg.EnableLimit ||
					(int)spnMaxBytes.Value != FilterConfig.Cfg.MaxBytes || !font.Equals( FilterConfig.Cfg.Font);
			}
		}

		public bool IsValid
		{
			get { return true; }
		}

		public void ShowValidationError()
		{
		}

		public bool IsHelpAvailable
		{
			get { return Loc.HelpProvider.GetHelpKeyword( this) != null; }
		}

		public bool ShowHelp()
		{
			return IsHelpAvailable && Loc.ShowHelp( this);
		}
		#endregion

		private void chkEnableLimit_CheckedChanged( object sender, EventArgs e)
		{
			spnMaxBytes.Enabled = chkEnableLimit.Checked;
		}

		private void btnFont_Click( object sender, EventArgs e)
		{
			using ( FontDialog dlg = new FontDialog())
			{
				dlg.Font = font;
				if ( dlg.ShowDialog( this) == DialogResult.OK)
					SetFont( dlg.Font);
			}
		}

		private void btnResetDefaults_Click( object sender, EventArgs e)
		{
			FilterConfig.Cfg.ResetDefaults();
			SetInitialValues();
		}
	}
}
