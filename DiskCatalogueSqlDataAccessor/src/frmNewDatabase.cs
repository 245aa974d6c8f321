using System;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue.SqlDataAccessor
{
	/// <summary>
	/// Asks for the SQL Server database to create or to open: the server, the kind of
	/// authentication, the login and password, and the database.
	/// </summary>
	public partial class frmNewDatabase : System.Windows.Forms.Form
	{
		public frmNewDatabase()
		{
			InitializeComponent();
			UpdateLoginEnabled(null, EventArgs.Empty);
		}

		/// <summary>The database name as typed.</summary>
		public string DatabaseNameRaw
		{
			get { return this.edtDatabase.Text.Trim(); }
		}

		/// <summary>
		/// The connection string for the server, ending with ';'; with the database as its
		/// Initial Catalog when withDatabase is true.
		/// </summary>
		public string GetConnectionString(bool withDatabase)
		{
			string s = string.Format("Data Source={0};", MiscFunc.EncodeConnectionValue(this.edtServer.Text.Trim()));
			if (this.rbtnWindowsAuth.Checked)
				s += "Integrated Security=SSPI;";
			else
				s += string.Format("User ID={0};Password={1};", MiscFunc.EncodeConnectionValue(this.edtLogin.Text.Trim()), MiscFunc.EncodeConnectionValue(this.edtPassword.Text));
			if (withDatabase)
				s += string.Format("Initial Catalog={0};", MiscFunc.EncodeConnectionValue(DatabaseNameRaw));
			return s;
		}

		/// <summary>Asks for the server and the name of the database to create.</summary>
		public DialogResult GetNewDBParams(Form parent)
		{
			this.Text = Loc.GetString("frmNewDatabase.NewTitle");
			return ShowDialog(parent);
		}

		/// <summary>Asks for the server and the name of an existing database.</summary>
		public DialogResult GetExistingDBParams(Form parent)
		{
			this.Text = Loc.GetString("frmNewDatabase.OpenTitle");
			return ShowDialog(parent);
		}

		private void UpdateLoginEnabled(object sender, EventArgs e)
		{
			this.edtLogin.Enabled = this.edtPassword.Enabled = this.rbtnSqlAuth.Checked;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string error = null;
			if (this.edtServer.Text.Trim().Length == 0)
				error = Loc.GetString("frmNewDatabase.ErrNoServer");
			else if (DatabaseNameRaw.Length == 0)
				error = Loc.GetString("frmNewDatabase.ErrNoDatabase");
			if (error != null)
			{
				MiscFunc.ShowError(this, error, false);
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
