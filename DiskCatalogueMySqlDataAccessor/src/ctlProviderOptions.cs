/*
 * Options page for the MySQL provider that edits two timeouts held in static fields of
 * MySqlDataAccessor, so every instance sees the same values. The constructor loads the spinners
 * from those fields, AcceptChanges writes them back, and IsModified compares the two.
 */
using System;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue.MySqlDataAccessor
{
	/// <summary>
	/// The provider's options page: the command and connection timeouts that
	/// SetConfigString/GetConfigString keep.
	/// </summary>
	public partial class ctlProviderOptions : System.Windows.Forms.UserControl, IOptionsControl
	{
		public ctlProviderOptions()
		{
			InitializeComponent();
			RejectChanges();
		}

		public bool AcceptChanges()
		{
			MySqlDataAccessor.commandTimeout = (int)this.nudCommandTimeout.Value;
			MySqlDataAccessor.connectionTimeout = (int)this.nudConnectionTimeout.Value;
			return true;
		}

		public void RejectChanges()
		{
			// Clamps each value into the spinner's range, which is 30–3600 for the command timeout
			// and 15–600 for the connection timeout, because an out-of-range Value throws; a
			// stored command timeout of 10 shows as 30, and IsModified then stays true until it is
			// accepted.
			this.nudCommandTimeout.Value = Math.Max(this.nudCommandTimeout.Minimum, Math.Min(this.nudCommandTimeout.Maximum, MySqlDataAccessor.commandTimeout));
			this.nudConnectionTimeout.Value = Math.Max(this.nudConnectionTimeout.Minimum, Math.Min(this.nudConnectionTimeout.Maximum, MySqlDataAccessor.connectionTimeout));
		}

		public bool IsModified
		{
			get
			{
				return (int)this.nudCommandTimeout.Value != MySqlDataAccessor.commandTimeout ||
					(int)this.nudConnectionTimeout.Value != MySqlDataAccessor.connectionTimeout;
			}
		}

		public bool IsValid { get { return true; } }

		public void ShowValidationError() { }

		public bool IsHelpAvailable { get { return false; } }

		public bool ShowHelp() { return false; }
	}
}
