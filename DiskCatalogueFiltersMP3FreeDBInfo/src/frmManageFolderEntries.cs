/*
 * Looks up in FreeDB the disc formed by a folder's MP3 files and keeps the chosen entries as one
 * attribute of that folder. btnFind_Click collects the MP3 paths in name order, and BuildTOC turns
 * their play times into a table of contents. The FreeDB ID of that table is searched first in the
 * local folder and then through frmFreeDBProgress. Found entries go into the ctlDisplayFreeDBInfo
 * control with the files they came from, and only btnOk_Click stores that list in the folder's
 * attribute row.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using DiskCatalogue.Common;
using Folder = DiskCatalogue.Common.DisksData.Folder;
using FolderAttribute = DiskCatalogue.Common.DisksData.FolderAttribute;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	/// <summary>
	/// The plug-in command: finds the disc made of a folder's MP3 files in FreeDB (local folder or
	/// server) and stores the chosen entries as the folder's attribute.
	/// </summary>
	public partial class frmManageFolderEntries : Form
	{
		private Folder folder;
		/// <summary>
		/// Stays -1 when no filter record has the attribute name, and then OK stores nothing. With
		/// several matches the last one wins.
		/// </summary>
		private int filterID = -1;
		private FolderAttribute attribute = null;
		private ctlDisplayFreeDBInfo ctlInfo;

		public frmManageFolderEntries(Folder folder, FilterRecord[] filterRecords)
		{
			InitializeComponent();
			this.folder = folder;
			foreach (FilterRecord rec in filterRecords)
			{
				if (String.Compare(rec.AttributeName, MP3FreeDBInfo.ATTR_NAMES[0], true) == 0)
					filterID = rec.FilterID;
			}
			attribute = MiscFunc.GetFolderAttribute(folder, filterID);
			ctlInfo = new ctlDisplayFreeDBInfo(attribute);
			ctlInfo.Dock = DockStyle.Fill;
			pnlInfo.Controls.Add(ctlInfo);
		}

		/// <summary>
		/// Builds a table of contents from the MP3 files in name order: the first track starts at
		/// firstTrackOffsetFrames, each track lasts its play time plus framesTrackCorrection, and
		/// framesBetweenTracks lie between two tracks. Files that are not MP3 streams are left out.
		/// </summary>
		internal static CDTOC.TOC BuildTOC(string[] paths, ArrayList usedFiles)
		{
			FilterConfig cfg = FilterConfig.Cfg;
			CDTOC.TOC toc = new CDTOC.TOC();
			toc.Clear();
			MP3FileParser parser = new MP3FileParser();
			int frame = cfg.firstTrackOffsetFrames;
			int track = 0;
			foreach (string path in paths)
			{
				// Stops taking files one slot before MaxCDTracks, so the closing entry written
				// after the loop still fits. Files that fail to parse are skipped without using up
				// a track number.
				if (track >= CDTOC.MaxCDTracks - 1 || !parser.LoadFromFile(path))
					continue;
				if (track > 0)
					frame += cfg.framesBetweenTracks;
				toc[track] = MakeTrack(track + 1, frame);
				// Treats TotalDuration as milliseconds at 75 frames per second. For example,
				// 200000 ms gives 15000 frames, so with a first offset of 150 and no correction
				// the next track starts at 15150 plus framesBetweenTracks.
				frame += (int)Math.Round(parser.TotalDuration * 75.0 / 1000.0) + cfg.framesTrackCorrection;
				usedFiles.Add(Path.GetFileName(path));
				track++;
			}
			if (track > 0)
			{
				toc.firstTrack = 1;
				toc.lastTrack = (byte)track;
				// The closing entry, numbered 0xAA, sits at the frame just past the last track and
				// is stored at the index after the real tracks.
				toc[track] = MakeTrack(0xAA, frame);
			}
			return toc;
		}

		private static CDTOC.TOCTRACK MakeTrack(int trackNumber, int frame)
		{
			// Packs the track number into the low byte and minutes, seconds and frames into the
			// next three bytes. For example, frame 15150 gives 3 minutes, 22 seconds and 0 frames.
			uint msf = (uint)trackNumber | (uint)(frame / 4500) << 8 | (uint)(frame / 75 % 60) << 16 | (uint)(frame % 75) << 24;
			return new CDTOC.TOCTRACK(0x10, msf);
		}

		private void btnFind_Click(object sender, EventArgs e)
		{
			DisksData.File[] files = folder.GetFiles();
			ArrayList paths = new ArrayList();
			foreach (DisksData.File file in files)
			{
				if (String.Compare(Path.GetExtension(file.Name), FilterConfig.MP3FileExt, true) == 0)
					paths.Add(MiscFunc.FormatFileName(folder.Disk.DiskRoot, folder.FullName, file.Name));
			}
			paths.Sort(new CaseInsensitiveComparer());
			ArrayList usedFiles = new ArrayList();
			CDTOC.TOC toc = BuildTOC((string[])paths.ToArray(typeof(string)), usedFiles);
			if (usedFiles.Count == 0)
			{
				MiscFunc.ShowError(this, String.Format(Loc.GetString("frmManageFolderEntries.ErrNoMP3Files"), folder.FullName), false);
				return;
			}
			FreeDBSupport support = new FreeDBSupport(toc);
			// The ID is written as eight lowercase hex digits for the local lookup, and the server
			// is asked only when that lookup finds nothing.
			XmcdEntry entry = FindLocal(support.CDDBID.ToString("x8"));
			if (entry == null)
			{
				using (frmFreeDBProgress frm = new frmFreeDBProgress())
				{
					entry = frm.GetDiskInfo(this, support);
				}
			}
			if (entry == null)
				MiscFunc.ShowError(this, String.Format(Loc.GetString("frmManageFolderEntries.ErrNotFound"), support.CDDBID.ToString("x8")), false);
			else
				ctlInfo.AddEntry(new DiskEntry(entry, (string[])usedFiles.ToArray(typeof(string))));
		}

		/// <summary>
		/// Looks the disc up in the local FreeDB folder when that is enabled; with several
		/// matches the user chooses one.
		/// </summary>
		private XmcdEntry FindLocal(string diskID)
		{
			if (!FilterConfig.Cfg.localFreeDBEnabled || FilterConfig.Cfg.localFreeDbFolder.Length == 0)
				return null;
			LocalFreeDBEntry[] found = new LocalFreeDB(FilterConfig.Cfg.localFreeDbFolder).FindDisk(diskID);
			if (found.Length <= 1)
				return (found.Length == 1) ? found[0].XmcdEntry : null;
			FreeDBComms.DiskEntry[] choices = new FreeDBComms.DiskEntry[found.Length];
			// Each choice reads category, disc ID and title in the order of found, so the selected
			// index points straight back into found.
			for (int i = 0; i < found.Length; i++)
				choices[i] = FreeDBComms.DiskEntry.FromString(found[i].Category + " " + diskID + " " + found[i].XmcdEntry.DTitle);
			using (frmSelectFreeDBEntry dlg = new frmSelectFreeDBEntry(choices))
			{
				if (dlg.ShowDialog(this) == DialogResult.OK && dlg.SelectedDiskIndex >= 0)
					return found[dlg.SelectedDiskIndex].XmcdEntry;
			}
			return null;
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			ctlInfo.DeleteSelectedEntry();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Nothing is written when the list is unchanged or the attribute has no filter record.
			// The form still closes with OK because the button's DialogResult is OK.
			if (!ctlInfo.DiskEntries.IsModified || filterID < 0)
				return;
			byte[] value;
			using (MemoryStream s = new MemoryStream())
			{
				new BinaryFormatter().Serialize(s, ctlInfo.DiskEntries);
				value = s.ToArray();
			}
			if (attribute != null)
				attribute.AttributeValue = value;
			else
				((DisksData)folder.Table.DataSet).FolderAttributes.AddFolderAttribute(folder, filterID, value);
		}
	}
}
