/*
 * An options page that edits the two static timeouts on SqlDataAccessor with numeric spinners. The
 * constructor loads the stored values, AcceptChanges writes the spinner values back, and
 * IsModified compares the two sets. It offers no validation or help, and IsValid is always true.
 */
using System;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue.SqlDataAccessor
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
			SqlDataAccessor.commandTimeout = (int)this.nudCommandTimeout.Value;
			SqlDataAccessor.connectionTimeout = (int)this.nudConnectionTimeout.Value;
			return true;
		}

		public void RejectChanges()
		{
			// Clamps the stored value into the spinner's range before assigning it, because
			// NumericUpDown throws on a value outside Minimum..Maximum. For example, a stored
			// command timeout of 10 shows as 30, so IsModified is true at once.
			this.nudCommandTimeout.Value = Math.Max(this.nudCommandTimeout.Minimum, Math.Min(this.nudCommandTimeout.Maximum, SqlDataAccessor.commandTimeout));
			this.nudConnectionTimeout.Value = Math.Max(this.nudConnectionTimeout.Minimum, Math.Min(this.nudConnectionTimeout.Maximum, SqlDataAccessor.connectionTimeout));
		}

		public bool IsModified
		{
			get
			{
				return (int)this.nudCommandTimeout.Value != SqlDataAccessor.commandTimeout ||
					(int)this.nudConnectionTimeout.Value != SqlDataAccessor.connectionTimeout;
			}
		}

		public bool IsValid { get { return true; } }

		public void ShowValidationError() { }

		public bool IsHelpAvailable { get { return false; } }

		public bool ShowHelp() { return false; }
	}
}
