/*
 * Dialog that splits an Oracle connect descriptor into host, port and service, then reassembles it
 * from the edited fields.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DiskCatalogue.Controls;

namespace DiskCatalogue.OraDataAccessor
{
	/// <summary>
	/// Builds a direct connection descriptor (host, port, service name) for the ODP provider,
	/// used in place of a server alias.
	/// </summary>
	public partial class frmBuildConnStr : Form
	{
		private const string descriptor = "(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1}))(CONNECT_DATA=(SERVICE_NAME={2})))";

		public frmBuildConnStr()
		{
			InitializeComponent();
		}

		public string ConnectionString
		{
			get
			{
				// Host and service are trimmed first; for example, " db1 ", 1521 and "orcl" give
				// …(HOST=db1)(PORT=1521)…(SERVICE_NAME=orcl)….
				return string.Format(descriptor, edtHost.Text.Trim(), numPort.Value, edtService.Text.Trim());
			}
			set
			{
				edtHost.Text = Part(value, "HOST");
				edtService.Text = Part(value, "SERVICE_NAME");
				string port = Part(value, "PORT");
				// A missing PORT leaves the spinner's current value, and a parsed value is clamped
				// to 1–65535.
				if (port.Length > 0)
					numPort.Value = Math.Max(numPort.Minimum, Math.Min(numPort.Maximum, Common.MiscFunc.Str2IntDef(port, 1521)));
			}
		}

		private static string Part(string connStr, string name)
		{
			// Matches "(NAME = value)" case-insensitively, with the value running up to the first
			// ")"; only the first match counts, and a null string is treated as empty, so "(HOST =
			// db1)" yields "db1".
			Match m = Regex.Match(connStr == null ? string.Empty : connStr, @"\(\s*" + name + @"\s*=\s*([^)]*)\)", RegexOptions.IgnoreCase);
			return m.Success ? m.Groups[1].Value.Trim() : string.Empty;
		}

		private void frmBuildConnStr_Load(object sender, EventArgs e)
		{
			AppearanceSettings.Settings.ApplyAppearance(this);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// DialogResult.None keeps the dialog open while the host or the service is blank.
			DialogResult = (edtHost.Text.Trim().Length > 0 && edtService.Text.Trim().Length > 0) ? DialogResult.OK : DialogResult.None;
		}
	}
}
