using System;
using System.Windows.Forms;
using DiskCatalogue.Common;
using DiskCatalogue.Filters.MP3FreeDBInfo;

namespace DiskCatalogue.Filters.AudioCDInfo
{
	/// <summary>
	/// Options page over the plug-in's settings: drive readers, renaming, FreeDB server and local folder.
	/// </summary>
	public partial class ctlOptions : UserControl, IOptionsControl
	{
		public ctlOptions()
		{
			InitializeComponent();
			RejectChanges();
		}

		private FreeDBComms.SiteEntry Site
		{
			get { return FreeDBComms.SiteEntry.FromString(edtSite.Text.Trim(), 6); }
		}

		#region IOptionsControl Members

		public bool AcceptChanges()
		{
			if (!IsValid)
				return false;
			FilterConfig.Cfg.ConfigString = OptionsString;
			return true;
		}

		/// <summary>
		/// The page's values in the configuration string form.
		/// </summary>
		private string OptionsString
		{
			get
			{
				return String.Format("cdinfoAspiEnabled={0}\r\ncdinfoSptiEnabled={1}\r\ncdinfoIoctlEnabled={2}\r\ncdinfoMciEnabled={3}\r\n" +
					"cdtextAspiEnabled={4}\r\ncdtextSptiEnabled={5}\r\ncdtextIoctlEnabled={6}\r\nrenameDiskLabel={7}\r\nrenameFileNames={8}\r\n" +
					"freeDBSite={9}\r\nfreeDBTimeout={10}\r\nfreeDBUserEmail={11}\r\nproxyRequiresAuth={12}\r\nproxyUserName={13}\r\n" +
					"proxyPassword={14}\r\nlocalFreeDbFolder={15}\r\nlocalFreeDBEnabled={16}\r\n",
					chkTocAspi.Checked, chkTocSpti.Checked, chkTocIoctl.Checked, chkTocMci.Checked,
					chkTextAspi.Checked, chkTextSpti.Checked, chkTextIoctl.Checked, chkRenameLabel.Checked, chkRenameFiles.Checked,
					edtSite.Text.Trim(), (int)numTimeout.Value, edtEmail.Text.Trim(), chkProxyAuth.Checked, edtProxyUser.Text.Trim(),
					edtProxyPwd.Text.Trim(), edtLocalFolder.Text, chkLocal.Checked);
			}
		}

		public bool IsModified
		{
			get { return OptionsString != FilterConfig.Cfg.ConfigString; }
		}

		public void RejectChanges()
		{
			FilterConfig cfg = FilterConfig.Cfg;
			chkTocAspi.Checked = cfg.cdinfoAspiEnabled;
			chkTocSpti.Checked = cfg.cdinfoSptiEnabled;
			chkTocIoctl.Checked = cfg.cdinfoIoctlEnabled;
			chkTocMci.Checked = cfg.cdinfoMciEnabled;
			chkTextAspi.Checked = cfg.cdtextAspiEnabled;
			chkTextSpti.Checked = cfg.cdtextSptiEnabled;
			chkTextIoctl.Checked = cfg.cdtextIoctlEnabled;
			chkRenameLabel.Checked = cfg.renameDiskLabel;
			chkRenameFiles.Checked = cfg.renameFileNames;
			edtSite.Text = cfg.freeDBSite.ToString();
			numTimeout.Value = Math.Max(numTimeout.Minimum, Math.Min(numTimeout.Maximum, cfg.freeDBTimeout));
			edtEmail.Text = cfg.freeDBUserEmail;
			chkProxyAuth.Checked = cfg.proxyRequiresAuth;
			edtProxyUser.Text = cfg.proxyUserName;
			edtProxyPwd.Text = cfg.proxyPassword;
			chkLocal.Checked = cfg.localFreeDBEnabled;
			edtLocalFolder.Text = cfg.localFreeDbFolder;
		}

		public bool IsValid
		{
			get { return Site != null; }
		}

		public void ShowValidationError()
		{
			MiscFunc.ShowError(this, Loc.GetString("ctlOptions.ErrInvalidSite"), false);
		}

		public bool IsHelpAvailable
		{
			get { return false; }
		}

		public bool ShowHelp()
		{
			return false;
		}

		#endregion
	}
}
