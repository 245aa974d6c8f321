/*
 * Tests AudioCDInfo, which looks up a disc's table of contents either on a FreeDBServer run inside
 * the test or in a local folder holding the xmcd text from MP3FreeDBTests. The constructor builds
 * a disk with DriveType 5, lists two .cda tracks in reverse order, and writes the xmcd file under
 * a "rock" category folder. Dispose resets the shared filter configuration and deletes the folder.
 * When a disc matches, ProcessTOC relabels the disk, renames the track files and stores a disk
 * attribute under the ID it is given.
 */
extern alias audiocd;
using System;
using System.IO;
using DiskCatalogue.Common;
using Xunit;
using AudioCDInfo = audiocd::DiskCatalogue.Filters.AudioCDInfo.AudioCDInfo;
using CDFilterConfig = audiocd::DiskCatalogue.Filters.AudioCDInfo.FilterConfig;
using ctlDisplayAudioCDInfo = audiocd::DiskCatalogue.Filters.AudioCDInfo.ctlDisplayAudioCDInfo;
using CDTOC = DiskCatalogue.Filters.MP3FreeDBInfo.CDTOC;

namespace DiskCatalogue.Tests
{
	public class AudioCDInfoTests : IDisposable
	{
		private string dir = Path.Combine(Path.GetTempPath(), "audiocd" + Guid.NewGuid().ToString("N"));
		private DisksData data = new DisksData();
		private DisksData.Disk disk;

		public AudioCDInfoTests()
		{
			Directory.CreateDirectory(Path.Combine(dir, "rock"));
			// The file is named by the disc ID, which the display later shows in edtDiscID.
			File.WriteAllText(Path.Combine(Path.Combine(dir, "rock"), MP3FreeDBTests.DiscID), MP3FreeDBTests.Xmcd);
			disk = data.Disks.NewDisk();
			disk.DiskID = 1;
			disk.Label = "Audio CD";
			disk.DiskRoot = "D:\\";
			disk.DriveType = 5;
			data.Disks.AddDisk(disk);
			DisksData.Folder root = data.Folders.AddFolder(null, disk, "", 0, DateTime.Now, "\\", DateTime.Now, DateTime.Now, 2, 0, null);
			data.Files.AddFile(root, "Track02.cda", 0, DateTime.Now, DateTime.Now, DateTime.Now, "", 44, null);
			data.Files.AddFile(root, "Track01.cda", 0, DateTime.Now, DateTime.Now, DateTime.Now, "", 44, null);
		}

		public void Dispose()
		{
			// CDFilterConfig.Cfg is static and every test changes its ConfigString, so resetting
			// here keeps settings from leaking into other tests.
			CDFilterConfig.Cfg.ResetDefaults();
			Directory.Delete(dir, true);
		}

		private static CDTOC.TOC Toc(int[] msf)
		{
			CDTOC.TOC toc = new CDTOC.TOC();
			// The array is passed as given to MP3FreeDBTests.TocBytes, and FromByteArray parses
			// the resulting raw bytes.
			toc.FromByteArray(MP3FreeDBTests.TocBytes(msf));
			return toc;
		}

		[Fact]
		public void StoresDiscFoundOnServerAndRenames()
		{
			FreeDBServer.Server server = new FreeDBServer.Server(dir);
			server.Start(0, 0);
			try
			{
				// localFreeDBEnabled=False sends the lookup to the test server, whose port is read
				// back from CddbpPort after Start.
				CDFilterConfig.Cfg.ConfigString = "localFreeDBEnabled=False\r\nfreeDBTimeout=10\r\nfreeDBSite=127.0.0.1 cddbp " + server.CddbpPort + " - N000.00 W000.00 test";
				AudioCDInfo.ProcessTOC(data, disk, 7, Toc(new int[] { 0, 2, 0, 3, 0, 0, 6, 0, 0 }), null);
			}
			finally
			{
				server.Stop();
			}
			Assert.Equal("Test Artist / 1999 / Test Album", disk.Label);
			// Each file row keeps its place but is renamed to "NN. Title.cda", so Track02.cda
			// becomes "02. Second.cda".
			Assert.Equal(new string[] { "02. Second.cda", "01. First.cda" },
				new string[] { data.Files[0].Name, data.Files[1].Name });
			DisksData.DiskAttribute attribute = MiscFunc.GetDiskAttribute(disk, 7);
			using (ctlDisplayAudioCDInfo ctl = (ctlDisplayAudioCDInfo)new AudioCDInfo().GetShowInfoControl(attribute, "Audio CD Info"))
			{
				Assert.Equal("Test Artist", ctl.Controls["edtArtist"].Text);
				Assert.Equal(MP3FreeDBTests.DiscID, ctl.Controls["edtDiscID"].Text);
				// Item 1 is the second track, with its length appended in minutes and seconds.
				Assert.Equal("02. Second (3:00)", ((System.Windows.Forms.ListBox)ctl.Controls["lstTracks"]).Items[1]);
			}
		}

		[Fact]
		public void LocalFolderUnknownDiscAndOtherDisks()
		{
			// The remote site is set to port 1, and both lookups here are expected to be answered
			// from localFreeDbFolder.
			CDFilterConfig.Cfg.ConfigString = "localFreeDbFolder=" + dir + "\r\nfreeDBTimeout=10\r\nfreeDBSite=127.0.0.1 cddbp 1 - N000.00 W000.00 none";
			// A TOC with no matching file gives an empty title and leaves the label and the file
			// names as they were.
			Assert.Equal("", AudioCDInfo.ProcessTOC(data, disk, 7, Toc(new int[] { 0, 2, 0, 9, 0, 0 }), null).title);
			Assert.Equal("Audio CD", disk.Label);
			Assert.Equal("Track02.cda", data.Files[0].Name);
			Assert.Equal("0b016602", AudioCDInfo.ProcessTOC(data, disk, 7, Toc(new int[] { 0, 2, 0, 3, 0, 0, 6, 0, 0 }), null).discID);
			Assert.Equal("Test Artist / 1999 / Test Album", disk.Label);
			// After both calls the disk holds one attribute.
			Assert.Single(disk.GetDiskAttributes());

			// With DriveType 3, ProcessDisk stores no attribute, which the cleared table makes
			// visible.
			disk.DriveType = 3;
			data.DiskAttributes.Clear();
			new AudioCDInfo().ProcessDisk(null, null, data, disk, new FilterRecord[] { new FilterRecord("Audio CD Info", "x", 7) });
			Assert.Empty(disk.GetDiskAttributes());
		}
	}
}
