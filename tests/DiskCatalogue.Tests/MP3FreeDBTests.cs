/*
 * Tests the MP3 parser on hand-built frames with ID3 and Xing tags, and the disc ID and query text
 * derived from a CD table of contents. Also tests FreeDB lookups in a local folder database and
 * through a FreeDBServer serving that folder over cddbp and http. Each test instance gets its own
 * temporary folder. The constructor writes one xmcd entry under rock, named by the disc ID, and
 * tests add files or categories beside it; Dispose deletes the folder. Lookups take their settings
 * from configuration strings, and FilterConfig.Cfg is reset after use.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DiskCatalogue.Common;
using DiskCatalogue.Filters.MP3FreeDBInfo;
using Xunit;

namespace DiskCatalogue.Tests
{
	public class MP3FreeDBTests : IDisposable
	{
		// Two tracks at 0:02.00 and 3:00.00, lead-out at 6:00.00: digit sums 2 + 9, 358 s long.
		internal const string DiscID = "0b016602";
		/// <summary>
		/// Offsets 150 and 13500 are 2 s and 180 s at 75 frames a second; 2 + (1 + 8 + 0) = 11 =
		/// 0x0b, 358 = 0x0166 and 2 tracks give 0b016602.
		/// </summary>
		internal const string Xmcd = "# xmcd\n#\n# Track frame offsets:\n#\t150\n#\t13500\n#\n# Disc length: 360 seconds\n#\n" +
			"DISCID=0b016602\nDTITLE=Test Artist / Test Album\nDYEAR=1999\nDGENRE=Rock\nTTITLE0=First\nTTITLE1=Second\nEXTD=\nPLAYORDER=\n";
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets a folder of its own.
		/// </summary>
		private string dir = Path.Combine(Path.GetTempPath(), "mp3freedb" + Guid.NewGuid().ToString("N"));

		public MP3FreeDBTests()
		{
			Directory.CreateDirectory(Path.Combine(dir, "rock"));
			File.WriteAllText(Path.Combine(Path.Combine(dir, "rock"), DiscID), Xmcd);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		/// <summary>READ TOC (format 0) bytes: header, then one 8-byte descriptor per track and the lead-out.</summary>
		internal static byte[] TocBytes(int[] msf)
		{
			// msf holds minute, second, frame triples, the last one for the lead-out, so 9 values
			// mean 2 tracks.
			int tracks = msf.Length / 3 - 1;
			byte[] b = new byte[4 + 8 * (tracks + 1)];
			// Bytes 0-1 are the big-endian data length, which leaves out those two bytes: 2 + 8 ×
			// 3 = 26 for two tracks; one byte holds it up to 30 tracks.
			b[1] = (byte)(2 + 8 * (tracks + 1));
			b[2] = 1;
			b[3] = (byte)tracks;
			for (int i = 0; i <= tracks; i++)
			{
				b[4 + 8 * i + 1] = 0x10;
				// The lead-out takes number 0xAA, which TOCFromMP3FilesUsesConfiguredOffsets
				// expects as the last entry.
				b[4 + 8 * i + 2] = (byte)(i == tracks ? 0xAA : i + 1);
				b[4 + 8 * i + 5] = (byte)msf[3 * i];
				b[4 + 8 * i + 6] = (byte)msf[3 * i + 1];
				b[4 + 8 * i + 7] = (byte)msf[3 * i + 2];
			}
			return b;
		}

		private static FreeDBSupport KnownDisc()
		{
			CDTOC.TOC toc = new CDTOC.TOC();
			// Tracks at 0:02.00 and 3:00.00, lead-out at 6:00.00: the disc Xmcd describes.
			toc.FromByteArray(TocBytes(new int[] { 0, 2, 0, 3, 0, 0, 6, 0, 0 }));
			return new FreeDBSupport(toc);
		}

		/// <summary>An MPEG-1 Layer III file, 128 kbit/s, 44.1 kHz, with ID3v2.3 and ID3v1 tags.</summary>
		private string WriteMP3(string name, int frames)
		{
			MemoryStream s = new MemoryStream();
			// The leading zero is the ID3v2 text encoding byte for ISO-8859-1, so the title reads
			// Song.
			byte[] title = Encoding.ASCII.GetBytes("\0Song");
			// Tag size 15: the 10-byte TIT2 frame header plus its 5-byte body.
			s.Write(new byte[] { (byte)'I', (byte)'D', (byte)'3', 3, 0, 0, 0, 0, 0, (byte)(10 + title.Length) }, 0, 10);
			s.Write(Encoding.ASCII.GetBytes("TIT2"), 0, 4);
			s.Write(new byte[] { 0, 0, 0, (byte)title.Length, 0, 0 }, 0, 6);
			s.Write(title, 0, title.Length);
			byte[] frame = new byte[417];
			// At 128 kbit/s and 44.1 kHz a Layer III frame is 144 × 128000 / 44100 = 417 bytes, so
			// the frames lie back to back.
			frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90; frame[3] = 0x44;
			for (int i = 0; i < frames; i++)
				s.Write(frame, 0, frame.Length);
			byte[] tag = new byte[128];
			Encoding.ASCII.GetBytes("TAGSong").CopyTo(tag, 0);
			// ID3v1 layout: TAG, a 30-byte title from offset 3, then the artist from offset 33.
			Encoding.ASCII.GetBytes("Singer").CopyTo(tag, 33);
			s.Write(tag, 0, tag.Length);
			string path = Path.Combine(dir, name);
			File.WriteAllBytes(path, s.ToArray());
			return path;
		}

		[Fact]
		public void ParsesMP3FrameAndTags()
		{
			MP3FileParser parser = new MP3FileParser();
			Assert.True(parser.LoadFromFile(WriteMP3("a.mp3", 100)), parser.LastError);
			Assert.Equal(MP3Version.Version10, parser.Version);
			Assert.Equal(MP3Layer.Layer_III, parser.Layer);
			Assert.Equal(MP3Mode.JointStereo, parser.Mode);
			Assert.Equal(128, parser.BitRate);
			Assert.Equal(44100, parser.SamplingFreq);
			Assert.Equal(417, parser.FrameLength);
			Assert.Equal(100u, parser.TotalFrames);
			// 100 frames × 1152 samples / 44100 Hz = 2.612 s, read as 2612.
			Assert.Equal(2612, (int)parser.TotalDuration);
			Assert.Equal("Singer", parser.ID3V1Tag.Artist.TrimEnd('\0'));
			Assert.Equal("Title/songname/content description", parser.ID3V2Tags[0].TagDescription);

			string noMP3 = Path.Combine(dir, "b.mp3");
			File.WriteAllBytes(noMP3, new byte[1000]);
			// A thousand zero bytes hold no frame sync, so loading fails with the localised
			// message.
			Assert.False(parser.LoadFromFile(noMP3));
			Assert.Equal(Loc.GetString("messages.ErrNotMp3Stream"), parser.LastError);
			Assert.NotEmpty(parser.LastError);
		}

		[Fact]
		public void SkipsPictureInID3v2TagWhenLookingForFirstFrame()
		{
			// APIC: encoding, "img", 0, type 3, empty description, then JPEG data FF D8 FF E0 00 10 (FF E0 00 10 looks like a header).
			byte[] apic = new byte[] { 0, (byte)'i', (byte)'m', (byte)'g', 0, 3, 0, 0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10 };
			MemoryStream s = new MemoryStream();
			s.Write(new byte[] { (byte)'I', (byte)'D', (byte)'3', 3, 0, 0, 0, 0, 0, (byte)(10 + apic.Length) }, 0, 10);
			s.Write(Encoding.ASCII.GetBytes("APIC"), 0, 4);
			s.Write(new byte[] { 0, 0, 0, (byte)apic.Length, 0, 0 }, 0, 6);
			s.Write(apic, 0, apic.Length);
			byte[] frame = new byte[417];
			frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90; frame[3] = 0x44;
			for (int i = 0; i < 10; i++)
				s.Write(frame, 0, frame.Length);
			MP3FileParser parser = new MP3FileParser();
			Assert.True(parser.ReadFromStream(new MemoryStream(s.ToArray())), parser.LastError);
			// 33 is the 10-byte tag header plus the 23-byte tag. The first frame is found by
			// skipping the whole tag, while a byte scan would stop at the look-alike header at
			// offset 29.
			Assert.Equal(33L, parser.FirstHeaderPos);
			Assert.Equal(128, parser.BitRate);
		}

		[Fact]
		public void ReadsFrameSizesOfID3v23AndID3v24Tags()
		{
			// A 256-byte TIT2 body, then TPE1 "Singer": the size is 00 00 01 00 in v2.3 and the 7-bit groups 00 00 02 00 in v2.4.
			foreach (byte[] v in new byte[][] { new byte[] { 3, 1 }, new byte[] { 4, 2 } })
			{
				byte[] artist = Encoding.ASCII.GetBytes("\0Singer");
				MemoryStream s = new MemoryStream();
				// Tag size 10 + 256 + 10 + 7 = 283 = 2 << 7 | 27.
				s.Write(new byte[] { (byte)'I', (byte)'D', (byte)'3', v[0], 0, 0, 0, 0, 2, 27 }, 0, 10);
				s.Write(Encoding.ASCII.GetBytes("TIT2"), 0, 4);
				// v2.3 reads 01 00 as 256; v2.4 reads 02 00 in 7-bit groups, 2 << 7 = 256. Read as
				// plain bytes, the v2.4 size would be 512, overrun the tag and lose TPE1.
				s.Write(new byte[] { 0, 0, v[1], 0, 0, 0 }, 0, 6);
				s.Write(new byte[256], 0, 256);
				s.Write(Encoding.ASCII.GetBytes("TPE1"), 0, 4);
				// 7 is below 128, so this size reads the same in both versions.
				s.Write(new byte[] { 0, 0, 0, (byte)artist.Length, 0, 0 }, 0, 6);
				s.Write(artist, 0, artist.Length);
				byte[] frame = new byte[417];
				frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90; frame[3] = 0x44;
				for (int i = 0; i < 10; i++)
					s.Write(frame, 0, frame.Length);
				MP3FileParser parser = new MP3FileParser();
				Assert.True(parser.ReadFromStream(new MemoryStream(s.ToArray())), parser.LastError);
				Assert.Equal(2, parser.ID3V2Tags.TagCount);
				Assert.Equal("TPE1", parser.ID3V2Tags[1].TagID);
				Assert.Equal("Singer", ((ID3Version2Tag_TextInformation)parser.ID3V2Tags[1]).Information);
			}
		}

		[Fact]
		public void XingDurationOfMPEG2And25LayerIII()
		{
			// Mono, 64 kbit/s, 100 frames of 576 samples: MPEG-2 at 22050 Hz, MPEG-2.5 at 11025 Hz.
			foreach (int[] v in new int[][] { new int[] { 0xF3, 208, 2612 }, new int[] { 0xE3, 417, 5224 } })
			{
				byte[] file = new byte[100 * v[1]];
				file[0] = 0xFF; file[1] = (byte)v[0]; file[2] = 0x80; file[3] = 0xC0;
				// Mono MPEG-2 side information is 9 bytes, so the Xing tag starts at 4 + 9 = 13.
				Encoding.ASCII.GetBytes("Xing").CopyTo(file, 13);
				// Flags sit at 17-20 with the frames bit set; the big-endian frame count 100
				// follows at 21-24.
				file[20] = 1;
				file[24] = 100;
				MP3FileParser parser = new MP3FileParser();
				Assert.True(parser.ReadFromStream(new MemoryStream(file)), parser.LastError);
				// Past the first header the file is all zeros, so 100 frames can only come from
				// the Xing count.
				Assert.Equal(100u, parser.TotalFrames);
				Assert.Equal(v[2], (int)parser.TotalDuration);
				Assert.Equal(64, parser.BitRate);
			}
		}

		[Fact]
		public void ReadsUTF8TitleThroughServer()
		{
			// The rock entry is rewritten with a non-ASCII artist as UTF-8 without a byte order
			// mark.
			File.WriteAllText(Path.Combine(Path.Combine(dir, "rock"), DiscID), Xmcd.Replace("Test Artist", "\u041a\u0438\u043d\u043e"), new UTF8Encoding(false));
			FreeDBServer.Server server = new FreeDBServer.Server(dir);
			// The port is read back from CddbpPort rather than fixed.
			server.Start(0, 0);
			try
			{
				using (FreeDBComms comms = new FreeDBComms())
				{
					Assert.True(comms.Login(FreeDBComms.SiteEntry.FromString("127.0.0.1 cddbp " + server.CddbpPort + " - N000.00 W000.00 test", 6), "user@host", "DiskCatalogue", "1.0"), comms.LastError);
					Assert.Equal(6, comms.SetProtoLevel(6));
					// At protocol level 6 the non-ASCII artist must come back intact.
					Assert.Equal("\u041a\u0438\u043d\u043e / Test Album", comms.QueryDisk(KnownDisc())[0].dtitle);
				}
			}
			finally
			{
				server.Stop();
			}
		}

		private bool selectionCancelled;

		private void CancelSelection(object sender, EventArgs e)
		{
			// OpenForms is copied first because setting DialogResult closes the modal dialog and
			// removes it from the collection being walked.
			foreach (Form f in new ArrayList(Application.OpenForms))
				if (f is frmSelectFreeDBEntry && f.Visible)
				{
					// Records that the selection dialog appeared, so a cancel can be told apart
					// from a lookup that never asked.
					selectionCancelled = true;
					f.DialogResult = DialogResult.Cancel;
				}
		}

		[Fact]
		public void CancelledChoiceAmongServerMatchesReadsNothing()
		{
			// A second category with the same disc ID gives two matches, so the lookup asks the
			// user to choose.
			Directory.CreateDirectory(Path.Combine(dir, "jazz"));
			File.WriteAllText(Path.Combine(Path.Combine(dir, "jazz"), DiscID), Xmcd.Replace("Test Album", "Jazz Album"));
			FreeDBServer.Server server = new FreeDBServer.Server(dir);
			server.Start(0, 0);
			FilterConfig.Cfg.ConfigString = "freeDBTimeout=10\r\nfreeDBSite=127.0.0.1 cddbp " + server.CddbpPort + " - N000.00 W000.00 test";
			// The Idle handler runs while the modal selection dialog waits, and cancels it.
			Application.Idle += new EventHandler(CancelSelection);
			try
			{
				using (frmFreeDBProgress frm = new frmFreeDBProgress())
					Assert.Null(frm.GetDiskInfo(null, KnownDisc()));
				Assert.True(selectionCancelled);
			}
			finally
			{
				// Removing with a new delegate works because delegates compare by target and
				// method.
				Application.Idle -= new EventHandler(CancelSelection);
				// FilterConfig.Cfg is static, so it is restored even when the lookup throws.
				FilterConfig.Cfg.ResetDefaults();
				server.Stop();
			}
		}

		[Fact]
		public void PluginCommandStoresFreeDBEntryOfFolder()
		{
			Directory.CreateDirectory(Path.Combine(dir, "album"));
			WriteMP3(Path.Combine("album", "1.mp3"), 100);
			WriteMP3(Path.Combine("album", "2.mp3"), 50);
			DisksData data = new DisksData();
			DisksData.Disk disk = data.Disks.NewDisk();
			disk.DiskRoot = dir;
			data.Disks.AddDisk(disk);
			// Rows are added with 2.mp3 first, yet the stored entry lists 1.mp3 before 2.mp3.
			DisksData.Folder folder = data.Folders.AddFolder(null, disk, "album", 0, DateTime.Now, "/album", DateTime.Now, DateTime.Now, 2, 0, null);
			data.Files.AddFile(folder, "2.mp3", 0, DateTime.Now, DateTime.Now, DateTime.Now, "", 0, null);
			data.Files.AddFile(folder, "1.mp3", 0, DateTime.Now, DateTime.Now, DateTime.Now, "", 0, null);
			FilterRecord[] records = new FilterRecord[] { new FilterRecord("FreeDB Info", "FreeDB Info", 3) };
			MP3FreeDBInfo plugin = new MP3FreeDBInfo();
			Assert.Single(plugin.GetFolderMenus(records, folder));

			// 0:02.00, 0:04.42, lead-out 0:05.61: 2 + 4 = 6, 3 s, 2 tracks.
			File.WriteAllText(Path.Combine(Path.Combine(dir, "rock"), "06000302"), Xmcd.Replace("0b016602", "06000302"));
			plugin.SetConfigString("localFreeDbFolder=" + dir);
			// Confirms the local entry can be found before the dialog searches for it.
			Assert.Single(new LocalFreeDB(dir).FindDisk("06000302"));
			using (frmManageFolderEntries frm = new frmManageFolderEntries(folder, records))
			{
				frm.Show();
				// btnFind_Click and btnOk_Click are private handlers reached by name through
				// reflection, so renaming them breaks this test.
				typeof(frmManageFolderEntries).GetMethod("btnFind_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, null });
				// Again through the server: the progress dialog's worker reports to the UI thread.
				FreeDBServer.Server server = new FreeDBServer.Server(dir);
				server.Start(0, 0);
				// localFreeDBEnabled=False sends the second search to the server instead of the
				// folder.
				plugin.SetConfigString("localFreeDBEnabled=False\r\nfreeDBTimeout=10\r\nfreeDBSite=127.0.0.1 cddbp " + server.CddbpPort + " - N000.00 W000.00 test");
				typeof(frmManageFolderEntries).GetMethod("btnFind_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, null });
				server.Stop();
				// OK stores the result as the folder's attribute with id 3, which is read back
				// below.
				typeof(frmManageFolderEntries).GetMethod("btnOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { null, null });
			}
			plugin.SetConfigString("");
			DisksData.FolderAttribute attribute = MiscFunc.GetFolderAttribute(folder, 3);
			using (ctlDisplayFreeDBInfo ctl = (ctlDisplayFreeDBInfo)plugin.GetShowInfoControl(attribute, "FreeDB Info"))
			{
				ctl.Attribute = attribute;
				Assert.Equal("Test Artist", ctl.Controls["edtArtist"].Text);
				Assert.Equal(new string[] { "1.mp3", "2.mp3" }, ctl.DiskEntry.Files);
				// Two entries are expected after the two Find runs.
				Assert.Equal(2, ctl.DiskEntries.EntryCount);
			}
		}

		[Fact]
		public void DiscIDAndQueryOfKnownTOC()
		{
			FreeDBSupport support = KnownDisc();
			Assert.Equal(0x0b016602u, support.CDDBID);
			// The query gives the ID, the track count, each track's offset in frames and the disc
			// length in seconds.
			Assert.Equal("cddb query 0b016602 2 150 13500 360", support.CDDBQuery);
		}

		[Fact]
		public void TOCFromMP3FilesUsesConfiguredOffsets()
		{
			FilterConfig.Cfg.ConfigString = "firstTrackOffsetFrames=150\r\nframesBetweenTracks=10\r\nframesTrackCorrection=-4";
			ArrayList used = new ArrayList();
			// missing.mp3 is left out of both the TOC and used; used gets names without the
			// folder.
			CDTOC.TOC toc = frmManageFolderEntries.BuildTOC(new string[] { WriteMP3("1.mp3", 100), Path.Combine(dir, "missing.mp3"), WriteMP3("2.mp3", 50) }, used);
			// Reset right after BuildTOC, so the static configuration is restored before any
			// assertion can fail.
			FilterConfig.Cfg.ResetDefaults();
			Assert.Equal(new string[] { "1.mp3", "2.mp3" }, used.ToArray(typeof(string)));
			Assert.Equal(2, toc.TrackCount);
			// 100 frames = 2.612 s = 196 CD frames - 4, + 10 between: track 2 at 150 + 192 + 10 = 352 = 0:04.52
			Assert.Equal(4, toc[1].Seconds);
			Assert.Equal(52, toc[1].Frames);
			Assert.Equal(0xAA, toc[2].TrackNumber);
		}

		[Fact]
		public void QueryAndReadThroughServer()
		{
			FreeDBServer.Server server = new FreeDBServer.Server(dir);
			server.Start(0, 0);
			try
			{
				string[] sites = new string[] { "127.0.0.1 cddbp " + server.CddbpPort + " - N000.00 W000.00 test",
					"127.0.0.1 http " + server.HttpPort + " /~cddb/cddb.cgi N000.00 W000.00 test" };
				foreach (string site in sites)
				{
					using (FreeDBComms comms = new FreeDBComms())
					{
						Assert.True(comms.Login(FreeDBComms.SiteEntry.FromString(site, 6), "user@host", "DiskCatalogue", "1.0"), comms.LastError);
						Assert.Equal(6, comms.SetProtoLevel(6));
						FreeDBComms.DiskEntry[] found = comms.QueryDisk(KnownDisc());
						Assert.Single(found);
						Assert.Equal("rock", found[0].categ);
						Assert.Equal("Test Artist / Test Album", found[0].dtitle);
						XmcdEntry entry = comms.GetDiskData(found[0].categ, found[0].discid);
						Assert.Equal("Test Album", entry.DiskTitle);
						Assert.Equal("Second", entry.GetTrackTitle(1));
						// rock is the only category folder under dir in this test.
						Assert.Equal(new string[] { "rock" }, comms.GetGenreCategories());

						CDTOC.TOC other = new CDTOC.TOC();
						// One track at 0:02.00 with a lead-out at 9:00.00 matches nothing in the
						// folder.
						other.FromByteArray(TocBytes(new int[] { 0, 2, 0, 9, 0, 0 }));
						Assert.Null(comms.QueryDisk(new FreeDBSupport(other)));
						Assert.Equal("No match found", comms.LastError);
						// This test has no jazz category, so the read returns null.
						Assert.Null(comms.GetDiskData("jazz", DiscID));
					}
				}
			}
			finally
			{
				server.Stop();
			}
		}

		[Fact]
		public void FindsDiscInLocalFreeDB()
		{
			Directory.CreateDirectory(Path.Combine(dir, "jazz"));
			// 00to3f holds several entries, each after a #FILENAME line naming its disc ID. The
			// wanted entry is the second, so reading must not stop at the first.
			File.WriteAllText(Path.Combine(Path.Combine(dir, "jazz"), "00to3f"), "#FILENAME=01000001\n# xmcd\nDTITLE=Other\n#FILENAME=" + DiscID + "\n" + Xmcd.Replace("Test Album", "Jazz Album"));
			LocalFreeDBEntry[] found = new LocalFreeDB(dir).FindDisk(DiscID);
			Assert.Equal(2, found.Length);
			Assert.Equal("jazz", found[0].Category);
			Assert.Equal("Jazz Album", found[0].XmcdEntry.DiskTitle);
			Assert.Equal("rock", found[1].Category);
			Assert.Equal("1999", found[1].XmcdEntry.Year);
			// An ID one off matches nothing.
			Assert.Empty(new LocalFreeDB(dir).FindDisk("0b016603"));
		}
	}
}
