/*
 * Implements the catalogue's data-access interface against a MySQL server reached through ODBC. It
 * collects connection settings through dialogs, creates or opens the schema, checks logins, and
 * reads and writes the catalogue tables as typed DataSets. Every call shares one lazily created
 * OdbcConnection built from ConnectionString. Reading the Connection property opens that
 * connection when it is closed and records the server version and the Disks table engine, which
 * then decide whether transactions, UNION searches and hand-written cascading deletes are used.
 * Public methods clear the error state, catch every exception, and report an ErrorCodes value,
 * keeping the message for LastError. Writes go through OdbcDataAdapter and OdbcCommandBuilder, and
 * RowUpdated handlers copy generated keys back and save child rows inside the same transaction.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace DiskCatalogue.MySqlDataAccessor
{
	/// <summary>
	/// This class encapsulates MySQL database access and provides access methods to query and update database.
	/// </summary>
	public class MySqlDataAccessor : 
            MarshalByRefObject,
			DiskCatalogue.Common.IDataAccessor,
			IDisposable
	{
		/// <summary>
		/// Format arguments: 0 driver name, 1 server, 2 database, 3 port, 4 user, 5 password. The
		/// doubled braces around {0} produce literal braces around the driver name. CreateDatabase
		/// passes an empty database so the server can be reached before the schema exists.
		/// </summary>
		internal const string FMT_CONN_STRING = "Driver={{{0}}};SERVER={1};DATABASE={2};port={3};USER={4};PASSWORD={5};OPTION=2";
		/// <summary>
		/// Creates the logger on first use, writing to MySqlDataAccessor.log in the application
		/// base directory; all instances share this one static logger.
		/// </summary>
		internal static DiskCatalogue.Common.Logger Log { get { if (sLog == null) sLog = new DiskCatalogue.Common.Logger(AppDomain.CurrentDomain.BaseDirectory + "MySqlDataAccessor.log", "MySqlDataAccessor"); return sLog; } }
        [NonSerialized]
		private static DiskCatalogue.Common.Logger sLog = null;
        /// <summary>
        /// Resource names of the schema scripts in the CreateDatabase resource set; CreateDBSchema
        /// uses the 40 variant for servers of version 4.0 or later and the other for older ones.
        /// </summary>
        private const string strCreateDatabase = "strCreateDatabase";
        private const string strCreateDatabase40 = "strCreateDatabase40";

        /// <summary>
        /// Both timeouts are static, so they apply to every instance and to each connection or
        /// command created after a change. SetConfigString raises values below 15 and 30 up to
        /// those minimums.
        /// </summary>
        public static int connectionTimeout = 15;    // seconds
        public static int commandTimeout = 30;       // seconds

		/// <summary>
		/// Maximim length of variable size SQL IN ( ... ) set.
		/// </summary>
		private const int Max_IN_Length = 16000;

		/// <summary>
		/// Every public operation calls this first, so the code it returns reflects only its own
		/// work and not a failure left by an earlier call.
		/// </summary>
		private void ClearError()
		{
			lastError = string.Empty;
			lastErrorCode = DiskCatalogue.Common.ErrorCodes.Success;
		}

		/// <summary>
		/// Shared error state: helpers such as Execute and CheckLoggedIn write into it, and public
		/// methods return lastErrorCode at the end. LastError fills in the message from the code
		/// when the message is empty.
		/// </summary>
		string lastError = string.Empty;
		DiskCatalogue.Common.ErrorCodes lastErrorCode = DiskCatalogue.Common.ErrorCodes.Success;

		/// <summary>
		/// Tears down the shared connection and forgets what was detected on it. The next read of
		/// Connection then builds a new connection from ConnectionString and detects the version
		/// and Disks table type again.
		/// </summary>
		internal void DoneConnection()
		{
			Log.enter("DoneConnection()");
			if (connection != null)
			{
				// A failure while closing is ignored so that the reset and Dispose below still
				// run.
				if (connection.State == ConnectionState.Open) 
					try { connection.Close(); }	catch (Exception) {}
				// Resetting mySqlVersion to 0 makes MySqlVersion parse the version string again
				// after the next connection opens.
				disksTableType = MySqlTableType.Unknown;
				mySqlVersionStr = string.Empty;
				mySqlVersion = 0;
				connection.Dispose();
				connection = null;
			}
			Log.leave("DoneConnection()");
		}

        /// <summary>
        /// Dispose only releases the connection; the logger and the static timeouts stay as they
        /// are.
        /// </summary>
        public void Dispose()
        {
            DoneConnection();
            Log.trace("MySqlDataAccessor() instance disposed");
        }

		public MySqlDataAccessor()
		{
			Log.trace("MySqlDataAccessor() ctor called");
		}

		[NonSerialized]
		private string connectionString = string.Empty;
		[NonSerialized]
		private object parentForm = null;
		[NonSerialized]
		private System.Data.Odbc.OdbcConnection connection = null;

		/// <summary>
		/// Null means nobody is logged in; IsLoggedIn and CheckLoggedIn rest on this. Login sets
		/// it, UpdateUsers refreshes it after the user's own row changes, and Logoff clears it.
		/// </summary>
		private DiskCatalogue.Common.UsersData loggedInUser = null;

		/// <summary>
		/// Raw result of SELECT VERSION() and its parsed number. A value of 0 means not yet parsed;
		/// MySqlVersion fills it on demand.
		/// </summary>
		private string mySqlVersionStr = string.Empty;
		private decimal mySqlVersion = 0;

		// disk table engine type
		public enum MySqlTableType 
		{ 
			/// <summary>
			/// Kept when SHOW CREATE TABLE fails or its text ends with no known engine name. The
			/// other names must match the engine name as the server prints it after TYPE=, because
			/// GetDisksTableType compares upper-cased names.
			/// </summary>
			Unknown,
			MyISAM,
			HEAP, 
			MERGE,
			ISAM,
			InnoDB,
			BDB
		}

		/// <summary>
		/// Only InnoDB turns on SupportsRefIntegrity. For every other value, including Unknown, the
		/// update methods delete dependent rows themselves before deleting parents.
		/// </summary>
		private MySqlTableType disksTableType = MySqlTableType.Unknown;

		/// <summary>
		/// Returns the server version text. needToOpen is true when the connection is already open;
		/// only a closed connection is opened here and closed again, so a caller's open connection
		/// stays open.
		/// </summary>
		private string GetMySQLVersionString(OdbcConnection conn)
		{
			OdbcCommand cmd;
			bool needToOpen = conn.State == ConnectionState.Open;

			cmd = new OdbcCommand("SELECT VERSION()", conn);
			if (!needToOpen)
				conn.Open();
			// A null result becomes an empty string, which ParseMySqlVersionString turns into
			// version 0.
			string v = DiskCatalogue.Common.MiscFunc.SafeToString(cmd.ExecuteScalar(), string.Empty);
			if (!needToOpen && conn.State == ConnectionState.Open) 
				conn.Close();

			return v;
		}

		/// <summary>
		/// Returns the second column of SHOW CREATE TABLE, which holds the table's CREATE
		/// statement. Any failure, such as a missing table or a lost connection, is swallowed and
		/// yields an empty string.
		/// </summary>
		private string GetCreateTableString(OdbcConnection conn, string tableName)
		{
			string v = string.Empty;
			bool needToOpen = conn.State == ConnectionState.Open;

			// The table name is appended as text, so callers must pass a plain table name;
			// GetDisksTableType passes "Disks".
			OdbcCommand cmd = new OdbcCommand("SHOW CREATE TABLE " + tableName, conn);
			try
			{
				if (!needToOpen) conn.Open();

				OdbcDataReader reader = cmd.ExecuteReader();
				if (reader != null && !reader.IsClosed) 
					try
					{
						// Only the first row is read; column 0 holds the table name and column 1
						// holds the statement.
						if (reader.Read()) v = DiskCatalogue.Common.MiscFunc.SafeToString(reader.GetValue(1), string.Empty);
					}
					finally
					{
						reader.Close();
					}
				if (!needToOpen && conn.State == ConnectionState.Open) 
					conn.Close();
			}
			catch (Exception)
			{
			}

			return v;
		}

		/// <summary>
		/// Finds the Disks engine from the tail of its CREATE statement. For example, text ending
		/// in ") TYPE=MyISAM" becomes "...TYPE=MYISAM" after ToUpper, which matches the candidate
		/// built from MyISAM and gives MySqlTableType.MyISAM.
		/// </summary>
		private MySqlTableType GetDisksTableType(OdbcConnection conn)
		{
			MySqlTableType t = MySqlTableType.Unknown;

			string sql = this.GetCreateTableString(conn, "Disks").ToUpper();

			// The candidates are tried in declaration order, and the first suffix that matches
			// wins. An empty statement matches none of them and leaves Unknown.
			string[] s = Enum.GetNames(typeof(MySqlTableType));
			foreach (string ts in s)
			{
				string sc = string.Format("TYPE={0}", ts.ToUpper());
				// Only text that ends exactly in TYPE=<name>, with or without one trailing
				// semicolon, is recognised; anything after the engine name leaves Unknown.
				if (sql.EndsWith(sc) || sql.EndsWith(sc + ";"))
				{
					t = (MySqlTableType) Enum.Parse(typeof(MySqlTableType), ts, true);
					break;
				}
			}

			return t;
		}


		/// <summary>
		/// Shows database 'About' dialog box.
		/// </summary>
		/// <returns>
		/// If the function succeeds, the return value is ErrorCodes.Success (zero). 
		/// If the function fails, the return value is equal to one of ErrorCodes constants.
		/// </returns>
		public DiskCatalogue.Common.ErrorCodes DisplayDatabaseProperties()
		{
			// Shows the database properties dialog for the logged-in session and returns its
			// status code; dialog results are not reported.
			Log.enter("DisplayDatabaseProperties()");
			this.ClearError();

			try
			{
                // When nobody is logged in, CheckLoggedIn sets NotLoggedIn and throws; the empty
                // catch below keeps that code as the return value.
                this.CheckLoggedIn();
                // The dialog gets this accessor, and the using block disposes the form once
                // ShowDialog returns.
                using (frmMySqlDatabaseProps props = new frmMySqlDatabaseProps(this))
                {
                    props.ShowDialog(this.parentForm as Form);
                }
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("DisplayDatabaseProperties() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// Creates empty database (schema) on a database server.
		/// </summary>
		/// <param name="breakOnError"><b>true</b> value breaks the operation if it fails.</param>
		/// <returns>
        /// If the function succeeds, the return value is ErrorCodes.Success (v = 0). 
		/// If the function fails, the return value is equal to one of ErrorCodes constants.
		/// </returns>
		/// <remarks>
		/// <p>Reads database access parameters from the input form and creates database (schema) on a database server. 
		/// If the database is created the function constructs the database connection string and sets it to 
		/// the object's <see cref="ConnectionString">ConnectionString</see> property.
		/// </p> 
        /// <p>
		/// If the '<i>breakOnError</i>' parameter is set to <b>true</b> and an error occurs while the database is being created
		/// the function ends with the error code returned from the underlying database code.<br/>
		/// If the parameter is set to <b>false</b> and an error occurs the error is shown and the user is invited to change database parameters until it succeeds or
		/// the user presses '<i>Cancel</i>' button, in which case ErrorCodes.UserCanceled is returned.
		/// </p> 
		/// </remarks>
		public DiskCatalogue.Common.ErrorCodes CreateDatabase(bool breakOnError)
		{
			Log.enter("CreateDatabase()");
			this.ClearError();
			// Clearing ConnectionString first drops any open connection through the setter, so a
			// cancelled or failed creation leaves no database selected.
			this.ConnectionString = string.Empty;

			try
			{
				string driver = string.Empty;
				string server = string.Empty;
				string dbName = string.Empty;
				string uid = string.Empty;
				string pwd = string.Empty;
				int port = 0;

				using (frmNewDatabase frm = new frmNewDatabase())
				{
					System.Windows.Forms.DialogResult dr = DialogResult.Cancel;
					// The dialog is shown again after each failure. The loop ends when the user
					// leaves the dialog with anything but OK, when the schema is created, or on
					// the first failure if breakOnError is set.
					while ((dr = frm.GetNewDBParams(this.parentForm as Form)) == DialogResult.OK)
					{
						this.ClearError();
						driver = frm.Driver;
						server = frm.Server;
						dbName = frm.Database;
						uid = frm.UserName;
						pwd = frm.Password;
						port = frm.Port;

						// The database slot is left empty because the schema does not exist yet;
						// the connection only needs to reach the server.
						string connStr = string.Format(MySqlDataAccessor.FMT_CONN_STRING, driver, server, string.Empty, port, uid, pwd);

						lastErrorCode = this.CreateDBSchema(connStr, dbName);
						if (lastErrorCode == DiskCatalogue.Common.ErrorCodes.Success)
						{
							// Only now is the database name put into the stored string, so the
							// next read of Connection opens the new schema. The setter drops any
							// earlier connection.
							this.ConnectionString = string.Format(MySqlDataAccessor.FMT_CONN_STRING, driver, server, dbName, port, uid, pwd);
							break;
						}
						else
						{
							// Breaking here leaves dr at OK, so the code from CreateDBSchema is
							// returned rather than UserCanceled.
							if (breakOnError) break;
							DiskCatalogue.Common.MiscFunc.ShowError((IWin32Window)this.parentForm, this.LastError, false);
						}
					}

					// dr is OK after the loop only when a break ended it. Any other dialog result
					// means the user cancelled, and UserCanceled replaces any error from an
					// earlier attempt.
					if (dr != DialogResult.OK)
						lastErrorCode = DiskCatalogue.Common.ErrorCodes.UserCanceled;
				}
			}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("CreateDatabase() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// Opens existing database (schema) on a database server.
		/// </summary>
		/// <param name="breakOnError"><b>true</b> value breaks the operation if it fails.</param>
		/// <returns>
		/// If the function succeeds the return value is ErrorCodes.Success (v = 0). If the function fails, 
		/// the return value is equal to one of ErrorCodes constants.
		/// </returns>
		/// <remarks>
		/// <p>Reads database access parameters from user input form and tries 
		/// to connect to an existing database. If the database exists and accessible the function constructs the database connection string and 
		/// sets it to the object's <see cref="ConnectionString">ConnectionString</see> property.
		/// </p> 
        /// <p>
		/// If the '<i>breakOnError</i>' parameter is set to <b>true</b> and an error occurs while the database being opened
		/// the function ends with an error code.<br/>
		/// If '<i>breakOnError</i>' parameter is set to <b>false</b> and an error occurs the error text is shown and the user is invited to change database parameters until it succeeds or
		/// user presses the <i>Cancel</i> button, in which case ErrorCodes.UserCanceled is returned.
		/// </p> 
		/// </remarks>
		public DiskCatalogue.Common.ErrorCodes OpenDatabase(bool breakOnError)
		{
			// Connects to an existing schema chosen in the dialog; on success, the open connection
			// becomes the shared one.
			Log.enter("OpenDatabase()");
			this.ClearError();

			try
			{
				string driver = string.Empty;
				string server = string.Empty;
				string dbName = string.Empty;
				string uid = string.Empty;
				string pwd = string.Empty;
				int port = 0;

				using (frmNewDatabase frm = new frmNewDatabase())
				{
					System.Windows.Forms.DialogResult dr = DialogResult.Cancel;
					while ((dr = frm.GetExistingDBParams(this.parentForm as Form)) == DialogResult.OK)
					{
						this.ClearError();
						driver = frm.Driver;
						server = frm.Server;
						dbName = frm.Database;
						uid = frm.UserName;
						pwd = frm.Password;
						port = frm.Port;

						// Unlike CreateDatabase, the database name is part of the string, because
						// opening fails when the schema does not exist.
						string connStr = string.Format(MySqlDataAccessor.FMT_CONN_STRING, driver, server, dbName, port, uid, pwd);
						OdbcConnection conn = new OdbcConnection(connStr);
						conn.ConnectionTimeout = MySqlDataAccessor.connectionTimeout;
						
						try
						{
							conn.Open();
						}
						catch (Exception e)
						{
							Log.error(e);
							lastError = e.Message;
							lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
							// The failed connection is disposed before the dialog is shown again,
							// so each retry starts from a new connection object.
							DiskCatalogue.Common.MiscFunc.DoDispose(conn);

							if (!breakOnError)
							{
								DiskCatalogue.Common.MiscFunc.ShowError((IWin32Window)this.parentForm, e.Message, false);
								// continue returns to the dialog; the while condition shows it
								// again with the previous values.
								continue;
							}
							break;
						}

                        // This must come before the connection field is assigned. When the string
                        // changes, the setter calls DoneConnection, which disposes whatever
                        // this.connection holds and would otherwise destroy the connection just
                        // opened.
                        this.ConnectionString = connStr;
                        
						this.connection = conn;
						
						Log.trace("Determining mysql version...");
						// Only the version is read here. The Disks table type is detected when
						// Connection reopens a closed connection, for example after Login has
						// called Logoff.
						this.mySqlVersionStr = this.GetMySQLVersionString(connection);

						break;
					}

					// Reached both after the loop ends on a break (dr is OK) and after a cancel;
					// only the latter turns into UserCanceled.
					if (dr != DialogResult.OK)
						lastErrorCode = DiskCatalogue.Common.ErrorCodes.UserCanceled;
				}
			}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("OpenDatabase() = {0}", lastErrorCode);
			return this.lastErrorCode;
		}
		
		/// <summary>
		/// Runs the schema script on its own connection, which Open may throw from; the shared
		/// connection is not touched. The script is chosen by server version and filled with
		/// dbName. Returns the shared lastErrorCode, so the caller must have cleared it.
		/// </summary>
		private DiskCatalogue.Common.ErrorCodes CreateDBSchema(string connStr, string dbName)
		{
			Log.enter("CreateDBSchema(connStr: '{0}')", connStr);

			OdbcConnection conn = new OdbcConnection(connStr);
			try
			{
				conn.ConnectionTimeout = MySqlDataAccessor.connectionTimeout;
				conn.Open();
				try
				{
					// The version is read on this connection, because no shared connection exists
					// yet while the schema is being created.
					decimal v = this.GetMySqlVersion(conn);
					ResourceManager rm = new ResourceManager("DiskCatalogue.MySqlDataAccessor.CreateDatabase", Assembly.GetExecutingAssembly());

					string sql = string.Empty;
					// Example: a server reporting 4.1.22 parses to 4.1 and gets
					// strCreateDatabase40, while 3.23.58 parses to 3.23 and gets
					// strCreateDatabase.
					if (v >= 4.0m)
						sql = rm.GetString(MySqlDataAccessor.strCreateDatabase40, System.Globalization.CultureInfo.InvariantCulture);
					else
						sql = rm.GetString(MySqlDataAccessor.strCreateDatabase, System.Globalization.CultureInfo.InvariantCulture);

					// The script is a format string: {0} receives the database name, and any
					// literal brace in it must be doubled or string.Format throws.
					sql = string.Format(sql, dbName);
					// Statements are split on every semicolon, so no statement in the script may
					// contain a semicolon inside a literal.
					string[] sqls = sql.Split(new char[]{';'});
					foreach (string s in sqls)
					{
						// Trimming drops the whitespace and line breaks left between statements;
						// the empty piece after the last semicolon is skipped. Execution stops at
						// the first statement that fails, so earlier statements stay applied.
						string s1 = s.Trim();
						if (s1.Length > 0) // skip empty strings
							if ((lastErrorCode = Execute(s1, conn, null)) != DiskCatalogue.Common.ErrorCodes.Success)
								break;
					}
				}
				finally
				{
                    // The finally closes the connection even when a statement throws past Execute,
                    // such as a failure inside the resource lookup.
                    if (conn.State == ConnectionState.Open) 
						conn.Close();
				}
			}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("CreateDBSchema() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Every query method reaches the database through this property. It builds the connection
		/// from ConnectionString on first use and opens it whenever it is closed, detecting the
		/// version and Disks engine type again each time. An exception from Open goes to the
		/// calling method's catch block.
		/// </summary>
		internal OdbcConnection Connection
		{
			get
			{
				if (connection == null)
				{
					Log.trace("Creating connection object... ({0})", this.GetHashCode());
					connection = new OdbcConnection(this.ConnectionString);
					connection.ConnectionTimeout = connectionTimeout;
				}

				// A connection closed by Logoff is reopened here on the next call, which also
				// refreshes the detected server details.
				if (connection != null && connection.State == ConnectionState.Closed)
				{
					Log.trace("Opening connection... ({0})", this.GetHashCode());
					connection.Open();
					Log.trace("Determining mysql version...");
					this.mySqlVersionStr = this.GetMySQLVersionString(connection);

					// The engine type is detected only here, so it always describes the connection
					// opened most recently through this property.
					this.disksTableType = this.GetDisksTableType(connection);
				}

				return connection;
			}
		}

		/// <summary>
		/// Turns a version string into a decimal major.minor number. Examples: "4.1.22" becomes
		/// 4.1, "3.23.58" becomes 3.23, and "5" becomes 5. An empty string gives 0.
		/// </summary>
		private decimal ParseMySqlVersionString(string s)
		{
			decimal v = 0;
			if (s.Length > 0)
			{
				string[] ss = s.Split(new char[1]{'.'});
				if (ss.Length > 0)
				{
					string ts = ss[0];
					// The parts are joined with the current culture's decimal separator because
					// decimal.Parse reads the current culture. Both parts must be plain digits;
					// otherwise decimal.Parse throws a FormatException to the caller.
					if (ss.Length > 1) 
						ts = string.Format("{0}{1}{2}", ss[0], System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, ss[1]);
					v = decimal.Parse(ts);
				}
			}
			return v;
		}

		/// <summary>
		/// Parses the version of the given connection each time it is called, with no caching;
		/// CreateDBSchema uses it on its temporary connection.
		/// </summary>
		private decimal GetMySqlVersion(OdbcConnection conn)
		{
			string s = this.GetMySQLVersionString(conn);
			return this.ParseMySqlVersionString(s);
		}

		private decimal MySqlVersion
		{
			get
			{
				// 0 doubles as "not parsed", so an empty version string, which parses to 0 again,
				// is parsed on every read.
				if (this.mySqlVersion == 0) this.mySqlVersion = this.ParseMySqlVersionString(this.mySqlVersionStr);
				return this.mySqlVersion;
			}
		}

		/// <summary>
		/// With InnoDB the server is relied on to cascade deletes; with any other engine, the
		/// update methods remove dependent rows themselves.
		/// </summary>
		private bool SupportsRefIntegrity { get { return disksTableType == MySqlTableType.InnoDB; } }
		/// <summary>
		/// When this is false, BeginTransaction returns null and the commit and rollback helpers
		/// skip null, so updates run without a transaction.
		/// </summary>
		private bool SupportsTransactions { get { return MySqlVersion >= 4.0m; } }
		private bool SupportsUNION { get { return MySqlVersion >= 4.0m; } }

		/// <summary>
		/// Runs a statement within the given transaction: a null data set means ExecuteNonQuery,
		/// otherwise the result is filled into data. Failures are logged and recorded rather than
		/// thrown. It never clears the error state, so the returned shared code is Success only if
		/// it was Success before the call.
		/// </summary>
		internal DiskCatalogue.Common.ErrorCodes Execute(string sql, OdbcConnection conn, OdbcTransaction tran, ref DataSet data)
		{
			Log.enter("Execute(sql: {0})", sql);

			OdbcCommand cmd = new OdbcCommand(sql, conn, tran);
			cmd.CommandTimeout = commandTimeout;
            try
            {
                if (data == null)
                {
                    cmd.ExecuteNonQuery();
                }
                else
                {
                    OdbcDataAdapter adapter = new OdbcDataAdapter(cmd);
                    adapter.Fill(data);
                }
            }
			catch (Exception e)
			{
				Log.error(sql);
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("Execute() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Shortcut for statements without results: data stays null, so the statement goes through
		/// ExecuteNonQuery.
		/// </summary>
		internal DiskCatalogue.Common.ErrorCodes Execute(string sql, OdbcConnection conn, OdbcTransaction tran)
		{
			DataSet data = null;
			return this.Execute(sql, conn, tran, ref data);
		}

		/// <summary>
		/// Stores the owner used by the dialogs and error boxes of CreateDatabase, OpenDatabase and
		/// DisplayDatabaseProperties.
		/// </summary>
		public void SetParentForm(object parentForm)
		{
			this.parentForm = parentForm;
		}

		public string ProviderName
		{
			get { return "MySql® Database (3.23 and newer)"; }
		}

		public string LocalizedProviderName
		{
			// Reads the display name from the Loc resource strings under the key ProviderName.
			get { return Loc.GetString("ProviderName"); }
		}

		public DiskCatalogue.Common.DataAccessorCaps Capabilities
		{
			// Reports a single capability, caCanSearch.
			get { return DiskCatalogue.Common.DataAccessorCaps.caCanSearch; }
		}

		public DiskCatalogue.Common.UsersData LoggedInUser
		{
			get { return this.loggedInUser; }
		}

		/// <summary>
		/// Rests only on loggedInUser being non-null; an empty UsersData still counts as logged in.
		/// </summary>
		public bool IsLoggedIn
		{
			get { return (this.LoggedInUser != null); }
		}

		/// <summary>
		/// Sets both the code and the message before throwing. The public methods catch
		/// NotLoggedInException with an empty block, so they end up returning NotLoggedIn.
		/// </summary>
		private void CheckLoggedIn()
		{
			if (!this.IsLoggedIn)
			{
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotLoggedIn;
				lastError = DiskCatalogue.Common.Errors.GetMessage(lastErrorCode);
				throw new DiskCatalogue.Common.NotLoggedInException();
			}
		}

		/// <summary>
		/// Validates credentials without logging in and without needing a login. On success
		/// userData holds the matching Users rows; on any failure it is set to null.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes CheckLogin(string userName, string password, out DiskCatalogue.Common.UsersData userData)
		{
			// The password is logged as a fixed placeholder instead of its value.
			Log.enter("CheckLogin(userName: `{0}`, `{1}')", userName, "xxx");
			this.ClearError();
			userData = new DiskCatalogue.Common.UsersData();

			try
			{
				// Going through this.Connection opens the shared connection on demand, so this
				// call also performs version and engine detection.
				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from Users where Login = ?", this.Connection);
				// ODBC binds "?" markers by position; the parameter name is only a label. Names
				// longer than 32 characters are cut to the parameter size.
				dapt.SelectCommand.Parameters.Add("Login", OdbcType.NVarChar, 32).Value = userName;
				
				Log.trace("{0} Users returned.", dapt.Fill(userData, userData.Users.TableName));
				// Zero rows gives UserNotFound. Otherwise the code stays Success, and only the
				// first row returned is checked below.
				lastErrorCode = (userData.Users.Rows.Count == 0) ? DiskCatalogue.Common.ErrorCodes.UserNotFound : lastErrorCode;

				if (lastErrorCode == DiskCatalogue.Common.ErrorCodes.Success)
				{
					// String.Compare with ignoreCase false requires the stored Pwd and the given
					// password to match exactly, case included.
					if (String.Compare(userData.Users[0].Pwd, password, false) != 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.WrongPassword;
					// The disabled flag is checked only after the password matches. A null
					// IsDisabled counts as enabled.
					if (lastErrorCode == DiskCatalogue.Common.ErrorCodes.Success)
					    if (userData.Users[0].IsIsDisabledNull() == false && userData.Users[0].IsDisabled == true) 
                            lastErrorCode = DiskCatalogue.Common.ErrorCodes.UserDisabled;
				}
			}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			// userData is null for every failure, including WrongPassword and UserDisabled, so
			// callers must check the returned code before using it.
			if (lastErrorCode != DiskCatalogue.Common.ErrorCodes.Success) 
                userData = null;

			Log.leave("CheckLogin() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}
	
		/// <summary>
		/// Logs in by checking the credentials and then loading the user's full record, role
		/// assignments included, into loggedInUser.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes Login(string userName, string password)
		{
			Log.enter("Login(userName: `{0}`, `{1}')", userName, "xxx");
			// Logoff clears the previous user and closes the connection, so CheckLogin reopens it
			// and detects the server details again.
			this.Logoff();
			this.ClearError();

			try
			{
				DiskCatalogue.Common.UsersData ud = null;
				lastErrorCode = this.CheckLogin(userName, password, out ud);
                // The field is passed as GetUser's out argument. GetUser's first statement assigns
                // a new UsersData, which already makes IsLoggedIn true, so its own CheckLoggedIn
                // passes and the rows it fills become the logged-in user's data.
                if (lastErrorCode == DiskCatalogue.Common.ErrorCodes.Success)
                    lastErrorCode = this.GetUser(ud.Users[0].UserID, out this.loggedInUser);
            }
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("Login() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// Ends the session by clearing the user and closing, but not disposing, the connection;
		/// the next Connection read reopens the same object.
		/// </summary>
		public void Logoff()
		{
			Log.enter("Logoff()");
			this.ClearError();

			try
			{
			    this.loggedInUser = null;
                // Only an open connection is closed; a connection that was never created stays
                // null.
                if (this.connection != null && this.connection.State == ConnectionState.Open) 
                    this.connection.Close();
            }
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("Logoff()");
		}

		/// <summary>
		/// Methods store either a message or only a code. This getter supplies the standard message
		/// for a code when none was stored.
		/// </summary>
		public string LastError 
		{ 
			get 
			{ 
				if (lastError.Length == 0 && lastErrorCode != DiskCatalogue.Common.ErrorCodes.Success) 
					lastError = DiskCatalogue.Common.Errors.GetMessage(lastErrorCode);
				return lastError; 
			}
		}

		public string ConnectionString
		{
			get { return this.connectionString; }
			set
			{
				// Assigning the same string again keeps the current connection; only a change
				// disposes it through DoneConnection.
				if (this.connectionString != value)
				{
					this.DoneConnection();
					this.connectionString = value;
				}
			}
		}

		/// <summary>
		/// Returns null on servers older than 4.0. CommitTran and RollbackTran accept null, so
		/// callers need no version check of their own.
		/// </summary>
		private OdbcTransaction BeginTransaction(OdbcConnection conn)
		{
			OdbcTransaction tran = null;
			if (this.SupportsTransactions) tran = conn.BeginTransaction();
			return tran;
		}

		/// <summary>
		/// Errors during rollback are swallowed so that the error recorded for the original failure
		/// is the one reported.
		/// </summary>
		private void RollbackTran(OdbcTransaction tran)
		{
			if (tran != null) 
				try
				{
					tran.Rollback();
				}
				catch (Exception)
				{
				}
		}

		/// <summary>
		/// Unlike rollback, a commit failure is thrown to the calling method, whose catch records
		/// it and rolls back.
		/// </summary>
		private void CommitTran(OdbcTransaction tran)
		{
			if (tran != null) 
				tran.Commit();
		}

		// User permissions/roles interface methods
		public DiskCatalogue.Common.ErrorCodes GetRoles(out DiskCatalogue.Common.RolesData data)
		{
			// Loads all roles. When the table is empty the code is NotFound, but data is still an
			// empty RolesData and never null.
			Log.enter("GetRoles()");
			data = new DiskCatalogue.Common.RolesData();
			this.ClearError();

			try
			{
				this.CheckLoggedIn();

				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from Roles", this.Connection);
				int c = dapt.Fill(data.UserRoles);
				Log.trace("{0} Roles returned.", c);
				if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetRoles() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}
			
		/// <summary>
		/// Saves the inserted, changed and deleted roles in data under one transaction where the
		/// server supports it. Generated keys are written back into the new rows.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes UpdateRoles(ref DiskCatalogue.Common.RolesData data)
		{
			Log.enter("UpdateRoles()");
			this.ClearError();

			OdbcTransaction tran = null;
			try
			{
				// "where 1 = 0" returns no rows. The adapter needs the select only so
				// OdbcCommandBuilder can learn the table's columns and generate the INSERT, UPDATE
				// and DELETE statements.
				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from Roles where 1 = 0", this.Connection);

				dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
				// The builder attaches itself to the adapter when it is constructed, so no
				// reference to it needs to be kept.
				new OdbcCommandBuilder(dapt);

				// Without this handler, inserted rows would keep their client-side IDs instead of
				// the keys assigned by the server.
				dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.RolesData_Roles_RowUpdated);

				// The transaction is begun on the connection the adapter uses; on servers older
				// than 4.0 it is null and the update runs without one.
				tran = this.BeginTransaction(this.Connection);
				dapt.SelectCommand.Transaction = tran;
				Log.trace("{0} Roles updated.", dapt.Update(data.UserRoles));
				this.CommitTran(tran);
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
				this.RollbackTran(tran);
			}

			Log.leave("UpdateRoles() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// After each successful insert, reads LAST_INSERT_ID() on the same connection and
		/// transaction and stores it in RoleID. MySQL keeps that value per connection, so it
		/// belongs to the row just inserted.
		/// </summary>
		private void RolesData_Roles_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			if (e.Status == UpdateStatus.Continue && e.StatementType == StatementType.Insert)
			{
				OdbcCommand cmd = new OdbcCommand("SELECT LAST_INSERT_ID() AS LastID", e.Command.Connection, e.Command.Transaction);
				cmd.CommandTimeout = MySqlDataAccessor.commandTimeout;
                ((DiskCatalogue.Common.RolesData.UserRole)e.Row).RoleID = Convert.ToInt32(cmd.ExecuteScalar());
			}
		}

		public DiskCatalogue.Common.ErrorCodes GetCategories(out DiskCatalogue.Common.CategoriesData data)
		{
			Log.enter("GetCategories()");
			data = new DiskCatalogue.Common.CategoriesData();
			this.ClearError();

			try
			{
				this.CheckLoggedIn();

				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from Categories", this.Connection);
				int c = dapt.Fill(data.Categories);
				Log.trace("{0} Categories returned.", c);
				if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetCategories() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}
			
		/// <summary>
		/// Saves category changes like UpdateRoles. The RowUpdated handler also removes the disk
		/// links of deleted categories.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes UpdateCategories(ref DiskCatalogue.Common.CategoriesData data)
		{
			Log.enter("UpdateCategories()");
			this.ClearError();

			OdbcTransaction tran = null;
			try
			{
				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from Categories where 1 = 0", this.Connection);

				dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
				new OdbcCommandBuilder(dapt);

				dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.CategoriesData_Categories_RowUpdated);

				tran = this.BeginTransaction(this.Connection);
				dapt.SelectCommand.Transaction = tran;
				Log.trace("{0} Categories updated.", dapt.Update(data.Categories));
				this.CommitTran(tran);
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
				this.RollbackTran(tran);
			}

			Log.leave("UpdateRoles() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// On insert, copies the generated key into CategoryID. On delete, removes the
		/// DiskCategories rows that point to the category, in the same transaction, whatever the
		/// table engine.
		/// </summary>
		private void CategoriesData_Categories_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			if (e.Status == UpdateStatus.Continue)
			{
				if (e.StatementType == StatementType.Insert)
				{
					OdbcCommand cmd = new OdbcCommand("SELECT LAST_INSERT_ID() AS LastID", e.Command.Connection, e.Command.Transaction);
					cmd.CommandTimeout = MySqlDataAccessor.commandTimeout;
                    ((DiskCatalogue.Common.CategoriesData.Category)e.Row).CategoryID = Convert.ToInt32(cmd.ExecuteScalar());
				}
				else if (e.StatementType == StatementType.Delete)
				{
					// A deleted row has no current version, so the ID must be read from its
					// Original version.
					int id = Convert.ToInt32(e.Row["CategoryID", DataRowVersion.Original]);
					OdbcCommand cmd = new OdbcCommand(string.Format("delete from DiskCategories where CategoryID = {0}", id), e.Command.Connection, e.Command.Transaction);
					cmd.CommandTimeout = MySqlDataAccessor.commandTimeout;
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Loads the share rows of one user; no rows gives NotFound with an empty data set.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes GetUserShareAssignments(int userID, out DiskCatalogue.Common.DiskSharingData data)
		{
			Log.enter("GetUserShareAssignments()");
			data = new DiskCatalogue.Common.DiskSharingData();
			this.ClearError();

			try
			{
				this.CheckLoggedIn();

				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from DiskShares where UserID = ?", this.Connection);
				OdbcParameter sp = dapt.SelectCommand.Parameters.Add("UserID", OdbcType.Int); sp.Value = userID;

				int c = dapt.Fill(data.DiskShares);
				Log.trace("{0} Disk Shares returned.", c);
				if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetUserShareAssignments() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}
			
		/// <summary>
		/// Loads the share rows of one disk; no rows gives NotFound with an empty data set.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes GetDiskShareAssignments(int diskID, out DiskCatalogue.Common.DiskSharingData data)
		{
			Log.enter("GetDiskShareAssignments()");
			data = new DiskCatalogue.Common.DiskSharingData();
			this.ClearError();

			try
			{
				this.CheckLoggedIn();

				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from DiskShares where DiskID = ?", this.Connection);
				OdbcParameter sp = dapt.SelectCommand.Parameters.Add("DiskID", OdbcType.Int); sp.Value = diskID;

				int c = dapt.Fill(data.DiskShares);
				Log.trace("{0} Disk Shares returned.", c);
				if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetDiskShareAssignments() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}
			
		/// <summary>
		/// Saves share changes under one transaction. No key is fetched back, so inserted rows keep
		/// the IDs they were given on the client.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes UpdateShareAssignments(ref DiskCatalogue.Common.DiskSharingData data)
		{
			Log.enter("UpdateDiskShareAssignments()");
			this.ClearError();

			OdbcTransaction tran = null;
			try
			{
				// The empty select only gives OdbcCommandBuilder the DiskShares columns for the
				// statements it generates.
				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from DiskShares where 1 = 0", this.Connection);

				dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
				new OdbcCommandBuilder(dapt);

				tran = this.BeginTransaction(this.Connection);
				dapt.SelectCommand.Transaction = tran;
				Log.trace("{0} Disk Shares updated.", dapt.Update(data.DiskShares));
				this.CommitTran(tran);
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
				this.RollbackTran(tran);
			}

			Log.leave("UpdateDiskShareAssignments() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// Loads every disk-to-category link, for all disks; no rows gives NotFound.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes GetDiskCategories(out DiskCatalogue.Common.DiskCategoriesData data)
		{
			Log.enter("GetDiskCategories()");
			data = new DiskCatalogue.Common.DiskCategoriesData();
			this.ClearError();

			try
			{
				this.CheckLoggedIn();

				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from DiskCategories", this.Connection);
				int c = dapt.Fill(data.DiskCategories);
				Log.trace("{0} Disk Categories returned.", c);
				if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetDiskCategories() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}
			
		/// <summary>
		/// Saves disk-category link changes. No key is fetched back, so inserted rows keep their
		/// client-side values.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes UpdateDiskCategories(ref DiskCatalogue.Common.DiskCategoriesData data)
		{
			Log.enter("UpdateDiskCategories()");
			this.ClearError();

			OdbcTransaction tran = null;
			try
			{
				this.CheckLoggedIn();
				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from DiskCategories where 1 = 0", this.Connection);

				dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
				new OdbcCommandBuilder(dapt);

				// Unlike the other update methods, this one calls the connection directly instead
				// of the BeginTransaction helper, so it always starts a real transaction, whatever
				// the server version.
				tran = this.Connection.BeginTransaction();
				dapt.SelectCommand.Transaction = tran;
				Log.trace("{0} Disk Categories updated.", dapt.Update(data.DiskCategories));
				tran.Commit();
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
				this.RollbackTran(tran);
			}

			Log.leave("UpdateDiskCategories() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// Loads all file filters. No login check is made, so filters can be read before Login.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes GetFilters(out DiskCatalogue.Common.FiltersData data)
		{
			Log.enter("GetFilters()");
			data = new DiskCatalogue.Common.FiltersData();
			this.ClearError();

			try
			{
				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from Filters", this.Connection);
				int c = dapt.Fill(data.Filters);
				Log.trace("{0} Filters returned.", c);
				if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
			}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetFilters() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}
			
		/// <summary>
		/// Saves filter changes like UpdateRoles; the RowUpdated handler writes generated keys into
		/// FilterID.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes UpdateFilters(ref DiskCatalogue.Common.FiltersData data)
		{
			Log.enter("UpdateFilters()");
			this.ClearError();

			OdbcTransaction tran = null;
			try
			{
				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from Filters where 1 = 0", this.Connection);

				dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
				new OdbcCommandBuilder(dapt);

				dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.FiltersData_Filters_RowUpdated);

				tran = this.BeginTransaction(this.Connection);
				dapt.SelectCommand.Transaction = tran;
				Log.trace("{0} File Filters updated.", dapt.Update(data.Filters));
				this.CommitTran(tran);
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
				this.RollbackTran(tran);
			}

			Log.leave("UpdateFilters() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// After each successful insert, copies LAST_INSERT_ID() from the same connection into
		/// FilterID.
		/// </summary>
		private void FiltersData_Filters_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			if (e.Status == UpdateStatus.Continue && e.StatementType == StatementType.Insert)
			{
				OdbcCommand cmd = new OdbcCommand("SELECT LAST_INSERT_ID() AS LastID", e.Command.Connection, e.Command.Transaction);
				cmd.CommandTimeout = MySqlDataAccessor.commandTimeout;
                ((DiskCatalogue.Common.FiltersData.Filter)e.Row).FilterID = Convert.ToInt32(cmd.ExecuteScalar());
			}
		}

		/// <summary>
		/// Loads all users and, when at least one exists, all role assignments into the same
		/// UsersData.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes GetUsers(out DiskCatalogue.Common.UsersData data)
		{
			Log.enter("GetUsers()");
			data = new DiskCatalogue.Common.UsersData();
			this.ClearError();

			try
			{
				this.CheckLoggedIn();

				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from Users", this.Connection);
				// Filling by table name puts the rows into the typed Users table of data rather
				// than into a new table.
				int c = dapt.Fill(data, data.Users.TableName);
				Log.trace("{0} Users returned.", c);
				if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;

				if (lastErrorCode == DiskCatalogue.Common.ErrorCodes.Success)
				{
					// The adapter is reused with new command text. Role assignments are loaded
					// only when users were found, so NotFound comes with empty assignments.
					dapt.SelectCommand.CommandText = "select * from UserRoleAssignments";
					Log.trace("{0} UserRoleAssignments returned.", dapt.Fill(data, data.UserRoleAssignments.TableName));
				}
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetUsers() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// Loads one user and that user's role assignments. Login and UpdateUsers pass loggedInUser
		/// as data, so the field is replaced by the first statement.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes GetUser(int userID, out DiskCatalogue.Common.UsersData data)
		{
			Log.enter("GetUser(userID: {0})", userID);
			data = new DiskCatalogue.Common.UsersData();
			this.ClearError();

			try
			{
				this.CheckLoggedIn();
                // userID is an int and is formatted straight into the SQL; an unknown ID gives
                // NotFound and skips the assignments query.
                string sql = string.Format("select * from Users where UserID = {0}", userID);
				OdbcDataAdapter dapt = new OdbcDataAdapter(sql, this.Connection);
				int c = dapt.Fill(data, data.Users.TableName);
				Log.trace("{0} Users returned.", c);
				if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;

				if (lastErrorCode == DiskCatalogue.Common.ErrorCodes.Success)
				{
                    dapt.SelectCommand.CommandText = string.Format("select * from UserRoleAssignments where UserID = {0}", userID);
					Log.trace("{0} UserRoleAssignments returned.", dapt.Fill(data, data.UserRoleAssignments.TableName));
				}
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetUser() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		private void DeleteUserData(DataTable users, OdbcTransaction trans)
		{
            // dt is the copy of deleted rows made by GetChanges. RejectChanges restores those rows
            // so their UserID can be read, because deleted rows cannot be read in their current
            // version. The caller's DataSet is not affected.
            users.RejectChanges();
			foreach (DataRow row in users.Rows)
			{
				// Rows whose UserID is missing or not a positive number are skipped.
				int userID = DiskCatalogue.Common.MiscFunc.Str2IntDef(row["UserID"], 0);
				if (userID > 0)
                {
                    Log.trace("Deleting user {0}...", userID);
                    OdbcCommand cmd;
                    // Removes the rows that refer to the user, in UserRoleAssignments and
                    // Contacts, before the user row itself is deleted by the adapter, so the
                    // parent is never deleted first.
                    cmd = new OdbcCommand(string.Format("delete from UserRoleAssignments where UserID = {0}", userID), this.Connection, trans);
                    cmd.ExecuteNonQuery();

                    cmd = new OdbcCommand(string.Format("delete from Contacts where UserID = {0}", userID), this.Connection, trans);
                    cmd.ExecuteNonQuery();
                }
			}					
		}

		/// <summary>
		/// Saves user changes and role assignments in one transaction. If the logged-in user's row
		/// changed, loggedInUser is reloaded afterwards.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes UpdateUsers(ref DiskCatalogue.Common.UsersData data)
		{
			Log.enter("UpdateUsers()");
			this.ClearError();

			OdbcTransaction tran = null;
			try
			{
				// skip login if only BuiltinPublicUserlogin is modified
				if (data.Users.Count != 1 || !DiskCatalogue.Common.MiscFunc.IsPredefinedUser(data.Users[0].Login) || data.Users[0].Pwd.Length != 0)
					this.CheckLoggedIn();
				
				// if the logged in user was changed we have to refresh the logged in user data
				bool loggedInUserInfoChanged = false;
				// 0 means no logged-in user to watch. A logged-in user not present in data counts
				// as unchanged.
				int checkUserID = 0;
				if (this.LoggedInUser != null && this.LoggedInUser.Users.Count > 0)
				{
					checkUserID = this.LoggedInUser.Users[0].UserID;
					// FindByUserID looks the user up by primary key in the typed table; any row
					// state other than Unchanged counts as a change.
					DiskCatalogue.Common.UsersData.User usr = data.Users.FindByUserID(checkUserID);
					if (usr != null) 
						loggedInUserInfoChanged = usr.RowState != DataRowState.Unchanged;
					Log.trace("Logged in user is {0}modified.", loggedInUserInfoChanged ? string.Empty : "NOT ");
				}
				
				// The empty select gives OdbcCommandBuilder the Users columns; rows are written by
				// the statements it generates.
				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from Users where 1 = 0", this.Connection);

				dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
				new OdbcCommandBuilder(dapt);

				dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.UsersData_Users_RowUpdated);

				tran = this.BeginTransaction(this.Connection);
				dapt.SelectCommand.Transaction = tran;
				// Without server-side cascading, dependent rows are removed first, inside the same
				// transaction, so the later user deletes do not leave them orphaned.
				if (!this.SupportsRefIntegrity)
				{
                    // GetChanges returns a copy holding only the deleted users, or null when there
                    // are none.
                    DataTable dt = data.Users.GetChanges(DataRowState.Deleted);
					if (dt != null && dt.Rows.Count > 0) this.DeleteUserData(dt, tran);
					// DeleteUserData took the deleted users' role assignments, which the DataSet deleted
					// with them: the assignments update below must not delete them again.
					if (dt != null)
						foreach (DataRow row in data.UserRoleAssignments.Select(null, null, DataViewRowState.Deleted))
							if (dt.Rows.Find(row["UserID", DataRowVersion.Original]) != null)
								row.AcceptChanges();
				}
				// For each user row saved, the RowUpdated handler also saves that user's role
				// assignments, so those are already accepted when the check below runs.
				int res = dapt.Update(data.Users);
				Log.trace("{0} Users updated.", res);

				// Whatever is still pending here was not saved through the handler, such as
				// deleted assignments or assignments of users whose own row was unchanged.
				if (data.HasChanges())
				{
					dapt = new OdbcDataAdapter("select * from UserRoleAssignments where 1 = 0", this.Connection); 
					dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
					dapt.SelectCommand.Transaction = tran;
					new OdbcCommandBuilder(dapt);
					Log.trace("{0} UserRoleAssignments updated.", dapt.Update(data.UserRoleAssignments));
				}
				this.CommitTran(tran);

				// The refresh runs only after the commit, so the reloaded data shows the saved
				// state. It uses the ID captured before the update.
				if (loggedInUserInfoChanged)
				{
					Log.trace("Refreshing logged in user info...");
					// loggedInUser is again the out argument, so it is replaced even if the reload
					// fails.
					this.GetUser(checkUserID, out this.loggedInUser);
				}
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
				this.RollbackTran(tran);
			}

			Log.leave("UpdateUsers() = {0}, has changes: {1}", this.lastErrorCode, data.HasChanges());
			return this.lastErrorCode;
		}

		/// <summary>
		/// Keeps users and their role assignments consistent during the Users update. It writes
		/// generated keys back and then saves each user's child assignments through their own
		/// adapter in the same transaction.
		/// </summary>
		private void UsersData_Users_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			// After a successful insert, LAST_INSERT_ID() on this connection holds the new user's
			// key, which is written back into UserID.
			if (e.Status == UpdateStatus.Continue && e.StatementType == StatementType.Insert)
			{
				OdbcCommand cmd = new OdbcCommand("SELECT LAST_INSERT_ID() AS LastID", e.Command.Connection, e.Command.Transaction);
				cmd.CommandTimeout = MySqlDataAccessor.commandTimeout;
                ((DiskCatalogue.Common.UsersData.User)e.Row).UserID = Convert.ToInt32(cmd.ExecuteScalar());
			}

			// Children of deleted users are skipped. For inserts and updates, saving the children
			// right after the parent means they are written once the parent's key is known.
			if (e.StatementType != StatementType.Delete)
			{
                // GetUserRoleAssignments returns the user's child rows through the typed DataSet
                // relation. Update marks them accepted, so UpdateUsers does not save them a second
                // time.
                DiskCatalogue.Common.UsersData.UserRoleAssignment[] assignments = ((DiskCatalogue.Common.UsersData.User)e.Row).GetUserRoleAssignments();
				if (assignments != null && assignments.Length > 0)
				{
					OdbcDataAdapter dapt = new OdbcDataAdapter("select * from UserRoleAssignments where 1 = 0", e.Command.Connection); 
					dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
					dapt.SelectCommand.Transaction = e.Command.Transaction;
					new OdbcCommandBuilder(dapt);
					Log.trace("{0} UserRoleAssignments updated.", dapt.Update(assignments));
				}
			}
		}

		/// <summary>
		/// Loads disks into a new DisksData. On NotLoggedIn, data stays null instead of an empty
		/// data set.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes GetDisks(int userID, out DiskCatalogue.Common.DisksData data)
		{
			Log.enter("GetDisks(userID: {0})", userID);
			data = null;
			this.ClearError();

			try
			{
				this.CheckLoggedIn();
				data = new DiskCatalogue.Common.DisksData();
                string sql = "select * from Disks";
				// A userID of 0 or less loads the disks of all users; a positive value keeps only
				// that user's disks.
				if (userID > 0) sql += string.Format(" where UserID = {0}", userID);
				OdbcDataAdapter dapt = new OdbcDataAdapter(sql, this.Connection);
				int c = dapt.Fill(data, data.Disks.TableName);
				Log.trace("{0} Disks returned.", c);
				if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetDisks() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// Loads the folders of one disk into the caller's DisksData. The disk must already be in
		/// data.Disks; otherwise the result is NotFound and no query runs.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes GetDiskFolders(ref DiskCatalogue.Common.DisksData data, int parentDiskID)
		{
			Log.enter("GetDiskFolders(parentDiskID: {0})", parentDiskID);
			this.ClearError();

			try
			{
				this.CheckLoggedIn();

				if (data.Disks.FindByDiskID(parentDiskID) != null)
				{
                    string sql = "select * from Folders where DiskID = ?";
					OdbcDataAdapter dapt = new OdbcDataAdapter(sql, this.Connection);
					OdbcParameter sp = dapt.SelectCommand.Parameters.Add("DiskID", OdbcType.Int); sp.Value = parentDiskID;
					
					// Rows are added to data.Folders. Calling this again for the same disk
					// refreshes rows that share a primary key instead of adding copies.
					int c = dapt.Fill(data, data.Folders.TableName);
					Log.trace("{0} Folders returned.", c);
				    if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
				}
				else
				{
					// A disk missing from data and a disk without folders both give NotFound; the
					// two cases cannot be told apart by the code alone.
					lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
				}
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetDiskFolders() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// Loads the files of one folder into data.Files. The folder must already be in
		/// data.Folders, so GetDiskFolders must have run for its disk.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes GetFolderFiles(ref DiskCatalogue.Common.DisksData data, int parentFolderID)
		{
			Log.enter("GetFolderFiles(parentFolderID: {0})", parentFolderID);
			this.ClearError();

			try
			{
				this.CheckLoggedIn();

				// The folder is looked up in the caller's data only, with no query; a folder not
				// yet loaded gives NotFound.
				if (data.Folders.FindByFolderID(parentFolderID) != null)
				{
                    string sql = "select * from Files where FolderID = ?";
					OdbcDataAdapter dapt = new OdbcDataAdapter(sql, this.Connection);
					OdbcParameter sp = dapt.SelectCommand.Parameters.Add("FolderID", OdbcType.Int); sp.Value = parentFolderID;
					
					int c = dapt.Fill(data, data.Files.TableName);
					Log.trace("{0} Files returned.", c);
				    if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
				}
				else
				{
					lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
				}
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetFolderFiles() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// Loads the attribute rows of one disk into data.DiskAttributes; the disk must already be
		/// in data.Disks.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes GetDiskAttributes(ref DiskCatalogue.Common.DisksData data, int parentDiskID)
		{
			Log.enter("GetDiskAttributes(parentDiskID: {0})", parentDiskID);
			this.ClearError();

			try
			{
				this.CheckLoggedIn();

				if (data.Disks.FindByDiskID(parentDiskID) != null)
				{
                    string sql = "select * from DiskAttributes where DiskID = ?";
					OdbcDataAdapter dapt = new OdbcDataAdapter(sql, this.Connection);
					OdbcParameter sp = dapt.SelectCommand.Parameters.Add("DiskID", OdbcType.Int); sp.Value = parentDiskID;
					
					int c = dapt.Fill(data, data.DiskAttributes.TableName);
					Log.trace("{0} Disk Attributes returned.", c);
				    if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
				}
				else
				{
					lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
				}
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetDiskAttributes() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// Loads the attribute rows of one folder into data.FolderAttributes; the folder must
		/// already be in data.Folders.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes GetFolderAttributes(ref DiskCatalogue.Common.DisksData data, int parentFolderID)
		{
			Log.enter("GetFolderAttributes(parentFolder.FolderID: {0})", parentFolderID);
			this.ClearError();

			try
			{
				this.CheckLoggedIn();

				if (data.Folders.FindByFolderID(parentFolderID) != null)
				{
                    string sql = "select * from FolderAttributes where FolderID = ?";
					OdbcDataAdapter dapt = new OdbcDataAdapter(sql, this.Connection);
					OdbcParameter sp = dapt.SelectCommand.Parameters.Add("FolderID", OdbcType.Int); sp.Value = parentFolderID;
					
					int c = dapt.Fill(data, data.FolderAttributes.TableName);
					Log.trace("{0} Folder Attributes returned.", c);
				    if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
				}
				else
				{
					lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
				}
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetFolderAttributes() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// Loads the attribute rows of one file into data.FileAttributes; the file must already be
		/// in data.Files.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes GetFileAttributes(ref DiskCatalogue.Common.DisksData data, int parentFileID)
		{
			Log.enter("GetFileAttributes(parentFile.FileID: {0})", parentFileID);
			this.ClearError();

			try
			{
				this.CheckLoggedIn();

				if (data.Files.FindByFileID(parentFileID) != null)
				{
                    string sql = "select * from FileAttributes where FileID = ?";
					OdbcDataAdapter dapt = new OdbcDataAdapter(sql, this.Connection);
					OdbcParameter sp = dapt.SelectCommand.Parameters.Add("FileID", OdbcType.Int); sp.Value = parentFileID;
					
					int c = dapt.Fill(data, data.FileAttributes.TableName);
					Log.trace("{0} File Attributes returned.", c);
				    if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
				}
				else
				{
					lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
				}
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetFileAttributes() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// fileIDs is a comma-separated list of numeric IDs placed inside an IN clause. Attributes
		/// are deleted before the files that own them.
		/// </summary>
		private void DeleteFiles(string fileIDs, OdbcTransaction trans)
		{
			Log.trace("Deleting files {0}...", fileIDs);
			// An empty list does nothing. The callers rely on this when they flush a buffer that
			// may be empty.
			if (fileIDs.Length > 0)
			{
                OdbcCommand cmd;
                // The second statement reuses the same command, so it keeps the transaction passed
                // in.
                cmd = new OdbcCommand(string.Format("delete from FileAttributes where FileID in ({0})", fileIDs), this.Connection, trans);
                cmd.ExecuteNonQuery();
                cmd.CommandText = string.Format("delete from Files where FileID in ({0})", fileIDs);
                cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Deletes the listed folders, their direct files and attributes, and both kinds of
		/// attributes. Sub-folders are not followed here; callers pass every folder ID themselves,
		/// as DeleteDiskChildren and DeleteFolderSubtree do.
		/// </summary>
		private void DeleteFolders(string folderIDs, OdbcTransaction trans)
		{
			Log.trace("Deleting folders {0}...", folderIDs);
			if (folderIDs.Length > 0)
			{
                // delete direct child Files
                OdbcCommand cmd;
                // File IDs are read inside the transaction first, because each file's attributes
                // must go before the file.
                cmd = new OdbcCommand(string.Format("select FileID from Files where FolderID in ({0})", folderIDs), this.Connection, trans);
				OdbcDataAdapter ad = new OdbcDataAdapter(cmd);
				DataSet fids = new DataSet();
				ad.Fill(fids);
				if (fids.Tables.Count > 0)
				{
					StringBuilder sb = new StringBuilder();
					foreach (DataRow row in fids.Tables[0].Rows)
					{
						if (sb.Length > 0) sb.Append(',');
						sb.Append(row[0]);
						// The list is flushed once it reaches Max_IN_Length characters. The ID
						// that crosses the limit is kept, so one batch can run a little past 16000
						// characters before it is sent.
						if (sb.Length >= Max_IN_Length) 
						{
							this.DeleteFiles(sb.ToString(), trans);
							sb.Length = 0;
						}
					}
					if (sb.Length >= 0)
						this.DeleteFiles(sb.ToString(), trans);

	                // delete folders
	                OdbcCommand cmd1;
	                // Folder attributes go first, then the folders, after all their files are
	                // gone.
	                cmd1 = new OdbcCommand(string.Format("delete from FolderAttributes where FolderID in ({0})", folderIDs), this.Connection, trans);
	                cmd1.ExecuteNonQuery();
	                cmd1.CommandText = string.Format("delete from Folders where FolderID in ({0})", folderIDs);
	                cmd1.ExecuteNonQuery();
				}
			}
		}

		// Deletes what is left in the database of a deleted folder's subtree: the sub-folders
		// at any depth before their parents, each with its files and attributes.
		private void DeleteFolderSubtree(object folderID, StringBuilder sb, OdbcTransaction trans)
		{
			// Parameterised lookup of the direct children of folderID. The recursion depth equals
			// the nesting depth of the folder tree.
			OdbcCommand cmd = new OdbcCommand("select FolderID from Folders where MasterFolderID = ?", this.Connection, trans);
			cmd.Parameters.Add("MasterFolderID", OdbcType.Int).Value = folderID;
			OdbcDataAdapter ad = new OdbcDataAdapter(cmd);
			DataSet fids = new DataSet();
			ad.Fill(fids);
			// Children are visited before their parent is appended, so the buffer lists IDs
			// bottom-up. For example, folder 5 holding folder 7, which holds folder 9, gives
			// "9,7,5".
			foreach (DataRow row in fids.Tables[0].Rows)
				this.DeleteFolderSubtree(row[0], sb, trans);
			// The buffer is shared across all recursive calls and across the deleted folders
			// passed by UpdateDisks, which sends the remainder after the last call.
			if (sb.Length > 0) sb.Append(',');
			sb.Append(folderID);
			// A flush mid-way deletes a batch of deeper folders before the batches that contain
			// their parents.
			if (sb.Length >= Max_IN_Length)
			{
				this.DeleteFolders(sb.ToString(), trans);
				sb.Length = 0;
			}
		}

		/// <summary>
		/// Deletes everything below each deleted disk before the disk row itself goes: all its
		/// folders with their files and attributes, its attributes and shares, and its lend
		/// assignments.
		/// </summary>
		private void DeleteDiskChildren(DataTable disks, OdbcTransaction trans)
		{
            // dt is the copy of deleted rows from GetChanges. RejectChanges restores them so
            // DiskID can be read; the caller's data is not affected.
            disks.RejectChanges();
			foreach (DataRow row in disks.Rows)
			{
				int diskID = DiskCatalogue.Common.MiscFunc.Str2IntDef(row["DiskID"], 0);
				if (diskID > 0)
				{
                    Log.trace("Deleting disk {0}...", diskID);

                    // delete folders below the disk
                    OdbcCommand cmd;
                    // Selecting by DiskID returns folders at every depth of the disk, so no
                    // recursion is needed here.
                    cmd = new OdbcCommand("select FolderID from Folders where DiskID = ?", this.Connection, trans);
                    cmd.Parameters.Add("DiskID", OdbcType.Int).Value = diskID;
                    OdbcDataAdapter ad = new OdbcDataAdapter(cmd);
                    DataSet fids = new DataSet();
                    ad.Fill(fids);
                    if (fids.Tables.Count > 0)
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (DataRow r1 in fids.Tables[0].Rows)
                        {
                            if (sb.Length > 0)
                                sb.Append(',');
                            sb.Append(r1[0]);
                            // The same batching as in DeleteFolders: the buffer is sent once it
                            // reaches Max_IN_Length characters, and the remainder after the loop.
                            if (sb.Length >= Max_IN_Length)
                            {
                                this.DeleteFolders(sb.ToString(), trans);
                                sb.Length = 0;
                            }
                        }
                        if (sb.Length > 0)
                            DeleteFolders(sb.ToString(), trans);

                        OdbcCommand cmd1;
                        // diskID is an int from Str2IntDef, formatted straight into both
                        // statements.
                        cmd1 = new OdbcCommand(string.Format("delete from DiskAttributes where DiskID = {0}", diskID), this.Connection, trans);
                        cmd1.ExecuteNonQuery();
                        cmd1.CommandText = string.Format("delete from DiskShares where DiskID = {0}", diskID);
                        cmd1.ExecuteNonQuery();
                     }

                    Log.trace("Deleting disk lend info for disk {0}...", diskID);
                    // Lend assignments are removed even when the folder query gave no table.
                    cmd = new OdbcCommand("delete from LendDiskAssignments where DiskID = ?", this.Connection, trans);
                    cmd.Parameters.Add("DiskID", OdbcType.Int).Value = diskID;
                    Log.trace("{0} LendDiskAssignments deleted", cmd.ExecuteNonQuery());
                }
			}
		}

		/// <summary>
		/// Saves a DisksData tree in one transaction. Without server cascades, children of deleted
		/// disks are removed first. Then disks, folders, files and the three attribute tables are
		/// updated in that order, and what is left of deleted folder subtrees is removed last.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes UpdateDisks(ref DiskCatalogue.Common.DisksData data)
		{
			Log.enter("UpdateDisks()");
			this.ClearError();

			OdbcTransaction tran = null;
			try
			{
				this.CheckLoggedIn();
				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from Disks where 1 = 0", this.Connection);

				dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
				new OdbcCommandBuilder(dapt);

				dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.DisksData_Disks_RowUpdated);
		
				// On servers older than 4.0 this is null, and every statement below runs outside a
				// transaction.
				tran = this.BeginTransaction(this.Connection);
				dapt.SelectCommand.Transaction = tran;
				// Without InnoDB cascades, the dependent rows of deleted disks must be gone before
				// the disk rows are deleted.
				if (!this.SupportsRefIntegrity)
				{
                    // GetChanges makes a copy of the deleted disks, or returns null when no disk
                    // was deleted.
                    DataTable dt = data.Disks.GetChanges(DataRowState.Deleted);
					if (dt != null && dt.Rows.Count > 0) this.DeleteDiskChildren(dt, tran);
					// The deleted disks' attribute rows went with them; deleting them again would find no row.
					if (dt != null) foreach (DataRow r in data.DiskAttributes.Select(null, null, DataViewRowState.Deleted))
						if (dt.Rows.Find(r["DiskID", DataRowVersion.Original]) != null) r.AcceptChanges();
				}
				// The deleted folders' rows below them that the DataSet does not hold are deleted after the adapters.
				DataTable deletedFolders = this.SupportsRefIntegrity ? null : data.Folders.GetChanges(DataRowState.Deleted);
				// For each inserted or updated disk, the RowUpdated handler saves its folders and
				// attributes; those cascade further to files and sub-folders.
				int res = dapt.Update(data.Disks);
				Log.trace("{0} Disks affected.", res);

				// Each later table is updated only while changes remain. Rows saved by the
				// handlers are already accepted, so what remains is mostly deletions and children
				// of unchanged parents.
				if (data.HasChanges())
				{
					dapt = new OdbcDataAdapter("select * from Folders where 1 = 0", this.Connection); 
					dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
					dapt.SelectCommand.Transaction = tran;
					new OdbcCommandBuilder(dapt);
				
					dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.DisksData_Folders_RowUpdated);

					// The Folders handler is attached here too, so files and attributes of folders
					// saved at this level are written right after their folder.
					res = dapt.Update(data.Folders);
					Log.trace("{0} Folders affected.", res);
				}
				
				if (data.HasChanges())
				{
					dapt = new OdbcDataAdapter("select * from Files where 1 = 0", this.Connection); 
					dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
					dapt.SelectCommand.Transaction = tran;
					new OdbcCommandBuilder(dapt);
				
					dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.DisksData_Files_RowUpdated);

					res = dapt.Update(data.Files);
					Log.trace("{0} Files affected.", res);
				}
				
				if (data.HasChanges())
				{
					dapt = new OdbcDataAdapter("select * from DiskAttributes where 1 = 0", this.Connection); 
					dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
					dapt.SelectCommand.Transaction = tran;
					new OdbcCommandBuilder(dapt);
				
					dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.DisksData_DiskAttributes_RowUpdated);

					res = dapt.Update(data.DiskAttributes);
					Log.trace("{0} Disk Attributes affected.", res);
				}
				
				if (data.HasChanges())
				{
					dapt = new OdbcDataAdapter("select * from FolderAttributes where 1 = 0", this.Connection); 
					dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
					dapt.SelectCommand.Transaction = tran;
					new OdbcCommandBuilder(dapt);
				
					dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.DisksData_FolderAttributes_RowUpdated);
					res = dapt.Update(data.FolderAttributes);
					Log.trace("{0} Folder Attributes affected.", res);
				}
				
				if (data.HasChanges())
				{
					dapt = new OdbcDataAdapter("select * from FileAttributes where 1 = 0", this.Connection); 
					dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
					dapt.SelectCommand.Transaction = tran;
					new OdbcCommandBuilder(dapt);
				
					dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.DisksData_FileAttributes_RowUpdated);
					res = dapt.Update(data.FileAttributes);
					Log.trace("{0} File Attributes affected.", res);
				}
				// The adapters have deleted only the folder rows held in data. Their sub-folders,
				// files and attributes still in the database are removed here, bottom-up.
				if (deletedFolders != null)
				{
					StringBuilder sb = new StringBuilder();
					foreach (DataRow row in deletedFolders.Rows)
						this.DeleteFolderSubtree(row["FolderID", DataRowVersion.Original], sb, tran);
					// Sends the IDs left in the buffer after the last batch; an empty buffer does
					// nothing.
					this.DeleteFolders(sb.ToString(), tran);
				}
				// Nothing is committed until every table and the subtree deletions are done; any
				// exception above rolls all of it back.
				this.CommitTran(tran);
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
				this.RollbackTran(tran);
			}

			Log.leave("UpdateDisks() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// Keeps disks and their children consistent during the Disks update. It writes the
		/// generated DiskID back, then saves the disk's folders and attributes through nested
		/// adapters on the same connection and transaction.
		/// </summary>
		private void DisksData_Disks_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			Log.enter("DisksData_Disks_RowUpdated(Status: {0})", e.Status);
			// Errors on a row are only logged here; the adapter still applies its own error
			// handling afterwards.
			if (e.Status == UpdateStatus.ErrorsOccurred && e.Errors != null)
			{
				Log.error(e.Errors);
			}

			// The key is fetched right after the insert, before any child is saved, so the disk
			// row holds the server-assigned DiskID when its folders are written.
			if (e.Status == UpdateStatus.Continue && e.StatementType == StatementType.Insert)
			{
				OdbcCommand cmd = new OdbcCommand("SELECT LAST_INSERT_ID() AS LastID", e.Command.Connection, e.Command.Transaction);
				cmd.CommandTimeout = MySqlDataAccessor.commandTimeout;
                ((DiskCatalogue.Common.DisksData.Disk)e.Row).DiskID = Convert.ToInt32(cmd.ExecuteScalar());
			}

			// Children are saved only after a successful insert or update; deleted disks are
			// handled by DeleteDiskChildren or by the server.
			if (e.Status == UpdateStatus.Continue && e.StatementType != StatementType.Delete)
			{
                DiskCatalogue.Common.DisksData.Folder[] folders = ((DiskCatalogue.Common.DisksData.Disk)e.Row).GetFolders();
				if (folders != null && folders.Length > 0)
				{
					// Each nested adapter gets the Folders handler, so saving a folder in turn
					// saves its files, attributes and sub-folders, walking the whole tree.
					OdbcDataAdapter dapt = new OdbcDataAdapter("select * from Folders where 1 = 0", e.Command.Connection); 
					dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
					dapt.SelectCommand.Transaction = e.Command.Transaction;
					new OdbcCommandBuilder(dapt);
				
					dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.DisksData_Folders_RowUpdated);

					int res = dapt.Update(folders);
					Log.trace("{0} Folders affected.", res);
				}

                DiskCatalogue.Common.DisksData.DiskAttribute[] attributes = ((DiskCatalogue.Common.DisksData.Disk)e.Row).GetDiskAttributes();
				if (attributes != null && attributes.Length > 0)
				{
					OdbcDataAdapter dapt = new OdbcDataAdapter("select * from DiskAttributes where 1 = 0", e.Command.Connection); 
					dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
					dapt.SelectCommand.Transaction = e.Command.Transaction;
					new OdbcCommandBuilder(dapt);
				
					dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.DisksData_DiskAttributes_RowUpdated);

					int res = dapt.Update(attributes);
					Log.trace("{0} Disk Attributes affected.", res);
				}
			}

			Log.leave("DisksData_Disks_RowUpdated()");
		}

		/// <summary>
		/// Same pattern for a folder: writes back the generated FolderID, then saves its files,
		/// folder attributes and sub-folders in the same transaction. Sub-folders call this handler
		/// again, so the recursion follows the folder tree.
		/// </summary>
		private void DisksData_Folders_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			Log.enter("DisksData_Folders_RowUpdated(Status: {0})", e.Status);
			if (e.Status == UpdateStatus.ErrorsOccurred && e.Errors != null)
			{
				Log.error(e.Errors);
			}

			// The new FolderID must be set before the children are saved, since the files and
			// sub-folders below are written right after it.
			if (e.Status == UpdateStatus.Continue && e.StatementType == StatementType.Insert)
			{
				OdbcCommand cmd = new OdbcCommand("SELECT LAST_INSERT_ID() AS LastID", e.Command.Connection, e.Command.Transaction);
				cmd.CommandTimeout = MySqlDataAccessor.commandTimeout;
                ((DiskCatalogue.Common.DisksData.Folder)e.Row).FolderID = Convert.ToInt32(cmd.ExecuteScalar());
			}

			// Deleted folders have no children to save here; their remains are deleted by
			// UpdateDisks after all the adapters have run.
			if (e.Status == UpdateStatus.Continue && e.StatementType != StatementType.Delete)
			{
				Log.trace("Updated folder ID: {0}", ((DiskCatalogue.Common.DisksData.Folder)e.Row).FolderID);
                DiskCatalogue.Common.DisksData.File[] files = ((DiskCatalogue.Common.DisksData.Folder)e.Row).GetFiles();
				if (files != null && files.Length > 0)
				{
					Log.trace("File count: {0}", files.Length);
					foreach (DiskCatalogue.Common.DisksData.File f in files)
					{
						Log.trace("   File: {0}, {1}", f.FileID, f.FolderID);
					}

					OdbcDataAdapter dapt = new OdbcDataAdapter("select * from Files where 1 = 0", e.Command.Connection); 
					dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
					dapt.SelectCommand.Transaction = e.Command.Transaction;
					new OdbcCommandBuilder(dapt);
				
					dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.DisksData_Files_RowUpdated);

					int res = dapt.Update(files);
					Log.trace("{0} Files affected.", res);
				}

                DiskCatalogue.Common.DisksData.FolderAttribute[] attributes = ((DiskCatalogue.Common.DisksData.Folder)e.Row).GetFolderAttributes();
				if (attributes != null && attributes.Length > 0)
				{
					OdbcDataAdapter dapt = new OdbcDataAdapter("select * from FolderAttributes where 1 = 0", e.Command.Connection); 
					dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
					dapt.SelectCommand.Transaction = e.Command.Transaction;
					new OdbcCommandBuilder(dapt);
				
					dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.DisksData_FolderAttributes_RowUpdated);

					int res = dapt.Update(attributes);
					Log.trace("{0} Folder Attributes affected.", res);
				}

                // Nested folders are saved through a new adapter whose handler is this method, so
                // each level writes its own key before its children are saved.
                DiskCatalogue.Common.DisksData.Folder[] subfolders = ((DiskCatalogue.Common.DisksData.Folder)e.Row).GetFolders();
				if (subfolders != null && subfolders.Length > 0)
				{
					OdbcDataAdapter dapt = new OdbcDataAdapter("select * from Folders where 1 = 0", e.Command.Connection); 
					dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
					dapt.SelectCommand.Transaction = e.Command.Transaction;
					new OdbcCommandBuilder(dapt);
				
					dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.DisksData_Folders_RowUpdated);

					int res = dapt.Update(subfolders);
					Log.trace("{0} sub-Folders affected.", res);
				}
			}

			Log.leave("DisksData_Folders_RowUpdated()");
		}

		/// <summary>
		/// Writes the generated FileID back after an insert, then saves the file's attributes in
		/// the same transaction unless the file was deleted.
		/// </summary>
		private void DisksData_Files_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			if (e.Status == UpdateStatus.Continue && e.StatementType == StatementType.Insert)
			{
				OdbcCommand cmd = new OdbcCommand("SELECT LAST_INSERT_ID() AS LastID", e.Command.Connection, e.Command.Transaction);
				cmd.CommandTimeout = MySqlDataAccessor.commandTimeout;
                ((DiskCatalogue.Common.DisksData.File)e.Row).FileID = Convert.ToInt32(cmd.ExecuteScalar());
			}

			// Unlike the Disks and Folders handlers, this check does not require Status Continue.
			if (e.StatementType != StatementType.Delete)
			{
                DiskCatalogue.Common.DisksData.FileAttribute[] attributes = ((DiskCatalogue.Common.DisksData.File)e.Row).GetFileAttributes();
				if (attributes != null && attributes.Length > 0)
				{
					OdbcDataAdapter dapt = new OdbcDataAdapter("select * from FileAttributes where 1 = 0", e.Command.Connection); 
					dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
					dapt.SelectCommand.Transaction = e.Command.Transaction;
					new OdbcCommandBuilder(dapt);
				
					dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.DisksData_FileAttributes_RowUpdated);

					int res = dapt.Update(attributes);
					Log.trace("{0} File Attributes affected.", res);
				}
			}
		}

		/// <summary>
		/// After a successful insert, copies LAST_INSERT_ID() into DiskAttributeID.
		/// </summary>
		private void DisksData_DiskAttributes_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			if (e.Status == UpdateStatus.Continue && e.StatementType == StatementType.Insert)
			{
				OdbcCommand cmd = new OdbcCommand("SELECT LAST_INSERT_ID() AS LastID", e.Command.Connection, e.Command.Transaction);
				cmd.CommandTimeout = MySqlDataAccessor.commandTimeout;
                ((DiskCatalogue.Common.DisksData.DiskAttribute)e.Row).DiskAttributeID = Convert.ToInt32(cmd.ExecuteScalar());
			}
		}

		/// <summary>
		/// After a successful insert, copies LAST_INSERT_ID() into FolderAttributeID.
		/// </summary>
		private void DisksData_FolderAttributes_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			if (e.Status == UpdateStatus.Continue && e.StatementType == StatementType.Insert)
			{
				OdbcCommand cmd = new OdbcCommand("SELECT LAST_INSERT_ID() AS LastID", e.Command.Connection, e.Command.Transaction);
				cmd.CommandTimeout = MySqlDataAccessor.commandTimeout;
                ((DiskCatalogue.Common.DisksData.FolderAttribute)e.Row).FolderAttributeID = Convert.ToInt32(cmd.ExecuteScalar());
			}
		}

		/// <summary>
		/// After a successful insert, copies LAST_INSERT_ID() into FileAttributeID.
		/// </summary>
		private void DisksData_FileAttributes_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			if (e.Status == UpdateStatus.Continue && e.StatementType == StatementType.Insert)
			{
				OdbcCommand cmd = new OdbcCommand("SELECT LAST_INSERT_ID() AS LastID", e.Command.Connection, e.Command.Transaction);
				cmd.CommandTimeout = MySqlDataAccessor.commandTimeout;
                ((DiskCatalogue.Common.DisksData.FileAttribute)e.Row).FileAttributeID = Convert.ToInt32(cmd.ExecuteScalar());
			}
		}

		/// <summary>
		/// Searches names or comments of disks, folders and files and fills data.Results. It builds
		/// one SQL statement from fixed SELECT templates joined with UNION and binds the pattern
		/// and optional user filter as positional parameters. It returns NotFound for no rows and
		/// TooManyMatches when more than maxRows rows exist.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes Search(DiskCatalogue.Common.SearchSource src, DiskCatalogue.Common.SearchType type, string searchPattern, int userID, int maxRows, ref DiskCatalogue.Common.SearchResults data)
		{
			Log.enter("Search(src: {0}, type: {1}, searchPattern: `{2}`, userID: {3}, maxRows: {4})", src, type, searchPattern, userID, maxRows);
			// data is cleared first, so a failed search leaves it empty instead of holding old
			// results.
			data.Clear();
			this.ClearError();
            
			try
			{
				this.CheckLoggedIn();
				
				string sql = string.Empty;
				// ExactMatch compares with '=', so the pattern is used as given; every other type
				// uses LIKE.
				bool fullMatch = type == Common.SearchType.ExactMatch;
				// For LIKE, the user's own % and _ are escaped so they match literally. For
				// example, "50%_off" becomes 50\%\_off before the wildcards below are added.
				string opPattern = fullMatch ? searchPattern : searchPattern.Replace("%", "\\%").Replace("_", "\\_");
				string opSign = fullMatch ? "=" : "LIKE";

				OdbcParameter p1 = null;
				OdbcParameter p2 = null;
				OdbcParameter p3 = null;
				OdbcParameter p4 = null;
				OdbcParameter p5 = null;
				OdbcParameter p6 = null;

				string selectFiles = "SELECT Disks.DiskID, Disks.UserID, Disks.Label AS DiskLabel, Disks.SharingFlags as DiskSharingFlags, Folders.FolderID, Folders.Name AS FolderName, Folders.FullName AS FolderFullName, Files.FileID AS FileID, Files.Name AS FileName, Files.FileSize AS FileSize, Files.FileType AS FileType\r\n  FROM ((Disks INNER JOIN Folders ON Disks.DiskID = Folders.DiskID) INNER JOIN Files ON Folders.FolderID = Files.FolderID)\r\n WHERE Files.";
				// The folder and disk selects fill the columns they lack with 0 and '', so every
				// UNION part returns the same eleven columns in the same order.
				string selectFolders = "SELECT Disks.DiskID, Disks.UserID, Disks.Label AS DiskLabel, Disks.SharingFlags as DiskSharingFlags, Folders.FolderID, Folders.Name AS FolderName, Folders.FullName AS FolderFullName, 0 AS FileID, '' AS FileName, 0 AS FileSize, '' AS FileType\r\n  FROM (Disks INNER JOIN Folders ON Disks.DiskID = Folders.DiskID)\r\n WHERE Folders.";
				string selectDisks = "SELECT Disks.DiskID, Disks.UserID, Disks.Label AS DiskLabel, Disks.SharingFlags as DiskSharingFlags, 0 as FolderID, '' AS FolderName, '' AS FolderFullName, 0 AS FileID, '' AS FileName, 0 AS FileSize, '' AS FileType\r\n  FROM Disks\r\n WHERE Disks.";
				string union = "\r\n UNION\r\n";
				string userFilter = " AND Disks.UserID = ?";
				// Appended right after "WHERE Files.", "WHERE Folders." or "WHERE Disks.", giving
				// for example "WHERE Files.Name LIKE ?".
				string nameCondition = string.Format("Name {0} ?", opSign);
				string commentCondition = string.Format("Comment {0} ?", opSign);

                // Example: for "abc", Contains gives %abc%, StartsWith gives abc%, and EndsWith
                // gives %abc. Any other type keeps the escaped pattern unchanged.
                switch (type)
				{
					case Common.SearchType.Contains:
						opPattern = "%" + opPattern + "%";
						break;
					case Common.SearchType.StartsWith:
						opPattern = opPattern + "%";
						break;
					case Common.SearchType.EndsWith:
						opPattern = "%" + opPattern;
						break;
					case Common.SearchType.Wildcard:
						// "*.*" means everything and becomes "%". Otherwise * becomes % and ?
						// becomes _, so "a?c*.txt" becomes a_c%.txt.
						if (opPattern == "*.*") 
							opPattern = "%";
						else
							opPattern = opPattern.Replace("*", "%").Replace("?", "_");
						break;
				}

                // Each part adds a pattern parameter and, when userID is positive, a user
                // parameter. A userID of 0 or less searches every user's disks.
                switch (src)
				{
                    case Common.SearchSource.FilesAndFolders:
						// UNION needs server version 4.0 or later. Older servers get an exception
						// whose localized message becomes the UnhandledException error.
						if (this.SupportsUNION)
						{
							p1 = new OdbcParameter("FilePattern", OdbcType.NVarChar);
							p2 = new OdbcParameter("FolderPattern", OdbcType.NVarChar);
							sql = selectFiles + nameCondition;
							if (userID > 0)
							{
								p4 = new OdbcParameter("UserParamFile", OdbcType.Int);
								sql = sql + userFilter;
							}
							sql = sql + union + selectFolders + nameCondition;
							if (userID > 0)
							{
								p5 = new OdbcParameter("UserParamFolder", OdbcType.Int);
								sql = sql + userFilter;
							}
						}
						else
						{
							throw new Exception(string.Format(Loc.GetString("Accessor.ErrUnsopportedByMySQLVersion"), this.mySqlVersionStr));
						}
						break;

					case Common.SearchSource.FilesOnly:
						p1 = new OdbcParameter("FilePattern", OdbcType.NVarChar);
						sql = selectFiles + nameCondition;
						if (userID > 0)
						{
							p4 = new OdbcParameter("UserParamFile", OdbcType.Int);
							sql = sql + userFilter;
						}
						break;

					case Common.SearchSource.FoldersOnly:
						p2 = new OdbcParameter("FolderPattern", OdbcType.NVarChar);
						sql = selectFolders + nameCondition;
						if (userID > 0)
						{
							p5 = new OdbcParameter("UserParamFolder", OdbcType.Int);
							sql = sql + userFilter;
						}
						break;

					// Comments are searched in disks, folders and files, in that order in the SQL.
					case Common.SearchSource.Comments:
						if (this.SupportsUNION)
						{
							p1 = new OdbcParameter("@FilePattern", OdbcType.NVarChar);
							p2 = new OdbcParameter("@FolderPattern", OdbcType.NVarChar);
							p3 = new OdbcParameter("@DiskPattern", OdbcType.NVarChar);

							sql = selectDisks + commentCondition;
							if (userID > 0)
							{
								p6 = new OdbcParameter("UserParamDisk", OdbcType.Int);
								sql = sql + userFilter;
							}

							sql = sql + union + selectFolders + commentCondition;
							if (userID > 0)
							{
								p5 = new OdbcParameter("UserParamFolder", OdbcType.Int);
								sql = sql + userFilter;
							}

							sql = sql + union + selectFiles + commentCondition;
							if (userID > 0)
							{
								p4 = new OdbcParameter("UserParamFile", OdbcType.Int);
								sql = sql + userFilter;
							}
						}
						else
						{
							throw new Exception(string.Format(Loc.GetString("Accessor.ErrUnsopportedByMySQLVersion"), this.mySqlVersionStr));
						}
						break;

					// Any other source value throws, which is reported as UnhandledException.
					default:
						throw new Exception(Loc.GetString("acc.UnsupportedSearchSource"));
				}

				// ODBC binds "?" markers by position, so the order of additions must follow the
				// markers in the SQL. The order suits the files-then-folders query. In the
				// Comments query the folder and file parts appear the other way round, which still
				// binds correctly only because the file and folder parameters carry equal values.
				OdbcDataAdapter dapt = new OdbcDataAdapter(sql, this.Connection);
				if (p3 != null) {dapt.SelectCommand.Parameters.Add(p3); p3.Value = opPattern;}
				if (p6 != null) {dapt.SelectCommand.Parameters.Add(p6); p6.Value = userID;}
				if (p1 != null) {dapt.SelectCommand.Parameters.Add(p1); p1.Value = opPattern;}
				if (p4 != null) {dapt.SelectCommand.Parameters.Add(p4); p4.Value = userID;}
				if (p2 != null) {dapt.SelectCommand.Parameters.Add(p2); p2.Value = opPattern;}
				if (p5 != null) {dapt.SelectCommand.Parameters.Add(p5); p5.Value = userID;}

				Log.trace("Searching for `{0}`", opPattern);
				Log.trace("sql: {0}", sql);

				// One row beyond maxRows is fetched so an overflow can be detected. For example,
				// maxRows 100 returns up to 101 rows, and 101 gives TooManyMatches while data
				// keeps all 101 rows. maxRows of 0 or less means no limit.
				int count = dapt.Fill(data, 0, (maxRows <= 0) ? int.MaxValue : maxRows + 1, data.Results.TableName);
                
				Log.trace("{0} Search matches returned.", count);
				if (count == 0) 
                    lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
				else if (maxRows > 0 && count > maxRows) 
                    lastErrorCode = DiskCatalogue.Common.ErrorCodes.TooManyMatches;
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("Search() = {0}", this.lastErrorCode);
			return lastErrorCode;
		}


		/// <summary>
		/// Sums FileCount and FilesSize over all folders of each user's disks, one row per user.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes GetUserStatistics(int userID, out DiskCatalogue.Common.DisksStatsData data)
		{
			Log.enter("GetUserStatistics(userID: {0})", userID);
			data = new DiskCatalogue.Common.DisksStatsData();
			this.ClearError();

			try
			{
				this.CheckLoggedIn();

				// The condition "{0} = 0 OR" makes userID 0 return every user. For example, 0
				// gives "0 = 0 OR d.UserID = 0", which is true for all rows, while 7 gives "7 = 0
				// OR d.UserID = 7".
				OdbcDataAdapter dapt = new OdbcDataAdapter(string.Format("SELECT d.UserID, SUM(f.FileCount) AS FileCount, SUM(f.FilesSize) AS FilesSize \r\n" +
					"FROM (Disks d INNER JOIN Folders f ON d.DiskID = f.DiskID) \r\n" +
					"WHERE {0} = 0 OR d.UserID = {0} GROUP BY d.UserID", userID), this.Connection);
				int c = dapt.Fill(data, data.DisksStats.TableName);
				Log.trace("{0} disk statistics rows returned.", c);
				if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetUserStatistics() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// Applies settings from lines of name=value text, as GetConfigString writes them. Only
		/// commandTimeout and connectionTimeout are recognised; other names and malformed lines are
		/// ignored. A null string does nothing.
		/// </summary>
		public void SetConfigString(string configStr)
		{
			if (configStr != null)
			{
				// Splitting on each newline character separately leaves empty entries between CR
				// and LF; those have no '=' and are skipped below.
				string[] sa = configStr.Split(Environment.NewLine.ToCharArray());
				foreach (string s in sa)
				{
					string[] sp = s.Split(new char[]{'='});
					if (sp != null && sp.Length >= 2)
					{
						string name = sp[0];
						// Everything after the first '=' is joined back together, so a value that
						// contains '=' keeps it.
						string val = string.Join("=", sp, 1, sp.Length - 1);
						
						// Names are compared case-insensitively, and a value that is not a number
						// keeps the current setting as Str2IntDef's default.
						if (string.Compare(name, "commandTimeout", true) == 0)
						{
							MySqlDataAccessor.commandTimeout = DiskCatalogue.Common.MiscFunc.Str2IntDef(val, MySqlDataAccessor.commandTimeout);
							// Values below 30 seconds are raised to 30; for example,
							// "commandTimeout=10" gives 30.
							if (MySqlDataAccessor.commandTimeout < 30) MySqlDataAccessor.commandTimeout = 30;
						}
						else if (string.Compare(name, "connectionTimeout", true) == 0)
						{
							MySqlDataAccessor.connectionTimeout = DiskCatalogue.Common.MiscFunc.Str2IntDef(val, MySqlDataAccessor.connectionTimeout);
							// Values below 15 seconds are raised to 15; for example,
							// "connectionTimeout=5" gives 15.
							if (MySqlDataAccessor.connectionTimeout < 15) MySqlDataAccessor.connectionTimeout = 15;
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes both timeouts in the name=value line format that SetConfigString reads back,
		/// separated by Environment.NewLine.
		/// </summary>
		public string GetConfigString()
		{
			string s = string.Format("commandTimeout={0}{1}connectionTimeout={2}", MySqlDataAccessor.commandTimeout, Environment.NewLine, MySqlDataAccessor.connectionTimeout);
			return s;
		}

		/// <summary>
		/// Returns a new options control on each call; nothing is kept by this object.
		/// </summary>
		public DiskCatalogue.Common.IOptionsControl GetConfigurationControl()
		{
			return new ctlProviderOptions();
		}

        /// <summary>
        /// Lists file names that occur more than once and fills data.DuplicateFiles with each name,
        /// its count and a size. With ignoreFileSizes, names are grouped regardless of size and
        /// FileSize is reported as -1.
        /// </summary>
        public DiskCatalogue.Common.ErrorCodes FindDuplicateFiles(int userID, string searchPattern, bool ignoreFileSizes, ref DiskCatalogue.Common.DuplicateFilesData data)
        {
            Log.enter("FindDuplicateFiles(userID: {0}, searchPattern: {1}, ignoreFileSizes: {2})", userID, searchPattern, ignoreFileSizes);
            data.Clear();
            this.ClearError();

            try
            {
                this.CheckLoggedIn();

                // build pattern
                string opPattern = searchPattern.Replace("%", "\\%").Replace("_", "\\_");
                // The pattern is converted like the Wildcard search: an empty pattern or "*.*"
                // matches every name, and * and ? map to % and _ after the literal % and _ are
                // escaped.
                if (opPattern.Length == 0 || opPattern == "*.*") 
                    opPattern = "%";
                else
                    opPattern = opPattern.Replace("*", "%").Replace("?", "_");
                    
                // build sql
                string sql = string.Empty;
                // Only userID 0 searches all files. Any other value, negative included, keeps
                // files whose folder belongs to a disk of that user. Example: two a.mp3 files of
                // sizes 10 and 20 give one row with Cnt 2 when sizes are ignored, and none
                // otherwise.
                if (userID == 0)
                    if (ignoreFileSizes)
                        sql = "select f.Name, count(f.Name) as Cnt, -1 as FileSize\r\n  from Files as f\r\n where f.Name like ?\r\n group by f.Name\r\nhaving Cnt > 1";
                    else
                        sql = "select f.Name, count(f.Name) as Cnt, f.FileSize\r\n  from Files as f\r\n where f.Name like ?\r\n group by f.Name, f.FileSize\r\nhaving Cnt > 1";
                else
                    if (ignoreFileSizes)
                        sql = string.Format("select f.Name, count(f.Name) as Cnt, -1 as FileSize\r\n  from Files f, Folders fd, Disks d\r\n where f.Name like ?\r\n   and f.FolderID = fd.FolderID\r\n   and fd.DiskID = d.DiskID\r\n   and d.UserID = {0}\r\n group by f.Name\r\nhaving Cnt > 1", userID);
                    else
                        sql = string.Format("select f.Name, count(f.Name) as Cnt, f.FileSize\r\n  from Files f, Folders fd, Disks d\r\n where f.Name like ?\r\n   and f.FolderID = fd.FolderID\r\n   and fd.DiskID = d.DiskID\r\n   and d.UserID = {0}\r\n group by f.Name, f.FileSize\r\nhaving Cnt > 1", userID);

                // run sql
                OdbcDataAdapter dapt = new OdbcDataAdapter(sql, this.Connection);
                // The single "?" in each query is the name pattern; the userID is formatted into
                // the SQL text as an int.
                OdbcParameter p = new OdbcParameter("FilePattern", OdbcType.VarChar);
                dapt.SelectCommand.Parameters.Add(p); p.Value = opPattern;

                // fetch results
                int count = dapt.Fill(data, data.DuplicateFiles.TableName);
                Log.trace("{0} duplicate file rows returned.", count);
                if (count == 0) 
                    lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;
            }
            catch (DiskCatalogue.Common.NotLoggedInException)
            { }
            catch (Exception e)
            {
                Log.error(e);
                lastError = e.Message;
                lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
            }

            Log.leave("FindDuplicateFiles() = {0}", this.lastErrorCode);
            return this.lastErrorCode;
        }

		/// <summary>
		/// Removes the lend assignments that refer to each deleted contact before the contact rows
		/// are deleted. dt is a GetChanges copy, which RejectChanges restores so ContactID can be
		/// read.
		/// </summary>
		private void DeleteContactData(DataTable contacts, OdbcTransaction trans)
		{
            contacts.RejectChanges();
			foreach (DataRow row in contacts.Rows)
			{
				int contactID = DiskCatalogue.Common.MiscFunc.Str2IntDef(row["ContactID"], 0);
				if (contactID > 0) 
                {
                    Log.trace("Deleting contact info for contact ID {0}...", contactID);
                    OdbcCommand cmd;
                    cmd = new OdbcCommand(string.Format("delete from LendDiskAssignments where ContactID = {0}", contactID), this.Connection, trans);
                    cmd.ExecuteNonQuery();
                }
			}					
		}

		/// <summary>
		/// Loads one user's contacts and, when any exist, the lend assignments of those contacts
		/// into the same ContactsData.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes GetUserContacts(int userID, out DiskCatalogue.Common.ContactsData data)
		{
			Log.enter("GetUserContacts(userID: {0})", userID);
			data = new DiskCatalogue.Common.ContactsData();
			this.ClearError();

			try
			{
				this.CheckLoggedIn();
                string sql = "select * from Contacts where UserID = ?";
				OdbcDataAdapter dapt = new OdbcDataAdapter(sql, this.Connection);
				OdbcParameter sp = dapt.SelectCommand.Parameters.Add("UserID", OdbcType.Int); sp.Value = userID;
				
				int c = dapt.Fill(data, data.Contacts.TableName);
				Log.trace("{0} Contacts returned.", c);
				if (c == 0) lastErrorCode = DiskCatalogue.Common.ErrorCodes.NotFound;

				// Assignments are loaded only when contacts were found, so NotFound comes with
				// empty assignments.
				if (lastErrorCode == DiskCatalogue.Common.ErrorCodes.Success)
				{
					// The adapter's command is reused for the join, so the old parameter must go;
					// otherwise the single marker would have two parameters bound to it.
					dapt.SelectCommand.Parameters.Clear();
					dapt.SelectCommand.CommandText = "select a.* from Contacts c, LendDiskAssignments a where c.UserID = ? and c.ContactID = a.ContactID";
					sp = dapt.SelectCommand.Parameters.Add("UserID", OdbcType.Int); sp.Value = userID;
					Log.trace("{0} LendDiskAssignments returned.", dapt.Fill(data, data.LendDiskAssignments.TableName));
				}
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
			}

			Log.leave("GetUserContacts() = {0}", this.lastErrorCode);
			return this.lastErrorCode;
		}

		/// <summary>
		/// Saves contact changes and their lend assignments in one transaction. Without server
		/// cascades, the lend assignments of deleted contacts are removed first.
		/// </summary>
		public DiskCatalogue.Common.ErrorCodes UpdateContacts(ref DiskCatalogue.Common.ContactsData data)
		{
			Log.enter("UpdateContacts()");
			this.ClearError();

			OdbcTransaction tran = null;
			try
			{
				this.CheckLoggedIn();

				OdbcDataAdapter dapt = new OdbcDataAdapter("select * from Contacts where 1 = 0", this.Connection);

				dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
				new OdbcCommandBuilder(dapt);

				dapt.RowUpdated += new OdbcRowUpdatedEventHandler(this.ContactsData_Contacts_RowUpdated);

				tran = this.BeginTransaction(this.Connection);
				dapt.SelectCommand.Transaction = tran;
				// Without InnoDB cascades, the lend rows must be gone before the contacts they
				// point to are deleted.
				if (!this.SupportsRefIntegrity)
				{
                    DataTable dt = data.Contacts.GetChanges(DataRowState.Deleted);
					if (dt != null && dt.Rows.Count > 0) this.DeleteContactData(dt, tran);
				}
				int res = dapt.Update(data.Contacts);
				Log.trace("{0} Contacts updated.", res);

				// Only assignments not already saved by the RowUpdated handler are written here,
				// such as deletions and assignments of unchanged contacts.
				if (data.HasChanges())
				{
					dapt = new OdbcDataAdapter("select * from LendDiskAssignments where 1 = 0", this.Connection); 
					dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
					dapt.SelectCommand.Transaction = tran;
					new OdbcCommandBuilder(dapt);
					Log.trace("{0} LendDiskAssignments updated.", dapt.Update(data.LendDiskAssignments));
				}
				this.CommitTran(tran);
			}
			catch (DiskCatalogue.Common.NotLoggedInException)
			{}
			catch (Exception e)
			{
				Log.error(e);
				lastError = e.Message;
				lastErrorCode = DiskCatalogue.Common.ErrorCodes.UnhandledException;
				this.RollbackTran(tran);
			}

			Log.leave("UpdateContacts() = {0}, has changes: {1}", this.lastErrorCode, data.HasChanges());
			return this.lastErrorCode;
		}

		/// <summary>
		/// Writes the generated ContactID back after each insert. For contacts not being deleted,
		/// it then saves their lend assignments in the same transaction, so UpdateContacts does not
		/// save them again.
		/// </summary>
		private void ContactsData_Contacts_RowUpdated(object sender, System.Data.Odbc.OdbcRowUpdatedEventArgs e)
		{
			if (e.Status == UpdateStatus.Continue && e.StatementType == StatementType.Insert)
			{
				OdbcCommand cmd = new OdbcCommand("SELECT LAST_INSERT_ID() AS LastID", e.Command.Connection, e.Command.Transaction);
				cmd.CommandTimeout = MySqlDataAccessor.commandTimeout;
                ((DiskCatalogue.Common.ContactsData.Contact)e.Row).ContactID = Convert.ToInt32(cmd.ExecuteScalar());
			}

			// As in the Files handler, child assignments are saved here without checking Status;
			// deleted contacts are skipped.
			if (e.StatementType != StatementType.Delete)
			{
                DiskCatalogue.Common.ContactsData.LendDiskAssignment[] assignments = ((DiskCatalogue.Common.ContactsData.Contact)e.Row).GetLendDiskAssignments();
				if (assignments != null && assignments.Length > 0)
				{
					OdbcDataAdapter dapt = new OdbcDataAdapter("select * from LendDiskAssignments where 1 = 0", e.Command.Connection); 
					dapt.SelectCommand.CommandTimeout = MySqlDataAccessor.commandTimeout;
					dapt.SelectCommand.Transaction = e.Command.Transaction;
					new OdbcCommandBuilder(dapt);
					Log.trace("{0} LendDiskAssignments updated.", dapt.Update(assignments));
				}
			}
		}

    }
}
