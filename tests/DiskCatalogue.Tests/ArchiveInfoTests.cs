/*
 * Builds small ZIP, RAR and cabinet images in memory and writes them into a temporary folder that
 * is the root of a disk in a new DisksData. Each file row is passed to ArchiveInfo.ProcessFile
 * under a chosen configuration string. The listing is stored as a file or folder attribute under
 * the id of its FilterRecord. Shown renders it with GetShowInfoControl and SetInfoControlData and
 * reads back the tree's top nodes. The configuration is set before each batch of ProcessFile calls
 * and emptied afterwards. With treatAsFolders the archive's file row gives way to a folder built
 * from the listing.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using DiskCatalogue.Common;
using DiskCatalogue.Filters.ArchiveInfo;
using Xunit;

namespace DiskCatalogue.Tests
{
	public class ArchiveInfoTests
	{
		/// <summary>A RAR 1.5-4.x archive: marker, main header, one stored file header per name.</summary>
		private static byte[] Rar(params string[] names)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			w.Write(new byte[] { 0x52, 0x61, 0x72, 0x21, 0x1A, 0x07, 0x00 });
			// Main header: CRC, type, flags, then a size of 13 that counts these 7 bytes plus the
			// 6 reserved bytes written after them.
			w.Write((ushort)0); w.Write((byte)0x73); w.Write((ushort)0); w.Write((ushort)13); w.Write(new byte[6]);
			foreach (string name in names)
			{
				RarFile(w, 0x8000, 2, 0x20, 3, 10, new byte[0], Encoding.ASCII.GetBytes(name));
				// These are the entry's data bytes, as many as its packed size of 3, so the next
				// header follows right after them.
				w.Write(new byte[3]);
			}
			return ms.ToArray();
		}

		/// <summary>A RAR file header: flags, host OS, attributes, packed and unpacked size, the high sizes (flag 0x100), the name.</summary>
		private static void RarFile(BinaryWriter w, int flags, byte host, int attributes, int packed, int unpacked, byte[] high, byte[] n)
		{
			// The fixed part is 32 bytes: 7 of CRC, type, flags and size, 8 of sizes, 1 of host, 4
			// of CRC, 4 of time and date, 2 single bytes, 2 of name length and 4 of attributes.
			w.Write((ushort)0); w.Write((byte)0x74); w.Write((ushort)flags); w.Write((ushort)(32 + high.Length + n.Length));
			w.Write(packed); w.Write(unpacked);
			w.Write(host); w.Write(0);                                       // host OS, CRC
			w.Write((ushort)0); w.Write((ushort)0x5021);                 // time, date 2020-01-01
			w.Write((byte)29); w.Write((byte)0x30); w.Write((ushort)n.Length); w.Write(attributes);
			// The tests pass 8 high bytes when flags has 0x100 and none otherwise; the header size
			// counts whatever is given.
			w.Write(high); w.Write(n);
		}

		/// <summary>A cabinet: header, one folder, the file records at offset 44.</summary>
		private static byte[] Cab(int fileCount, params string[] names)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			// The 44 is the offset of the first file record: 36 header bytes plus the 8-byte
			// folder record written below.
			w.Write(Encoding.ASCII.GetBytes("MSCF")); w.Write(0); w.Write(100); w.Write(0); w.Write(44); w.Write(0);
			// fileCount is written as given, apart from names, so Cab(2, "a.txt") declares two
			// files but holds one record, which is the cut.cab case.
			w.Write((byte)3); w.Write((byte)1); w.Write((ushort)1); w.Write((ushort)fileCount); w.Write((ushort)0); w.Write(0);
			w.Write(0); w.Write(0);
			foreach (string name in names)
			{
				// Each record holds size 10, offset 0, folder 0, date, time and attributes 0x20,
				// then the name ending in a zero byte.
				w.Write(10); w.Write(0); w.Write((ushort)0); w.Write((ushort)0x5021); w.Write((ushort)0); w.Write((ushort)0x20);
				w.Write(Encoding.ASCII.GetBytes(name + "\0"));
			}
			return ms.ToArray();
		}

		private static byte[] Zip()
		{
			MemoryStream ms = new MemoryStream();
			// The archive is disposed before ToArray, so its central directory is written.
			// leaveOpen keeps the stream open.
			using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
			{
				// The slash in sub/b.txt gives the listing a sub folder beside a.txt; each entry
				// holds ten bytes.
				foreach (string name in new string[] { "a.txt", "sub/b.txt" })
					using (StreamWriter sw = new StreamWriter(zip.CreateEntry(name).Open()))
						sw.Write("0123456789");
			}
			return ms.ToArray();
		}

		private static DisksData.File Add(DisksData data, DisksData.Folder folder, string dir, string name, byte[] content)
		{
			// The bytes are written under the disk root while the row records their length as the
			// file size.
			System.IO.File.WriteAllBytes(Path.Combine(dir, name), content);
			return data.Files.AddFile(folder, name, 0, DateTime.Now, DateTime.Now, DateTime.Now, Path.GetExtension(name), content.Length, "");
		}

		/// <summary>A new temporary folder as the root folder of a disk in a new data set.</summary>
		private static DisksData.Folder NewDisk(string prefix, out string dir)
		{
			dir = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			DisksData data = new DisksData();
			DisksData.Disk disk = (DisksData.Disk)data.Disks.NewRow();
			disk.UserID = 1;
			disk.DiskRoot = dir;
			data.Disks.Rows.Add(disk);
			// The root folder has no parent and an empty name; callers reach the DataSet from it
			// through Table.DataSet.
			return data.Folders.AddFolder(null, disk, "", 0, DateTime.Now, "", DateTime.Now, DateTime.Now, 0, 0, "");
		}

		/// <summary>Names of the top tree nodes the display control shows for an attribute.</summary>
		private static string Shown(ArchiveInfo filter, DisksData.FileAttribute attr, string attrName)
		{
			Control ctl = filter.GetShowInfoControl(attr, attrName);
			filter.SetInfoControlData(ctl, attr);
			TreeView tree = (TreeView)ctl.Controls.Find("treeListing", true)[0];
			string s = "";
			foreach (TreeNode node in tree.Nodes)
				s += node.Text + ";";
			return s;
		}

		[Fact]
		public void ListingsOfZipRarCabAndSfxAreStoredAndShown()
		{
			string dir;
			DisksData.Folder folder = NewDisk("arcinfo", out dir);
			DisksData data = (DisksData)folder.Table.DataSet;
			byte[] mz = new byte[64];
			mz[0] = (byte)'M'; mz[1] = (byte)'Z'; mz[2] = 64; mz[4] = 1;      // a bare DOS stub of 64 bytes
			// RAR names use a backslash and ZIP names a slash; both must yield the same sub
			// folder.
			byte[] rar = Rar("a.txt", "sub\\b.txt");
			byte[] sfx = new byte[64 + rar.Length];
			mz.CopyTo(sfx, 0);
			// The RAR image begins right after the 64-byte stub, so s.exe is listed only if the
			// search looks past the DOS image.
			rar.CopyTo(sfx, 64);
			DisksData.File zipFile = Add(data, folder, dir, "z.zip", Zip());
			DisksData.File rarFile = Add(data, folder, dir, "r.rar", rar);
			DisksData.File cabFile = Add(data, folder, dir, "c.cab", Cab(2, "a.txt", "sub\\b.txt"));
			DisksData.File sfxFile = Add(data, folder, dir, "s.exe", sfx);
			// This and the next two rows are damaged inputs: text named .zip, a RAR marker with
			// its main header cut short, and a cabinet declaring two files but holding one record.
			DisksData.File notZip = Add(data, folder, dir, "bad.zip", Encoding.ASCII.GetBytes("not an archive"));
			DisksData.File cutRar = Add(data, folder, dir, "cut.rar", new byte[] { 0x52, 0x61, 0x72, 0x21, 0x1A, 0x07, 0x00, 0, 0, 0x73, 0, 0 });
			DisksData.File cutCab = Add(data, folder, dir, "cut.cab", Cab(2, "a.txt"));

			ArchiveInfo filter = new ArchiveInfo();
			// processSFX lets s.exe be searched. keepFile=True with treatAsFolders=False keeps
			// each archive as a file and attaches its listing to it.
			filter.SetConfigString("processSFX=True\r\ntreatAsFolders=False\r\nkeepFile=True");
			// The third argument is the attribute id the listing is stored under and read back
			// with: RAR 1, ZIP 2, CAB 3.
			FilterRecord[] recs = new FilterRecord[] { new FilterRecord("RAR Archive Listing", "RAR", 1),
				new FilterRecord("ZIP Archive Listing", "ZIP", 2), new FilterRecord("CAB Archive Listing", "CAB", 3) };
			foreach (DisksData.File f in new DisksData.File[] { zipFile, rarFile, cabFile, sfxFile, notZip, cutRar, cutCab })
				filter.ProcessFile(null, null, data, f, recs);

			Assert.Equal("sub;a.txt;", Shown(filter, MiscFunc.GetFileAttribute(zipFile, 2), "ZIP Archive Listing"));
			Assert.Equal("sub;a.txt;", Shown(filter, MiscFunc.GetFileAttribute(rarFile, 1), "RAR Archive Listing"));
			Assert.Equal("sub;a.txt;", Shown(filter, MiscFunc.GetFileAttribute(cabFile, 3), "CAB Archive Listing"));
			Assert.Equal("sub;a.txt;", Shown(filter, MiscFunc.GetFileAttribute(sfxFile, 1), "RAR Archive Listing"));
			// The self-extractor holds only a RAR archive, so it carries no ZIP listing.
			Assert.Null(MiscFunc.GetFileAttribute(sfxFile, 2));
			Assert.Equal(0, notZip.GetFileAttributes().Length + cutRar.GetFileAttributes().Length + cutCab.GetFileAttributes().Length);
			Assert.Equal("", Shown(filter, null, "ZIP Archive Listing"));

			// As folders: the archive becomes a folder holding its content, the listing moves to it.
			filter.SetConfigString("processSFX=True\r\ntreatAsFolders=True\r\nkeepFile=False");
			try
			{
				filter.ProcessFile(null, null, data, zipFile, recs);
				filter.ProcessFile(null, null, data, cabFile, recs);
			}
			finally
			{
				// Empties the configuration again even when ProcessFile throws.
				filter.SetConfigString("");
			}
			// keepFile=False removes the archive's file row, leaving it Detached.
			Assert.Equal(System.Data.DataRowState.Detached, zipFile.RowState);
			DisksData.Folder arc = data.Folders.Select("Name = 'z.zip'")[0] as DisksData.Folder;
			Assert.NotNull(MiscFunc.GetFolderAttribute(arc, 2));
			Assert.Equal("a.txt", arc.GetFiles()[0].Name);
			// b.txt sits one level down, in the folder made from sub.
			Assert.Equal("b.txt", arc.GetFolders()[0].GetFiles()[0].Name);
			// The archive folder's size is that of its own files, uncompressed.
			Assert.Equal(10, arc.FilesSize);
			// The cabinet folder likewise counts only a.txt's 10 bytes; sub\b.txt lies in its
			// subfolder.
			Assert.Equal(10, ((DisksData.Folder)data.Folders.Select("Name = 'c.cab'")[0]).FilesSize);
		}

		[Fact]
		public void ZipAfterADosStubIsListed()
		{
			string dir;
			DisksData.Folder folder = NewDisk("arcsfx", out dir);
			DisksData data = (DisksData)folder.Table.DataSet;
			// A bare DOS stub of 64 bytes, then the ZIP; the first entry's CRC (0xA684C7C6) falls where
			// the probe past the DOS image reads an optional header size, giving 0xA684 (over 8 KB).
			byte[] zip = Zip();
			// The offsets recorded inside the ZIP count from its own start, 64 bytes after the
			// start of the file.
			byte[] sfx = new byte[64 + zip.Length];
			sfx[0] = (byte)'M'; sfx[1] = (byte)'Z'; sfx[2] = 64; sfx[4] = 1;
			zip.CopyTo(sfx, 64);
			DisksData.File sfxFile = Add(data, folder, dir, "z.exe", sfx);

			ArchiveInfo filter = new ArchiveInfo();
			filter.SetConfigString("processSFX=True\r\ntreatAsFolders=False\r\nkeepFile=True");
			try
			{
				filter.ProcessFile(null, null, data, sfxFile, new FilterRecord[] { new FilterRecord("ZIP Archive Listing", "ZIP", 2) });
			}
			finally
			{
				filter.SetConfigString("");
			}
			// The listing must still be found even though the probe reads an oversized optional
			// header size.
			Assert.Equal("sub;a.txt;", Shown(filter, MiscFunc.GetFileAttribute(sfxFile, 2), "ZIP Archive Listing"));
		}

		[Fact]
		public void RarEntriesOfUnixHostsOver4GiBAndWithUnicodeNamesAreListedAsFolders()
		{
			string dir;
			DisksData.Folder folder = NewDisk("arcrar", out dir);
			DisksData data = (DisksData)folder.Table.DataSet;
			// With no names this gives only the marker and main header; the entries below are
			// appended to the file on disk.
			DisksData.File file = Add(data, folder, dir, "u.rar", Rar());
			using (FileStream fs = new FileStream(Path.Combine(dir, "u.rar"), FileMode.Append))
			{
				BinaryWriter w = new BinaryWriter(fs);
				// 8 GiB + 10 bytes packed into 3; then 4 GiB stored (a hole in the file), then a Unix file
				// with mode rw-rw-r--, and "Caf\u00e9.txt" packed: "Caf" from the plain name, 0xE9, ".txt".
				RarFile(w, 0x8100, 2, 0x20, 3, 10, new byte[] { 0, 0, 0, 0, 2, 0, 0, 0 }, Encoding.ASCII.GetBytes("big.bin"));
				w.Write(new byte[3]);
				// High packed and unpacked are both 1, so 2^32 = 4294967296 bytes, the data the
				// seek below skips.
				RarFile(w, 0x8100, 2, 0x20, 0, 0, new byte[] { 1, 0, 0, 0, 1, 0, 0, 0 }, Encoding.ASCII.GetBytes("huge.bin"));
				w.Flush();
				fs.Seek(1L << 32, SeekOrigin.Current);
				// 0x81B4 has the 0x10 bit set, which as DOS attributes marks a directory. With
				// host 3 it must be read as a Unix mode so that g.txt stays a file, as
				// Assert.Empty on the folders checks.
				RarFile(w, 0x8000, 3, 0x81B4, 3, 3, new byte[0], Encoding.ASCII.GetBytes("g.txt"));
				w.Write(new byte[3]);
				// Flag 0x200 adds the packed Unicode name after the zero byte that ends the plain
				// name.
				RarFile(w, 0x8200, 2, 0x20, 3, 3, new byte[0], new byte[] { 0x43, 0x61, 0x66, 0x65, 0x2E, 0x74, 0x78, 0x74, 0, 0, 0xCC, 1, 0xE9, 2 });
				w.Write(new byte[3]);
			}

			ArchiveInfo filter = new ArchiveInfo();
			filter.SetConfigString("processSFX=True\r\ntreatAsFolders=True\r\nkeepFile=False");
			try
			{
				filter.ProcessFile(null, null, data, file, new FilterRecord[] { new FilterRecord("RAR Archive Listing", "RAR", 1) });
			}
			finally
			{
				filter.SetConfigString("");
			}
			DisksData.Folder arc = (DisksData.Folder)data.Folders.Select("Name = 'u.rar'")[0];
			string shown = "";
			foreach (DisksData.File f in arc.GetFiles())
				shown += f.Name + " " + f.FileSize + ";";
			// Files come back in name order ignoring case, not in archive order, each with its
			// full 64-bit unpacked size.
			Assert.Equal("big.bin 8589934602;Caf\u00e9.txt 3;g.txt 3;huge.bin 4294967296;", shown);
			Assert.Empty(arc.GetFolders());
			Directory.Delete(dir, true);
		}
	}
}
