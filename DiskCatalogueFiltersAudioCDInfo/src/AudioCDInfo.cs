/*
 * Fills a catalogued CD-ROM disk with audio CD details when its filter attribute is requested.
 * ProcessDisk reads the TOC and CD-Text from the drive, and ProcessTOC derives the disc ID and
 * track lengths, takes names from FreeDB or else CD-Text, stores the binary-serialized AudioCDData
 * as the disk attribute and may rename the label and .cda files. Every step reads the shared
 * FilterConfig.Cfg, which SetConfigString replaces, so the configuration must be set before
 * processing. ctlDisplayAudioCDInfo deserializes the stored bytes for display.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using DiskCatalogue.Common;
using DiskCatalogue.Filters.MP3FreeDBInfo;
using Disk = DiskCatalogue.Common.DisksData.Disk;
using Folder = DiskCatalogue.Common.DisksData.Folder;
using FileAttribute = DiskCatalogue.Common.DisksData.FileAttribute;
using DiskAttribute = DiskCatalogue.Common.DisksData.DiskAttribute;
using FolderAttribute = DiskCatalogue.Common.DisksData.FolderAttribute;

namespace DiskCatalogue.Filters.AudioCDInfo
{
	/// <summary>
	/// Scans audio CDs: reads the table of contents (and CD-Text) with the drive readers the
	/// configuration enables, looks the disc up in FreeDB, stores the result as a disk attribute
	/// and renames the disk label and the track files by the configured formats.
	/// </summary>
	public class AudioCDInfo : IAttributeFilter, IDisposable
	{
		public const string FILTER_NAME = @"Audio CD Info";
		internal static string[] ATTR_NAMES = new string[] { @"Audio CD Info" };
		private const int DRIVE_CDROM = 5;

		public AudioCDInfo()
		{
		}

		public void Dispose()
		{
		}

		public string FilterName
		{
			get { return FILTER_NAME; }
		}

		public string[] AttributeNames
		{
			get { return ATTR_NAMES; }
		}

		public string LocalizedFilterName
		{
			get { return Loc.GetString("FILTER_NAME"); }
		}

		public string[] LocalizedAttributeNames
		{
			// The localized resource is one string split on '^' to give one entry per name.
			get { return Loc.GetString("ATTR_NAMES").Split('^'); }
		}

		#region Process Methods

		public void ProcessFile(IDataAccessor dataAccessor, Form parentForm, DisksData data, DisksData.File file, FilterRecord[] attributesToProcess)
		{
		}

		public void ProcessFolder(IDataAccessor dataAccessor, Form parentForm, DisksData data, Folder folder, FilterRecord[] attributesToProcess)
		{
		}

		public void ProcessDisk(IDataAccessor dataAccessor, Form parentForm, DisksData data, Disk disk, FilterRecord[] attributesToProcess)
		{
			int filterID = -1;
			// There is no break, so if several records carry this attribute name the last one's
			// FilterID wins; none leaves -1 and stops the scan.
			foreach (FilterRecord rec in attributesToProcess)
			{
				if (String.Compare(rec.AttributeName, ATTR_NAMES[0], true) == 0)
					filterID = rec.FilterID;
			}
			// Only disks recorded as a CD-ROM drive with a known root are read; anything else,
			// including a null field, returns without touching the data.
			if (filterID < 0 || disk.IsDriveTypeNull() || disk.DriveType != DRIVE_CDROM || disk.IsDiskRootNull())
				return;
			string drive = disk.DiskRoot.TrimEnd('\\', '/');
			CDTOC.TOC toc = ReadTOC(drive);
			if (toc.HasAudioTracks)
				ProcessTOC(data, disk, filterID, toc, ReadCDText(drive));
		}

		/// <summary>
		/// Looks the disc of the TOC up, stores it as the disk's attribute and renames the label
		/// and the track files. CD-Text, when given, names the disc if FreeDB does not know it.
		/// </summary>
		internal static AudioCDData ProcessTOC(DisksData data, Disk disk, int filterID, CDTOC.TOC toc, CDTOC.CDTextParser cdText)
		{
			FilterConfig cfg = FilterConfig.Cfg;
			FreeDBSupport support = new FreeDBSupport(toc);
			AudioCDData cd = new AudioCDData();
			// Lower-case hex padded to eight digits, e.g. 255 gives "000000ff"; this string is the
			// key for both the local and the server FreeDB lookups.
			cd.discID = support.CDDBID.ToString("x8");
			cd.trackFrames = new int[toc.TrackCount];
			// Each length is the gap between one track's start and the next entry's, so the TOC
			// must index TrackCount + 1 entries. Example: starts at 2:00.00 and 5:30.15 give 24765
			// - 9000 = 15765 frames.
			for (int i = 0; i < toc.TrackCount; i++)
				cd.trackFrames[i] = Frames(toc[i + 1]) - Frames(toc[i]);

			// FreeDB wins over CD-Text; CD-Text is used only when FreeDB has no match and the
			// album name is non-empty.
			XmcdEntry entry = FindInFreeDB(support, cd.discID);
			if (entry != null)
			{
				cd.artist = entry.Artist;
				cd.title = entry.DiskTitle;
				cd.year = entry.Year;
				cd.genre = entry.Genre;
				cd.category = entry.FreeDbCategory;
				cd.trackTitles = new string[toc.TrackCount];
				for (int i = 0; i < toc.TrackCount; i++)
					cd.trackTitles[i] = entry.GetTrackTitle(i);
			}
			else if (cdText != null && cdText.AlbumName != null && cdText.AlbumName.Length > 0)
			{
				cd.artist = MiscFunc.SafeToString(cdText.AlbumPerformer, String.Empty);
				cd.title = cdText.AlbumName;
				cd.genre = cdText.Genre;
				if (cdText.TrackNames != null)
					cd.trackTitles = cdText.TrackNames;
			}

			byte[] value;
			using (MemoryStream s = new MemoryStream())
			{
				new BinaryFormatter().Serialize(s, cd);
				value = s.ToArray();
			}
			// An existing attribute for this filter is overwritten, so a rescan replaces the
			// stored CD instead of adding a second one.
			DiskAttribute attribute = MiscFunc.GetDiskAttribute(disk, filterID);
			if (attribute != null)
				attribute.AttributeValue = value;
			else
				data.DiskAttributes.AddDiskAttribute(disk, filterID, value);

			if (cd.title.Length > 0)
				Rename(data, disk, cd);
			return cd;
		}

		private static int Frames(CDTOC.TOCTRACK track)
		{
			// 75 frames per second: 5:30.15 is (5 * 60 + 30) * 75 + 15 = 24765.
			return (track.Minutes * 60 + track.Seconds) * 75 + track.Frames;
		}

		private static void Rename(DisksData data, Disk disk, AudioCDData cd)
		{
			FilterConfig cfg = FilterConfig.Cfg;
			if (cfg.renameDiskLabel)
				disk.Label = cd.Format(cfg.renameDiskFormat, -1);
			Folder root = MiscFunc.GetDiskRootFolder(disk, data);
			if (!cfg.renameFileNames || root == null)
				return;
			// The track files of an audio CD (Track01.cda ...) in name order.
			ArrayList names = new ArrayList();
			Hashtable files = new Hashtable();
			foreach (DisksData.File file in root.GetFiles())
			{
				if (String.Compare(Path.GetExtension(file.Name), ".cda", true) == 0)
				{
					names.Add(file.Name);
					files[file.Name] = file;
				}
			}
			// The sort is textual, so track order relies on zero-padded numbers: "Track10" sorts
			// before "Track2" but after "Track09".
			names.Sort(new CaseInsensitiveComparer());
			// Files and titles pair by position and stop at the shorter list, so spare files keep
			// their names.
			for (int i = 0; i < names.Count && i < cd.trackTitles.Length; i++)
			{
				string name = cd.Format(cfg.renameFileFormat, i);
				// Characters Windows forbids in file names become '_', e.g. "AC/DC: Live" becomes
				// "AC_DC_ Live"; the file's own extension is then appended.
				foreach (char c in "\\/:*?\"<>|")
					name = name.Replace(c, '_');
				((DisksData.File)files[names[i]]).Name = name + Path.GetExtension((string)names[i]);
			}
		}

		/// <summary>
		/// The local FreeDB folder first (when enabled), then the configured server; the first
		/// match is taken.
		/// </summary>
		private static XmcdEntry FindInFreeDB(FreeDBSupport support, string discID)
		{
			FilterConfig cfg = FilterConfig.Cfg;
			// The local folder is searched only when it is enabled and set; its first hit ends the
			// lookup without contacting the server.
			if (cfg.localFreeDBEnabled && cfg.localFreeDbFolder.Length > 0)
			{
				LocalFreeDBEntry[] found = new LocalFreeDB(cfg.localFreeDbFolder).FindDisk(discID);
				if (found.Length > 0)
					return found[0].XmcdEntry;
			}
			try
			{
				using (FreeDBComms freeDB = new FreeDBComms())
				{
					freeDB.SendTimeout = cfg.freeDBTimeout;
					freeDB.ReceiveTimeout = cfg.freeDBTimeout;
					freeDB.SetHttpProxyParams(cfg.proxyRequiresAuth, cfg.proxyUserName, cfg.proxyPassword);
					// The login identity is the configured e-mail or, when that is empty, the
					// Windows user name.
					string user = cfg.freeDBUserEmail.Length > 0 ? cfg.freeDBUserEmail : Environment.UserName;
					// The query runs only after a successful login and only if the server accepts
					// protocol level 6; otherwise the method falls through to null.
					if (freeDB.Login(cfg.freeDBSite, user, FilterConfig.AppName, typeof(AudioCDInfo).Assembly.GetName().Version.ToString()) &&
						freeDB.SetProtoLevel(6) == 6)
					{
						FreeDBComms.DiskEntry[] entries = freeDB.QueryDisk(support);
						if (entries != null && entries.Length > 0)
							return freeDB.GetDiskData(entries[0].categ, entries[0].discid);
					}
				}
			}
			catch (Exception)
			{
			}
			// Exceptions from the server exchange are caught above, so a network failure yields no
			// match instead of a failed scan.
			return null;
		}

		/// <summary>
		/// The TOC from the first enabled reader that gives one: ASPI, SPTI, IOCTL, MCI.
		/// </summary>
		private static CDTOC.TOC ReadTOC(string drive)
		{
			FilterConfig cfg = FilterConfig.Cfg;
			CDTOC.TOC toc = new CDTOC.TOC();
			// A cleared TOC is what comes back when no reader is enabled or ASPI has no index for
			// the drive.
			toc.Clear();
			if (cfg.cdinfoAspiEnabled)
			{
				Aspi aspi = new Aspi();
				int index = aspi.GetDriveIndex(drive);
				if (index >= 0)
					toc = aspi.ReadTOC(index);
			}
			// Each later reader runs only if the ones before it gave no tracks, so the order of
			// these checks sets their priority.
			if (toc.TrackCount == 0 && cfg.cdinfoSptiEnabled)
				toc = new Spti().ReadTOC(drive);
			if (toc.TrackCount == 0 && cfg.cdinfoIoctlEnabled)
				toc = WinIOCTL.ReadTOC(drive);
			if (toc.TrackCount == 0 && cfg.cdinfoMciEnabled)
				toc = WinIOCTL.ReadTOCMci(drive);
			return toc;
		}

		/// <summary>
		/// CD-Text from the first enabled reader that gives some, or null.
		/// </summary>
		private static CDTOC.CDTextParser ReadCDText(string drive)
		{
			FilterConfig cfg = FilterConfig.Cfg;
			CDTOC.CDTEXT text = new CDTOC.CDTEXT();
			text.Clear();
			if (cfg.cdtextAspiEnabled)
			{
				Aspi aspi = new Aspi();
				int index = aspi.GetDriveIndex(drive);
				if (index >= 0 && aspi.IsCDTextFeatureAvailable(index))
					text = aspi.ReadCDTEXT(index);
			}
			// TocLen 0 means no CD-Text has been read yet; MCI is not tried for text.
			if (text.TocLen == 0 && cfg.cdtextSptiEnabled)
				text = new Spti().ReadCDText(drive);
			if (text.TocLen == 0 && cfg.cdtextIoctlEnabled)
				text = WinIOCTL.ReadCDText(drive);
			if (text.TocLen == 0)
				return null;
			CDTOC.CDTextParser parser = new CDTOC.CDTextParser();
			parser.CDText = text;
			return parser;
		}

		#endregion

		#region Info Display Methods

		public Control GetShowInfoControl(FileAttribute attribute, string attributeName)
		{
			return null;
		}

		public Control GetShowInfoControl(DiskAttribute attribute, string attributeName)
		{
			// Only the disk-level attribute gets a display control, matched ignoring case; file
			// and folder attributes get null.
			if (String.Compare(attributeName, ATTR_NAMES[0], true) == 0)
				return new ctlDisplayAudioCDInfo(attribute);
			return null;
		}

		public Control GetShowInfoControl(FolderAttribute attribute, string attributeName)
		{
			return null;
		}

		public void SetInfoControlData(Control control, FileAttribute attribute)
		{
		}

		public void SetInfoControlData(Control control, DiskAttribute attribute)
		{
			// Lets the host reuse a control made by GetShowInfoControl for another disk attribute;
			// controls of other types are ignored.
			if (control is ctlDisplayAudioCDInfo)
				((ctlDisplayAudioCDInfo)control).Attribute = attribute;
		}

		public void SetInfoControlData(Control control, FolderAttribute attribute)
		{
		}

		#endregion

		#region Config-Specific Methods

		public IOptionsControl GetConfigurationControl()
		{
			return new ctlOptions();
		}

		public void SetConfigString(string configStr)
		{
			FilterConfig.Cfg.ConfigString = configStr;
		}

		public string GetConfigString()
		{
			return FilterConfig.Cfg.ConfigString;
		}

		#endregion

		#region Menus Methods

		public MenuItem[] GetDiskMenus(FilterRecord[] filterRecords, Disk disk)
		{
			return null;
		}

		public MenuItem[] GetFolderMenus(FilterRecord[] filterRecords, Folder folder)
		{
			return null;
		}

		public MenuItem[] GetFileMenus(FilterRecord[] filterRecords, DisksData.File file)
		{
			return null;
		}

		#endregion
	}
}
