/*
 * Implements the catalogue's data access on SQL Server. Dialogs gather connection details to
 * create or open a database, Login checks credentials through a stored procedure and keeps the
 * user's record, and the Get and Update methods move typed DataSets to and from stored procedures.
 * Every public method starts with ClearError, records failures in the shared lastError and
 * lastErrorCode fields instead of throwing, and returns that code, so LastError describes only the
 * latest call. One SqlConnection is opened lazily through the Connection property and closed by
 * Logoff and Dispose. Hierarchical updates chain SqlDataAdapter RowUpdated handlers so child rows
 * are written right after their parent inside one transaction.
 */
#region Using directives

using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using DiskCatalogue.Common;

#endregion

namespace DiskCatalogue.SqlDataAccessor
{
	/// <summary>
	/// Implements the <see cref="DiskCatalogue.Common.IDataAccessor"/> interface
	/// using SQL Server.
	/// </summary>
	public class SqlDataAccessor : System.MarshalByRefObject, DiskCatalogue.Common.IDataAccessor, System.IDisposable
	{
		#region Table Names

		/// <summary>
		/// This table is consitently used when clients fill a DataTable with the
		/// output of a stored procedure. Or a query.
		/// </summary>
		public const string IDS_TABLE = "Table";

		/// <summary>
		/// This table is consitently used when clients fill 2 DataTables, one after
		/// the other, with the output of stored procedures that output 2 result sets.
		/// </summary>
		public const string IDS_TABLE1 = "Table1";

		/// <summary>
		/// This table is consitently used when clients fill 3 DataTables, one after
		/// the other, with the output of stored procedures that output 3 result sets.
		/// </summary>
		public const string IDS_TABLE2 = "Table2";

		/// <summary>
		/// This table is consitently used when clients fill 4 DataTables, one after
		/// the other, with the output of stored procedures that output 4 result sets.
		/// </summary>
		public const string IDS_TABLE3 = "Table3";

		#endregion
		#region Vars

		/// <summary>
		/// Last result code, shared by every public method. ClearError resets it to Success at the
		/// start of each call and the error paths overwrite it, so it only ever reflects the most
		/// recent operation.
		/// </summary>
		private DiskCatalogue.Common.ErrorCodes lastErrorCode = 0;
		/// <summary>
		/// Message paired with lastErrorCode and exposed through LastError. It is empty after a
		/// successful call because ClearError runs first.
		/// </summary>
		private string lastError = string.Empty;

		/// <summary>
		/// Keeps the current connection string.
		/// </summary>
		[NonSerialized]
		private string connectionString = string.Empty;

		/// <summary>
		/// Used as the parent window when we need to display a message box.
		/// </summary>
		private object parentForm = null;

		/// <summary>
		/// The timeout for executing stored procedures and queries. Value is in
		/// seconds.
		/// </summary>
		public static int commandTimeout = 30;

		/// <summary>
		/// The timeout for connecting to the database. Value is in seconds.
		/// </summary>
		public static int connectionTimeout = 15;

		/// <summary>
		/// Resource name of the string that contains SQL code to create/recreate
		/// the database schema.
		/// </summary>
		private string strCreateDBSchemaResVar = "strCreateDatabase";

		/// <summary>
		/// Keeps the database connection while the user is logged into the current
		/// database.
		/// </summary>
		private SqlConnection connection = null;

		/// <summary>
		/// Keeps the identity of the user currently logged into the current database.
		/// </summary>
		private UsersData loggedInUser = null;

		#endregion

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public SqlDataAccessor()
		{
		}
		#endregion
		#region IDisposable Members
		public void Dispose ()
		{
			if (null != connection)
			{
				// Only an open connection is closed. Errors from Close are ignored so that the
				// Dispose call below is still reached when the server link has already broken.
				if (ConnectionState.Open == connection.State)
				{
					try
					{
						connection.Close ();
					}
					catch (Exception)
					{
					}
				}
				connection.Dispose ();
			}
		}
		#endregion

		#region IDataAccessor Members
		/// <summary>
		/// Gets the name of the data access provider that implements this interface.
		/// </summary>
		/// <value>The interim name of the provider.</value>
		/// <remarks>
		/// <para><b>
		/// Users must remember the value of this property! For performance
		/// reasons this property should return a constant value, regardless
		/// of the user's UI locale.
		/// </b></para>
		/// </remarks>
		public string ProviderName
		{
			get
			{
				return "Microsoft® SQL Server®™ 7.0 and newer Database";
			}
		}

		/// <summary>
		/// Gets the name of the data access provider that implements this interface.
		/// </summary>
		/// <value>The interim name of the provider.</value>
		/// <remarks>
		/// <para><b>
		/// Users must not depend on the value of this property! It may
		/// vary according to the user's UI locale.
		/// </b></para>
		/// </remarks>
		public string LocalizedProviderName
		{
			get
			{
				// Looks up the ProviderName resource through Loc, so this text follows the UI
				// culture, unlike ProviderName.
				return Loc.GetString("ProviderName");
			}
		}

		/// <summary>
		/// Gets the capabilities of this provider.
		/// </summary>
		/// <value>The capabilities of this provider.</value>
		/// <remarks>
		/// <para><b>
		/// Users must not depend on the value of this property! It may
		/// vary according to the user's UI locale.
		/// </b></para>
		/// </remarks>
		public DataAccessorCaps Capabilities
		{
			get
			{
				// Only the search capability is advertised, which matches the Search method
				// further down.
				return DataAccessorCaps.caCanSearch;
			}
		}

		/// <summary>
		/// Displays a dialog box that the user can use to change the provider's
		/// configuration.
		/// </summary>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		/// <remarks>
		/// <para>
		/// This function displays a modal dialog box, hence the calling thread
		/// blocks until the user closes the dialog.
		/// </para>
		/// <para>
		/// This function fails if the information the user supplies is not
		/// enough to connect to an existing database, create a new one, or open an
		/// existing one. The error code is set to <see cref="ErrorCodes"/>.DBNotConfigured.
		/// In this situation <see cref="LastError"/> provides further details about
		/// the error.
		/// </para>
		/// </remarks>
		public ErrorCodes DisplayDatabaseProperties ()
		{
			Log.enter ("DisplayDatabaseProperties()");
			ClearError ();

			try
			{
				// A logged-in user is required. CheckLoggedIn sets NotLoggedIn and throws, and the
				// empty catch below lets that code become the return value.
				CheckLoggedIn ();
				using (frmSqlDatabaseProps frm = new frmSqlDatabaseProps (this))
				{
					// parentForm becomes the owner only when it really is a Form; otherwise the
					// dialog has no owner. The using block disposes the form once the modal call
					// returns.
					frm.ShowDialog (parentForm is Form ? parentForm as Form : null);
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception ex)
			{
				Log.error (ex);
				lastError = ex.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("DisplayDatabaseProperties() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		internal static Logger Log
		{
			get
			{
				// The logger is static and shared by every instance. It is created on first use,
				// writing to SqlDataAccessor.log in the application's base directory under the
				// name SqlDataAccessor.
				if (null == sLog)
				{
					sLog = new Logger(System.AppDomain.CurrentDomain.BaseDirectory + "SqlDataAccessor.log", "SqlDataAccessor");
				}

				return sLog;
			}
		}
		private static Logger sLog = null;

		/// <summary>
		/// Clears the last error code and message. Respectively,
		/// <see cref="ErrorCodes"/>.Success, and an empty string.
		/// </summary>
		/// <remarks>
		/// This function is called at the top of all functions that this class
		/// implements to allow <see cref="LastError"/> and other to provide
		/// valid information if any error occured inside eg <see cref="CheckLogin"/>.
		/// </remarks>
		private void ClearError ()
		{
			// Message and code are reset together, so a later successful call never reports an
			// older message.
			lastError = string.Empty;
			lastErrorCode = ErrorCodes.Success;
		}

		/// <summary>
		/// Sets the parent form that is used to display any messages to
		/// the user. Any functions that might need to display an error
		/// will need this.
		/// </summary>
		/// <param name="parentForm">The parent window that we want to use.
		/// It must be a <see cref="System.Windows.Forms.Form"/> object.</param>
		public void SetParentForm(object parentForm)
		{
			// Stored as a plain object. Dialog code casts it to Form with an is-check, but the
			// error display casts it directly to IWin32Window, so a non-window value makes that
			// error path throw.
			this.parentForm = parentForm;
		}

		/// <summary>
		/// Gets the database connection used to access the database.
		/// </summary>
		/// <value>The connection in an <b>open</b> state.</value>
		internal SqlConnection Connection
		{
			get
			{
				// Created lazily from the ConnectionString property, which already has a Connect
				// Timeout appended. When OpenDatabase has stored an open connection here, that
				// object is reused instead.
				if (null == connection)
				{
					Log.trace ("Creating connection object... ({0})", this.GetHashCode ());
					connection = new SqlConnection (ConnectionString);
				}
				// Only a Closed connection is reopened. This is how calls made after Logoff get a
				// working connection again. Any other state is returned unchanged.
				if (null != connection  &&  ConnectionState.Closed == connection.State)
				{
					Log.trace ("Opening connection... ({0})", this.GetHashCode ());
					connection.Open ();
				}
				return connection;
			}
		}

		/// <summary>
		/// Executes the given query in the given connection (and in the given
		/// transaction), and fills <b>data</b>, if it's not <b>null</b>.
		/// </summary>
		/// <param name="sql">The SQL statement to execute</param>
		/// <param name="conn">The connection to use.</param>
		/// <param name="tran">The transaction in which to execute the query.</param>
		/// <param name="data">This is filled with the resulting records.</param>
		/// <returns>One of the ErrorCodes.</returns>
		internal DiskCatalogue.Common.ErrorCodes Execute (string sql, SqlConnection conn, SqlTransaction tran, ref DataSet data)
		{
			Log.enter ("Execute(sql: {0})", sql);

			// Runs ad hoc SQL on a connection and optional transaction supplied by the caller;
			// this method never opens or closes conn. With a null DataSet the statement goes
			// through ExecuteNonQuery, otherwise the adapter fills every result set into data.
			SqlCommand command = new SqlCommand (sql, conn, tran);
			command.CommandTimeout = SqlDataAccessor.commandTimeout;

			try
			{
				if (null == data)
				{
					command.ExecuteNonQuery ();
				}
				else
				{
					SqlDataAdapter dataAdapter = new SqlDataAdapter (command);
					dataAdapter.Fill (data);
				}
			}
			catch (Exception e)
			{
				// The failing SQL text is logged before the exception so the statement can be
				// identified in the log.
				Log.error (sql);
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("Execute() = {0}", lastErrorCode);
			// On success the value returned is whatever lastErrorCode already held, so callers
			// reset it with ClearError before calling this method.
			return lastErrorCode;
		}

		/// <summary>
		/// Executes the given query in the given connection (and in the given
		/// transaction), and ignores any returned records.
		/// </summary>
		/// <param name="sql">The SQL statement to execute</param>
		/// <param name="conn">The connection to use.</param>
		/// <param name="tran">The transaction in which to execute the query.</param>
		/// <returns>One of the ErrorCodes.</returns>
		internal DiskCatalogue.Common.ErrorCodes Execute (string sql, SqlConnection conn, SqlTransaction tran)
		{
			DataSet ignore = null;
			// A null DataSet sends the four-argument overload down its ExecuteNonQuery path, so
			// any returned rows are discarded.
			return Execute (sql, conn, tran, ref ignore);
		}

		/// <summary>
		/// Creates or recreates the database schema, given a valid connection
		/// string to an open database.
		/// </summary>
		/// <param name="connStr">The connection string to use.</param>
		/// <returns>One of the ErrorCodes.</returns>
		/// <remarks>
		/// The function uses the resource stored in
		/// <see cref="strCreateDBSchemaResVar"/> to retrieve the SQL code that
		/// does the job. The SQL code is in the file CreateDatabase.resx. Steps
		/// involved in such a change:
		/// <list type="number">
		/// <item>
		/// <description>Edit the SQL code in
		/// SqlDataAccessor/Resources/CreateDatabase.resx.</description></item>
		/// <item>
		/// <description>Make sure "Local Only" is set to "<b>False</b>" for the
		/// file using the <b>Properties</b> window in <b>VS .Net</b>.</description></item>
		/// <item>
		/// <description>From a command prompt in the SDK\v1.1\Bin\ folder to the
		/// path of the .Net framework (ie C:\WINNT\Microsoft.NET\Framework\v1.1.4322)
		/// execute <c>resgen /compile CreateDatabase.resx</c> which produced the output
		/// file CreateDatabase.resources.</description></item>
		/// <item>
		/// <description>Recompile SqlDataAccessor.</description></item>
		/// </list>
		///	<para>Each SQL statement is terminated with "<b>GO</b>" alone on its own
		/// line. This is a convention used by SQL Server's query analizer</para>
		/// </remarks>
		private DiskCatalogue.Common.ErrorCodes CreateDBSchema (string connStr)
		{
			// A fixed placeholder is logged instead of connStr, because connection strings can
			// contain passwords.
			Log.enter ("CreateDBSchema(connStr: '{0}')", "xxx");

			// The timeout is added here because connStr arrives without one. This connection
			// belongs to this method alone and is never stored in the connection field.
			SqlConnection conn = new SqlConnection (AddConnectionTimeout (connStr));

			try
			{
				// Connect to the target DB.
				conn.Open ();

				try
				{
					// Execute the user's schema on the target DB.
					ResourceManager resMgr = new ResourceManager ("DiskCatalogue.SqlDataAccessor.CreateDatabase", System.Reflection.Assembly.GetExecutingAssembly ());
					// The script is read with the invariant culture, so one resource serves every
					// UI language.
					string sqlScript = resMgr.GetString (strCreateDBSchemaResVar, System.Globalization.CultureInfo.InvariantCulture);
					// Each GO standing alone between two Environment.NewLine sequences becomes a
					// one-character separator before the split. For example, 'CREATE TABLE A (x
					// int)', NewLine, 'GO', NewLine, 'CREATE TABLE B (y int)' yields two
					// statements. A GO without a line break on both sides stays inside its
					// statement text.
					string[] statements = sqlScript.Replace (Environment.NewLine + "GO" + Environment.NewLine, "\x01").Split ('\x01');

					foreach (string sql in statements)
					{
						string sqlTrim = sql.Trim ();
						// Blank pieces, such as the one left after a trailing separator, are
						// skipped so no empty batch is sent.
						if (sqlTrim.Length > 0)
						{
							// Statements run one by one with no transaction, so those already
							// executed stay applied when a later one fails and the loop stops.
							lastErrorCode = Execute (sqlTrim, conn, null);
							if (ErrorCodes.Success != lastErrorCode)
							{
								break;
							}
						}
					}
				}
				finally
				{
					// Closing in a finally keeps the connection from staying open when the
					// resource lookup or a statement throws. The exception then reaches the outer
					// catch.
					if (ConnectionState.Open == conn.State)
					{
						conn.Close ();
					}
				}
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("CreateDBSchema() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Creates a database with the required schema.
		/// </summary>
		/// <param name="breakOnError">Instructs the function to break if an error
		/// occurs. If <b>false</b>, the user will be prompted to fix the error.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		/// <remarks>
		/// <para>
		/// This function fails if the information the user supplies is not
		/// enough to create a new database that is suitable to be opened by
		/// calling <see cref="OpenDatabase"/>.
		/// </para>
		/// </remarks>
		public DiskCatalogue.Common.ErrorCodes CreateDatabase (bool breakOnError)
		{
			Log.enter ("CreateDatabase()");
			ClearError ();
			// The stored connection string is cleared first, so after a cancel or a failure this
			// instance has no database configured.
			ConnectionString = string.Empty;

			try
			{
				string connStr = string.Empty;
				string dbName = string.Empty;
				using (frmNewDatabase frm = new frmNewDatabase ())
				{
					DialogResult dlgResult = DialogResult.Cancel;

					// Each pass shows the new-database dialog again. The loop ends when the user
					// cancels, when creation succeeds, or after the first failure when
					// breakOnError is true.
					while ((dlgResult = frm.GetNewDBParams (parentForm is Form ? parentForm as Form : null)) == DialogResult.OK)
					{
						// Each retry starts from a clean error, so feedback from the previous
						// attempt does not carry into this one.
						ClearError ();
						// The string from GetConnectionString(false) is used as it is to run
						// CREATE DATABASE. The catalog name is appended to it only after creation
						// succeeds.
						connStr = frm.GetConnectionString (false);
						dbName = frm.DatabaseNameRaw;

						// replace any invalid characters in the database name with the underscore (_)
						for (int i = 0; i < dbName.Length; i++)
						{
							// Every character listed in Path.InvalidPathChars is replaced by an
							// underscore. Replace swaps all copies of that character at once, so
							// a<b<c becomes a_b_c on the first hit. The loop index stays valid
							// because the length never changes.
							if (Array.IndexOf (Path.InvalidPathChars, dbName[i]) > -1)
							{
								dbName = dbName.Replace (dbName[i], '_');
							}
						}

						SqlConnection conn = new SqlConnection (AddConnectionTimeout (connStr));

						try
						{
							// open the connection to MASTER.
							conn.Open ();

							try
							{
								// The name is bracket-quoted and each ] is doubled, so x]y becomes
								// [x]]y] and cannot close the identifier early.
								string sql = string.Format (@"
SET QUOTED_IDENTIFIER ON

CREATE DATABASE [{0}]
", dbName.Replace ("]", "]]"));
								// Runs through Execute with no DataSet and no transaction, since
								// CREATE DATABASE returns no rows.
								lastErrorCode = Execute (sql, conn, null);
							}
							finally
							{
								// The server connection is closed and released here whatever the
								// outcome, before a second connection is made to the new database.
								if (ConnectionState.Open == conn.State)
								{
									conn.Close ();
								}
								MiscFunc.DoDispose (conn);
							}

							// Only once the database exists is Initial Catalog appended, with the
							// name passed through MiscFunc.EncodeConnectionValue. The schema
							// script is then run by CreateDBSchema, which adds its own timeout.
							if (ErrorCodes.Success == lastErrorCode)
							{
								// connect to the newly created (and empty) database
								connStr += string.Format ("Initial Catalog={0};", MiscFunc.EncodeConnectionValue (dbName));

								// create the schema in the new (empty) database.
								lastErrorCode = CreateDBSchema (connStr);
							}

							// if success now, we are done.
							if (ErrorCodes.Success == lastErrorCode)
							{
								// The raw string, without Connect Timeout, is kept; the
								// ConnectionString getter adds the timeout on every read. No
								// connection stays open here, so the Connection property opens one
								// later.
								connectionString = connStr;
								break;
							}
							else
							{
								// otherwise we provide the user some feedback (if they want it)
								// and force them to try again.
								if (false == breakOnError)
								{
									// With breakOnError false the message is shown and the dialog
									// comes back for another try.
									MiscFunc.ShowError ((IWin32Window) parentForm, LastError, false);
									continue;
								}
								break;
							}
						}
						catch (Exception e)
						{
							// Covers failures outside Execute, mainly conn.Open. The connection is
							// released, then the same breakOnError rule decides between retrying
							// and stopping.
							Log.error (e);
							lastError = e.Message;
							lastErrorCode = ErrorCodes.UnhandledException;
							MiscFunc.DoDispose (conn);

							// if the user doesn't want to break on error, show them and go for
							// another round.
							if (false == breakOnError)
							{
								MiscFunc.ShowError ((IWin32Window) parentForm, e.Message, false);
								continue;
							}
							break;
						}
					}

					// we set an error code if the user clicked the Cancel button.
					if (DialogResult.OK != dlgResult)
					{
						// The loop ends with a non-OK result only when the user cancelled, so only
						// that case maps to DBNotConfigured. A break after a failure keeps that
						// failure's own code.
						lastErrorCode = ErrorCodes.DBNotConfigured;
					}
				}
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("CreateDatabase()");
			return lastErrorCode;
		}

		/// <summary>
		/// Opens an existing database.
		/// </summary>
		/// <param name="breakOnError">Instructs the function to break if an error
		/// occurs. If <b>false</b>, the user will be prompted to fix the error.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		/// <remarks>
		/// <para>
		/// After this function succeeds the user must call <see cref="Login"/>
		/// to logon to the database.
		/// </para>
		/// <para>
		/// This function fails if the information the user supplies is not
		/// enough to open an existing DB. The error code is set to
		/// <see cref="ErrorCodes"/>.DBNotConfigured. In this situation
		/// <see cref="LastError"/> provides further details about the error.
		/// </para>
		/// </remarks>
		public DiskCatalogue.Common.ErrorCodes OpenDatabase (bool breakOnError)
		{
			Log.enter ("OpenDatabase()");
			ClearError ();

			try
			{
				string connStr = string.Empty;
				using (frmNewDatabase frm = new frmNewDatabase ())
				{
					DialogResult dlgResult = DialogResult.Cancel;

					// Loops on the existing-database dialog until the user cancels, a connection
					// opens, or breakOnError stops at the first failure.
					while ((dlgResult = frm.GetExistingDBParams (parentForm is Form ? parentForm as Form : null)) == DialogResult.OK)
					{
						// Each retry starts without the previous attempt's error.
						ClearError ();
						connStr = frm.GetConnectionString (true);

						// Opening the connection is the only check made. No query runs, so any
						// reachable database is accepted here, and the schema is first used by
						// Login.
						SqlConnection conn = new SqlConnection (AddConnectionTimeout (connStr));

						try
						{
							// see if we can open this DB and break.
							conn.Open ();
						}
						catch (Exception e)
						{
							Log.error (e);
							lastError = e.Message;
							lastErrorCode = ErrorCodes.UnhandledException;
							// The failed connection is released before the retry or the break.
							MiscFunc.DoDispose (conn);

							// if the user doesn't want to break on error, show them and go for
							// another round.
							if (false == breakOnError)
							{
								MiscFunc.ShowError ((IWin32Window) parentForm, e.Message, false);
								continue;
							}
							break;
						}

						// On success both the raw string and the already open connection are kept,
						// so the Connection property reuses this connection instead of opening a
						// new one.
						connectionString = connStr;
						connection = conn;
						break;
					}

					// we set an error code if the user clicked the Cancel button.
					if (DialogResult.OK != dlgResult)
					{
						// A non-OK dialog result reaches this point only on cancel.
						lastErrorCode = ErrorCodes.DBNotConfigured;
					}
				}
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("OpenDatabase() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Gets information about the user currently logged into the current
		/// database.
		/// </summary>
		/// <value>A <see cref="UsersData"/> object that contains just the
		/// records for the currently logged in user.</value>
		/// <remarks>
		/// <note>
		/// The roles returned in the DataSet always belong to the logged in user
		/// :)
		/// </note>
		/// </remarks>
		public UsersData LoggedInUser
		{
			get
			{
				return loggedInUser;
			}
		}

		/// <summary>
		/// Determines whether a user is logged into a database or not.
		/// </summary>
		/// <value><b>True</b> if there is a user currently logged in.</value>
		public bool IsLoggedIn
		{
			get
			{
				// Login state is just whether loggedInUser is set. Logoff clears it, and Login
				// fills it through GetUser.
				return null != LoggedInUser;
			}
		}

		private void CheckLoggedIn ()
		{
			// Sets the NotLoggedIn code and its message from Errors.GetMessage before throwing,
			// because callers catch NotLoggedInException with an empty handler and return
			// lastErrorCode unchanged.
			if (false == IsLoggedIn)
			{
				lastErrorCode = ErrorCodes.NotLoggedIn;
				lastError = Errors.GetMessage (lastErrorCode);
				throw new NotLoggedInException ();
			}
		}

		/// <summary>
		/// Checks whether the user credentials supplied are valid.
		/// </summary>
		/// <param name="userName">The user's login.</param>
		/// <param name="password">The user's plain text password.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		/// <param name="userData">A <see cref="UsersData"/> object that contains
		/// the records for only the logged in user. Will be <b>null</b> if an
		/// error is returned.</param>
		public DiskCatalogue.Common.ErrorCodes CheckLogin (string userName, string password, out UsersData userData)
		{
			// The password is never written to the log; a placeholder appears in its place.
			Log.enter ("CheckLogin(userName: `{0}`, `{1}')", userName, "xxx");
			ClearError ();

			// A fresh UsersData is created up front and replaced with null at the end if any check
			// fails, so callers see data only on Success.
			userData = new UsersData ();

			try
			{
				// Uses the Connection property directly and does not require a logged-in user, so
				// it works right after OpenDatabase or CreateDatabase.
				SqlCommand cmd = new SqlCommand ("spGetLogin", Connection);
				cmd.CommandTimeout = commandTimeout;
				cmd.CommandType = CommandType.StoredProcedure;
				SqlDataAdapter ad = new SqlDataAdapter (cmd);
				// The login is passed as a VarChar parameter of size 32. The procedure's result
				// set arrives under the default name Table, which the mapping below sends into the
				// Users table.
				ad.SelectCommand.Parameters.Add ("@Login", SqlDbType.VarChar, 32).Value = userName;

				ad.TableMappings.Add (IDS_TABLE, userData.Users.TableName);

				Log.trace ("{0} Users returned.", ad.Fill (userData, userData.Users.TableName));

				// Zero rows means the login does not exist. The checks run in order, so only the
				// first failing condition is reported.
				lastErrorCode = 0 == userData.Users.Rows.Count ? ErrorCodes.UserNotFound : lastErrorCode;

				if (ErrorCodes.Success == lastErrorCode)
				{
					// string.Compare with ignoreCase false makes the comparison case-sensitive, so
					// a stored Secret against a typed secret gives WrongPassword. Only the first
					// returned row is examined.
					lastErrorCode = 0 != string.Compare (userData.Users[0].Pwd, password, false) ? ErrorCodes.WrongPassword : lastErrorCode;
					// A null IsDisabled counts as enabled. Only an explicit true gives
					// UserDisabled, and only after the password has matched.
					if (ErrorCodes.Success == lastErrorCode  &&  false == userData.Users[0].IsIsDisabledNull ()  &&  true == userData.Users[0].IsDisabled)
					{
						lastErrorCode = ErrorCodes.UserDisabled;
					}
				}
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			if (ErrorCodes.Success != lastErrorCode)
			{
				// Any failure, including an exception, hands the caller null instead of a partly
				// filled object.
				userData = null;
			}

			Log.leave ("CheckLogin() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Logs on a database.
		/// </summary>
		/// <param name="userName">The user's login.</param>
		/// <param name="password">The user's plain text password.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		/// <remarks>
		/// <para>
		/// This function fails if the credentials supplied are not valid. The
		/// error code is set to <see cref="ErrorCodes"/>.UserNotFound,
		/// <see cref="ErrorCodes"/>.WrongPassword, or <see cref="ErrorCodes"/>.UserDisabled.
		/// In this situation <see cref="LastError"/> provides further details
		/// about the error.
		/// </para>
		/// </remarks>
		public DiskCatalogue.Common.ErrorCodes Login (string userName, string password)
		{
			Log.enter ("Login(userName: `{0}`, `{1}')", userName, "xxx");
			// Logoff runs first, so a failed login leaves nobody logged in. The Connection
			// property reopens the closed connection for CheckLogin.
			Logoff ();
			ClearError ();

			try
			{
				UsersData userData = null;
				lastErrorCode = CheckLogin (userName, password, out userData);
				if (ErrorCodes.Success == lastErrorCode)
				{
					// loggedInUser itself is the out argument, so GetUser's first assignment of a
					// new UsersData already makes IsLoggedIn true. That is why the CheckLoggedIn
					// inside GetUser passes during login. The full record, including role
					// assignments, then replaces the single row CheckLogin read.
					lastErrorCode = GetUser (userData.Users[0].UserID, out loggedInUser);
				}
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("Login() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Logs off the current database.
		/// </summary>
		/// <remarks>
		/// This function will always succeed. <see cref="LastError"/> will always
		/// return either an empty string, or the error message of the error that
		/// occured while closing the connection.
		/// </remarks>
		public void Logoff ()
		{
			Log.enter ("Logoff()");
			ClearError ();

			try
			{
				// The user is forgotten before the close, so the instance is logged off even if
				// Close throws. The connection object itself is kept for reuse by the Connection
				// property.
				loggedInUser = null;
				if (null != connection && ConnectionState.Open == connection.State)
				{
					connection.Close ();
				}
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("Logoff()");
		}

		/// <summary>
		/// Gets the description of the last error occured.
		/// </summary>
		/// <value>A string containing the description of the last error occured.
		/// Is an empty string if the last function executed succeeded.</value>
		public string LastError
		{
			get
			{
				return lastError;
			}
		}

		private string AddConnectionTimeout (string connStr)
		{
			string connString = connStr;
			// Appends Connect Timeout with the static connectionTimeout unless the text connect
			// timeout= already appears, in any letter case. A semicolon is added only when needed.
			// With the default, 'Data Source=s;Initial Catalog=d' becomes 'Data Source=s;Initial
			// Catalog=d;Connect Timeout=15', and an empty string becomes ';Connect Timeout=15'.
			if (0 > connStr.ToLower ().IndexOf ("connect timeout="))
			{
				// TrimEnd(null) ignores trailing whitespace, so 'a=b; ' counts as already ending
				// with a semicolon.
				if (false == connStr.TrimEnd (null).EndsWith (";"))
				{
					connString += ";";
				}
				connString += string.Format ("Connect Timeout={0}", connectionTimeout);
			}
			return connString;
		}

		/// <summary>
		/// Gets or sets the connection string.
		/// </summary>
		/// <value>Connection string describing a database/IDataAccessor to use.</value>
		/// <remarks>
		/// <b>
		/// The implementation of this interface should use this property
		/// to store any of the following:
		/// <list type="bullet">
		/// <item>The information supplied by the user in a dialog, or</item>
		/// <item>The pathname of the database file, or</item>
		/// <item>The DataSet containing any records required by this interface.</item>
		/// </list>
		/// </b>
		/// </remarks>
		public string ConnectionString
		{
			get
			{
				// Reads always include the timeout while connectionString stays raw. Writing a
				// value read from here stores the timeout too, and the check in
				// AddConnectionTimeout keeps it from being appended twice.
				return AddConnectionTimeout (connectionString);
			}
			set
			{
				// Setting only replaces the text. An existing connection object keeps its old
				// string, because the Connection property creates a new one only when the field is
				// null.
				connectionString = value;
			}
		}
		#endregion

		/// <summary>
		/// Creates a <see cref="SqlCommand"/> object (with or without first
		/// preparing it).
		/// </summary>
		/// <param name="spName">Name of the stored procedure for which to set up
		/// the parameters.</param>
		/// <param name="connection">The connection to use. This can be <b>null</b></param>
		/// <param name="sourceData">Table containing the parameter values.
		/// This can be <b>null</b></param>
		/// <param name="prepare"><b>True</b> if <b>Prepare</b> must be called.</param>
		/// <returns>The <see cref="SqlCommand"/> object created.</returns>
		private SqlCommand CreateSPCommand (string spName, SqlConnection connection, DataTable sourceData, bool prepare)
		{
			// connection may be null. The command always gets the shared commandTimeout and the
			// StoredProcedure command type.
			SqlCommand cmd = new SqlCommand (spName, connection);
			cmd.CommandTimeout = commandTimeout;
			cmd.CommandType = CommandType.StoredProcedure;

			// Parameters come from ParamsCache.Cache.BuildCmdParams, given the command and
			// sourceData. sourceData is null for the read procedures built here.
			ParamsCache.Cache.BuildCmdParams (cmd, sourceData);

			if (prepare)
			{
				// Prepare is requested only for the update and delete commands, which an adapter
				// runs once for each changed row.
				cmd.Prepare ();
			}

			return cmd;
		}

		/// <summary>
		/// Rolls back a <b>not null</b> SqlTransaction object.
		/// </summary>
		/// <param name="tran">The <b>SqlTransaction</b> object to rollback.</param>
		private void RollbackTran (SqlTransaction tran)
		{
			// A null tran means the failure came before BeginTransaction. Rollback errors are
			// swallowed so the original exception's message stays in lastError.
			if (null != tran)
			{
				try
				{
					tran.Rollback ();
				}
				catch (Exception)
				{
				}
			}
		}

		#region GetRoles/UpdateRoles
		/// <summary>
		/// Gets the roles defined in the database.
		/// </summary>
		/// <param name="data">A <see cref="RolesData"/> object that contains the
		/// requested records set.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetRoles (out RolesData data)
		{
			Log.enter ("GetRoles()");

			// data is assigned before any check, so the out parameter always holds an object, and
			// that object is empty on failure.
			data = new RolesData ();

			ClearError ();

			try
			{
				CheckLoggedIn ();

				SqlCommand cmd = CreateSPCommand ("spGetRoles", Connection, null, false);

				SqlDataAdapter ad = new SqlDataAdapter (cmd);
				// Filling the typed UserRoles table directly uses that table's own name, so no
				// TableMappings entry is needed.
				int n = ad.Fill (data.UserRoles);

				Log.trace ("{0} Roles returned.", n);

				// An empty result is reported as NotFound rather than Success, even though data is
				// still a valid, empty object.
				if (0 == n)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetRoles() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Updates the roles defined in the database.
		/// </summary>
		/// <param name="data">A <see cref="RolesData"/> object that contains the
		/// records set to be updated.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		/// <remarks>
		/// <note>
		/// Record deletions are honored <b>only</b> if the records are marked
		/// as deleted by calling the Delete() method of the <see cref="RolesData.UserRole"/>
		/// object.
		/// </note>
		/// </remarks>
		public DiskCatalogue.Common.ErrorCodes UpdateRoles (ref RolesData data)
		{
			Log.enter ("UpdateRoles()");
			ClearError ();

			SqlTransaction tran = null;
			try
			{
				// One procedure handles both inserted and modified rows, and a second handles
				// deleted rows. The adapter picks between them by RowState and skips unchanged
				// rows.
				SqlCommand cmdUpd = CreateSPCommand ("spUpdateRole", Connection, data.UserRoles, true);
				SqlCommand cmdDel = CreateSPCommand ("spDeleteRole", Connection, data.UserRoles, true);

				SqlDataAdapter ad = new SqlDataAdapter ();
				ad.InsertCommand = ad.UpdateCommand = cmdUpd;
				ad.DeleteCommand = cmdDel;

				// The transaction starts only after both commands exist and is then attached to
				// each of them, because every command on a connection with an open transaction
				// must carry it.
				tran = Connection.BeginTransaction ();
				cmdUpd.Transaction = cmdDel.Transaction = tran;

				// Update sends each changed row and accepts its changes. If a procedure reports
				// zero affected rows, the adapter throws a DBConcurrencyException, which leads to
				// the rollback below.
				Log.trace ("{0} Roles updated.", ad.Update (data.UserRoles));

				tran.Commit ();
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
				// Undoes all database work sent in this call, so either every row is saved or none
				// is.
				RollbackTran (tran);
			}

			Log.leave ("UpdateRoles() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		#endregion
		#region GetCategories/UpdateCategories
		/// <summary>
		/// Gets the categories defined in the database.
		/// </summary>
		/// <param name="data">A <see cref="CategoriesData"/> object that contains
		/// the requested records set.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetCategories (out CategoriesData data)
		{
			Log.enter ("GetCategories()");

			data = new CategoriesData ();

			ClearError ();

			try
			{
				CheckLoggedIn ();

				SqlCommand cmd = CreateSPCommand ("spGetCategories", Connection, null, false);

				SqlDataAdapter ad = new SqlDataAdapter (cmd);
				// Fills the typed Categories table directly, so its own name is used without a
				// mapping.
				int n = ad.Fill (data.Categories);

				Log.trace ("{0} Categories returned.", n);

				if (0 == n)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetCategories() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Updates the categories defined in the database.
		/// </summary>
		/// <param name="data">A <see cref="CategoriesData"/> object that contains the
		/// records set to be updated.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		/// <remarks>
		/// <note>
		/// Record deletions are honored <b>only</b> if the records are marked
		/// as deleted by calling the Delete() method of the <see cref="CategoriesData.Category"/>
		/// object.
		/// </note>
		/// </remarks>
		public DiskCatalogue.Common.ErrorCodes UpdateCategories (ref CategoriesData data)
		{
			Log.enter ("UpdateCategories()");
			ClearError ();

			SqlTransaction tran = null;
			try
			{
				// Same scheme as UpdateRoles: spUpdateCategory handles inserted and modified rows,
				// and spDeleteCategory handles deleted ones.
				SqlCommand cmdUpd = CreateSPCommand ("spUpdateCategory", Connection, data.Categories, true);
				SqlCommand cmdDel = CreateSPCommand ("spDeleteCategory", Connection, data.Categories, true);

				SqlDataAdapter ad = new SqlDataAdapter ();
				ad.InsertCommand = ad.UpdateCommand = cmdUpd;
				ad.DeleteCommand = cmdDel;

				// Both commands are bound to one transaction, committed after every row has been
				// sent.
				tran = Connection.BeginTransaction ();
				cmdUpd.Transaction = cmdDel.Transaction = tran;

				Log.trace ("{0} Categories updated.", ad.Update (data.Categories));

				tran.Commit ();
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
				// Any failure undoes all category changes sent in this call.
				RollbackTran (tran);
			}

			Log.leave ("UpdateCategories() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		#endregion
		#region GetDiskShareAssignments/GetUserShareAssignments/UpdateDiskShareAssignments
		/// <summary>
		/// Gets the disk share assignments for the specified user.
		/// </summary>
		/// <param name="userID">The ID of the user for whom to retrieve disk
		/// share assignments.</param>
		/// <param name="data">A <see cref="DiskSharingData"/> object that contains the
		/// requested records.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetUserShareAssignments (int userID, out DiskSharingData data)
		{
			Log.enter ("GetUserShareAssignments()");

			data = new DiskSharingData ();

			ClearError ();

			try
			{
				CheckLoggedIn ();

				// Built directly, with the same timeout and command type that CreateSPCommand
				// would set, plus one explicit parameter.
				SqlCommand cmd = new SqlCommand ("spGetUserShareAssignments", Connection);
				cmd.CommandTimeout = commandTimeout;
				cmd.CommandType = CommandType.StoredProcedure;

				SqlDataAdapter ad = new SqlDataAdapter (cmd);
				// The rows returned for this user go into DiskShares; no rows means NotFound.
				SqlParameter param = ad.SelectCommand.Parameters.Add ("@UserID", SqlDbType.Int);
				param.Value = userID;
				int n = ad.Fill (data.DiskShares);

				Log.trace ("{0} Disk Shares returned.", n);

				if (0 == n)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetUserShareAssignments() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Gets the user share assignments for the specified disk.
		/// </summary>
		/// <param name="diskID">The ID of the disk for which to retrieve user
		/// share assignments.</param>
		/// <param name="data">A <see cref="DiskSharingData"/> object that contains the
		/// requested records.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetDiskShareAssignments (int diskID, out DiskSharingData data)
		{
			Log.enter ("GetDiskShareAssignments()");

			data = new DiskSharingData ();

			ClearError ();

			try
			{
				CheckLoggedIn ();

				SqlCommand cmd = new SqlCommand ("spGetDiskShareAssignments", Connection);
				cmd.CommandTimeout = commandTimeout;
				cmd.CommandType = CommandType.StoredProcedure;

				SqlDataAdapter ad = new SqlDataAdapter (cmd);
				// The disk ID is passed as an Int parameter, and all assignments returned for that
				// disk go into DiskShares.
				SqlParameter param = ad.SelectCommand.Parameters.Add ("@DiskID", SqlDbType.Int);
				param.Value = diskID;
				int n = ad.Fill (data.DiskShares);

				Log.trace ("{0} Disk Shares returned.", n);

				if (0 == n)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetDiskShareAssignments() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Updates share assignments for one or more users and disks.
		/// </summary>
		/// <param name="data">A <see cref="DiskSharingData"/> object that contains the
		/// records to be saved in the database.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		/// <remarks>
		/// <note>
		/// Record deletions are honored <b>only</b> if the records are marked
		/// as deleted by calling the Delete() method of the <see cref="DiskSharingData.DiskShare"/>
		/// object.
		/// </note>
		/// </remarks>
		public DiskCatalogue.Common.ErrorCodes UpdateShareAssignments (ref DiskSharingData data)
		{
			Log.enter ("UpdateDiskShareAssignments()");
			ClearError ();

			SqlTransaction tran = null;
			try
			{
				// A logged-in user is required. Without one no command is built, and NotLoggedIn
				// is returned through the empty catch below.
				CheckLoggedIn ();

				// spUpdateDiskShareAssignment covers inserted and modified assignments, and
				// spDeleteDiskShareAssignment covers deleted ones.
				SqlCommand cmdUpd = CreateSPCommand ("spUpdateDiskShareAssignment", Connection, data.DiskShares, true);
				SqlCommand cmdDel = CreateSPCommand ("spDeleteDiskShareAssignment", Connection, data.DiskShares, true);

				SqlDataAdapter ad = new SqlDataAdapter ();
				ad.InsertCommand = ad.UpdateCommand = cmdUpd;
				ad.DeleteCommand = cmdDel;

				// One transaction covers every share-assignment row sent by this call.
				tran = Connection.BeginTransaction ();
				cmdUpd.Transaction = cmdDel.Transaction = tran;

				Log.trace ("{0} Disk Shares updated.", ad.Update (data.DiskShares));

				tran.Commit ();
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
				RollbackTran (tran);
			}

			Log.leave ("UpdateDiskShareAssignments() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		#endregion
		#region GetDiskCategories/UpdateDiskCategories
		/// <summary>
		/// Gets the disk categories defined in the database.
		/// </summary>
		/// <param name="data">A <see cref="DiskCategoriesData"/> object that contains
		/// the requested records set.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetDiskCategories (out DiskCategoriesData data)
		{
			Log.enter ("GetDiskCategories()");

			data = new DiskCategoriesData ();

			ClearError ();

			try
			{
				CheckLoggedIn ();

				// Built directly, with the shared timeout and the StoredProcedure type and no
				// parameters.
				SqlCommand cmd = new SqlCommand ("spGetDiskCategories", Connection);
				cmd.CommandTimeout = commandTimeout;
				cmd.CommandType = CommandType.StoredProcedure;

				SqlDataAdapter ad = new SqlDataAdapter (cmd);
				// Fills DiskCategories directly by its table name.
				int n = ad.Fill (data.DiskCategories);

				Log.trace ("{0} Disk Categories returned.", n);

				if (0 == n)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetDiskCategories() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Updates the disk categories defined in the database.
		/// </summary>
		/// <param name="data">A <see cref="DiskCategoriesData"/> object that contains the
		/// records set to be updated.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		/// <remarks>
		/// <note>
		/// Record deletions are honored <b>only</b> if the records are marked
		/// as deleted by calling the Delete() method of the <see cref="DiskCategoriesData.DiskCategory"/>
		/// object.
		/// </note>
		/// </remarks>
		public DiskCatalogue.Common.ErrorCodes UpdateDiskCategories (ref DiskCategoriesData data)
		{
			Log.enter ("UpdateDiskCategories()");
			ClearError ();

			SqlTransaction tran = null;
			try
			{
				CheckLoggedIn ();

				// spUpdateDiskCategory covers inserted and modified rows, and spDeleteDiskCategory
				// covers deleted ones.
				SqlCommand cmdUpd = CreateSPCommand ("spUpdateDiskCategory", Connection, data.DiskCategories, true);
				SqlCommand cmdDel = CreateSPCommand ("spDeleteDiskCategory", Connection, data.DiskCategories, true);

				SqlDataAdapter ad = new SqlDataAdapter ();
				ad.InsertCommand = ad.UpdateCommand = cmdUpd;
				ad.DeleteCommand = cmdDel;

				tran = Connection.BeginTransaction ();
				cmdUpd.Transaction = cmdDel.Transaction = tran;

				Log.trace ("{0} Disk Categories updated.", ad.Update (data.DiskCategories));

				tran.Commit ();
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
				RollbackTran (tran);
			}

			Log.leave ("UpdateDiskCategories() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		#endregion
		#region GetUsers/UpdateUsers
		/// <summary>
		/// Gets all the users accounts in the defined in the database.
		/// </summary>
		/// <param name="data">A <see cref="UsersData"/> object that contains
		/// the requested records set.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetUsers (out UsersData data)
		{
			Log.enter ("GetUsers()");

			data = new UsersData ();

			ClearError ();

			try
			{
				CheckLoggedIn ();

				SqlCommand cmd = new SqlCommand ("spGetUsers", Connection);
				cmd.CommandTimeout = commandTimeout;
				cmd.CommandType = CommandType.StoredProcedure;

				SqlDataAdapter ad = new SqlDataAdapter (cmd);

				// The procedure yields two result sets. The first, named Table, fills Users and
				// the second, named Table1, fills UserRoleAssignments, so the relation between
				// them can be used afterwards.
				ad.TableMappings.Add (IDS_TABLE, data.Users.TableName);
				ad.TableMappings.Add (IDS_TABLE1, data.UserRoleAssignments.TableName);

				int n = ad.Fill (data);

				Log.trace ("{0} Users returned.", n);

				if (0 == n)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetUsers() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Gets the details of a single user in the database.
		/// </summary>
		/// <param name="userID">The ID of the user for whom to retrieve details.</param>
		/// <param name="data">A <see cref="UsersData"/> object that contains
		/// the requested records set.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetUser (int userID, out UsersData data)
		{
			Log.enter ("GetUser(userID: {0})", userID);

			// When GetUser is called with loggedInUser as the out argument, this assignment makes
			// IsLoggedIn true before the CheckLoggedIn below runs.
			data = new UsersData ();

			ClearError ();

			try
			{
				CheckLoggedIn ();

				SqlCommand cmd = new SqlCommand ("spGetUser", Connection);
				cmd.CommandTimeout = commandTimeout;
				cmd.CommandType = CommandType.StoredProcedure;

				SqlDataAdapter ad = new SqlDataAdapter (cmd);

				// Same two-result-set mapping as GetUsers, limited to one user by the @UserID
				// parameter.
				ad.SelectCommand.Parameters.Add ("@UserID", SqlDbType.Int).Value = userID;

				ad.TableMappings.Add (IDS_TABLE, data.Users.TableName);
				ad.TableMappings.Add (IDS_TABLE1, data.UserRoleAssignments.TableName);

				int n = ad.Fill (data);

				Log.trace ("{0} Users returned.", n);

				if (0 == n)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetUser() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Updates the records defined in the database.
		/// </summary>
		/// <param name="data">A <see cref="UsersData"/> object that contains the
		/// records set to be updated.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		/// <remarks>
		/// <note>
		/// Record deletions are honored <b>only</b> if the records are marked
		/// as deleted by calling the Delete() method of the <see cref="UsersData.User"/>
		/// object.
		/// </note>
		/// </remarks>
		public DiskCatalogue.Common.ErrorCodes UpdateUsers (ref UsersData data)
		{
			Log.enter ("UpdateUsers()");
			ClearError ();

			SqlTransaction tran = null;
			try
			{
				// A logged-in user is required unless the DataSet holds exactly one user whose
				// Login MiscFunc.IsPredefinedUser accepts and whose Pwd is empty. Only that single
				// case may be saved before anyone logs in.
				if (1 != data.Users.Count  ||  false == MiscFunc.IsPredefinedUser (data.Users[0].Login)  ||  0 != data.Users[0].Pwd.Length)
				{
					CheckLoggedIn ();
				}

				// see if the logged in user's record ahs been modified.
				bool userModified = false;
				int loggedInUserID = 0;
				// With nobody logged in, loggedInUserID stays 0 and userModified stays false,
				// which skips the refresh after commit.
				if (null != LoggedInUser  &&  0 < LoggedInUser.Users.Count)
				{
					loggedInUserID = LoggedInUser.Users[0].UserID;

					UsersData.User user = data.Users.FindByUserID (loggedInUserID);
					if (null != user)
					{
						// Any RowState other than Unchanged on the logged-in user's row counts as
						// a modification.
						userModified = DataRowState.Unchanged != user.RowState;
					}

					Log.trace ("Logged in user is {0}modified.", userModified ? string.Empty : "NOT ");
				}

				// update the users
				SqlCommand cmdUpdUser = CreateSPCommand ("spUpdateUser", Connection, data.Users, true);
				SqlCommand cmdDelUser = CreateSPCommand ("spDeleteUser", Connection, data.Users, true);
				// The role-assignment commands are built here for a second pass over rows the
				// RowUpdated handler does not reach.
				SqlCommand cmdUpdUserRole = CreateSPCommand ("spUpdateUserRoleAssignment", Connection, data.UserRoleAssignments, true);
				SqlCommand cmdDelUserRole = CreateSPCommand ("spDeleteUserRoleAssignment", Connection, data.UserRoleAssignments, true);

				tran = Connection.BeginTransaction ();
				// All four commands share one transaction, which the RowUpdated handler also
				// reuses through e.Command.Transaction.
				cmdUpdUser.Transaction = cmdDelUser.Transaction = cmdUpdUserRole.Transaction = cmdDelUserRole.Transaction = tran;

				SqlDataAdapter adUser = new SqlDataAdapter ();
				adUser.InsertCommand = adUser.UpdateCommand = cmdUpdUser;
				adUser.DeleteCommand = cmdDelUser;
				// After each user row is sent, UsersData_Users_RowUpdated writes that user's role
				// assignments at once, inside the same transaction.
				adUser.RowUpdated += new SqlRowUpdatedEventHandler(UsersData_Users_RowUpdated);

				int n = adUser.Update (data.Users);
				Log.trace ("{0} Users updated.", n);

				SqlDataAdapter adUserRole;
				{
					// Rows already written by the handler have been accepted, so HasChanges is
					// true only when something is left, such as assignments of unchanged or
					// deleted users. Those rows are sent here with the prebuilt commands.
					if (data.HasChanges ())
					{
						adUserRole = new SqlDataAdapter ();
						adUserRole.InsertCommand = adUserRole.UpdateCommand = cmdUpdUserRole;
						adUserRole.DeleteCommand = cmdDelUserRole;

						n = adUserRole.Update (data.UserRoleAssignments);
						Log.trace ("{0} UserRoleAssignments updated.", n);
					}
				}

				tran.Commit ();

				if (userModified)
				{
					Log.trace ("Refreshing logged in user info...");
					// Runs only after the commit, so the refreshed record holds saved data.
					// loggedInUser is the out argument, so it is replaced with the newly read
					// object.
					GetUser (loggedInUserID, out loggedInUser);
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
				RollbackTran (tran);
			}

			Log.leave ("UpdateUsers() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Called after each record in the Users table was updated. This function
		/// causes the function's <i>sender</i> row's child <i>UserRoleAssignment</i>
		/// rows to be updated.
		/// </summary>
		/// <param name="sender">The SqlDataAdapter that caused the event to fire.</param>
		/// <param name="e">The event argumnets of the event.</param>
		private void UsersData_Users_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
		{
			// only do this if the record in the User's table was changed.
			if (UpdateStatus.Continue == e.Status  &&  StatementType.Delete != e.StatementType)
			{
				// Runs for every user row the adapter sends; deletes and rows that failed are
				// skipped. Only the child rows returned by GetUserRoleAssignments are written.
				UsersData.UserRoleAssignment[] arRows = ((UsersData.User) e.Row).GetUserRoleAssignments ();

				if (null != arRows  &&  0 < arRows.Length)
				{
					UsersData data = ((UsersData.User) e.Row).Table.DataSet as UsersData;

					// The children use the connection and transaction of the command that just
					// ran, so they commit or roll back together with their parent. These commands
					// are rebuilt for every parent row.
					SqlCommand cmdUpdUserRole = CreateSPCommand ("spUpdateUserRoleAssignment", e.Command.Connection, data.UserRoleAssignments, true);
					SqlCommand cmdDelUserRole = CreateSPCommand ("spDeleteUserRoleAssignment", e.Command.Connection, data.UserRoleAssignments, true);
					cmdUpdUserRole.Transaction = cmdDelUserRole.Transaction = e.Command.Transaction;

					SqlDataAdapter adUserRole = new SqlDataAdapter ();
					adUserRole.InsertCommand = adUserRole.UpdateCommand = cmdUpdUserRole;
					adUserRole.DeleteCommand = cmdDelUserRole;

					// Update on the row array sends only rows with pending changes and accepts
					// them, so the later pass in UpdateUsers will not send them again.
					int n = adUserRole.Update (arRows);
					Log.trace ("{0} UserRoleAssignments updated.", n);
				}
			}
		}
		#endregion
		#region GetDisks/UpdateDisks
		/// <summary>
		/// Gets the disks defined in the database for a given user.
		/// </summary>
		/// <param name="userID">ID of the user for whom to return all their disks.</param>
		/// <param name="data">A <see cref="DisksData"/> object that contains
		/// the requested records set.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetDisks (int userID, out DisksData data)
		{
			Log.enter ("GetDisks(userID: {0})", userID);
			// data stays null when no user is logged in or the command cannot be built, because
			// the DataSet is created only after those steps.
			data = null;
			ClearError ();

			try
			{
				CheckLoggedIn ();

				SqlCommand cmd = new SqlCommand ("spGetDisks", Connection);
				cmd.CommandTimeout = commandTimeout;
				cmd.CommandType = CommandType.StoredProcedure;

				data = new DisksData ();

				SqlDataAdapter ad = new SqlDataAdapter (cmd);

				ad.SelectCommand.Parameters.Add ("@UserID", SqlDbType.Int).Value = userID;

				// Only the first result set is mapped, into Disks. Folders, files and attributes
				// are loaded on demand into this same DataSet by the methods below.
				ad.TableMappings.Add (IDS_TABLE, data.Disks.TableName);
				int n = ad.Fill (data);

				Log.trace ("{0} Disks returned.", n);

				if (0 == n)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetDisks() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Gets all the folders for a given disk, and fills the same
		/// <see cref="DisksData"/> object passed in as data.
		/// </summary>
		/// <param name="data">The DataSet that was previously filled
		/// using <see cref="GetDisks"/>, and to which the Folders are
		/// to be appended.</param>
		/// <param name="parentDiskID">The ID of the disk for whom to
		/// retrieve the folders.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetDiskFolders (ref DisksData data, int parentDiskID)
		{
			Log.enter ("GetDiskFolders(parentDiskID: {0})", parentDiskID);
			ClearError ();

			try
			{
				CheckLoggedIn ();

				// The disk must already be in data, as loaded by GetDisks; otherwise NotFound is
				// returned without any query.
				if (null != data.Disks.FindByDiskID (parentDiskID))
				{
					SqlCommand cmd = new SqlCommand ("spGetDiskFolders", Connection);
					cmd.CommandTimeout = commandTimeout;
					cmd.CommandType = CommandType.StoredProcedure;

					SqlDataAdapter ad = new SqlDataAdapter (cmd);

					ad.SelectCommand.Parameters.Add ("@DiskID", SqlDbType.Int).Value = parentDiskID;

					// Fill adds into the existing Folders table of the same DataSet, so calls for
					// several disks accumulate. Rows whose primary key is already present are
					// refreshed rather than duplicated.
					int n = ad.Fill (data, data.Folders.TableName);

					Log.trace ("{0} Folders returned.", n);

					if (0 == n)
					{
						lastErrorCode = ErrorCodes.NotFound;
					}
				}
				else
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetDiskFolders() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Gets all the files for a given folder, and fills the same
		/// <see cref="DisksData"/> object passed in as data.
		/// </summary>
		/// <param name="data">The DataSet that was previously filled
		/// using <see cref="GetDisks"/>, and to which the Files are
		/// to be appended.</param>
		/// <param name="parentFolderID">The ID of the Folder for whom to
		/// retrieve the Files.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetFolderFiles (ref DisksData data, int parentFolderID)
		{
			Log.enter ("GetFolderFiles(parentFolderID: {0})", parentFolderID);
			ClearError ();

			try
			{
				CheckLoggedIn ();

				// The folder must already be loaded, normally by GetDiskFolders, so loading goes
				// disk, then folder, then file.
				if (null != data.Folders.FindByFolderID (parentFolderID))
				{
					SqlCommand cmd = new SqlCommand ("spGetFolderFiles", Connection);
					cmd.CommandTimeout = commandTimeout;
					cmd.CommandType = CommandType.StoredProcedure;

					SqlDataAdapter ad = new SqlDataAdapter (cmd);

					ad.SelectCommand.Parameters.Add ("@FolderID", SqlDbType.Int).Value = parentFolderID;

					// Files accumulate in the shared Files table across calls for different
					// folders.
					int n = ad.Fill (data, data.Files.TableName);

					Log.trace ("{0} Files returned.", n);

					if (0 == n)
					{
						lastErrorCode = ErrorCodes.NotFound;
					}
				}
				else
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetFolderFiles() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Gets all the disk attributes for the given disk, and fills the same
		/// <see cref="DisksData"/> object passed in as data.
		/// </summary>
		/// <param name="data">The DataSet that was previously filled
		/// using <see cref="GetDisks"/>, and to which the DiskAttributes are
		/// to be appended.</param>
		/// <param name="parentDiskID">The ID of the Disk for whom to
		/// retrieve the DiskAttributes.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetDiskAttributes (ref DisksData data, int parentDiskID)
		{
			Log.enter ("GetDiskAttributes(parentDiskID: {0})", parentDiskID);
			ClearError ();

			try
			{
				CheckLoggedIn ();

				// Attributes load only for a disk already present in data; otherwise NotFound is
				// returned without any query.
				if (null != data.Disks.FindByDiskID (parentDiskID))
				{
					SqlCommand cmd = new SqlCommand ("spGetDiskAttributes", Connection);
					cmd.CommandTimeout = commandTimeout;
					cmd.CommandType = CommandType.StoredProcedure;

					SqlDataAdapter ad = new SqlDataAdapter (cmd);

					ad.SelectCommand.Parameters.Add ("@DiskID", SqlDbType.Int).Value = parentDiskID;

					int n = ad.Fill (data, data.DiskAttributes.TableName);

					Log.trace ("{0} Disk Attributes returned.", n);

					if (0 == n)
					{
						lastErrorCode = ErrorCodes.NotFound;
					}
				}
				else
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetDiskAttributes() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Gets all the Folder attributes for the given folder, and fills the same
		/// <see cref="DisksData"/> object passed in as data.
		/// </summary>
		/// <param name="data">The DataSet that was previously filled
		/// using <see cref="GetDisks"/>, and to which the FolderAttributes are
		/// to be appended.</param>
		/// <param name="parentFolderID">The ID of the Folder for whom to
		/// retrieve the FolderAttributes.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetFolderAttributes (ref DisksData data, int parentFolderID)
		{
			Log.enter ("GetFolderAttributes(parentFolderID: {0})", parentFolderID);
			ClearError ();

			try
			{
				CheckLoggedIn ();

				// The folder must already be in data before its attributes are read.
				if (null != data.Folders.FindByFolderID (parentFolderID))
				{
					SqlCommand cmd = new SqlCommand ("spGetFolderAttributes", Connection);
					cmd.CommandTimeout = commandTimeout;
					cmd.CommandType = CommandType.StoredProcedure;

					SqlDataAdapter ad = new SqlDataAdapter (cmd);

					ad.SelectCommand.Parameters.Add ("@FolderID", SqlDbType.Int).Value = parentFolderID;

					int n = ad.Fill (data, data.FolderAttributes.TableName);

					Log.trace ("{0} Folder Attributes returned.", n);

					if (0 == n)
					{
						lastErrorCode = ErrorCodes.NotFound;
					}
				}
				else
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetFolderAttributes() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Gets all the file attributes for the given file, and fills the same
		/// <see cref="DisksData"/> object passed in as data.
		/// </summary>
		/// <param name="data">The DataSet that was previously filled
		/// using <see cref="GetDisks"/>, and to which the FileAttributes are
		/// to be appended.</param>
		/// <param name="parentFileID">The ID of the File for whom to
		/// retrieve the FileAttributes.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetFileAttributes (ref DisksData data, int parentFileID)
		{
			Log.enter ("GetFileAttributes(parentFileID: {0})", parentFileID);
			ClearError ();

			try
			{
				CheckLoggedIn ();

				// The file must already be in data, normally through GetFolderFiles, before its
				// attributes are read.
				if (null != data.Files.FindByFileID (parentFileID))
				{
					SqlCommand cmd = new SqlCommand ("spGetFileAttributes", Connection);
					cmd.CommandTimeout = commandTimeout;
					cmd.CommandType = CommandType.StoredProcedure;

					SqlDataAdapter ad = new SqlDataAdapter (cmd);

					ad.SelectCommand.Parameters.Add ("@FileID", SqlDbType.Int).Value = parentFileID;

					int n = ad.Fill (data, data.FileAttributes.TableName);

					Log.trace ("{0} File Attributes returned.", n);

					if (0 == n)
					{
						lastErrorCode = ErrorCodes.NotFound;
					}
				}
				else
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetFileAttributes() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		private void LogRowError (DataRow row)
		{
			// Logs a row the adapter reported as failed. Only the columns marked in error are
			// logged when there are any; otherwise every column is logged as a warning.
			if (row.HasErrors)
			{
				DataColumn[] arColumns = row.GetColumnsInError ();
				if (null != arColumns)
				{
					foreach (DataColumn col in arColumns)
					{
						// A deleted row has no current version, so its original values are read;
						// other rows use the default version.
						Log.error ("Column: {0}, value: {1}", col.ColumnName, row[col.ColumnName, DataRowState.Deleted == row.RowState ? DataRowVersion.Original : DataRowVersion.Default]);
					}
				}
			}
			else
			{
				Log.warn ("The row in question does not have errors! The values are:");
				foreach (DataColumn col in row.Table.Columns)
				{
					Log.warn ("Column: {0}, value: {1}", col.ColumnName, row[col.ColumnName, DataRowState.Deleted == row.RowState ? DataRowVersion.Original : DataRowVersion.Default]);
				}
			}
		}

		/// <summary>
		/// Updates the records defined in the database.
		/// </summary>
		/// <param name="data">A <see cref="DisksData"/> object that contains the
		/// records set to be updated.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		/// <remarks>
		/// <note>
		/// Record deletions are honored <b>only</b> if the records are marked
		/// as deleted by calling the Delete() method of the relevant object.
		/// </note>
		/// </remarks>
		public DiskCatalogue.Common.ErrorCodes UpdateDisks (ref DisksData data)
		{
			Log.enter ("UpdateDisks()");
			ClearError ();

			SqlTransaction tran = null;
			try
			{
				// All six tables below are saved only for a logged-in user.
				CheckLoggedIn ();

				// update the disks
				SqlCommand cmdUpdateDisk = CreateSPCommand ("spUpdateDisk", Connection, data.Disks, true);
				// Every update and delete command for the six tables is built before the
				// transaction starts, and the transaction is attached to all of them at once
				// below.
				SqlCommand cmdDeleteDisk = CreateSPCommand ("spDeleteDisk", Connection, data.Disks, true);

				// update the disk attributes
				SqlCommand cmdUpdateDiskAttrib = CreateSPCommand ("spUpdateDiskAttribute", Connection, data.DiskAttributes, true);
				SqlCommand cmdDeleteDiskAttrib = CreateSPCommand ("spDeleteDiskAttribute", Connection, data.DiskAttributes, true);

				// update the folders
				SqlCommand cmdUpdateFolder = CreateSPCommand ("spUpdateFolder", Connection, data.Folders, true);
				SqlCommand cmdDeleteFolder = CreateSPCommand ("spDeleteFolder", Connection, data.Folders, true);

				// update the folder attributes
				SqlCommand cmdUpdateFolderAttrib = CreateSPCommand ("spUpdateFolderAttribute", Connection, data.FolderAttributes, true);
				SqlCommand cmdDeleteFolderAttrib = CreateSPCommand ("spDeleteFolderAttribute", Connection, data.FolderAttributes, true);
								
				// update the files
				SqlCommand cmdUpdateFile = CreateSPCommand ("spUpdateFile", Connection, data.Files, true);
				SqlCommand cmdDeleteFile = CreateSPCommand ("spDeleteFile", Connection, data.Files, true);

				// update the file attributes
				SqlCommand cmdUpdateFileAttrib = CreateSPCommand ("spUpdateFileAttribute", Connection, data.FileAttributes, true);
				SqlCommand cmdDeleteFileAttrib = CreateSPCommand ("spDeleteFileAttribute", Connection, data.FileAttributes, true);

				tran = Connection.BeginTransaction ();
				cmdUpdateDisk.Transaction = cmdDeleteDisk.Transaction =
					cmdUpdateFolder.Transaction = cmdDeleteFolder.Transaction =
					cmdUpdateFile.Transaction = cmdDeleteFile.Transaction =
					cmdUpdateDiskAttrib.Transaction = cmdDeleteDiskAttrib.Transaction =
					cmdUpdateFolderAttrib.Transaction = cmdDeleteFolderAttrib.Transaction =
					cmdUpdateFileAttrib.Transaction = cmdDeleteFileAttrib.Transaction =
					tran;

				SqlDataAdapter ad;

				{
					ad = new SqlDataAdapter ();
					ad.InsertCommand = ad.UpdateCommand = cmdUpdateDisk;
					ad.DeleteCommand = cmdDeleteDisk;
					// Sending the disks drives a cascade. DisksData_Disks_RowUpdated writes each
					// disk's folders and disk attributes. The folder handler writes files, folder
					// attributes and subfolders, recursively. The file handler writes file
					// attributes. All of this runs in this transaction.
					ad.RowUpdated += new SqlRowUpdatedEventHandler (DisksData_Disks_RowUpdated);

					Log.trace ("{0} Disks affected.", ad.Update (data.Disks));
				}

				// Each later pass runs only while the DataSet still has changes. Rows written by
				// the cascade have been accepted, so these passes pick up what it did not reach,
				// such as children of unchanged or deleted parents.
				if (data.HasChanges ())
				{
					ad = new SqlDataAdapter ();
					ad.InsertCommand = ad.UpdateCommand = cmdUpdateFolder;
					ad.DeleteCommand = cmdDeleteFolder;
					// With the folder handler attached here too, leftover folders still cascade to
					// their files, folder attributes and subfolders.
					ad.RowUpdated += new SqlRowUpdatedEventHandler (DisksData_Folders_RowUpdated);

					Log.trace ("{0} Folders affected.", ad.Update (data.Folders));
				}

				if (data.HasChanges ())
				{
					ad = new SqlDataAdapter ();
					ad.InsertCommand = ad.UpdateCommand = cmdUpdateFile;
					ad.DeleteCommand = cmdDeleteFile;
					// Leftover files still cascade to their file attributes through the file
					// handler.
					ad.RowUpdated += new SqlRowUpdatedEventHandler (DisksData_Files_RowUpdated);

					Log.trace ("{0} Files affected.", ad.Update (data.Files));
				}

				// The attribute tables come last and have no handlers, since nothing sits below
				// them.
				if (data.HasChanges ())
				{
					ad = new SqlDataAdapter ();
					ad.InsertCommand = ad.UpdateCommand = cmdUpdateDiskAttrib;
					ad.DeleteCommand = cmdDeleteDiskAttrib;

					Log.trace ("{0} Disk Attributes affected.", ad.Update (data.DiskAttributes));
				}

				if (data.HasChanges ())
				{
					ad = new SqlDataAdapter ();
					ad.InsertCommand = ad.UpdateCommand = cmdUpdateFolderAttrib;
					ad.DeleteCommand = cmdDeleteFolderAttrib;

					Log.trace ("{0} Folder Attributes affected.", ad.Update (data.FolderAttributes));
				}

				if (data.HasChanges ())
				{
					ad = new SqlDataAdapter ();
					ad.InsertCommand = ad.UpdateCommand = cmdUpdateFileAttrib;
					ad.DeleteCommand = cmdDeleteFileAttrib;

					Log.trace ("{0} File Attributes affected.", ad.Update (data.FileAttributes));
				}

				// The commit happens only after every pass. Any exception from a pass or a handler
				// rolls the whole set back below.
				tran.Commit ();
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
				RollbackTran (tran);
			}

			Log.leave ("UpdateDisks() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		private void DisksData_Disks_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
		{
			// only do this if the record in the Disk's table was changed.
			if (e.Status == UpdateStatus.Continue  &&  StatementType.Delete != e.StatementType)
			{
				// update the child Folders
				{
					// Folders related to this disk through GetFolders are sent with the folder
					// handler attached, so each one cascades further. Rows already accepted in an
					// earlier step have no changes and are skipped.
					DisksData.Folder[] arFolderRows = ((DisksData.Disk) e.Row).GetFolders ();

					if (null != arFolderRows  &&  0 < arFolderRows.Length)
					{
						DisksData data = e.Row.Table.DataSet as DisksData;

						// Uses the Connection property, which is the same connection the adapter
						// is running on, together with the transaction of the command that fired.
						SqlCommand cmdUpdateFolder = CreateSPCommand ("spUpdateFolder", Connection, data.Folders, true);
						SqlCommand cmdDeleteFolder = CreateSPCommand ("spDeleteFolder", Connection, data.Folders, true);
						cmdUpdateFolder.Transaction = cmdDeleteFolder.Transaction = e.Command.Transaction;

						SqlDataAdapter adFolder = new SqlDataAdapter ();
						adFolder.InsertCommand = adFolder.UpdateCommand = cmdUpdateFolder;
						adFolder.DeleteCommand = cmdDeleteFolder;
						adFolder.RowUpdated += new SqlRowUpdatedEventHandler(DisksData_Folders_RowUpdated);

						int n = adFolder.Update (arFolderRows);
						Log.trace ("{0} Folders affected.", n);
					}
				}

				// update the child DiskAttributes
				{
					// The disk's attributes are sent after its folders.
					DisksData.DiskAttribute[] arAttribRows = ((DisksData.Disk) e.Row).GetDiskAttributes ();

					if (null != arAttribRows  &&  0 < arAttribRows.Length)
					{
						DisksData data = e.Row.Table.DataSet as DisksData;

						SqlCommand cmdUpdateDiskAttrib = CreateSPCommand ("spUpdateDiskAttribute", Connection, data.DiskAttributes, true);
						SqlCommand cmdDeleteDiskAttrib = CreateSPCommand ("spDeleteDiskAttribute", Connection, data.DiskAttributes, true);
						cmdUpdateDiskAttrib.Transaction = cmdDeleteDiskAttrib.Transaction = e.Command.Transaction;

						SqlDataAdapter adDiskAttrib = new SqlDataAdapter ();
						adDiskAttrib.InsertCommand = adDiskAttrib.UpdateCommand = cmdUpdateDiskAttrib;
						adDiskAttrib.DeleteCommand = cmdDeleteDiskAttrib;

						int n = adDiskAttrib.Update (arAttribRows);
						Log.trace ("{0} Disk Attributes affected.", n);
					}
				}
			}
		}

		private void DisksData_Folders_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
		{
			// A failed row is logged first. The adapter then raises the error, which ends the
			// whole update and triggers the rollback in UpdateDisks.
			if (UpdateStatus.ErrorsOccurred == e.Status)
			{
				LogRowError (e.Row);
			}

			// only do this if the record in the Folder's table was changed.
			if (e.Status == UpdateStatus.Continue  &&  StatementType.Delete != e.StatementType)
			{
				// update the child Files
				{
					// This folder's files go first, then its folder attributes, then its
					// subfolders.
					DisksData.File[] arRows = ((DisksData.Folder) e.Row).GetFiles ();

					if (null != arRows  &&  0 < arRows.Length)
					{
						DisksData data = e.Row.Table.DataSet as DisksData;

						SqlCommand cmdUpdateFile = CreateSPCommand ("spUpdateFile", Connection, data.Files, true);
						SqlCommand cmdDeleteFile = CreateSPCommand ("spDeleteFile", Connection, data.Files, true);
						cmdUpdateFile.Transaction = cmdDeleteFile.Transaction = e.Command.Transaction;

						SqlDataAdapter ad = new SqlDataAdapter ();
						ad.InsertCommand = ad.UpdateCommand = cmdUpdateFile;
						ad.DeleteCommand = cmdDeleteFile;
						ad.RowUpdated += new SqlRowUpdatedEventHandler(DisksData_Files_RowUpdated);

						int n = ad.Update (arRows);
						Log.trace ("{0} Files affected.", n);
					}
				}

				// update the child FolderAttributes
				{
					DisksData.FolderAttribute[] arRows = ((DisksData.Folder) e.Row).GetFolderAttributes ();

					if (null != arRows  &&  0 < arRows.Length)
					{
						DisksData data = e.Row.Table.DataSet as DisksData;

						SqlCommand cmdUpdateFolderAttrib = CreateSPCommand ("spUpdateFolderAttribute", Connection, data.FolderAttributes, true);
						SqlCommand cmdDeleteFolderAttrib = CreateSPCommand ("spDeleteFolderAttribute", Connection, data.FolderAttributes, true);
						cmdUpdateFolderAttrib.Transaction = cmdDeleteFolderAttrib.Transaction = e.Command.Transaction;

						SqlDataAdapter ad = new SqlDataAdapter ();
						ad.InsertCommand = ad.UpdateCommand = cmdUpdateFolderAttrib;
						ad.DeleteCommand = cmdDeleteFolderAttrib;

						int n = ad.Update (arRows);
						Log.trace ("{0} Folder Attributes affected.", n);
					}
				}

				// update the child (sub) Folders
				{
					// Subfolders reuse this same handler, so the whole folder tree below is
					// written depth-first within one transaction.
					DisksData.Folder[] arRows = ((DisksData.Folder) e.Row).GetFolders ();

					if (null != arRows  &&  0 < arRows.Length)
					{
						DisksData data = e.Row.Table.DataSet as DisksData;

						SqlCommand cmdUpdateFolder = CreateSPCommand ("spUpdateFolder", Connection, data.Folders, true);
						SqlCommand cmdDeleteFolder = CreateSPCommand ("spDeleteFolder", Connection, data.Folders, true);
						cmdUpdateFolder.Transaction = cmdDeleteFolder.Transaction = e.Command.Transaction;

						SqlDataAdapter ad = new SqlDataAdapter ();
						ad.InsertCommand = ad.UpdateCommand = cmdUpdateFolder;
						ad.DeleteCommand = cmdDeleteFolder;
						ad.RowUpdated += new SqlRowUpdatedEventHandler(DisksData_Folders_RowUpdated);

						int n = ad.Update (arRows);
						Log.trace ("{0} sub-Folders affected.", n);
					}
				}
			}
		}

		private void DisksData_Files_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
		{
			// Same error logging as in the folder handler.
			if (UpdateStatus.ErrorsOccurred == e.Status)
			{
				LogRowError (e.Row);
			}

			// only do this if the record in the File's table was changed.
			if (e.Status == UpdateStatus.Continue  &&  StatementType.Delete != e.StatementType)
			{
				// update the child FileAttributes
				{
					// Only file attributes sit below a file, so the cascade ends here.
					DisksData.FileAttribute[] arAttribRows = ((DisksData.File) e.Row).GetFileAttributes ();

					if (null != arAttribRows  &&  0 < arAttribRows.Length)
					{
						DisksData data = e.Row.Table.DataSet as DisksData;

						SqlCommand cmdUpdateFileAttrib = CreateSPCommand ("spUpdateFileAttribute", Connection, data.FileAttributes, true);
						SqlCommand cmdDeleteFileAttrib = CreateSPCommand ("spDeleteFileAttribute", Connection, data.FileAttributes, true);
						cmdUpdateFileAttrib.Transaction = cmdDeleteFileAttrib.Transaction = e.Command.Transaction;

						SqlDataAdapter adFileAttrib = new SqlDataAdapter ();
						adFileAttrib.InsertCommand = adFileAttrib.UpdateCommand = cmdUpdateFileAttrib;
						adFileAttrib.DeleteCommand = cmdDeleteFileAttrib;

						int n = adFileAttrib.Update (arAttribRows);
						Log.trace ("{0} File Attributes affected.", n);
					}
				}
			}
		}
		#endregion
		#region UpdateFilters/GetFilters
		/// <summary>
		/// Updates the records defined in the database.
		/// </summary>
		/// <param name="data">A <see cref="FiltersData"/> object that contains the
		/// records set to be updated.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		/// <remarks>
		/// <note>
		/// Record deletions are honored <b>only</b> if the records are marked
		/// as deleted by calling the Delete() method of the relevant object.
		/// </note>
		/// </remarks>
		public DiskCatalogue.Common.ErrorCodes UpdateFilters (ref FiltersData data)
		{
			Log.enter ("UpdateFilters()");
			ClearError ();

			SqlTransaction tran = null;
			try
			{
				// spUpdateFilter covers inserted and modified filters, and spDeleteFilter covers
				// deleted ones, all sent in one transaction.
				SqlCommand cmdUpd = CreateSPCommand ("spUpdateFilter", Connection, data.Filters, true);
				SqlCommand cmdDel = CreateSPCommand ("spDeleteFilter", Connection, data.Filters, true);

				SqlDataAdapter ad = new SqlDataAdapter ();
				ad.InsertCommand = ad.UpdateCommand = cmdUpd;
				ad.DeleteCommand = cmdDel;

				tran = Connection.BeginTransaction ();
				cmdUpd.Transaction = cmdDel.Transaction = tran;

				Log.trace ("{0} Filters updated.", ad.Update (data.Filters));

				tran.Commit ();
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
				RollbackTran (tran);
			}

			Log.leave ("UpdateFilters() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Gets the filters defined in the database.
		/// </summary>
		/// <param name="data">A <see cref="FiltersData"/> object that contains the
		/// requested records.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetFilters (out FiltersData data)
		{
			Log.enter ("GetFilters()");

			data = new FiltersData ();

			ClearError ();

			try
			{
				// There is no CheckLoggedIn call here, so filters can be read with only an open
				// database.
				SqlCommand cmd = CreateSPCommand ("spGetFilters", Connection, null, false);

				SqlDataAdapter ad = new SqlDataAdapter (cmd);
				int n = ad.Fill (data.Filters);

				Log.trace ("{0} Filters returned.", n);

				if (0 == n)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetFilters() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		#endregion

		/// <summary>
		/// Searches the folder/file names or the comments (not both at the same
		/// time) defined in the database.
		/// </summary>
		/// <param name="src">Defines weither to search in the names or comments.</param>
		/// <param name="type">Defines the search method.</param>
		/// <param name="searchPattern">The textual pattern for which to search.
		/// It should be defined according to <b>type</b>.</param>
		/// <param name="userID">The user's ID. This is used to limit the search to that
		/// user only. If it is not greater than zero all disks are searched.</param>
		/// <param name="maxRows">The maximum number of rows to return. Specify <b>0</b>
		/// to ignore this argument.</param>
		/// <param name="data">A <see cref="SearchResults"/> object that contains the
		/// requested records.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes Search (SearchSource src, SearchType type, string searchPattern, int userID, int maxRows, ref SearchResults data)
		{
			Log.enter ("Search(src: {0}, type: {1}, searchPattern: `{2}`, userID: {3}, maxRows: {4})", src, type, searchPattern, userID, maxRows);

			// data must be a non-null SearchResults. It is cleared before anything else, so an
			// early failure returns it empty.
			data.Clear ();

			ClearError ();

			try
			{
				CheckLoggedIn ();

				string sql = string.Empty;
				// For every type except ExactMatch, literal % and _ are escaped with a backslash
				// before wildcards are added, and each WHERE gets an ESCAPE clause naming the
				// backslash. ExactMatch keeps the text as typed and compares with =.
				string sSearchPattern = type == SearchType.ExactMatch ? searchPattern : searchPattern.Replace ("%", "\\%").Replace ("_", "\\_");
				string matchOperator = type == SearchType.ExactMatch ? "=" : "LIKE";
				string escapeClause = type == SearchType.ExactMatch ? string.Empty : "ESCAPE '\\'";
				SqlParameter param = null;
				SqlParameter param1 = null;
				SqlParameter param2 = null;
				SqlParameter param3 = null;
				SqlParameter param4 = null;
				SqlParameter param5 = null;

				// translate the sql like pattern chars
				switch (type)
				{
					case SearchType.Contains:
						// Contains: 50%_off becomes %50\%\_off%, which matches that literal text
						// anywhere in the value.
						sSearchPattern = "%" + sSearchPattern + "%";
						break;

					case SearchType.StartsWith:
						// StartsWith: abc becomes abc%.
						sSearchPattern = sSearchPattern + "%";
						break;

					case SearchType.EndsWith:
						// EndsWith: .txt becomes %.txt.
						sSearchPattern = "%" + sSearchPattern;
						break;

					case SearchType.Wildcard:
						// Wildcard: *.* on its own means everything, including names without a
						// dot.
						if ("*.*" == sSearchPattern)
						{
							sSearchPattern = "%";
						}
						else
						{
							// Otherwise * and ? turn into % and _ after the escaping, so the new
							// wildcards stay active: *.t?t becomes %.t_t.
							sSearchPattern = sSearchPattern.Replace ("*", "%").Replace ("?", "_");
						}
						break;

					default:
						// ExactMatch and any other type arrive here unchanged. For types other
						// than ExactMatch, LIKE then matches the escaped text literally.
						break;
				}

				// setup the args
				switch (src)
				{
					// A folder-name query, with its file columns filled with 0 and empty text, is
					// combined by UNION with a file-name query, so both kinds of match come back
					// in one result shape. UNION also drops duplicate rows.
					case SearchSource.FilesAndFolders:
						param = new SqlParameter ("@FilePattern", SqlDbType.VarChar);
						param1 = new SqlParameter ("@FolderPattern", SqlDbType.VarChar);

						sql = string.Format (@"SELECT Disks.DiskID, Disks.UserID, Disks.Label AS DiskLabel, Disks.SharingFlags as DiskSharingFlags, Folders.FolderID, Folders.Name AS FolderName, Folders.FullName AS FolderFullName, 0 AS FileID, '' AS FileName, 0 AS FileSize, '' AS FileType
  FROM (Disks INNER JOIN Folders ON Disks.DiskID = Folders.DiskID)
 WHERE folders.Name {0} @FolderPattern {1}", matchOperator, escapeClause);
						// A positive userID restricts the search to that user's disks. Each SELECT
						// needs its own parameter name, so every branch adds a separately named
						// user parameter that gets the same value.
						if (0 < userID)
						{
							param4 = new SqlParameter ("@UserParamFolder", SqlDbType.Int);
							sql += " AND Disks.UserID = @UserParamFolder";
						}

						sql += string.Format (@"
 UNION
SELECT Disks.DiskID, Disks.UserID, Disks.Label AS DiskLabel, Disks.SharingFlags as DiskSharingFlags, Folders.FolderID, Folders.Name AS FolderName, Folders.FullName AS FolderFullName, Files.FileID AS FileID, Files.Name AS FileName, Files.FileSize AS FileSize, Files.FileType AS FileType
  FROM ((Disks INNER JOIN Folders ON Disks.DiskID = Folders.DiskID) INNER JOIN Files ON Folders.FolderID = Files.FolderID)
 WHERE Files.Name {0} @FilePattern {1}", matchOperator, escapeClause);
						if (0 < userID)
						{
							param2 = new SqlParameter ("@UserParamFile", SqlDbType.Int);
							sql += " AND Disks.UserID = @UserParamFile";
						}
						break;

					case SearchSource.FilesOnly:
						param = new SqlParameter ("@FilePattern", SqlDbType.VarChar);
						// Files only: the same file branch as above, without the folder query.
						sql = string.Format (@"SELECT Disks.DiskID, Disks.UserID, Disks.Label AS DiskLabel, Disks.SharingFlags as DiskSharingFlags, Folders.FolderID, Folders.Name AS FolderName, Folders.FullName AS FolderFullName, Files.FileID AS FileID, Files.Name AS FileName, Files.FileSize AS FileSize, Files.FileType AS FileType
  FROM ((Disks INNER JOIN Folders ON Disks.DiskID = Folders.DiskID) INNER JOIN Files ON Folders.FolderID = Files.FolderID)
 WHERE Files.Name {0} @FilePattern {1}", matchOperator, escapeClause);
						if (0 < userID)
						{
							param2 = new SqlParameter ("@UserParamFile", SqlDbType.Int);
							sql += " AND Disks.UserID = @UserParamFile";
						}
						break;

					case SearchSource.FoldersOnly:
						param1 = new SqlParameter ("@FolderPattern", SqlDbType.VarChar);
						// Folders only: the folder branch with blank file columns.
						sql = string.Format (@"SELECT Disks.DiskID, Disks.UserID, Disks.Label AS DiskLabel, Disks.SharingFlags as DiskSharingFlags, Folders.FolderID, Folders.Name AS FolderName, Folders.FullName AS FolderFullName, 0 AS FileID, '' AS FileName, 0 AS FileSize, '' AS FileType
  FROM (Disks INNER JOIN Folders ON Disks.DiskID = Folders.DiskID)
 WHERE folders.Name {0} @FolderPattern {1}", matchOperator, escapeClause);
						if (0 < userID)
						{
							param4 = new SqlParameter ("@UserParamFolder", SqlDbType.Int);
							sql += " AND Disks.UserID = @UserParamFolder";
						}
						break;

					case SearchSource.Comments:
						// Comments are matched as NVarChar, while names use VarChar.
						param = new SqlParameter ("@FilePattern", SqlDbType.NVarChar);
						param1 = new SqlParameter ("@FolderPattern", SqlDbType.NVarChar);
						param3 = new SqlParameter ("@DiskPattern", SqlDbType.NVarChar);

						// Comments are searched on disks, folders and files in three SELECTs
						// joined by UNION, with blank values in the columns a branch has no data
						// for.
						sql = string.Format (@"SELECT Disks.DiskID, Disks.UserID, Disks.Label AS DiskLabel, Disks.SharingFlags as DiskSharingFlags, 0 as FolderID, '' AS FolderName, '' AS FolderFullName, 0 AS FileID, '' AS FileName, 0 AS FileSize, '' AS FileType
  FROM Disks
 WHERE Disks.Comment {0} @DiskPattern {1}", matchOperator, escapeClause);
						if (0 < userID)
						{
							param5 = new SqlParameter ("@UserParamDisk", SqlDbType.Int);
							sql += " AND Disks.UserID = @UserParamDisk";
						}

						sql += string.Format (@"
 UNION
SELECT Disks.DiskID, Disks.UserID, Disks.Label AS DiskLabel, Disks.SharingFlags as DiskSharingFlags, Folders.FolderID, Folders.Name AS FolderName, Folders.FullName AS FolderFullName, 0 AS FileID, '' AS FileName, 0 AS FileSize, '' AS FileType
  FROM (Disks INNER JOIN Folders ON Disks.DiskID = Folders.DiskID)
 WHERE Folders.Comment {0} @FolderPattern {1}", matchOperator, escapeClause);
						if (0 < userID)
						{
							param4 = new SqlParameter ("@UserParamFolder", SqlDbType.Int);
							sql += " AND Disks.UserID = @UserParamFolder";
						}

						sql += string.Format (@"
 UNION
SELECT Disks.DiskID, Disks.UserID, Disks.Label AS DiskLabel, Disks.SharingFlags as DiskSharingFlags, Folders.FolderID, Folders.Name AS FolderName, Folders.FullName AS FolderFullName, Files.FileID AS FileID, Files.Name AS FileName, Files.FileSize AS FileSize, Files.FileType AS FileType
  FROM ((Disks INNER JOIN Folders ON Disks.DiskID = Folders.DiskID) INNER JOIN Files ON Folders.FolderID = Files.FolderID)
 WHERE Files.Comment {0} @FilePattern {1}", matchOperator, escapeClause);
						if (0 < userID)
						{
							param2 = new SqlParameter ("@UserParamFile", SqlDbType.Int);
							sql += " AND Disks.UserID = @UserParamFile";
						}
						break;

					default:
						// An unknown source throws with a localized message, which the catch turns
						// into UnhandledException.
						throw new Exception (Loc.GetString ("acc.UnsupportedSearchSource"));
				}

				// setup the adapter
				SqlDataAdapter ad = new SqlDataAdapter (sql, Connection);

				// setup the params
				if (null != param)
				{
					// Parameters are added in a different order from their appearance in the SQL.
					// SqlClient binds them by name, so the order does not matter.
					ad.SelectCommand.Parameters.Add (param);
					param.Value = sSearchPattern;
				}

				if (null != param4)
				{
					ad.SelectCommand.Parameters.Add (param4);
					param4.Value = userID;
				}

				if (null != param1)
				{
					ad.SelectCommand.Parameters.Add (param1);
					param1.Value = sSearchPattern;
				}

				if (null != param2)
				{
					ad.SelectCommand.Parameters.Add (param2);
					param2.Value = userID;
				}

				if (null != param3)
				{
					ad.SelectCommand.Parameters.Add (param3);
					param3.Value = sSearchPattern;
				}

				if (null != param5)
				{
					ad.SelectCommand.Parameters.Add (param5);
					param5.Value = userID;
				}

				Log.trace ("Searching for `{0}`", sSearchPattern);
				Log.trace ("sql: {0}", sql);
				// One row more than maxRows is fetched so that overflow can be detected; maxRows
				// of 0 or less means no limit. With maxRows 100, up to 101 rows are read.
				int n = ad.Fill (data, 0, 0 >= maxRows ? int.MaxValue : maxRows + 1, data.Results.TableName);

				Log.trace ("{0} Search matches returned.", n);

				if (0 == n)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
				else
				{
					// Getting 101 rows for maxRows 100 reports TooManyMatches, and data keeps all
					// 101 rows.
					if (0 < maxRows  &&  n > maxRows)
					{
						lastErrorCode = ErrorCodes.TooManyMatches;
					}
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
				Log.error (e);
			}

			Log.leave ("Search() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Gets the statistics of all the disks a user owns.
		/// </summary>
		/// <param name="userID">The ID of the user for whom to gather stats.</param>
		/// <param name="data">A <see cref="DisksStatsData"/> object that contains the
		/// requested records.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetUserStatistics (int userID, out DisksStatsData data)
		{
			Log.enter ("GetUserStatistics(userID: {0})", userID);

			data = new DisksStatsData ();

			ClearError ();

			try
			{
				CheckLoggedIn ();

				SqlCommand cmd = new SqlCommand ("spGetUserStats", Connection);
				cmd.CommandTimeout = commandTimeout;
				cmd.CommandType = CommandType.StoredProcedure;

				SqlDataAdapter ad = new SqlDataAdapter (cmd);

				// The user's ID is the procedure's only parameter. Its rows fill DisksStats
				// directly, and no rows means NotFound.
				ad.SelectCommand.Parameters.Add ("@UserID", SqlDbType.Int).Value = userID;

				int n = ad.Fill (data.DisksStats);

				Log.trace ("{0} disk statistics rows returned.", n);

				if (0 == n)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetUserStatistics() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Passes the configuration string to the provider. This function
		/// is the opposite of <see cref="GetConfigString"/>.
		/// </summary>
		/// <param name="configStr">The string that was returned by <see cref="GetConfigString"/></param>
		/// <remarks>
		/// The only functions that may be called before <b>SetConfigString</b> are:
		/// <list type="bullet">
		/// <item>ProviderName</item>
		/// <item>Capabilities</item>
		/// <item>LocalizedProviderName</item>
		/// <item>GetConfigString</item>
		/// </list>
		/// All of the above are <see cref="IDataAccessor"/> members, and are the only
		/// IDataAccessor members that can be called before opening or creating a database.
		/// </remarks>
		public void SetConfigString (string configStr)
		{
			// don't do anything if the string is null
			if (null == configStr)
			{
				// A null string leaves both timeouts as they are.
				return;
			}

			// break-ip the input string.
			string[] lines = configStr.Split (Environment.NewLine.ToCharArray ());

			// The split uses each character of Environment.NewLine separately, which yields empty
			// entries between the two characters of a line break. Those entries contain no = and
			// are skipped.
			foreach (string line in lines)
			{
				// get the name and value of the property.
				string[] arr = line.Split ('=');
				if (null != arr  &&  2 <= arr.Length)
				{
					string name = arr[0];
					// The value is everything after the first =, rejoined, so a value containing =
					// survives intact. The name is not trimmed, so surrounding spaces keep it from
					// matching.
					string val = string.Join ("=", arr, 1, arr.Length - 1);

					// Names are compared ignoring case. MiscFunc.Str2IntDef receives the current
					// value as its fallback.
					if (0 == string.Compare (name, "commandTimeout", true))
					{
						commandTimeout = MiscFunc.Str2IntDef (val, commandTimeout);
						// guard against assigning incredibly low values.
						if (30 > commandTimeout)
						{
							// Values below 30 seconds are raised to 30: commandTimeout=10 ends as
							// 30, and commandTimeout=120 stays 120. The field is static, so every
							// instance uses the new value.
							commandTimeout = 30;
						}
					}
					else if (0 == string.Compare (name, "connectionTimeout", true))
					{
						connectionTimeout = MiscFunc.Str2IntDef (val, connectionTimeout);
						// guard against assigning incredibly low values.
						if (15 > connectionTimeout)
						{
							// The connection timeout has a floor of 15 seconds in the same way,
							// and also applies to all instances.
							connectionTimeout = 15;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets a configuration string for the provider. This function
		/// can be used to get, then save, the provider's configuration.
		/// </summary>
		/// <returns>A string from which the provider can recover its
		/// current configuration.</returns>
		/// <remarks>
		/// The only functions that may be called before <b>GetConfigString</b> are:
		/// <list type="bullet">
		/// <item>ProviderName</item>
		/// <item>Capabilities</item>
		/// <item>LocalizedProviderName</item>
		/// </list>
		/// All of the above are <see cref="IDataAccessor"/> members, and are the only
		/// IDataAccessor members that can be called before opening or creating a database.
		/// </remarks>
		public string GetConfigString ()
		{
			// setup a string to store all the vars.
			string config = string.Format ("commandTimeout={0}{1}connectionTimeout={2}", commandTimeout, Environment.NewLine, connectionTimeout);
			// With the defaults this is commandTimeout=30, then Environment.NewLine, then
			// connectionTimeout=15, which is exactly the form SetConfigString parses.
			return config;
		}

		/// <summary>
		/// Returns a <see cref="IOptionsControl"/> interface pointer to a control that
		/// provides options for configuring this provider.
		/// </summary>
		/// <returns>An <see cref="IOptionsControl"/> interface pointer.</returns>
		public DiskCatalogue.Common.IOptionsControl GetConfigurationControl ()
		{
			// A new options control is created on every call.
			return new ctlProviderOptions ();
		}

		/// <summary>
		/// Finds all the duplicate files (files that have the same name) that the
		/// given user has access to.
		/// </summary>
		/// <param name="userID">The ID of the user to get consider in the search.</param>
		/// <param name="searchPattern">The wildcard pattern (eg "*.v*.exe")
		/// according to which to search for duplicates. The pattern is applied
		/// to the file's name only (not path).</param>
		/// <param name="ignoreFileSizes">Specify <b>true</b> if you want the
		/// function to return files with the same name but different sizes.</param>
		/// <param name="data">The <see cref="DuplicateFilesData"/> that was passed by
		/// reference to be updated.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public ErrorCodes FindDuplicateFiles (int userID, string searchPattern, bool ignoreFileSizes, ref DuplicateFilesData data)
		{
			Log.enter ("FindDuplicateFiles(userID: {0}, searchPattern: {1}, ignoreFileSizes: {2})", userID, searchPattern, ignoreFileSizes);

			// always start fresh
			data.Clear ();

			ClearError ();

			try
			{
				CheckLoggedIn ();

				// translate the sql wildcard pattern chars
				string sSearchPattern = searchPattern.Replace ("%", "\\%").Replace ("_", "\\_");
				// Literal % and _ are escaped first, and an empty pattern or *.* means every file
				// name. For example, *.v*.exe becomes %.v%.exe, a?c.txt becomes a_c.txt, and
				// my_file* becomes my\_file%.
				if (0 == sSearchPattern.Length  ||  "*.*" == sSearchPattern)
				{
					sSearchPattern = "%";
				}
				else
				{
					sSearchPattern = sSearchPattern.Replace ("*", "%").Replace ("?", "_");
				}

				// setup the command.
				SqlCommand cmd = new SqlCommand ("spFindDuplicates", Connection);
				cmd.CommandTimeout = commandTimeout;
				cmd.CommandType = CommandType.StoredProcedure;

				// setup the adapter
				SqlDataAdapter ad = new SqlDataAdapter (cmd);

				// setup the params
				ad.SelectCommand.Parameters.Add ("@UserID", SqlDbType.Int).Value = userID;
				// The pattern is sent as VarChar of size 128, and ignoreFileSizes travels as the
				// integer 1 or 0.
				ad.SelectCommand.Parameters.Add ("@SearchPattern", SqlDbType.VarChar, 128).Value = sSearchPattern;
				ad.SelectCommand.Parameters.Add ("@IgnoreSizes", SqlDbType.Int).Value = ignoreFileSizes ? 1 : 0;

				// The mapping routes the procedure's first result set, Table, into DuplicateFiles.
				ad.TableMappings.Add (IDS_TABLE, data.DuplicateFiles.TableName);
				int n = ad.Fill (data, data.DuplicateFiles.TableName);

				Log.trace ("{0} duplicate files returned.", n);

				if (0 == n)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("FindDuplicateFiles() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		#region GetUserContacts/UpdateContacts
		/// <summary>
		/// Gets all the contact records for one user.
		/// </summary>
		/// <param name="userID">The ID of the user for whom to retrieve the contacts.</param>
		/// <param name="data">A <see cref="ContactsData"/> object that contains
		/// the requested records set.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		public DiskCatalogue.Common.ErrorCodes GetUserContacts (int userID, out ContactsData data)
		{
			Log.enter ("GetUserContacts(userID: {0})", userID);
			data = new ContactsData ();
			ClearError ();

			try
			{
				CheckLoggedIn ();

				SqlCommand cmd = new SqlCommand ("spGetUserContacts", Connection);
				cmd.CommandTimeout = commandTimeout;
				cmd.CommandType = CommandType.StoredProcedure;

				SqlDataAdapter ad = new SqlDataAdapter (cmd);

				ad.SelectCommand.Parameters.Add ("@UserID", SqlDbType.Int).Value = userID;

				// Two result sets: contacts go into Contacts, then lend disk assignments go into
				// LendDiskAssignments.
				ad.TableMappings.Add (IDS_TABLE, data.Contacts.TableName);
				ad.TableMappings.Add (IDS_TABLE1, data.LendDiskAssignments.TableName);
				int n = ad.Fill (data);

				Log.trace ("{0} Contacts returned.", n);

				if (0 == n)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
			}

			Log.leave ("GetUserContacts() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Updates the records defined in the database.
		/// </summary>
		/// <param name="data">A <see cref="ContactsData"/> object that contains the
		/// records set to be updated.</param>
		/// <returns>One of the <see cref="ErrorCodes"/> enumeration. Returns
		/// <see cref="ErrorCodes.Success"/> if the call succeeds.</returns>
		/// <remarks>
		/// <note>
		/// Record deletions are honored <b>only</b> if the records are marked
		/// as deleted by calling the Delete() method of the <see cref="ContactsData.Contact"/>
		/// object.
		/// </note>
		/// </remarks>
		public DiskCatalogue.Common.ErrorCodes UpdateContacts (ref ContactsData data)
		{
			Log.enter ("UpdateContacts()");
			ClearError ();

			SqlTransaction tran = null;
			try
			{
				CheckLoggedIn ();

				SqlCommand cmdUpdContact = CreateSPCommand ("spUpdateContact", Connection, data.Contacts, true);
				SqlCommand cmdDelContact = CreateSPCommand ("spDeleteContact", Connection, data.Contacts, true);
				SqlCommand cmdUpdLend = CreateSPCommand ("spUpdateLendDiskAssignment", Connection, data.LendDiskAssignments, true);
				SqlCommand cmdDelLend = CreateSPCommand ("spDeleteLendDiskAssignment", Connection, data.LendDiskAssignments, true);

				tran = Connection.BeginTransaction ();
				// One transaction covers contacts and their lend assignments, and the RowUpdated
				// handler reuses it.
				cmdUpdContact.Transaction = cmdDelContact.Transaction =
					cmdUpdLend.Transaction = cmdDelLend.Transaction =
					tran;

				SqlDataAdapter adContact = new SqlDataAdapter ();
				adContact.InsertCommand = adContact.UpdateCommand = cmdUpdContact;
				adContact.DeleteCommand = cmdDelContact;
				// Each contact sent triggers ContactsData_Contacts_RowUpdated, which writes that
				// contact's lend assignments immediately.
				adContact.RowUpdated += new SqlRowUpdatedEventHandler(ContactsData_Contacts_RowUpdated);

				int n = adContact.Update (data.Contacts);
				Log.trace ("{0} Contacts updated.", n);

				SqlDataAdapter adLend;
				{
					// Assignments still pending, such as those of unchanged or deleted contacts,
					// are sent in this second pass.
					if (data.HasChanges ())
					{
						adLend = new SqlDataAdapter ();
						adLend.InsertCommand = adLend.UpdateCommand = cmdUpdLend;
						adLend.DeleteCommand = cmdDelLend;

						n = adLend.Update (data.LendDiskAssignments);
						Log.trace ("{0} LendDiskAssignments updated.", n);
					}
				}

				tran.Commit ();
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception e)
			{
				Log.error (e);
				lastError = e.Message;
				lastErrorCode = ErrorCodes.UnhandledException;
				RollbackTran (tran);
			}

			Log.leave ("UpdateContacts() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Called after each record in the Contacts table was updated. This
		/// function causes the function's <i>sender</i> row's child
		/// <i>LendDiskAssignment</i> rows to be updated.
		/// </summary>
		/// <param name="sender">The SqlDataAdapter that caused the event to fire.</param>
		/// <param name="e">The event argumnets of the event.</param>
		private void ContactsData_Contacts_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
		{
			// only do this if the record in the Contact's table was changed.
			if (UpdateStatus.Continue == e.Status  &&  StatementType.Delete != e.StatementType)
			{
				// Runs after each successful non-delete contact row, and sends only the lend
				// assignments related to that contact.
				ContactsData.LendDiskAssignment[] arRows = ((ContactsData.Contact) e.Row).GetLendDiskAssignments ();

				if (null != arRows  &&  0 < arRows.Length)
				{
					ContactsData data = ((ContactsData.Contact) e.Row).Table.DataSet as ContactsData;

					// The children use the connection and transaction of the command that just
					// ran, so they commit or roll back together with the contact.
					SqlCommand cmdUpdLend = CreateSPCommand ("spUpdateLendDiskAssignment", e.Command.Connection, data.LendDiskAssignments, true);
					SqlCommand cmdDelLend = CreateSPCommand ("spDeleteLendDiskAssignment", e.Command.Connection, data.LendDiskAssignments, true);
					cmdUpdLend.Transaction = cmdDelLend.Transaction = e.Command.Transaction;

					SqlDataAdapter ad = new SqlDataAdapter ();
					ad.InsertCommand = ad.UpdateCommand = cmdUpdLend;
					ad.DeleteCommand = cmdDelLend;

					int n = ad.Update (arRows);
					Log.trace ("{0} LendDiskAssignments updated.", n);
				}
			}
		}
		#endregion
	}
}
