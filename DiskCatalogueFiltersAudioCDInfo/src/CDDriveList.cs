/*
 * Builds the list once, in the static instance created when the type is first used; if drive
 * enumeration throws, the list keeps the drives found so far, possibly none.
 */
using System;
using System.Collections;
using System.IO;

namespace DiskCatalogue.Filters.AudioCDInfo
{
	/// <summary>
	/// The machine's CD drives, as roots without a trailing separator ("D:").
	/// </summary>
	public class CDDriveList
	{
		public static readonly CDDriveList CDDrives = new CDDriveList();

		private ArrayList drives = new ArrayList();

		private CDDriveList()
		{
			try
			{
				foreach (DriveInfo drive in DriveInfo.GetDrives())
				{
					if (drive.DriveType == DriveType.CDRom)
						drives.Add(drive.Name.TrimEnd('\\', '/'));
				}
			}
			catch (Exception)
			{
			}
		}

		public int CDDriveCount
		{
			get { return drives.Count; }
		}

		public string GetCDDrive(int index)
		{
			// An index outside 0 to CDDriveCount - 1 throws.
			return (string)drives[index];
		}
	}
}
