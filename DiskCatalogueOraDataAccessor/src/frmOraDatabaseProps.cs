/*
 * Fills this read-only dialog when the form loads, from the accessor's connection: the data
 * source, then the server version after opening the connection if it is not already open, then the
 * login returned by querying the current user. Any exception stops at the failing step and puts
 * its message in the version box.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

using DiskCatalogue.Common;
using DiskCatalogue.Controls;

namespace DiskCatalogue.OraDataAccessor
{
	/// <summary>
	/// Database properties of an Oracle provider: server, server version and user of the open connection.
	/// </summary>
	public partial class frmOraDatabaseProps : Form
	{
		private BaseOraDataAccessor dataAccessor;

		public frmOraDatabaseProps(BaseOraDataAccessor dataAccessor)
		{
			InitializeComponent();
			this.dataAccessor = dataAccessor;
		}

		private void frmOraDatabaseProps_Load(object sender, EventArgs e)
		{
			try
			{
				DbConnection conn = dataAccessor.DbConnection as DbConnection;
				if (conn != null)
				{
					edtServer.Text = conn.DataSource;
					if (conn.State != ConnectionState.Open)
						conn.Open();
					edtVersion.Text = conn.ServerVersion;
					DataSet ds = new DataSet();
					// The login box changes only when Execute reports Success and the result has
					// at least one table with at least one row.
					if (dataAccessor.Execute("select USER from dual", conn, null, ref ds) == ErrorCodes.Success
						&& ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
						edtLogin.Text = MiscFunc.SafeToString(ds.Tables[0].Rows[0][0], edtLogin.Text);
				}
			}
			catch (Exception ex)
			{
				edtVersion.Text = ex.Message;
			}
			AppearanceSettings.Settings.ApplyAppearance(this);
		}
	}
}
