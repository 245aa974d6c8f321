/*
 * Checks the Oracle create scripts from the accessor assembly's CreateDatabase resources without
 * connecting to a server. The schema script is formatted for each blob type and split on
 * semicolons, the way the accessor runs it. Every CREATE TABLE must name a table of the typed data
 * sets and list the same columns in the same order. The package spec is matched against its body,
 * and every public sp field of BaseOraDataAccessor must name a declared procedure whose IN/OUT
 * parameters follow the order ODPParamsCache binds.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using DiskCatalogue.Common;
using DiskCatalogue.OraDataAccessor;
using Oracle.DataAccess.Client;
using Xunit;

namespace DiskCatalogue.Tests
{
	/// <summary>
	/// The Oracle create scripts, checked without a server: they are formatted and split the way
	/// BaseOraDataAccessor.CreateDBSchema runs them, and the package matches the calls of the
	/// accessors.
	/// </summary>
	public class OracleProviderTests
	{
		/// <summary>
		/// Reads a script resource by name and turns carriage returns into spaces, so the
		/// statements and lines the tests split and match carry no \r.
		/// </summary>
		private static string Script(string name)
		{
			ResourceManager rm = new ResourceManager("DiskCatalogue.OraDataAccessor.CreateDatabase", typeof(BaseOraDataAccessor).Assembly);
			return rm.GetString(name).Replace('\r', ' ');
		}

		[Fact]
		public void SchemaSplitsIntoCreateStatementsWithTheDataSetsColumns()
		{
			// Maps each expected table name (the data set table's name with the dct prefix) to the
			// DataTable whose columns its CREATE TABLE must list. tables.Count is then the number
			// of CREATE TABLE statements expected.
			Hashtable tables = new Hashtable();
			tables["dctUsers"] = new UsersData().Users;
			tables["dctUserRoleAssignments"] = new UsersData().UserRoleAssignments;
			tables["dctRoles"] = new RolesData().UserRoles;
			tables["dctCategories"] = new CategoriesData().Categories;
			tables["dctDiskCategories"] = new DiskCategoriesData().DiskCategories;
			tables["dctDiskShares"] = new DiskSharingData().DiskShares;
			tables["dctFilters"] = new FiltersData().Filters;
			DisksData disks = new DisksData();
			foreach (DataTable t in disks.Tables)
				tables["dct" + t.TableName] = t;
			ContactsData contacts = new ContactsData();
			foreach (DataTable t in contacts.Tables)
				tables["dct" + t.TableName] = t;

			// The result is not used; the call only shows the tablespace script accepts two format
			// arguments. string.Format throws FormatException if the script uses a placeholder
			// past {1}.
			string.Format(Script("strCreateTablespace"), "DC", "/u01/dc.dbf");
			// The schema is checked once for each blob column type passed as {1}; {0} is the
			// tablespace clause.
			foreach (string blobtype in new string[] { "LONG RAW", "BLOB" })
			{
				int created = 0, sequences = 0;
				foreach (string part in string.Format(Script("strCreateSchema"), "tablespace \"DC\"", blobtype).Split(';'))
				{
					string sql = part.Trim();
					// The text after the last semicolon, and any other empty piece, is skipped.
					if (sql.Length == 0)
						continue;
					// Every statement must start with CREATE TABLE, SEQUENCE or INDEX followed by
					// a quoted name; group 2 is the name used to look up the table.
					Match m = Regex.Match(sql, "^CREATE (TABLE|SEQUENCE|INDEX) \"(\\w+)\"");
					Assert.True(m.Success, sql);
					if (m.Groups[1].Value == "SEQUENCE")
						sequences++;
					if (m.Groups[1].Value != "TABLE")
						continue;
					DataTable table = (DataTable)tables[m.Groups[2].Value];
					Assert.True(table != null, m.Groups[2].Value);
					// Column lines are those that start with whitespace, then a quoted name and a
					// space, so the count and order come from the script's layout of one column
					// per indented line.
					MatchCollection cols = Regex.Matches(sql, "^\\s+\"(\\w+)\" ", RegexOptions.Multiline);
					Assert.Equal(table.Columns.Count, cols.Count);
					for (int i = 0; i < cols.Count; i++)
						Assert.Equal(table.Columns[i].ColumnName, cols[i].Groups[1].Value);
					// Each table must sit in the tablespace passed as {0}.
					Assert.Contains(") tablespace \"DC\"", sql);
					created++;
				}
				// As many CREATE TABLE statements as the map holds entries; sequences are counted
				// across the whole script.
				Assert.Equal(tables.Count, created);
				Assert.Equal(11, sequences);
			}
		}

		[Fact]
		public void PackageDeclaresEveryCalledProcedureWithTheBoundParameters()
		{
			// Spec and body both take the blob type as {0}.
			string spec = string.Format(Script("strCreatePackage"), "BLOB");
			string body = string.Format(Script("strCreatePackageBody"), "BLOB");
			Assert.StartsWith("CREATE OR REPLACE PACKAGE \"RageDiskCataloguePackage\" AS", spec);
			Assert.StartsWith("CREATE OR REPLACE PACKAGE BODY \"RageDiskCataloguePackage\" AS", body);
			Hashtable declared = new Hashtable();
			// Finds each PROCEDURE declaration, with or without a parameter list; group 2 keeps
			// the parenthesised list and is empty when there is none.
			foreach (Match m in Regex.Matches(spec, "PROCEDURE (\\w+)(\\([^)]*\\))?;"))
			{
				declared[m.Groups[1].Value] = m.Groups[2].Value;
				// the body implements the procedure with the same signature
				Assert.Contains(m.Value.TrimEnd(';') + " IS", body);
			}

			int called = 0;
			ODPParamsCache cache = new ODPParamsCache();
			// Every public field whose name starts with sp is read as a static procedure name,
			// since GetValue(null) reads only static fields.
			foreach (FieldInfo f in typeof(BaseOraDataAccessor).GetFields())
			{
				if (!f.Name.StartsWith("sp"))
					continue;
				string sp = (string)f.GetValue(null);
				Assert.StartsWith("\"RageDiskCataloguePackage\".", sp);
				// The procedure name after the quoted package name and the dot.
				string name = sp.Substring(sp.IndexOf('.') + 1);
				Assert.True(declared.ContainsKey(name), name);

				// ODP binds by position: the parameters ODPParamsCache puts on the command
				OracleCommand cmd = new OracleCommand(sp, null);
				cache.BuildCmdParams(cmd, null, false);
				// ODPOraDataAccessor passes (UserID, data) itself for these two, which the cache
				// lists without UserID or not at all
				if (name == "GetUserShareAssignments" || name == "GetUserStats")
				{
					cmd.Parameters.Clear();
					cmd.Parameters.Add("UserID", OracleDbType.Int32);
					cmd.Parameters.Add(new OracleParameter("data", OracleDbType.RefCursor, ParameterDirection.Output));
				}
				// Builds the bound parameters as "name DIRECTION", testing InputOutput before
				// Output; for example, an output cursor named data becomes "data OUT".
				ArrayList expected = new ArrayList();
				foreach (OracleParameter p in cmd.Parameters)
					expected.Add(p.ParameterName + (p.Direction == ParameterDirection.InputOutput ? " IN OUT"
						: p.Direction == ParameterDirection.Output ? " OUT" : " IN"));
				ArrayList actual = new ArrayList();
				// The declared list is parsed the same way, and a direction must be followed by a
				// space and its type; for example, "UserID IN NUMBER" gives "UserID IN".
				foreach (Match m in Regex.Matches((string)declared[name], "(\\w+) (IN OUT|OUT|IN) "))
					actual.Add(m.Groups[1].Value + " " + m.Groups[2].Value);
				Assert.Equal(string.Join(", ", (string[])expected.ToArray(typeof(string))),
					string.Join(", ", (string[])actual.ToArray(typeof(string))));
				called++;
			}
			// The accessor names as many procedures as the spec declares, and each one named is
			// declared.
			Assert.Equal(48, called);
			Assert.Equal(48, declared.Count);
		}
	}
}
