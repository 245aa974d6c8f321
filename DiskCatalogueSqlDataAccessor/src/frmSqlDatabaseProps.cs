/*
 * Fills every box with a localized placeholder first, then reads the server, the database, the
 * login and the version. An exception is logged and leaves the later boxes at the placeholder.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DiskCatalogue.SqlDataAccessor
{
	/// <summary>
	/// Shows the server, its version, the database and the login of the accessor's open
	/// connection.
	/// </summary>
	public partial class frmSqlDatabaseProps : System.Windows.Forms.Form
	{
		public frmSqlDatabaseProps(SqlDataAccessor dataAccessor)
		{
			InitializeComponent();
			this.edtServer.Text = this.edtVersion.Text = this.edtDatabase.Text = this.edtLogin.Text = Loc.GetString("frmSqlDatabaseProps.Unknown");
			try
			{
				SqlConnection conn = dataAccessor.Connection;
				this.edtServer.Text = conn.DataSource;
				this.edtDatabase.Text = conn.Database;
				SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(dataAccessor.ConnectionString);
				this.edtLogin.Text = csb.IntegratedSecurity ? Environment.UserDomainName + "\\" + Environment.UserName : csb.UserID;
				// This is read last because it throws on a closed SqlConnection, and then only the
				// version keeps the placeholder.
				this.edtVersion.Text = conn.ServerVersion;
			}
			catch (Exception e)
			{
				SqlDataAccessor.Log.error(e);
			}
		}
	}
}
