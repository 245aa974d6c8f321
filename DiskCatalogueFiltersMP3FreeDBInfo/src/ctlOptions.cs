/*
 * Edits the three frame values used to build a table of contents from MP3 files, plus the FreeDB
 * and proxy settings entered in a separate dialog, all held in the shared FilterConfig.Cfg. The
 * numeric boxes are loaded from that object on construction and by RejectChanges, and written back
 * by AcceptChanges. Dialog values are copied only when the dialog was closed with OK since the
 * last RejectChanges.
 */
using System;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	/// <summary>
	/// Options page: the frame offsets used to build a disc's table of contents from MP3 files,
	/// and the FreeDB settings dialog.
	/// </summary>
	public partial class ctlOptions : UserControl, IOptionsControl
	{
		/// <summary>
		/// Created on the first click of the settings button and reused after that, so a second
		/// opening shows what was entered before. RejectChanges disposes it and sets it back to
		/// null.
		/// </summary>
		private frmFreeDBConfig dlgConfig = null;
		/// <summary>
		/// Becomes true only after the dialog returns OK, so dlgConfig always exists while it is
		/// true. AcceptChanges and IsModified read the dialog only then.
		/// </summary>
		private bool configAccepted = false;

		public ctlOptions()
		{
			InitializeComponent();
			RejectChanges();
		}

		private void btnFreeDBSettings_Click(object sender, EventArgs e)
		{
			if (dlgConfig == null)
			{
				dlgConfig = new frmFreeDBConfig();
				dlgConfig.SetValuesFromConfig();
			}
			// Cancel leaves the flag as it was, so values accepted at an earlier opening still
			// count.
			if (dlgConfig.ShowDialog(this) == DialogResult.OK)
				configAccepted = true;
		}

		private void ctlOptions_Load(object sender, EventArgs e)
		{
			Loc.EnableHelpFor(this, HelpNavigator.Topic, "PluginOptions.htm");
		}

		#region IOptionsControl Members

		public bool AcceptChanges()
		{
			FilterConfig cfg = FilterConfig.Cfg;
			cfg.firstTrackOffsetFrames = (int)numFirstOffset.Value;
			cfg.framesBetweenTracks = (int)numBetween.Value;
			cfg.framesTrackCorrection = (int)numCorrection.Value;
			if (configAccepted)
			{
				cfg.freeDBSite = dlgConfig.FreeDBSite;
				cfg.freeDBTimeout = dlgConfig.Timeout;
				cfg.freeDBUserEmail = dlgConfig.UserEmail;
				cfg.proxyRequiresAuth = dlgConfig.ProxyRequiresAuthencication;
				cfg.proxyUserName = dlgConfig.ProxyUser;
				cfg.proxyPassword = dlgConfig.ProxyPassword;
				cfg.localFreeDBEnabled = dlgConfig.EnableLocalFreeDB;
				cfg.localFreeDbFolder = dlgConfig.LocalFreeDBPath;
			}
			return true;
		}

		public bool IsModified
		{
			get
			{
				FilterConfig cfg = FilterConfig.Cfg;
				return (int)numFirstOffset.Value != cfg.firstTrackOffsetFrames ||
					(int)numBetween.Value != cfg.framesBetweenTracks ||
					(int)numCorrection.Value != cfg.framesTrackCorrection ||
					(configAccepted && dlgConfig.IsModified);
			}
		}

		public void RejectChanges()
		{
			numFirstOffset.Value = FilterConfig.Cfg.firstTrackOffsetFrames;
			numBetween.Value = FilterConfig.Cfg.framesBetweenTracks;
			numCorrection.Value = FilterConfig.Cfg.framesTrackCorrection;
			configAccepted = false;
			if (dlgConfig != null)
			{
				dlgConfig.Dispose();
				dlgConfig = null;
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
			get { return (Loc.HelpProvider.GetHelpKeyword(this) != null); }
		}

		public bool ShowHelp()
		{
			return IsHelpAvailable && Loc.ShowHelp(this);
		}

		#endregion
	}
}
