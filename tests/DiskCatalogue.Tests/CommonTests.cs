using System;
using System.Data;
using System.IO;
using System.Text;
using DiskCatalogue.Common;
using Xunit;

namespace DiskCatalogue.Tests
{
	public class CommonTests
	{
		static readonly string S = Path.DirectorySeparatorChar.ToString();

		[Fact]
		public void ProviderListAndFileOpenPaths()
		{
			// The provider list stores DataProviders dlls relative to the program folder.
			string baseDir = AppDomain.CurrentDomain.BaseDirectory;
			string dll = Path.Combine(Path.Combine(baseDir, "DataProviders"), "X.dll");
			Assert.Equal("DataProviders" + S + "X.dll", MiscFunc.GetRelativePath(dll));
			string outside = Path.Combine(Path.GetTempPath(), "X.dll");
			Assert.Equal(outside, MiscFunc.GetRelativePath(outside));
			Assert.True(MiscFunc.IsValidFileName("DataProviders" + S + "X.dll"));
			Assert.False(MiscFunc.IsValidFileName(""));
			Assert.False(MiscFunc.IsValidFileName("DataProviders" + S));

			// File > Open joins the disk root, the folder's full name and the file name.
			string root = Path.Combine(Path.GetTempPath(), "dc-common-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "Docs"));
			try
			{
				File.WriteAllText(Path.Combine(Path.Combine(root, "Docs"), "a.txt"), "x");
				string name = MiscFunc.FormatFileName(MiscFunc.NormalizePath(root), S + "Docs", "a.txt");
				Assert.Equal(root + S + "Docs" + S + "a.txt", name);
				Assert.True(File.Exists(name));
			}
			finally
			{
				Directory.Delete(root, true);
			}
			Assert.Equal(S + "Docs" + S + "a.txt", MiscFunc.FormatFileName("", S + "Docs", "a.txt"));
			Assert.Equal("", MiscFunc.NormalizePath(""));
			Assert.Equal("tcp://127.0.0.1:8085/", MiscFunc.FormatURI("tcp", "127.0.0.1", 8085, ""));
			Assert.Equal("http://h:80/dc/", MiscFunc.FormatURI("http", "h", 80, "dc"));
			Assert.Equal("http://h:80/~cddb/cddb.cgi?cmd=x", MiscFunc.FormatURI("http", "h", 80, "/~cddb/cddb.cgi?cmd=x"));
		}

		[Fact]
		public void StoredSettingsEncryptionRoundTrip()
		{
			// As UserConfig stores a connection string: Base64 of the encrypted text.
			string conn = "Driver={MariaDB Unicode};Server=127.0.0.1;Uid=dc;Pwd=dc;";
			string stored = Convert.ToBase64String(MiscFunc.EncryptString(conn));
			Assert.DoesNotContain("MariaDB", Encoding.UTF8.GetString(Convert.FromBase64String(stored)));
			Assert.Equal(conn, MiscFunc.DecryptString(Convert.FromBase64String(stored)));
			Assert.Equal("", MiscFunc.DecryptString(MiscFunc.EncryptString("")));
			// A value that was never encrypted fails to decrypt; UserConfig then keeps it raw.
			Assert.ThrowsAny<Exception>(() => MiscFunc.DecryptString(Encoding.ASCII.GetBytes("plain value")));
		}

		// Disk with root (2 files, 30 bytes) > A (1 file, 5 bytes) > B (3 files, 100 bytes), and root > C (empty).
		static DisksData MakeTree(out DisksData.Disk disk, out DisksData.Folder root, out DisksData.Folder a)
		{
			DisksData data = new DisksData();
			disk = data.Disks.NewDisk();
			disk.UserID = 1;
			data.Disks.AddDisk(disk);
			DateTime now = DateTime.Now;
			root = data.Folders.AddFolder(null, disk, "", 0, now, S, now, now, 2, 30L, "");
			a = data.Folders.AddFolder(root, disk, "A", 0, now, S + "A", now, now, 1, 5L, "");
			DisksData.Folder b = data.Folders.AddFolder(a, disk, "B", 0, now, S + "A" + S + "B", now, now, 3, 100L, "");
			data.Folders.AddFolder(root, disk, "C", 0, now, S + "C", now, now, 0, 0L, "");
			DisksData.File f = data.Files.AddFile(a, "f.txt", 0, now, now, now, ".txt", 5L, "");
			data.FileAttributes.AddFileAttribute(f, 1, new byte[] { 1 });
			data.Files.AddFile(b, "g.txt", 0, now, now, now, ".txt", 100L, "");
			data.FolderAttributes.AddFolderAttribute(b, 1, new byte[] { 1 });
			data.AcceptChanges();
			return data;
		}

		[Fact]
		public void FolderAndDiskStatistics()
		{
			DisksData.Disk disk;
			DisksData.Folder root, a;
			MakeTree(out disk, out root, out a);
			int files, folders;
			long bytes;
			MiscFunc.GetDiskStatsRecursive(disk, out files, out bytes, out folders);
			Assert.Equal(new long[] { 6, 135, 3 }, new long[] { files, bytes, folders });
			MiscFunc.GetFolderStatsRecursive(a, out files, out bytes, out folders);
			Assert.Equal(new long[] { 4, 105, 1 }, new long[] { files, bytes, folders });

			// Deleting a file takes its size and count off its folder.
			MiscFunc.AddFolderFilesStats(a, -5, -1);
			Assert.Equal(0, a.FileCount);
			Assert.Equal(0L, a.FilesSize);
		}

		[Fact]
		public void DeleteFolder()
		{
			DisksData.Disk disk;
			DisksData.Folder root, a;
			DisksData data = MakeTree(out disk, out root, out a);

			// Local clean-up: the subtree leaves the DataSet at once, the folder itself stays.
			MiscFunc.DeleteFolder(root, false, true);
			Assert.Equal(1, data.Folders.Count);
			Assert.Equal(0, data.Files.Count + data.FileAttributes.Count + data.FolderAttributes.Count);
			Assert.False(data.HasChanges());
			Assert.Same(root, MiscFunc.GetDiskRootFolder(disk, data));

			// For an update: the folder and its subtree stay as pending deletions.
			data = MakeTree(out disk, out root, out a);
			MiscFunc.DeleteFolder(a, true, false);
			Assert.Equal(2, data.Folders.GetChanges(DataRowState.Deleted).Rows.Count);
			Assert.Equal(2, data.Files.GetChanges(DataRowState.Deleted).Rows.Count);
			Assert.Equal(DataRowState.Unchanged, root.RowState);
		}
	}
}
