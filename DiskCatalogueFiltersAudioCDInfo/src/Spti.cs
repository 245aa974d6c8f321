using System;
using DiskCatalogue.Filters.MP3FreeDBInfo;

namespace DiskCatalogue.Filters.AudioCDInfo
{
	/// <summary>
	/// SCSI pass-through (SPTI) to the CD drives through Windows device I/O controls.
	/// </summary>
	public class Spti
	{
		/// <summary>
		/// The SCSI address of the n-th CD drive; PortNumber 0xFF when it cannot be read.
		/// </summary>
		public WinIOCTL.SCSI_ADDRESS GetSCSIDiskInfo(int index)
		{
			WinIOCTL.SCSI_ADDRESS address = new WinIOCTL.SCSI_ADDRESS();
			address.PortNumber = 0xFF;
			byte[] b = WinIOCTL.Control(CDDriveList.CDDrives.GetCDDrive(index), WinIOCTL.IOCTL_SCSI_GET_ADDRESS, null, 8);
			if (b != null)
			{
				address.Length = BitConverter.ToUInt32(b, 0);
				address.PortNumber = b[4];
				address.PathId = b[5];
				address.TargetId = b[6];
				address.Lun = b[7];
			}
			return address;
		}

		/// <summary>
		/// Sends READ TOC/PMA/ATIP (0x43) in MSF form with the given format through
		/// IOCTL_SCSI_PASS_THROUGH; the data returned, or null on failure.
		/// </summary>
		private byte[] ReadTOCFormat(string drive, byte format, int length)
		{
			// SCSI_PASS_THROUGH: the pointer-sized DataBufferOffset makes the header 56 bytes on
			// 64-bit Windows and 44 on 32-bit; the data follows at 64.
			bool x64 = IntPtr.Size == 8;
			int header = x64 ? 56 : 44, dataOffset = 64;
			byte[] spt = new byte[dataOffset + length];
			BitConverter.GetBytes((ushort)header).CopyTo(spt, 0);
			spt[6] = 10;		// CdbLength
			spt[7] = 0;			// SenseInfoLength
			spt[8] = 1;			// SCSI_IOCTL_DATA_IN
			BitConverter.GetBytes((uint)length).CopyTo(spt, 12);
			BitConverter.GetBytes((uint)10).CopyTo(spt, 16);	// TimeOutValue
			if (x64)
				BitConverter.GetBytes((ulong)dataOffset).CopyTo(spt, 24);
			else
				BitConverter.GetBytes((uint)dataOffset).CopyTo(spt, 20);
			int cdb = x64 ? 36 : 28;
			spt[cdb] = 0x43;
			spt[cdb + 1] = 0x02;
			spt[cdb + 2] = format;
			spt[cdb + 7] = (byte)(length >> 8);
			spt[cdb + 8] = (byte)length;
			byte[] reply = WinIOCTL.Control(drive, WinIOCTL.IOCTL_SCSI_PASS_THROUGH, spt, spt.Length);
			if (reply == null || reply[2] != 0)
				return null;
			byte[] data = new byte[length];
			Array.Copy(reply, dataOffset, data, 0, length);
			return data;
		}

		public CDTOC.TOC ReadTOC(string drive)
		{
			CDTOC.TOC toc = new CDTOC.TOC();
			toc.Clear();
			byte[] b = ReadTOCFormat(drive, 0, CDTOC.TOC.Size);
			if (b != null)
				toc.FromByteArray(b);
			return toc;
		}

		public CDTOC.CDTEXT ReadCDText(string drive)
		{
			CDTOC.CDTEXT text = new CDTOC.CDTEXT();
			text.Clear();
			byte[] b = ReadTOCFormat(drive, 5, 0xFFFE);
			if (b != null)
				WinIOCTL.SetCDText(ref text, b);
			return text;
		}
	}
}
