/*
 * Tests the typed DisksData data set: key changes cascading from parent rows to child rows, and a
 * BinaryFormatter round trip. NewListing builds one disk, a root folder, a subfolder, a file of
 * size 10 and one file attribute with ID 3, all carrying the keys the data set gives new rows.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using DiskCatalogue.Common;
using Xunit;

namespace DiskCatalogue.Tests
{
	public class DataSetsTests
	{
		private static DisksData NewListing(out DisksData.Folder sub, out DisksData.File file)
		{
			DisksData data = new DisksData();
			DisksData.Disk disk = data.Disks.NewDisk();
			disk.UserID = 1;
			disk.Label = "CD1";
			data.Disks.AddDisk(disk);
			DisksData.Folder root = data.Folders.AddFolder(null, disk, "", 0, DateTime.Now, "", DateTime.Now, DateTime.Now, 0, 0L, "");
			// With no master folder, the root row is the top of the disk's folder tree.
			root.SetMasterFolderIDNull();
			sub = data.Folders.AddFolder(root, disk, "sub", 0, DateTime.Now, "sub", DateTime.Now, DateTime.Now, 1, 10L, "");
			file = data.Files.AddFile(sub, "a.txt", 0, DateTime.Now, DateTime.Now, DateTime.Now, ".txt", 10L, "");
			data.FileAttributes.AddFileAttribute(file, 3, new byte[] { 1, 2 });
			return data;
		}

		// The providers give a saved row its database key, then save its children with that key.
		[Fact]
		public void NewParentKeyReachesChildRows()
		{
			DisksData.Folder sub;
			DisksData.File file;
			DisksData data = NewListing(out sub, out file);
			// A new row's key is negative until a real key is written into it.
			Assert.True(sub.FolderID < 0);

			// The keys are set parent first, and each change must reach the foreign key column of
			// the child rows.
			data.Disks[0].DiskID = 40;
			sub.FolderID = 41;
			file.FileID = 42;

			Assert.Equal(40, sub.DiskID);
			Assert.Equal(41, file.FolderID);
			Assert.Equal(42, data.FileAttributes[0].FileID);
			// After the key changes, the relation still returns the same file row object.
			Assert.Same(file, sub.GetFiles()[0]);
		}

		// Remote providers get and hand back the listing by value.
		[Fact]
		public void DisksDataSurvivesSerializationRoundTrip()
		{
			DisksData.Folder sub;
			DisksData.File file;
			DisksData data = NewListing(out sub, out file);
			// A column added at run time lies outside the typed schema, so it checks that the copy
			// keeps such columns.
			data.Files.Columns.Add("FileTypeName", typeof(string));

			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();
			formatter.Serialize(stream, data);
			stream.Position = 0;
			DisksData copy = (DisksData)formatter.Deserialize(stream);

			DisksData.Folder copySub = copy.Folders.FindByFolderID(sub.FolderID);
			Assert.Equal("CD1", copySub.Disk.Label);
			Assert.Equal("a.txt", copySub.GetFiles()[0].Name);
			Assert.Equal(new byte[] { 1, 2 }, copySub.GetFiles()[0].GetFileAttributes()[0].AttributeValue);
			Assert.True(copy.Files.Columns.Contains("FileTypeName"));
			// Row states survive the copy, so its rows are still pending inserts.
			Assert.True(copy.HasChanges());
			// The copy's relations cascade key changes just like the original's.
			copy.Disks[0].DiskID = 50;
			Assert.Equal(50, copySub.DiskID);
		}
	}
}
