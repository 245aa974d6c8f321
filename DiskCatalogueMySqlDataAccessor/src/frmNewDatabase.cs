using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue.MySqlDataAccessor
{
	/// <summary>
	/// Asks for the parameters of a MySQL database to create or to open: the ODBC driver, the
	/// server, its port, the database and the login.
	/// </summary>
	public partial class frmNewDatabase : System.Windows.Forms.Form
	{
		public frmNewDatabase()
		{
			InitializeComponent();
			this.cbxDriver.Items.AddRange(GetMySqlDrivers());
			if (this.cbxDriver.Items.Count > 0)
				this.cbxDriver.SelectedIndex = 0;
		}

		public string Driver { get { return this.cbxDriver.Text.Trim(); } }
		public string Server { get { return this.edtServer.Text.Trim(); } }
		public string Database { get { return this.edtDatabase.Text.Trim(); } }
		public string UserName { get { return this.edtUserName.Text.Trim(); } }
		public string Password { get { return this.edtPassword.Text; } }
		public int Port { get { return (int)this.nudPort.Value; } }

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

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string error = null;
			if (this.Driver.Length == 0)
				error = Loc.GetString("frmNewDatabase.ErrNoDriver");
			else if (this.Server.Length == 0)
				error = Loc.GetString("frmNewDatabase.ErrNoServer");
			else if (this.Database.Length == 0)
				error = Loc.GetString("frmNewDatabase.ErrNoDatabase");
			if (error != null)
			{
				MiscFunc.ShowError(this, error, false);
				return;
			}
			this.DialogResult = DialogResult.OK;
		}

		#region ODBC drivers

		private const short SQL_SUCCESS = 0;
		private const short SQL_SUCCESS_WITH_INFO = 1;
		private const short SQL_HANDLE_ENV = 1;
		private const int SQL_ATTR_ODBC_VERSION = 200;
		private const short SQL_FETCH_NEXT = 1;
		private const short SQL_FETCH_FIRST = 2;

		[DllImport("odbc32.dll")]
		private static extern short SQLAllocHandle(short handleType, IntPtr inputHandle, out IntPtr outputHandle);
		[DllImport("odbc32.dll")]
		private static extern short SQLSetEnvAttr(IntPtr env, int attribute, IntPtr value, int length);
		[DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
		private static extern short SQLDrivers(IntPtr env, short direction, StringBuilder description, short descriptionMax,
			out short descriptionLength, StringBuilder attributes, short attributesMax, out short attributesLength);
		[DllImport("odbc32.dll")]
		private static extern short SQLFreeHandle(short handleType, IntPtr handle);

		/// <summary>
		/// The ODBC drivers for MySQL or MariaDB that the driver manager registers on this
		/// machine; empty when none is registered or the driver manager can't be loaded.
		/// </summary>
		private static string[] GetMySqlDrivers()
		{
			ArrayList drivers = new ArrayList();
			try
			{
				IntPtr env;
				if (SQLAllocHandle(SQL_HANDLE_ENV, IntPtr.Zero, out env) != SQL_SUCCESS)
					return new string[0];
				try
				{
					SQLSetEnvAttr(env, SQL_ATTR_ODBC_VERSION, (IntPtr)3, 0);
					StringBuilder name = new StringBuilder(256);
					StringBuilder attributes = new StringBuilder(1024);
					short nameLength, attributesLength;
					short direction = SQL_FETCH_FIRST;
					short result;
					while ((result = SQLDrivers(env, direction, name, (short)name.Capacity, out nameLength, attributes, (short)attributes.Capacity, out attributesLength)) == SQL_SUCCESS || result == SQL_SUCCESS_WITH_INFO)
					{
						string driver = name.ToString();
						if (driver.ToUpper().IndexOf("MYSQL") >= 0 || driver.ToUpper().IndexOf("MARIADB") >= 0)
							drivers.Add(driver);
						direction = SQL_FETCH_NEXT;
					}
				}
				finally
				{
					SQLFreeHandle(SQL_HANDLE_ENV, env);
				}
			}
			catch (Exception)
			{
				// No ODBC driver manager: the driver name is typed in.
			}
			return (string[])drivers.ToArray(typeof(string));
		}

		#endregion
	}
}
