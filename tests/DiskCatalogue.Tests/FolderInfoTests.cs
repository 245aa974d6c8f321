/*
 * Checks the folder-description filter end to end: a scan stores the description files found in a
 * folder as a folder attribute, the info control lists and shows them, and edits on the options
 * page change what the next scan stores.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DiskCatalogue.Common;
using DiskCatalogue.Filters.FolderInfo;
using Xunit;

namespace DiskCatalogue.Tests
{
	public class FolderInfoTests
	{
		/// <summary>
		/// Reads a private instance field by name through reflection, so the test can reach the
		/// filter's controls; with a wrong name GetField returns null and the call throws.
		/// </summary>
		private static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		[Fact]
		public void DescriptionFilesAreStoredShownAndFollowTheOptions()
		{
			string dir = Path.Combine(Path.GetTempPath(), "fldinfo" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			System.IO.File.WriteAllText(Path.Combine(dir, "file_id.diz"), "Cool tools v1");
			System.IO.File.WriteAllText(Path.Combine(dir, "readme.1st"), "Read this first");
			DisksData data = new DisksData();
			DisksData.Disk disk = (DisksData.Disk)data.Disks.NewRow();
			disk.UserID = 1;
			disk.DiskRoot = dir;
			data.Disks.Rows.Add(disk);
			DisksData.Folder folder = data.Folders.AddFolder(null, disk, "", 0, DateTime.Now, "", DateTime.Now, DateTime.Now, 0, 0, "");
			data.AcceptChanges();

			FolderInfo filter = new FolderInfo();
			// An empty config string gives the default options, under which only file_id.diz of
			// the two files is picked up.
			filter.SetConfigString("");
			// Attribute ID 5 ties the stored folder attribute to the reads below.
			FilterRecord[] recs = new FilterRecord[] { new FilterRecord(filter.AttributeNames[0], "Description", 5) };
			filter.ProcessFolder(null, null, data, folder, recs);
			Control ctl = filter.GetShowInfoControl(MiscFunc.GetFolderAttribute(folder, 5), filter.AttributeNames[0]);
			filter.SetInfoControlData(ctl, MiscFunc.GetFolderAttribute(folder, 5));
			ComboBox files = (ComboBox)Field(ctl, "cbxFiles");
			Assert.Equal("file_id.diz", files.Items[0].ToString());
			Assert.Equal(1, files.Items.Count);
			Assert.Equal("Cool tools v1", ((RichTextBox)Field(ctl, "edtContent")).Text);

			// Options page: other names and a byte limit apply on the next scan.
			IOptionsControl options = filter.GetConfigurationControl();
			((TextBox)Field(options, "edtNames")).Text = "readme.1st";
			((CheckBox)Field(options, "chkEnableLimit")).Checked = true;
			((NumericUpDown)Field(options, "spnMaxBytes")).Value = 4;
			Assert.True(options.IsModified);
			options.AcceptChanges();
			try
			{
				filter.ProcessFolder(null, null, data, folder, recs);
			}
			finally
			{
				// Puts the options back to their defaults even if the scan throws.
				filter.SetConfigString("");
			}
			// The control fetched earlier is refilled from the re-stored attribute, so the same
			// combo box now shows readme.1st, and the 4-byte limit cuts "Read this first" to
			// "Read".
			filter.SetInfoControlData(ctl, MiscFunc.GetFolderAttribute(folder, 5));
			Assert.Equal("readme.1st", files.Items[0].ToString());
			Assert.Equal("Read", ((RichTextBox)Field(ctl, "edtContent")).Text);
		}
	}
}
