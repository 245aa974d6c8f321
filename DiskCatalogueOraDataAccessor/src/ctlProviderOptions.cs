/*
 * Options page for the Oracle providers that edits the command and connection timeouts stored as
 * static fields on BaseOraDataAccessor. The constructor fills the spinners from those fields,
 * AcceptChanges stores them, and IsModified compares the two.
 */
using System;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue.OraDataAccessor
{
	/// <summary>
	/// Options page of the Oracle providers: the command and connection timeouts that
	/// GetConfigString/SetConfigString keep.
	/// </summary>
	public partial class ctlProviderOptions : UserControl, IOptionsControl
	{
		public ctlProviderOptions()
		{
			InitializeComponent();
			RejectChanges();
		}

		#region IOptionsControl Members
		public bool AcceptChanges()
		{
			BaseOraDataAccessor.commandTimeout		=	(int)numCommandTimeout.Value;
			BaseOraDataAccessor.connectionTimeout	=	(int)numConnectionTimeout.Value;
			return true;
		}

		public void RejectChanges()
		{
			// The clamp keeps Value inside 30–3600 and 15–600, since setting a NumericUpDown
			// outside its range throws; a stored connection timeout of 5 appears as 15.
			numCommandTimeout.Value		=	Math.Max(numCommandTimeout.Minimum, Math.Min(numCommandTimeout.Maximum, BaseOraDataAccessor.commandTimeout));
			numConnectionTimeout.Value	=	Math.Max(numConnectionTimeout.Minimum, Math.Min(numConnectionTimeout.Maximum, BaseOraDataAccessor.connectionTimeout));
		}

		public bool IsModified
		{
			get
			{
				// The int fields convert implicitly to decimal, so no cast is needed for this
				// comparison.
				return numCommandTimeout.Value != BaseOraDataAccessor.commandTimeout
					|| numConnectionTimeout.Value != BaseOraDataAccessor.connectionTimeout;
			}
		}

		public bool IsValid { get { return true; } }

		public void ShowValidationError() {}

		public bool IsHelpAvailable { get { return false; } }

		public bool ShowHelp() { return false; }
		#endregion
	}
}
