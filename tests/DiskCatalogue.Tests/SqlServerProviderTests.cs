/*
 * Tests the SQL Server data accessor against its embedded create script and checks the connection
 * strings built by its database dialog. Batches cuts the script where the accessor would, and
 * AccessorSource supplies the accessor's code with doc comments stripped. The first test matches
 * every quoted procedure name in that code to a CREATE PROCEDURE. The second checks each table and
 * update procedure column by column against the typed DataSets.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DiskCatalogue.Common;
using DiskCatalogue.SqlDataAccessor;
using Xunit;

namespace DiskCatalogue.Tests
{
	public class SqlServerProviderTests
	{
		/// <summary>The create script cut into batches exactly as CreateDBSchema does on Windows, where the newline is CRLF;
		/// then its line ends are made LF for the checks.</summary>
		private static string[] Batches()
		{
			ResourceManager res = new ResourceManager("DiskCatalogue.SqlDataAccessor.CreateDatabase", typeof(SqlDataAccessor.SqlDataAccessor).Assembly);
			string script = res.GetString("strCreateDatabase", System.Globalization.CultureInfo.InvariantCulture);
			// Each CRLF GO CRLF becomes a one-character marker so Split can cut on it;
			// "A\r\nGO\r\nB" gives "A" and "B".
			return script.Replace("\r\nGO\r\n", "\x01").Replace("\r\n", "\n").Split('\x01');
		}

		private static string AccessorSource()
		{
			DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			// Climbs parent folders until the source file appears, so the test works from any
			// output folder below the repository root.
			while (!File.Exists(Path.Combine(d.FullName, "DiskCatalogueSqlDataAccessor/src/SqlDataAccessor.cs")))
				d = d.Parent;
			// doc comments name parameters such as spName, not procedures
			return Regex.Replace(File.ReadAllText(Path.Combine(d.FullName, "DiskCatalogueSqlDataAccessor/src/SqlDataAccessor.cs")), @"(?m)^\s*///.*$", "");
		}

		[Fact]
		public void CreateScriptMakesEveryProcedureTheAccessorCallsInItsOwnBatch()
		{
			Hashtable created = new Hashtable();
			foreach (string batch in Batches())
			{
				string sql = batch.Trim();
				if (sql.Length == 0)
					continue;
				// A GO line left in a batch means it was not framed by CRLF and the accessor would
				// send it to the server.
				Assert.DoesNotMatch(@"(?m)^GO\s*$", sql);
				MatchCollection procs = Regex.Matches(sql, @"CREATE PROCEDURE (\w+)");
				// A batch may create one procedure at most, and only as its first statement.
				Assert.True(procs.Count == 0 || procs.Count == 1 && sql.StartsWith("CREATE PROCEDURE"), sql);
				if (procs.Count == 1)
					created[procs[0].Groups[1].Value] = sql;
			}
			int called = 0;
			// Matches quoted names such as "spGetX"; more calls than procedures are expected,
			// since a procedure may be called from several places.
			foreach (Match m in Regex.Matches(AccessorSource(), "\"(sp[A-Z]\\w+)\""))
			{
				Assert.True(created.ContainsKey(m.Groups[1].Value), m.Groups[1].Value);
				called++;
			}
			Assert.True(called > 60);
			Assert.Equal(48, created.Count);
		}

		[Fact]
		public void TablesAndUpdateProceduresHoldExactlyTheDataSetColumns()
		{
			Hashtable tables = new Hashtable();
			DataSet[] sets = { new UsersData(), new RolesData(), new CategoriesData(), new DiskCategoriesData(), new DiskSharingData(), new ContactsData(), new FiltersData(), new DisksData() };
			foreach (DataSet ds in sets)
				foreach (DataTable t in ds.Tables)
					tables[t.TableName == "UserRoles" ? "Roles" : t.TableName] = t;
			Hashtable updates = new Hashtable();
			int checkedTables = 0;
			foreach (string batch in Batches())
			{
				Match table = Regex.Match(batch, @"CREATE TABLE (\w+) \(\s*\n([\s\S]*)\n\)");
				if (table.Success)
				{
					ArrayList columns = new ArrayList();
					foreach (string line in table.Groups[2].Value.Split('\n'))
						if (!line.Trim().StartsWith("PRIMARY KEY"))
							columns.Add(line.Trim().Split(' ')[0]);
					DataTable dt = (DataTable)tables[table.Groups[1].Value];
					Assert.Equal(dt.Columns.Count, columns.Count);
					for (int i = 0; i < columns.Count; i++)
						Assert.Equal(dt.Columns[i].ColumnName, columns[i]);
					checkedTables++;
				}
				// Takes the parameter list between the procedure name and AS, and the table named
				// by the first INSERT INTO or UPDATE.
				Match upd = Regex.Match(batch, @"CREATE PROCEDURE spUpdate\w+\s*\n([\s\S]*?)\nAS\n[\s\S]*?(?:INSERT INTO|UPDATE) (\w+)");
				if (upd.Success)
				{
					DataTable dt = (DataTable)tables[upd.Groups[2].Value];
					MatchCollection ps = Regex.Matches(upd.Groups[1].Value, @"@(\w+) [^,\n]*");
					Assert.Equal(dt.Columns.Count, ps.Count);
					for (int i = 0; i < ps.Count; i++)
					{
						Assert.Equal(dt.Columns[i].ColumnName, ps[i].Groups[1].Value);
						// Only identity columns are OUTPUT parameters, so the generated key comes
						// back to the row.
						Assert.Equal(dt.Columns[i].AutoIncrement, ps[i].Value.EndsWith("OUTPUT"));
					}
					updates[upd.Groups[2].Value] = true;
				}
			}
			Assert.Equal(15, checkedTables);
			Assert.Equal(15, updates.Count);
		}

		[Fact]
		public void NewDatabaseDialogBuildsTheConnectionStringForEachAuthentication()
		{
			using (frmNewDatabase frm = new frmNewDatabase())
			{
				frm.Controls.Find("edtServer", false)[0].Text = @"db\SQL2000";
				// Surrounding spaces are trimmed, and the ';' makes the value quoted in Initial
				// Catalog.
				frm.Controls.Find("edtDatabase", false)[0].Text = " Disks;1 ";
				Assert.Equal(@"Data Source=db\SQL2000;Integrated Security=SSPI;", frm.GetConnectionString(false));
				Assert.Equal(@"Data Source=db\SQL2000;Integrated Security=SSPI;Initial Catalog=""Disks;1"";", frm.GetConnectionString(true));
				((RadioButton)frm.Controls.Find("rbtnSqlAuth", false)[0]).Checked = true;
				frm.Controls.Find("edtLogin", false)[0].Text = "sa";
				frm.Controls.Find("edtPassword", false)[0].Text = "p;w";
				// The login needs no quotes; the password holds ';', so it is quoted.
				Assert.Equal(@"Data Source=db\SQL2000;User ID=sa;Password=""p;w"";", frm.GetConnectionString(false));
				Assert.Equal("Disks;1", frm.DatabaseNameRaw);
			}
		}
	}
}
