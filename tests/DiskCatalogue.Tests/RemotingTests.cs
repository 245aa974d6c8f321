/*
 * Starts the DiskCatalogueService host as a mono process on loopback ports, with a settings file
 * that maps the MySQL provider to a newly created database, then drives it through
 * RemotingRoutines. The test reads the host's output until a line starts with ready and finds the
 * provider by autodiscovery. It then creates a remote accessor, adds the first role and user, logs
 * in, and stores a disk and reads it back. The host process is killed and the settings file
 * deleted in finally.
 */
using System;
using System.Collections;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using DiskCatalogue.Common;
using Xunit;

namespace DiskCatalogue.Tests
{
	/// <summary>
	/// A remote provider through the DiskCatalogueService host on 127.0.0.1, against the
	/// MariaDB that .ci/mariadb-start runs (login dc/dc).
	/// </summary>
	public class RemotingTests
	{
		const string Db = "dcremotetest";
		const string Server = "Driver={MariaDB Unicode};SERVER=127.0.0.1;port=3306;USER=dc;PASSWORD=dc;DATABASE=";

		static string FindBin()
		{
			// Walks up from the test's base folder to the first folder that has
			// bin/DiskCatalogueService.exe, and throws when none does.
			for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, Path.Combine("bin", "DiskCatalogueService.exe"))))
					return Path.Combine(d.FullName, "bin");
			throw new FileNotFoundException("DiskCatalogueService.exe");
		}

		static int FreePort()
		{
			// Port 0 lets the system pick a free loopback port, which is read and then released
			// for the host to bind.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		/// <summary>A new catalogue from the provider's own create script.</summary>
		static void CreateCatalogue(Assembly provider)
		{
			// The create script comes from the provider assembly's resources and takes the
			// database name as {0}. The database is dropped first so every run starts empty, then
			// the script runs one semicolon-separated piece at a time, skipping empty pieces.
			string script = new ResourceManager("DiskCatalogue.MySqlDataAccessor.CreateDatabase", provider).GetString("strCreateDatabase40");
			using (OdbcConnection conn = new OdbcConnection(Server))
			{
				conn.Open();
				new OdbcCommand("DROP DATABASE IF EXISTS " + Db, conn).ExecuteNonQuery();
				foreach (string sql in string.Format(script, Db).Split(';'))
					if (sql.Trim().Length > 0)
						new OdbcCommand(sql.Trim(), conn).ExecuteNonQuery();
			}
		}

		[Fact]
		public void RemoteProviderLoginAndDiskRoundTrip()
		{
			string bin = FindBin();
			string providers = Path.Combine(bin, "DataProviders");
			// The providers folder is added to the private probing path before the provider
			// assembly is loaded from it.
			MiscFunc.AppendPrivatePath(providers);
			CreateCatalogue(Assembly.LoadFrom(Path.Combine(providers, "DiskCatalogue.MySqlDataAccessor.dll")));

			int port = FreePort();
			string settings = Path.GetTempFileName();
			// In app.config form: the bind address, the TCP and HTTP ports (each its own free
			// port), and the provider's connection string keyed by its class name.
			File.WriteAllText(settings, string.Format(
				"<configuration><appSettings><add key='BindTo' value='127.0.0.1'/><add key='TcpPort' value='{0}'/>" +
				"<add key='HttpPort' value='{1}'/><add key='DiskCatalogue.MySqlDataAccessor.MySqlDataAccessor' value='{2}'/>" +
				"</appSettings></configuration>", port, FreePort(), Server + Db));
			// The quotes keep paths with spaces as single arguments; output is redirected so
			// readiness can be read.
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "DiskCatalogueService.exe") + "\" \"" + settings + "\"");
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			Process host = Process.Start(psi);
			try
			{
				string line;
				// Reads until a line starts with ready; line is null only when output ends first,
				// which fails the next assertion.
				while ((line = host.StandardOutput.ReadLine()) != null && !line.StartsWith("ready"))
				{
				}
				Assert.NotNull(line);

				// Autodiscovery lists the MySQL provider with its assembly.
				Hashtable found = RemotingRoutines.GetAutodiscoverObject("tcp", "127.0.0.1", port, "").AvailableRemoteDataProviders;
				string asmName = null;
				// The keys are provider types and the values their assembly names.
				foreach (Type t in found.Keys)
					if (t.FullName == "DiskCatalogue.MySqlDataAccessor.MySqlDataAccessor")
						asmName = found[t].ToString();
				Assert.Equal("DiskCatalogue.MySqlDataAccessor", asmName);

				NetworkCredential cred = null;
				bool savePwd = false;
				// Credentials and the save-password flag are passed by ref, starting as none and
				// false.
				IDataAccessor acc = RemotingRoutines.CreateRemoteDataAccessor(null, "tcp", "127.0.0.1", port, "", asmName,
					"DiskCatalogue.MySqlDataAccessor.MySqlDataAccessor", ref cred, ref savePwd);
				Assert.True(RemotingRoutines.IsRemoteObject(acc));

				// The first user, as the program makes it in a new catalogue, then a login.
				RolesData roles = new RolesData();
				roles.UserRoles.AddUserRole("Administrator");
				Assert.Equal(ErrorCodes.Success, acc.UpdateRoles(ref roles));
				UsersData users = new UsersData();
				users.Users.AddUser("Admin", "Admin", "Admin", "", DateTime.Now, false, DateTime.Now, "", "", "", "");
				users.UserRoleAssignments.AddUserRoleAssignment(users.Users[0], roles.UserRoles[0].RoleID);
				Assert.Equal(ErrorCodes.Success, acc.UpdateUsers(ref users));
				Assert.Equal(ErrorCodes.Success, acc.Login("Admin", ""));
				Assert.True(acc.IsLoggedIn);

				// A disk stored through the remote provider comes back with its new ID.
				DisksData disks = new DisksData();
				DisksData.Disk disk = disks.Disks.NewDisk();
				disk.UserID = MiscFunc.GetLoggedInUser(acc).UserID;
				disk.Label = "Remote disk";
				disks.Disks.AddDisk(disk);
				Assert.Equal(ErrorCodes.Success, acc.UpdateDisks(ref disks));
				int diskID = disks.Disks[0].DiskID;
				Assert.True(diskID > 0);
				DisksData read;
				Assert.Equal(ErrorCodes.Success, acc.GetDisks(0, out read));
				Assert.Equal("Remote disk", read.Disks.FindByDiskID(diskID).Label);
				// The remote accessor is released before the host process is killed.
				RemotingRoutines.DoneRemoteAccessor(acc);
			}
			finally
			{
				host.Kill();
				File.Delete(settings);
			}
		}
	}
}
