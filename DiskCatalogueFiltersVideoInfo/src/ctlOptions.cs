/*
 * Shows the video filter's settings on an options page and copies them between the controls and
 * the shared FilterConfig.Cfg object. On Load, the two extension-list editors are docked into
 * their panels and every control is filled from the config. Reset defaults and RejectChanges
 * refill the controls the same way. AcceptChanges writes the values back, and IsModified compares
 * each control with its config field; both do nothing until the first fill has run.
 */
using System;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Options page of the filter: the AVI and MPEG extension lists and the MPEG and DVD switches
	/// of FilterConfig.Cfg, written back only by AcceptChanges or Reset defaults.
	/// </summary>
	public partial class ctlOptions : UserControl, IOptionsControl
	{
		/// <summary>
		/// The two editors are created here but are added to pnlAviExt and pnlMpegExt only when the
		/// page loads.
		/// </summary>
		private Controls.ctlExtensionList aviExt = new Controls.ctlExtensionList();
		private Controls.ctlExtensionList mpegExt = new Controls.ctlExtensionList();
		/// <summary>Set once Load has filled the controls, so AcceptChanges never writes designer defaults.</summary>
		private bool isInitialized = false;

		public ctlOptions()
		{
			InitializeComponent();
		}

		private void SetInitialValues()
		{
			aviExt.ExtensionList = FilterConfig.Cfg.AviExtList;
			mpegExt.ExtensionList = FilterConfig.Cfg.MpegExtList;
			chkParseWholeMpegFile.Checked = FilterConfig.Cfg.ParseWholeMpegFile;
			// Clamps the stored value to the spinner's Maximum of 100000, because setting a
			// NumericUpDown Value above Maximum throws; for example, a stored 250000 is shown as
			// 100000.
			numParseWholeMpegMinSize.Value = Math.Min(numParseWholeMpegMinSize.Maximum, FilterConfig.Cfg.ParseWholeMpegMinSize);
			chkDisplayIfoMenuInfo.Checked = FilterConfig.Cfg.DisplayIfoMenuInfo;
			chkDisplayAllDVDSegments.Checked = FilterConfig.Cfg.DisplayAllDVDSegments;
			numDVDSegmentMinSize.Value = Math.Min(numDVDSegmentMinSize.Maximum, FilterConfig.Cfg.DisplayDVDSegmentMinSize);
			// Called directly because setting Checked raises CheckedChanged only when the value
			// actually changes, so an unchanged checkbox would otherwise leave the enabled state
			// stale.
			UpdateEnabled(null, EventArgs.Empty);
			isInitialized = true;
		}

		private void UpdateEnabled(object sender, EventArgs e)
		{
			// Each minimum-size spinner is enabled only while its checkbox is cleared.
			numParseWholeMpegMinSize.Enabled = !chkParseWholeMpegFile.Checked;
			numDVDSegmentMinSize.Enabled = !chkDisplayAllDVDSegments.Checked;
		}

		private void ctlOptions_Load(object sender, EventArgs e)
		{
			Loc.EnableHelpFor(this, HelpNavigator.Topic, "PluginOptions.htm");
			pnlAviExt.Controls.Add(aviExt);
			aviExt.Dock = DockStyle.Fill;
			pnlMpegExt.Controls.Add(mpegExt);
			mpegExt.Dock = DockStyle.Fill;
			// Runs after the editors are placed, so they receive their lists while already docked.
			SetInitialValues();
		}

		private void btnResetDefaults_Click(object sender, EventArgs e)
		{
			FilterConfig.Cfg.ResetDefaults();
			// Refilling after the reset makes the controls equal the config, so IsModified reads
			// false right afterwards.
			SetInitialValues();
		}

		#region IOptionsControl Members

		public bool AcceptChanges()
		{
			if (isInitialized)
			{
				// A new ArrayList is built, so the config does not hold the editor's own list
				// instance.
				FilterConfig.Cfg.AviExtList = new System.Collections.ArrayList(aviExt.ExtensionList);
				FilterConfig.Cfg.MpegExtList = new System.Collections.ArrayList(mpegExt.ExtensionList);
				FilterConfig.Cfg.ParseWholeMpegFile = chkParseWholeMpegFile.Checked;
				FilterConfig.Cfg.ParseWholeMpegMinSize = (long)numParseWholeMpegMinSize.Value;
				FilterConfig.Cfg.DisplayIfoMenuInfo = chkDisplayIfoMenuInfo.Checked;
				FilterConfig.Cfg.DisplayAllDVDSegments = chkDisplayAllDVDSegments.Checked;
				FilterConfig.Cfg.DisplayDVDSegmentMinSize = (int)numDVDSegmentMinSize.Value;
			}
			// Reports success even when nothing was written because the page never loaded.
			return true;
		}

		public bool IsModified
		{
			get
			{
				// Uses the same casts as AcceptChanges, so a page that has just been accepted
				// compares equal field by field.
				return isInitialized && (!MiscFunc.AreListsEqual(aviExt.ExtensionList, FilterConfig.Cfg.AviExtList)
					|| !MiscFunc.AreListsEqual(mpegExt.ExtensionList, FilterConfig.Cfg.MpegExtList)
					|| chkParseWholeMpegFile.Checked != FilterConfig.Cfg.ParseWholeMpegFile
					|| (long)numParseWholeMpegMinSize.Value != FilterConfig.Cfg.ParseWholeMpegMinSize
					|| chkDisplayIfoMenuInfo.Checked != FilterConfig.Cfg.DisplayIfoMenuInfo
					|| chkDisplayAllDVDSegments.Checked != FilterConfig.Cfg.DisplayAllDVDSegments
					|| (int)numDVDSegmentMinSize.Value != FilterConfig.Cfg.DisplayDVDSegmentMinSize);
			}
		}

		public void RejectChanges()
		{
			SetInitialValues();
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
			get { return Loc.HelpProvider.GetHelpKeyword(this) != null; }
		}

		public bool ShowHelp()
		{
			// Help is attempted only when a help keyword was registered for this control on Load.
			return IsHelpAvailable && Loc.ShowHelp(this);
		}

		#endregion
	}
}
