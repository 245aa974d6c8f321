/*
 * Runs FileVersionInfoFilter on a copy of its own assembly and on a text file named .dll, then
 * checks that only the real executable gets a version attribute and that the display control lists
 * its fields. The control's first child is a ListView whose first row holds the file version in
 * its second column, compared with what System.Diagnostics.FileVersionInfo reads from the same
 * assembly.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DiskCatalogue.Common;
using DiskCatalogue.Filters.FileVersionInfo;
using Xunit;

namespace DiskCatalogue.Tests
{
	public class FileVersionInfoTests
	{
		[Fact]
		public void VersionInfoOfExecutablesIsStoredAndShown()
		{
			string dir = Path.Combine(Path.GetTempPath(), "verinfo" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// Copying the filter's own assembly gives a file with a real version resource to read.
			System.IO.File.Copy(typeof(FileVersionInfoFilter).Assembly.Location, Path.Combine(dir, "plugin.dll"));
			System.IO.File.WriteAllText(Path.Combine(dir, "notes.dll"), "not an executable");
			DisksData data = new DisksData();
			DisksData.Disk disk = (DisksData.Disk)data.Disks.NewRow();
			disk.UserID = 1;
			disk.DiskRoot = dir;
			data.Disks.Rows.Add(disk);
			DisksData.Folder folder = data.Folders.AddFolder(null, disk, "", 0, DateTime.Now, "", DateTime.Now, DateTime.Now, 0, 0, "");
			DisksData.File dll = data.Files.AddFile(folder, "plugin.dll", 0, DateTime.Now, DateTime.Now, DateTime.Now, ".dll", 0, "");
			DisksData.File text = data.Files.AddFile(folder, "notes.dll", 0, DateTime.Now, DateTime.Now, DateTime.Now, ".dll", 0, "");

			FileVersionInfoFilter filter = new FileVersionInfoFilter();
			// The filter's first attribute name is stored under ID 4, the ID read back below.
			FilterRecord[] recs = new FilterRecord[] { new FilterRecord(filter.AttributeNames[0], "Version", 4) };
			filter.ProcessFile(null, null, data, dll, recs);
			filter.ProcessFile(null, null, data, text, recs);

			// The text file has no version resource, so it gets no attribute.
			Assert.Empty(text.GetFileAttributes());
			DisksData.FileAttribute attr = MiscFunc.GetFileAttribute(dll, 4);
			Control ctl = filter.GetShowInfoControl(attr, filter.AttributeNames[0]);
			ListView list = (ListView)ctl.Controls[0];
			// The control shows one row per version field, 18 in all.
			Assert.Equal(18, list.Items.Count);
			Assert.Equal(System.Diagnostics.FileVersionInfo.GetVersionInfo(typeof(FileVersionInfoFilter).Assembly.Location).FileVersion, list.Items[0].SubItems[1].Text);
			// A null attribute empties the same ListView instance rather than replacing it.
			filter.SetInfoControlData(ctl, (DisksData.FileAttribute)null);
			Assert.Empty(list.Items);
		}
	}
}
