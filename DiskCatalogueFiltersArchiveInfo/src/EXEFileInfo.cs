/*
 * Parses the headers of an MZ executable read from a stream. It checks the MZ signature and
 * derives the DOS image size from the page fields. It then looks for a PE signature at the offset
 * stored at byte 60, and if one is found it reads the COFF header, the optional header and the
 * section table back to back; each read continues where the previous one left the stream. Without
 * a PE signature, it tries the same header chain at the end of the DOS image and records the
 * outcome as IsDPMIExtender. A failed main parse clears the parsed state and leaves a localized
 * message in lastError.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.ArchiveInfo
{
	#region Class ExeFileInfo
	internal class ExeFileInfo
	{
		/// <summary>
		/// Magic values held in the first two bytes of the optional header;
		/// OptionalHeader.ReadFromStream accepts only these two.
		/// </summary>
		public enum PEFormat : ushort
		{
			PE32 = 0x010B,
			PE32Plus = 0x020B
		};
		#region Service structures

			#region Class COFFHeader
			public class COFFHeader
			{
				/// <summary>
				/// Raw 20-byte COFF file header; every property decodes its field at a fixed offset
				/// in this buffer, so values are zero until a read fills it.
				/// </summary>
				private byte[] headBody = new byte[20];

				internal COFFHeader() {}
				public void Clear()
				{
					Array.Clear(headBody, 0, headBody.Length);
				}
				public bool ReadFromStream(Stream stream)
				{
					bool success;

					Clear();
					// Only a full 20-byte read counts as success; the stream still advances past
					// whatever bytes were read.
					success = (stream.Read(headBody, 0, headBody.Length) == headBody.Length);
					return success;
				}
				public ushort Machine
				{
					get { return MiscFunc.MakeUShort(headBody, 0); }
				}
				/// <summary>
				/// Sets how many 40-byte section headers ReadPEFileHeaders reads after the optional
				/// header.
				/// </summary>
				public ushort NumberOfSections
				{
					get { return MiscFunc.MakeUShort(headBody, 2); }
				}
				public uint TimeDateStamp
				{
					get { return MiscFunc.MakeUInt(headBody, 4); }
				}
				public uint PointerToSymbolTable
				{
					get { return MiscFunc.MakeUInt(headBody, 8); }
				}
				public uint NumberOfSymbols
				{
					get { return MiscFunc.MakeUInt(headBody, 12); }
				}
				public ushort SizeOfOptionalHeader
				{
					// Sizes the OptionalHeader buffer, so it decides how many bytes are consumed
					// before the section table starts.
					get { return MiscFunc.MakeUShort(headBody, 16); }
				}
				public ushort Characteristics
				{
					get { return MiscFunc.MakeUShort(headBody, 18); }
				}

			}
			#endregion

			#region Class OptionalHeader
			public class OptionalHeader
			{
				#region Class constants
				/// <summary>
				/// Offsets into the optional header buffer: the Windows-specific fields start at 28
				/// in PE32 and 24 in PE32+, and the data directories start at 96 and 112.
				/// </summary>
				public const ushort PE32_STANDARD_HEAD_SIZE = 28;
				public const ushort PE32PLUS_STANDARD_HEAD_SIZE = 24;
				public const ushort PE32_WINSPEC_HEAD_OFFSET = 28;
				public const ushort PE32PLUS_WINSPEC_HEAD_OFFSET = 24;
				public const ushort PE32_WINSPEC_HEAD_SIZE = 66;
				public const ushort PE32PLUS_WINSPEC_HEAD_SIZE = 88;
				public const ushort PE32_DATADIR_HEAD_OFFSET = 96;
				public const ushort PE32PLUS_DATADIR_HEAD_OFFSET = 112;
				#endregion
				private byte[] headBody = null;
				/// <summary>
				/// Filled by ReadFromStream with one DataDirectory per complete 8-byte slot after
				/// the data directory offset.
				/// </summary>
				private ArrayList dataDirectoryEntries = new ArrayList();

				internal OptionalHeader(ushort headerSize)
				{
					// Headers of 8 KB or more get an empty headBody, so ReadFromStream
					// returns false for them.
					if (headerSize < 8 * 1024) // headerSize < 8KB
						headBody = new byte[headerSize];
					else
						headBody = new byte[0];
				}
				public ushort HeaderSize
				{
					// The constructor keeps the buffer under 8 KB, so the length always fits in a
					// ushort.
					get { return Convert.ToUInt16(headBody.Length); }
				}
				public void Clear()
				{
					dataDirectoryEntries.Clear();
					// Zeroes the bytes but keeps the buffer length, so HeaderSize still reports
					// the size from the COFF header.
					Array.Clear(headBody, 0, HeaderSize);
				}
				public bool ReadFromStream(Stream stream)
				{
					bool success;

					// Headers of 0 or 1 bytes are rejected before any read, since the two-byte
					// format word would not fit in them.
					success = ((HeaderSize > 1) && (stream.Read(headBody, 0, HeaderSize) == HeaderSize));
					if (success)
					{
						ushort w = MiscFunc.MakeUShort(this.headBody, 0);

						success = ((w == (ushort)PEFormat.PE32) || (w == (ushort)PEFormat.PE32Plus));
						// Data directory entries run from offset 96 (PE32) or 112 (PE32+) to the
						// end of the header, 8 bytes each; with a 224-byte PE32 header that gives
						// (224 - 96) / 8 = 16 entries. A trailing partial entry, when the header
						// size is not a multiple of 8 past that offset, is skipped.
						for (int i = Is64Bit ? PE32PLUS_DATADIR_HEAD_OFFSET : PE32_DATADIR_HEAD_OFFSET; i + 8 <= HeaderSize; i += 8) // Each data directory entry is 8 bytes in size
						{
							DataDirectory aDataDirecEntry = new DataDirectory();
							aDataDirecEntry.RVA  = MiscFunc.MakeUInt(this.headBody, i);
							aDataDirecEntry.Size = MiscFunc.MakeUInt(this.headBody, i + 4);	
							dataDirectoryEntries.Add(aDataDirecEntry);
						}
					}
					// On a bad magic value or a short read, the buffer and any entries the loop
					// added are wiped, so every getter then returns zero.
					if (!success)
						Clear();
					return success;
				}
				public PEFormat Format
				{
					get { return (PEFormat)MiscFunc.MakeUShort(this.headBody, 0); }
				}
				public bool Is64Bit
				{
					get { return (Format == PEFormat.PE32Plus); }
				}
				public byte MajorLinkerVersion
				{
					get { return this.headBody[2]; }
				}
				public byte MinorLinkerVersion
				{
					get { return this.headBody[3]; }
				}
				public uint SizeOfCode
				{
					get { return MiscFunc.MakeUInt(this.headBody, 4); }
				}
				public uint SizeOfInitializedData
				{
					get { return MiscFunc.MakeUInt(this.headBody, 8); }
				}
				public uint SizeOfUninitializedData
				{
					get { return MiscFunc.MakeUInt(this.headBody, 12); }
				}
				public uint AddressOfEntryPoint
				{
					get { return MiscFunc.MakeUInt(this.headBody, 16); }
				}
				public uint BaseOfCode
				{
					get { return MiscFunc.MakeUInt(this.headBody, 20); }
				}
				public uint BaseOfData
				{
					get 
					{
						// PE32+ has no field here, and ImageBase starts at offset 24 instead, so 0
						// is returned for it.
						if (Is64Bit || (HeaderSize < PE32PLUS_STANDARD_HEAD_SIZE))
							return 0;
						else
							return  MiscFunc.MakeUInt(this.headBody, 24); 
					}
				}
				public bool IsWindowsSpecificHeader
				{
					// True when the header extends past the start of the Windows-specific fields;
					// the getters below return 0 when it is false. Example: a 224-byte PE32 header
					// gives 224 > 28, so true.
					get { return (HeaderSize > (Is64Bit ? PE32PLUS_WINSPEC_HEAD_OFFSET : PE32_WINSPEC_HEAD_OFFSET)); }
				}
				public bool ContainsDataDirectoriesHeader
				{
					// True once at least one byte lies past offset 96 or 112; the ReadFromStream
					// loop still needs a whole 8 bytes to add an entry.
					get { return (HeaderSize > (Is64Bit ? PE32PLUS_DATADIR_HEAD_OFFSET : PE32_DATADIR_HEAD_OFFSET)); }
				}
				public uint ImageBase
				{
					get 
					{
						if (IsWindowsSpecificHeader)
							return MiscFunc.MakeUInt(this.headBody, Is64Bit ? 24 : 28);
						else
							return 0;
					}
				}
				public uint SectionAlignment
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							return  MiscFunc.MakeUInt(this.headBody, 32); 
					}
				}
				public uint FileAlignment
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							return  MiscFunc.MakeUInt(this.headBody, 36); 
					}
				}
				public ushort MajorOperatingSystemVersion
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							return  MiscFunc.MakeUShort(this.headBody, 40); 
					}
				}
				public ushort MinorOperatingSystemVersion
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							return  MiscFunc.MakeUShort(this.headBody, 42); 
					}
				}
				public ushort MajorImageVersion
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							return  MiscFunc.MakeUShort(this.headBody, 44); 
					}
				}
				public ushort MinorImageVersion
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							return  MiscFunc.MakeUShort(this.headBody, 46); 
					}
				}
				public ushort MajorSubsystemVersion
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							return  MiscFunc.MakeUShort(this.headBody, 48); 
					}
				}
				public ushort MinorSubsystemVersion
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							return  MiscFunc.MakeUShort(this.headBody, 50); 
					}
				}
				public uint SizeOfImage
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							return  MiscFunc.MakeUInt(this.headBody, 56); 
					}
				}
				public uint SizeOfHeaders
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							return  MiscFunc.MakeUInt(this.headBody, 60); 
					}
				}
				public uint CheckSum
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							return  MiscFunc.MakeUInt(this.headBody, 64); 
					}
				}
				public ushort Subsystem
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							return  MiscFunc.MakeUShort(this.headBody, 68); 
					}
				}
				public ushort DLLCharacteristics
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							return  MiscFunc.MakeUShort(this.headBody, 70); 
					}
				}
				public ulong SizeOfStackReserve
				{
					get 
					{
						// PE32+ stores the four stack and heap sizes as 8-byte values and PE32 as
						// 4-byte ones, so from here on the offsets of the two formats diverge.
						if (!IsWindowsSpecificHeader)
							return 0;
						else
						if (Is64Bit)
							return  MiscFunc.MakeULong(this.headBody, 72); 
						else
							return MiscFunc.MakeUInt(this.headBody, 72);
					}
				}
				public ulong SizeOfStackCommit
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							if (Is64Bit)
								return MiscFunc.MakeULong(this.headBody, 80); 
							else
								return  MiscFunc.MakeUInt(this.headBody, 76); 
					}
				}
				public ulong SizeOfHeapReserve
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
						if (Is64Bit)
							return  MiscFunc.MakeULong(this.headBody, 88); 
						else
							return MiscFunc.MakeUInt(this.headBody, 80); 
					}
				}
				public ulong SizeOfHeapCommit
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							if (Is64Bit)
								return  MiscFunc.MakeULong(this.headBody, 96); 
							else
								return MiscFunc.MakeUInt(this.headBody, 84); 
					}
				}
				/// <summary>
				/// Follows the four size fields that start at 72: 72 + 4×4 = 88 for PE32 and 72 +
				/// 4×8 = 104 for PE32+.
				/// </summary>
				public uint LoaderFlags
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							return  MiscFunc.MakeUInt(this.headBody, Is64Bit ? 104 : 88); 
					}
				}
				/// <summary>
				/// Taken from the header itself, not from the number of entries parsed into the
				/// list.
				/// </summary>
				public uint NumberOfRvaAndSizes
				{
					get 
					{
						if (!IsWindowsSpecificHeader)
							return 0;
						else
							return  MiscFunc.MakeUInt(this.headBody, Is64Bit ? 108 : 92); 
					}
				}
				public DataDirectory GetDataDirectoryEntry(int index)
				{
					// The index is checked against NumberOfRvaAndSizes; negative or larger indexes
					// return null.
					if ((index >= 0) && (index < NumberOfRvaAndSizes))
						return (DataDirectory)dataDirectoryEntries[index];
					else
						return null;
				}

				#region Class DataDirectory
				public class DataDirectory
				{
					public uint RVA;
					public uint Size;
				}
				#endregion

			}
			#endregion

			#region Class SectionHeader
			public class SectionHeader
			{
				/// <summary>
				/// Raw 40-byte section table entry; the properties decode fields at fixed offsets.
				/// </summary>
				private byte[] headBody = new byte[40];

				internal SectionHeader() {}

				public void Clear()
				{
					Array.Clear(headBody, 0, headBody.Length);
				}
				public bool ReadFromStream(Stream stream)
				{
					bool success;

					// A short read zeroes the buffer, so a failed entry reports an empty name and
					// zero fields.
					success = (stream.Read(headBody, 0, headBody.Length) == headBody.Length);
					if (!success)
						Clear();
					return success;
				}

				public string Name
				{
					get 
					{
						string s;      
						int	   i;

						// The first 8 bytes hold the name, padded with NULs; for example ".text"
						// followed by three NUL bytes yields ".text" once cut at the first NUL.
						s = Encoding.ASCII.GetString(this.headBody, 0, 8).Trim();
						i = s.IndexOf('\0');
						if (i > -1)
							s = s.Substring(0, i);
						return s;
					}
				}
				public uint VirtualSize
				{
					get { return MiscFunc.MakeUInt(this.headBody, 8); }
				}
				public uint VirtualAddress
				{
					get { return MiscFunc.MakeUInt(this.headBody, 12); }
				}
				public uint SizeOfRawData
				{
					get { return MiscFunc.MakeUInt(this.headBody, 16); }
				}
				public uint PointerToRawData
				{
					get { return MiscFunc.MakeUInt(this.headBody, 20); }
				}
				public uint PointerToRelocations
				{
					get { return MiscFunc.MakeUInt(this.headBody, 24); }
				}
				public uint PointerToLinenumbers
				{
					get { return MiscFunc.MakeUInt(this.headBody, 28); }
				}
				public ushort NumberOfRelocations
				{
					get { return MiscFunc.MakeUShort(this.headBody, 32); }
				}
				public ushort NumberOfLinenumbers
				{
					get { return MiscFunc.MakeUShort(this.headBody, 34); }
				}
				public uint Characteristics
				{
					get { return MiscFunc.MakeUInt(this.headBody, 36); }
				}

			}
			#endregion

		#endregion
		/// <summary>
		/// Localized message from the last failed read; Clear leaves it alone, and only the two
		/// read entry points reset it.
		/// </summary>
		private string lastError = string.Empty;
		/// <summary>
		/// Size in bytes of the DOS image, computed by ReadDOSHeader; the non-PE branch seeks here
		/// to look for extender headers.
		/// </summary>
		private uint dosExeSize = 0;
		private bool isPEexe = false;
		private bool isDPMIExtender = false;
		/// <summary>
		/// File offset of the PE signature, taken from byte 60 of the DOS header.
		/// </summary>
		private uint peOffset = 0;
		private COFFHeader coffHead = null;
		private OptionalHeader optHeader = null;
		private ArrayList sectionHeaders = null;

		#region Constructors / Destructor
		public ExeFileInfo() {}
		#endregion

		public void Clear()
		{
			this.dosExeSize = 0;
			this.isPEexe = false;
			this.isDPMIExtender = false;
			this.peOffset = 0;
			this.coffHead = null;
			this.optHeader = null;
			this.sectionHeaders = null;
		}
		/// <summary>
		/// A missing file returns false with the FileNotExist message and opens no stream.
		/// Otherwise the file is opened read-only with FileShare.ReadWrite, so files held open by
		/// other writers can still be read, and it is closed in finally even if parsing throws.
		/// </summary>
		public bool ReadFromFile(string fileName)
		{
			bool success;

			Clear();
			this.lastError = string.Empty;
			success = File.Exists(fileName);
			if (success)
			{
				FileStream aStream;

				aStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				try
				{
					success = ReadFromStream(aStream);
				}
				finally
				{
					aStream.Close();
				}
			}
			else
				this.lastError = Loc.GetString("messages.FileNotExist");
			return success;
		}
		/// <summary>
		/// Reads from the current position, so the stream must start at offset 0; the next two
		/// reads then land at bytes 2 and 4.
		/// </summary>
		bool ReadExeSignature(Stream stream)
		{
			bool success;
			byte[] b = new byte[2];

			success = (stream.Read(b, 0, b.Length) == b.Length);
			if (success)
				success = ((b[0] == 'M') && (b[1] == 'Z'));
			return success;
		}
		/// <summary>
		/// Reads the bytes-on-last-page word at offset 2, then the page-count word at offset 4.
		/// </summary>
		bool ReadDOSHeader(Stream stream)
		{
			bool success;
			byte[] b = new byte[2];

			success = (stream.Read(b, 0, b.Length) == b.Length);
			if (success)
			{
				ushort iBytesOnLastPage = MiscFunc.MakeUShort(b, 0);

				success = (stream.Read(b, 0, b.Length) == b.Length);
				if (success)
				{
					ushort iPagesInFile = MiscFunc.MakeUShort(b, 0);
					// Example: 3 pages with 100 bytes on the last page gives 3 × 512 − (512 − 100)
					// = 1124 bytes. A last-page value of 0 means every page is full.
					this.dosExeSize = iPagesInFile * 512u;
					if (iBytesOnLastPage > 0)
						dosExeSize -= 512u - iBytesOnLastPage;
					// A DOS image claiming more bytes than the stream holds rejects the file.
					success = (dosExeSize <= stream.Length);
				}
			}
			return success;
		}
		bool ReadPEInformation(Stream stream)
		{
			bool success;
			byte[] b = new byte[2];

			// Seeks absolutely, so this works from wherever ReadDOSHeader left the stream; a word
			// below 64 at offset 24 means no PE header is looked for.
			success = (stream.Seek(24, SeekOrigin.Begin) == 24);
			if (success)
				success = (stream.Read(b, 0, 2) == 2);
			if (success)
			{
				ushort wordVal = MiscFunc.MakeUShort(b, 0);

				success = (wordVal >= 64);
				if (success)
				{
					// Offset 60 holds the position of the PE signature, read here as a 2-byte
					// value.
					success = (stream.Seek(60, SeekOrigin.Begin) == 60);
					if (success)
						success = (stream.Read(b, 0, 2) == 2);
					if (success)
					{
						this.peOffset = MiscFunc.MakeUShort(b, 0);
						// The offset must lie inside the stream before seeking to it.
						success = (peOffset < (ulong)stream.Length) 
							&& (stream.Seek(peOffset, SeekOrigin.Begin) == peOffset);
						if (success)
						{
							b = new byte[4];
							success = (stream.Read(b, 0, b.Length) == b.Length);
							if (success)
								success = ((b[0] == 'P') && (b[1] == 'E') && (b[2] == 0) && (b[3] == 0));
						}
					}
				}
			}
			return success;
		}
		/// <summary>
		/// The stream must already sit at the COFF header. A short section read stops the loop and
		/// returns false, but the sections read before it stay in the list.
		/// </summary>
		bool ReadPEFileHeaders(Stream stream)
		{
			bool success;

			this.coffHead = new COFFHeader();
			success = coffHead.ReadFromStream(stream);
			if (success)
			{
				this.optHeader = new OptionalHeader(coffHead.SizeOfOptionalHeader);
				success = optHeader.ReadFromStream(stream);
				if (success)
				{
					this.sectionHeaders = new ArrayList();
					for (int i = 0; i < coffHead.NumberOfSections; i++)
					{
						SectionHeader aSectionHead = new SectionHeader();

						success = aSectionHead.ReadFromStream(stream);
						if (!success)
							break;
						sectionHeaders.Add(aSectionHead);
					}
				}
			}
			return success;
		}
		/// <summary>
		/// The steps must run in this order because each one relies on the stream position left by
		/// the previous one.
		/// </summary>
		public bool ReadFromStream(Stream stream)
		{
			bool success;

			Clear();
			this.lastError = string.Empty;
			success = ReadExeSignature(stream);
			if (success)
				success = ReadDOSHeader(stream);
			if (success)
			{
				this.isPEexe = ReadPEInformation(stream);
				if (this.isPEexe)
				{
					success = ReadPEFileHeaders(stream);
					if (!success)
						this.lastError = Loc.GetString("ExeFileInfo.ErrReadingPE");
				}
				else
				if ((stream.Seek(DosExeSize, SeekOrigin.Begin) == DosExeSize) && (stream.Position < stream.Length))
					this.isDPMIExtender = ReadPEFileHeaders(stream);
			}
			else
				this.lastError = Loc.GetString("ExeFileInfo.ErrNotAnEXE");
			// Clears the parse, but not lastError, so the message set above survives.
			if (!success)
				Clear();
			return success;
		}

		#region Properties
		public uint DosExeSize
		{
			get { return dosExeSize; }
		}
		public bool IsPortableExecutable
		{
			get { return isPEexe; }
		}
		public bool IsDPMIExtender
		{
			get { return isDPMIExtender; }
		}
		public COFFHeader PEMainHeader
		{
			get { return coffHead; }
		}
		public OptionalHeader PEOptionalHeader
		{
			get { return optHeader; }
		}
		public int SectionHeaderCount
		{
			// Reports 0 before a successful PE header read, when no list exists.
			get { return sectionHeaders == null ? 0 : sectionHeaders.Count; }
		}
		public SectionHeader GetSectionHeader(int index)
		{
			if ((index >= 0) && (index < SectionHeaderCount))
				return (SectionHeader)sectionHeaders[index];
			else
				return null;
		}
		#endregion

	}
	#endregion
}
