using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.Serialization;

using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.ArchiveInfo
{
	/// <summary>
	/// The listing is the only state that survives serialization. Totals, headers and central
	/// directory entries are rebuilt only by ReadFromFile or ReadFromStream.
	/// </summary>
	[Serializable]
	class ZipFileInfo : ISerializable, IArchiveListingProvider
	{
		#region Constructing/Cleanup
		public const double ClassVersion = 1.0;

		private string				lastError		= String.Empty;
		private ArrayList			localHeaders	= new ArrayList();
		private uint				totalFiles		= 0;
		private ulong				totalSize		= 0;
		private ulong				totalCompressedSize = 0;
		private DateTime			archiveDateTime = DateTime.MinValue;
		private EndOfCentralDirectoryRecord endOfCetnralDirRecord = null;
		private ArrayList			centralDirectory = new ArrayList();
		private ArchiveFileListing  listing         = null;
		private DiskCatalogue.Common.Logger log = new DiskCatalogue.Common.Logger(AppDomain.CurrentDomain.BaseDirectory + "ZipFileInfo.log", "ZipFileInfo");

		/// <summary>
		/// Initializes a new instance of the ZipFileInfo class.
		/// </summary>
		public ZipFileInfo()
		{
		}

		protected ZipFileInfo(SerializationInfo info, StreamingContext context)
		{
			// Get version of the class for which the data were serialized.
			info.GetDouble("ClassVersion");
			// A restored instance keeps only the listing tree. Its totals stay zero, but
			// GetArchiveListing returns this tree because the listing is already non-null.
			string serialized = info.GetString("ArchiveItems");
			// An empty string means nothing was stored, and listing then stays null.
			if (serialized.Length > 0)
			{
				listing = new ArchiveFileListing();
				listing.rootItem.FromString(serialized);
			}
		}

		/// <summary>
		/// Implements the ISerializable::GetObjectData method.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Save class version.
			info.AddValue("ClassVersion", ClassVersion);

			// Store information.
			string serialized = GetArchiveListing().rootItem.AsString();
			log.trace(serialized);
			info.AddValue("ArchiveItems", serialized);
		}
		#endregion //Constructing/Cleanup

		/// <summary>
		/// Return the full archive listing
		/// </summary>
		public ArchiveFileListing GetArchiveListing()
		{
			// The listing is built once and cached. Clear resets it to null so the next read
			// rebuilds it.
			if (listing == null)
			{
				listing	= new ArchiveFileListing();
				listing.rootItem.CompressedSize		= this.TotalCompressedSize;
				listing.rootItem.UncompressedSize	= this.TotalUncompressedSize;
				listing.rootItem.LastModified		= this.archiveDateTime;

				// Central directory entries take precedence. Local headers are only a fallback for
				// archives whose end record could not be located or validated.
				if (centralDirectory != null && centralDirectory.Count > 0)
				{	//use Central Directory
					foreach (CentralDirectoryRecord cdr in centralDirectory)
					{
						string fullName		= cdr.FileName;
						// A directory entry names the folder itself, so the whole name becomes the
						// folder path and no file child is added.
						string dirName		= cdr.IsDirectory ? fullName : Path.GetDirectoryName(fullName);
						ArchiveItem curItem	= listing.rootItem.EnsureFolder(dirName);
						if (!cdr.IsDirectory)
						{
							string fileName	= Path.GetFileName(fullName);
							curItem.AddChild(new ArchiveItem(fileName, false, cdr.CompressedSize, cdr.UncompressedSize, cdr.FileDateTime));
						}
					}
				}
				else
				{	//no central directory, use local headers
					foreach (LocalFileHeader lfh in localHeaders)
					{
						string fullName		= lfh.FileName;
						string dirName		= lfh.IsDirectory ? fullName : Path.GetDirectoryName(fullName);
						ArchiveItem curItem	= listing.rootItem.EnsureFolder(dirName);
						if (!lfh.IsDirectory)
						{
							string fileName	= Path.GetFileName(fullName);
							curItem.AddChild(new ArchiveItem(fileName, false, lfh.CompressedSize, lfh.UncompressedSize, lfh.FileDateTime));
						}
					}
				}

				// This runs after every item is added, so folder sizes are filled in from the
				// finished tree.
				listing.UpdateSizes();
			}
			return listing;
		}

		/// <summary>
		/// Locates the End of Central Directory record, searching backwards from the current position.
		/// </summary>
		/// <param name="stream">Stream to read from. File must not contain any additional data prefix such as EXE header.</param>
		private bool FindEndOfCentralDirectory(Stream stream)
		{
			bool result		= false;
			// The window is 64 bytes, but each read fills only the first 61. The last 3 bytes hold
			// the first 3 bytes of the previous, later chunk. A signature that straddles two reads
			// is still found, because the scan at index 60 reads up to index 63.
			byte[] buffer	= new byte[64];
			int lookupOverlap	= buffer.Length - 3;

			long saveOrigin	= stream.Position;

			// The end record is 22 bytes plus a comment of at most 65535 bytes. The search never
			// goes back further than that from the starting position, which is expected to be the
			// end of the stream.
			const long	maxCommentLength			= 64 * 1024 - 1;
			long		lowerBoundOffset			= saveOrigin - maxCommentLength;
			
			if (lowerBoundOffset < 0)
				lowerBoundOffset	= 0;

			EndOfCentralDirectoryRecord tmp = new EndOfCentralDirectoryRecord();

			if (stream.Position >= lookupOverlap)
			{
				// The first read covers the last 61 bytes of the stream.
				stream.Seek(-lookupOverlap, SeekOrigin.Current);

				int		bytesRead	= 0;
				while (!result && (stream.Position > lowerBoundOffset) 
					&& (bytesRead = stream.Read(buffer, 0, lookupOverlap)) > 0)
				{
					// The scan runs backwards, so the match nearest the end of the file is tried
					// first. The signature bytes can also occur inside the archive comment.
					for (int i = bytesRead-1; i >= 0; i--)
					{
	if (	EndOfCentralDirectoryRecord.SIGNATURE[0] == buffer[i+0]
		&&	EndOfCentralDirectoryRecord.SIGNATURE[1] == buffer[i+1]
		&&	EndOfCentralDirectoryRecord.SIGNATURE[2] == buffer[i+2]
		&&	EndOfCentralDirectoryRecord.SIGNATURE[3] == buffer[i+3])
						{
							//test if this is an end of Central Directory for real
							bool	isEOCD		= false;
							// Position after the read. Every probe below seeks relative to it, so
							// it is restored in the finally block even when a probe throws.
							long	savePosition	= stream.Position;
							try
							{
								// This moves back to the candidate signature. For example, with 61
								// bytes read and a match at index 10, the seek is -51.
								stream.Seek(-(bytesRead - i), SeekOrigin.Current);
								// A candidate is accepted only when it parses, claims the central
								// directory starts on this same disk, and points at a central
								// directory signature inside the stream. A stray match in the
								// comment or in compressed data is rejected this way.
								if (tmp.ReadFromStream(stream)
									&& tmp.ThisDiskNumber == tmp.CentralDirectoryStartDisk)
								{	//the central directory starts on this disk
									long	newPos = (long)tmp.CentralDirectoryOffset;
									//test the validity of the offset of a centreal directory
									if (newPos > 0 && newPos < stream.Length
										&& newPos == stream.Seek(newPos, SeekOrigin.Begin))
									{	//validne pozice na stream
										byte[]	temp	= new byte[CentralDirectoryRecord.SIGNATURE.Length];
										if (temp.Length == stream.Read(temp, 0, temp.Length))
										{
											isEOCD	= CentralDirectoryRecord.SIGNATURE[0] == temp[0]
												&& CentralDirectoryRecord.SIGNATURE[1] == temp[1]
												&& CentralDirectoryRecord.SIGNATURE[2] == temp[2]
												&& CentralDirectoryRecord.SIGNATURE[3] == temp[3];
										}
									}
								}
							}
							finally 
							{
								stream.Seek(savePosition, SeekOrigin.Begin);
							}
							if (isEOCD)
							{
								endOfCetnralDirRecord	= tmp;
								// On success the stream is left at the start of the end record.
								stream.Seek(-(bytesRead - i), SeekOrigin.Current);
								result					= true;
								break;
							}
						}
					}
					//No match, adjust postion
					if (!result)
					{	
						// The first 3 bytes of this chunk are kept at the end of the buffer so the
						// next, earlier chunk can match across the boundary.
						Array.Copy(buffer, 0, buffer, buffer.Length-3, 3);
						// Reading advanced the position by bytesRead. Going back bytesRead plus 61
						// steps one window earlier. Near the start of the stream the step is
						// capped at the current position.
						long	skip = Math.Min(bytesRead + lookupOverlap, stream.Position);
						// If the cap leaves no backward movement, the start of the stream has been
						// reached and the search ends.
						if (skip <= bytesRead) //No advance!
							break;
						stream.Seek(-skip, SeekOrigin.Current);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Reads all the Central Directory entries.
		/// </summary>
		/// <param name="stream">Stream to read from. File must not contain any additional data prefix such as EXE header.</param>
		private bool ReadCetnralDirectory(Stream stream)
		{
			bool	result	= FindEndOfCentralDirectory(stream);
			if (result)
			{
				// The offset is taken from the start of the stream, not from where parsing began.
				stream.Seek((long)endOfCetnralDirRecord.CentralDirectoryOffset, SeekOrigin.Begin);
				
				CentralDirectoryRecord cdr = new CentralDirectoryRecord();
				// Records are read back to back. The loop ends at the first block without a
				// central directory signature, normally the end record itself.
				while (cdr.ReadFromStream(stream))
				{
					totalFiles++;
					totalCompressedSize	+= cdr.CompressedSize;
					totalSize			+= cdr.UncompressedSize;
					centralDirectory.Add(cdr);

					cdr = new CentralDirectoryRecord();
				}
			}
			return result;
		}

		/// <summary>
		/// Reads a single Local File Header and skips the data of its entry.
		/// </summary>
		/// <param name="stream">Stream to read from.</param>
		private bool ReadLocalFileHeader(Stream stream)
		{
			LocalFileHeader item = new LocalFileHeader();
			bool	result	= item.ReadFromStream(stream);
			if (result)
			{
				localHeaders.Add(item);
				totalFiles++;
				totalCompressedSize	+= item.CompressedSize;
				totalSize			+= item.UncompressedSize;

				// With the data-descriptor flag set, the sizes in the header are not used and
				// nothing is skipped. The position then stays at the entry's data, so the next
				// header read starts on those bytes.
				if (!item.IsSizeInDataDescriptor)
					stream.Seek((long)item.CompressedSize, SeekOrigin.Current);
			}
			return result;
		}

		/// <summary>
		/// Defines the directory of internal files.
		/// Items are supposed to be read from a single-part archive.
		/// </summary>
		/// <param name="stream">Stream to read from. File must not contain any additional data prefix such as EXE header.</param>
		public bool ReadFromStream(Stream stream)
		{
			Clear();
			this.lastError		= String.Empty;
			
			bool	result		= false;
			try
			{
				// The caller's position marks where the archive begins. For a self-extractor this
				// is the point past the executable image.
				long	saveOrigin	= stream.Position;

				//Try to access the Central Directory
				stream.Seek(0, SeekOrigin.End);
				result	= ReadCetnralDirectory(stream);
				if (!result)
				{
					// The fallback walks local headers from the archive start. The first header
					// must parse, or the stream is reported as not a ZIP archive.
					result	= (stream.Seek(saveOrigin, SeekOrigin.Begin) == saveOrigin);
					if (result)
					{
						//Read the first Local File Header
						result	= ReadLocalFileHeader(stream);
					}
					
					//Proceed with the Local File Headers
					if (result)
					{
						while (ReadLocalFileHeader(stream))
						{
						}
						log.trace("File blocks: {0}", this.localHeaders.Count);
					}
					else
					{
						this.lastError = "Not a ZIP archive";
					}
				}
				else
				{
					log.trace("Central Directory Entries: {0}", this.centralDirectory.Count);
				}

				if (result)
					log.trace("Files: {0}, size: {1}, compressed: {2}", this.totalFiles, this.totalSize, this.totalCompressedSize);
			}
			finally
			{
				// A failed read leaves no partial headers or totals behind. lastError is kept.
				if (!result)
					Clear();
			}
			return result;
		}

		/// <summary>
		/// Number of Local File Headers read
		/// </summary>
		public int LocalFileHeaderCount
		{
			get
			{
				return this.localHeaders.Count;
			}
		}

		/// <summary>
		/// Return the Local File Header at the given index, or null when out of range
		/// </summary>
		public LocalFileHeader GetLocalFileHeader(int index)
		{
			if (index >= 0 && index < LocalFileHeaderCount)
				return (LocalFileHeader)this.localHeaders[index];
			return null;
		}

		/// <summary>
		/// Number of Central Directory entries read
		/// </summary>
		public int CentralDirectoryEntryCount
		{
			get
			{
				return this.centralDirectory.Count;
			}
		}

		/// <summary>
		/// Return the Central Directory entry at the given index, or null when out of range
		/// </summary>
		public CentralDirectoryRecord GetCentralDirectoryEntry(int index)
		{
			if (index >= 0 && index < CentralDirectoryEntryCount)
				return (CentralDirectoryRecord)this.centralDirectory[index];
			return null;
		}

		/// <summary>
		/// returns the total number of archived files
		/// </summary>
		public uint TotalFiles
		{
			get
			{
				return this.totalFiles;
			}
		}

		/// <summary>
		/// returns the total size (in bytes) of uncompressed data
		/// </summary>
		public ulong TotalUncompressedSize
		{
			get
			{
				return this.totalSize;
			}
		}

		/// <summary>
		/// returns the total size (in bytes) of compressed data
		/// </summary>
		public ulong TotalCompressedSize
		{
			get
			{
				return this.totalCompressedSize;
			}
		}

		/// <summary>
		/// Clear any pending valuse.
		/// </summary>
		public void Clear()
		{
			// lastError and archiveDateTime are left as they are. Both read methods reset
			// lastError themselves.
			this.listing		= null;
			this.localHeaders.Clear();
			this.centralDirectory.Clear();
			this.totalFiles		= 0;
			this.totalSize		= 0;
			this.totalCompressedSize = 0;
			this.endOfCetnralDirRecord = null;
		}

		/// <summary>
		/// Return the last error reported by the parser
		/// </summary>
		public string LastError
		{
			get
			{
				return this.lastError;
			}
		}

		/// <summary>
		/// Read from a zip file
		/// </summary>
		public bool ReadFromFile(string fileName)
		{
			Clear();
			this.lastError			= String.Empty;

			bool	result	= File.Exists(fileName);
			if (result)
			{
				// The archive date is the file's write time, not a date stored inside the archive.
				archiveDateTime	= File.GetLastWriteTime(fileName);
				using(FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					// Self-extractor handling runs only for executable names and only when the
					// configuration enables it. Otherwise the whole file is parsed as a ZIP.
					if (FilterConfig.IsExecutable(fileName) && FilterConfig.Cfg.ProcessSFX)
					{	//execute SFX, try to locate the archive within an SFX
						ExeFileInfo	eii	= new ExeFileInfo();
						
						result	= eii.ReadFromStream(file);
						if (result)
						{
							if (eii.IsPortableExecutable)
							{
								log.trace("IsPortableExecutable!");
								result	= eii.SectionHeaderCount > 0;
								if (result)
								{	//binary has PE header, find location of data
									bool	found	= false;
									for (int i=0; i<eii.SectionHeaderCount; i++)
									{
										ExeFileInfo.SectionHeader	sh	= eii.GetSectionHeader(i);
										log.trace("{0} : {1:x} : {2:x} ({3:x})", sh.Name, sh.PointerToRawData, sh.PointerToRawData + sh.SizeOfRawData, eii.DosExeSize + sh.PointerToRawData + sh.SizeOfRawData);
										// The section name is compared case-insensitively.
										found	= (0 == String.Compare(sh.Name, "_winzip_", true));
										if (found)
										{	//the WinZip SFX module (PE32): _winzip_ section must be found
											log.trace("WinZip SFX module, setting position to the _winzip_ exe section start");
											result	=	file.Seek(sh.PointerToRawData, SeekOrigin.Begin) == sh.PointerToRawData;
											if (!result)
												break;
											//search for the Zip archive header
											int	offset = 0;
											log.trace("Locating the File Header Signature inside the Winzip file section...");
											// Only the first 256 bytes of the section are
											// searched. If no local header signature is found
											// there, offset stays 0 and parsing starts at the
											// section start.
											byte[]	buffer	= new byte[256];
											file.Read(buffer, 0, buffer.Length);
											// The bound keeps j+3 inside the buffer.
											for (int j = 0; j < buffer.Length-4; j++)
											{
												if ( LocalFileHeader.ZIP_SIGNATURE[0] == buffer[j+0]
													&& LocalFileHeader.ZIP_SIGNATURE[1] == buffer[j+1]
													&& LocalFileHeader.ZIP_SIGNATURE[2] == buffer[j+2]
													&& LocalFileHeader.ZIP_SIGNATURE[3] == buffer[j+3])
												{	//found!
													offset	= j;
													log.trace("File Header Signature found");
													break;
												}
											}
											file.Seek(sh.PointerToRawData+offset, SeekOrigin.Begin);
											break;
										}
									}
									if (!found)
									{
										log.trace("Not a WinZip SFX module, setting position to the last exe section end");
										// For other PE self-extractors the archive is assumed to
										// follow the raw data of the last section header.
										ExeFileInfo.SectionHeader	sh	= eii.GetSectionHeader(eii.SectionHeaderCount - 1);
										uint	skipTo			= sh.PointerToRawData + sh.SizeOfRawData;
										result	= file.Seek(skipTo, SeekOrigin.Begin) == skipTo;
									}
								}
							}
							else
							{
								if (eii.IsDPMIExtender)
								{	//for other exe type just jump to the end of the exe file image
									log.trace("IsDPMIExtender! DosExeSize: {0:x}", eii.DosExeSize);
									ulong	maxOffset = 0;
									for (int i=0; i<eii.SectionHeaderCount; i++)
									{
										ExeFileInfo.SectionHeader	sh	= eii.GetSectionHeader(i);

										if (sh.PointerToRawData + sh.SizeOfRawData > maxOffset)
											maxOffset = sh.PointerToRawData + sh.SizeOfRawData;
									}
									// Section offsets here are counted after the DOS image, so
									// DosExeSize is added to the furthest section end.
									long	skipTo	= eii.DosExeSize + (long)maxOffset;
									result	= file.Seek(skipTo, SeekOrigin.Begin) == skipTo;
								}
								else
								{
									log.trace("Bare DOS exe! DosExeSize: {0:x}", eii.DosExeSize);
									// For a plain DOS executable the archive is expected right
									// after the DOS image.
									result	= file.Seek(eii.DosExeSize, SeekOrigin.Begin) == eii.DosExeSize;
								}
							}
						}
						if (result)
							log.trace("Compressed data are expected to reside at {0:x}", file.Position);
						else
						{
							lastError	= Loc.GetString("ZipFileInfo.ErrNotAnSFX");
						}
					}
					if (result)
						result = ReadFromStream(file);
				}
			}
			else
			{
				this.lastError	= Loc.GetString("messages.FileNotExist");
			}

			return result;
		}
		#region Local File Header
		/// <summary>
		/// This wraps the fixed 30-byte local header followed by its variable name and extra field.
		/// All offsets below index into the fixed part.
		/// </summary>
		public class LocalFileHeader
		{
			// Bit 0 (mask 0x00000001): If set then the file is encrypted
			// Bit 1 (mask 0x00000002) and Bit 2 (mask 0x00000004): two bits that define the compression method 
			// Bit 3 (mask 0x00000008): defines a tweak to the normal compression stream
			// Bit 4 (mask 0x000000010): reserved for enhanced deflating
			// Bit 5 (mask 0x000000020): defines a compressed data patch; not implemented for PKZIP
			// Bit 6 (mask 0x000000040): if set then strong encryption (3DES, 128 bit key, etc.) is used. Implies bit 0 set.
			// Bit 13 (mask 0x000002000) if set then Central Directory is encrypted
			// Bit 11 (mask 0x00000800) defines a Language Encoding Flag; if it is set the message encoding must be UTF-8; otherwise it should be CP-437 (original MS-DOS PKZIP character set).
			// Bit 12 (mask 0x00001000) is reserved
			// Bit 14 (mask 0x00004000) and Bit 15 (mask 0x00008000) reserved for self-extracting archives
			public const	ushort	EXTRA_ID_ZIP64	= 0x0001;
			private			byte[] headBody			= new byte[30];
			private			byte[] fileName			= null;
			private			byte[] extraField		= null;
			private			ArrayList extraFieldInfos = null;

			internal LocalFileHeader()
			{
			}
			public void Clear()
			{
				Array.Clear(headBody, 0, headBody.Length);
				fileName				= null;
				extraField				= null;
				extraFieldInfos			= null;
			}
			public bool ReadFromStream(Stream stream)
			{
				Clear();

				bool	result	= stream.Read(headBody, 0, headBody.Length) == headBody.Length;
				if (result)
				{
					result	= headBody[0] == ZIP_SIGNATURE[0] 
						&& headBody[1] == ZIP_SIGNATURE[1] 
						&& headBody[2] == ZIP_SIGNATURE[2] 
						&& headBody[3] == ZIP_SIGNATURE[3];
				}
				if (result)
				{
					if (FileNameLength > 0)
					{
						fileName			= new byte[FileNameLength];
						result				= stream.Read(fileName, 0, fileName.Length) == fileName.Length;
					}
					if (result && ExtraFieldLength > 0)
					{
						extraField			= new byte[ExtraFieldLength];
						result				= stream.Read(extraField, 0, extraField.Length) == extraField.Length;
						if (result)
						{
							// The result is ignored. A malformed extra field still leaves the
							// header readable, and only the ZIP64 lookup depends on it.
							ProcessExtraFields();
						}
					}
				}
				return result;
			}

			//Walk the Extra Fields and store their descriptions
			private bool ProcessExtraFields()
			{
				int	pos	= 0;
				extraFieldInfos	= new ArrayList();
				// Each extra block has a 4-byte ID and length header followed by its data. For
				// example, a 20-byte field holding one ZIP64 block of length 16 ends with pos at
				// 20. The return value is true only when the blocks tile the field exactly.
				while (pos + 4 <= extraField.Length)
				{
					ExtraFieldHeader	efh	= new ExtraFieldHeader();
					efh.start	= (ushort)pos;
					efh.ID		= MiscFunc.MakeUShort(extraField, efh.start);
					efh.length	= MiscFunc.MakeUShort(extraField, efh.start+2);
					extraFieldInfos.Add(efh);
					pos	+= efh.length	+ 4;
				}
				return (pos == extraField.Length);
			}

			public class ExtraFieldHeader
			{
				public ushort	ID;
				public ushort	length;
				public ushort	start;
				public ExtraFieldHeader()
				{
				}
			}
			/// <summary>
			/// Signature of the local file header according to the ZIP format specification.
			/// </summary>
			public static readonly byte[]	ZIP_SIGNATURE	= new byte[] {0x50, 0x4b, 0x03, 0x04};
			/// <summary>
			/// Two bytes
			/// </summary>
			public ushort VersionToExtract		{ get { return MiscFunc.MakeUShort(headBody, 4); } }
			/// <summary>
			/// Two bytes
			/// </summary>
			public ushort Flags					{ get { return MiscFunc.MakeUShort(headBody, 6); } }
			/// <summary>
			/// Two bytes
			/// </summary>
			public ushort Method				{ get { return MiscFunc.MakeUShort(headBody, 8); } }
			/// <summary>
			/// Two bytes
			/// </summary>
			public ushort LastModTime			{ get { return MiscFunc.MakeUShort(headBody, 10); } }
			/// <summary>
			/// Two bytes : Predefined format is [y(6) M(4) d(5)]
			/// </summary>
			public ushort LastModDate			{ get { return MiscFunc.MakeUShort(headBody, 12); } }
			/// <summary>
			/// Two words: LastModDate, LastModTime
			/// </summary>
			public DateTime FileDateTime		{	
				get 
				{
					DateTime	result;
					try
					{
						// An invalid DOS date or time makes the conversion throw, and the entry
						// then gets DateTime.MinValue.
						result	= MiscFunc.DosDateTimeToFileTime(LastModDate, LastModTime); 
					}
					catch (Exception)
					{
						result	= DateTime.MinValue;
					}
					return result;
				}
			}
			/// <summary>
			/// Four bytes
			/// </summary>
			public uint Crc32					{ get { return MiscFunc.MakeUInt(headBody, 14); } }
			/// <summary>
			/// Four bytes
			/// </summary>
			public ulong CompressedSize			
			{ 
				get 
				{
					uint	dwordSize	= MiscFunc.MakeUInt(headBody, 18); 
					// 0xFFFFFFFF marks a ZIP64 entry whose real size is in extra field 0x0001.
					// When the data-descriptor flag is set, the size is reported as 0 regardless.
					if (IsSizeInDataDescriptor || dwordSize == 0xFFFFFFFF)
					{
						if (IsSizeInDataDescriptor)
						{
							if (dwordSize == 0xFFFFFFFF)
							{
								return 0;
							}
							else
							{
								return 0;
							}
						}
						else
						{	//zip64 - look for the zip64 extra data
							ExtraFieldHeader fieldHv64		= GetExtraFieldByID(EXTRA_ID_ZIP64);
							// In the ZIP64 block the uncompressed size comes first and the
							// compressed size second. Each is 8 bytes after the 4-byte block
							// header, which puts the compressed size at start+12.
							return (fieldHv64 == null) ? 0 : MiscFunc.MakeULong(extraField, fieldHv64.start + 4 + 8);
						}
					}
					else 
					{
						return Convert.ToUInt64(dwordSize);
					}
				}
			}
			/// <summary>
			/// Four bytes
			/// </summary>
			public ulong UncompressedSize		
			{ 
				get 
				{
					uint	dwordSize	= MiscFunc.MakeUInt(headBody, 22);
					if (IsSizeInDataDescriptor || dwordSize == 0xFFFFFFFF)
					{
						if (IsSizeInDataDescriptor)
						{
							if (dwordSize == 0xFFFFFFFF)
							{
								return 0;
							}
							else
							{
								return 0;
							}
						}
						else
						{	//zip64 - look for the zip64 extra data
							ExtraFieldHeader fieldHv64		= GetExtraFieldByID(EXTRA_ID_ZIP64);
							// The uncompressed size sits directly after the 4-byte block header.
							return (fieldHv64 == null) ? 0 : MiscFunc.MakeULong(extraField, fieldHv64.start + 4);
						}
					}
					else 
					{
						return Convert.ToUInt64(dwordSize);
					}
				}
			}
			/// <summary>
			/// Two bytes
			/// </summary>
			public ushort FileNameLength		{ get { return MiscFunc.MakeUShort(headBody, 26); } }
			/// <summary>
			/// Two bytes
			/// </summary>
			public ushort ExtraFieldLength		{ get { return MiscFunc.MakeUShort(headBody, 28); } }
			/// <summary>
			/// File name for this entry
			/// </summary>
			public string FileName
			{
				get
				{
					return (fileName == null) ? String.Empty : ((Flags & 0x0800) != 0 ? Encoding.UTF8 : Encoding.Default).GetString(this.fileName);
				}
			}

			/// <summary>
			/// returns true when the entry stream is encrypted
			/// </summary>
			public bool IsEncrypted
			{
				get
				{	//bit 0
					return 0 != (Flags & 0x0001);
				}
			}

			/// <summary>
			/// returns true when the entry size is ignored and the sizes are in the data descriptor
			/// </summary>
			public bool IsSizeInDataDescriptor
			{
				get
				{	//bit 3
					return 0 != (Flags & 0x0008);
				}
			}
			/// <summary>
			/// true for Zip64
			/// </summary>
			public bool IsZip64
			{
				get
				{
					return false;
				}
			}
			private ExtraFieldHeader GetExtraFieldByID(ushort id)
			{
				ExtraFieldHeader	efh		= null;
				if (this.extraFieldInfos != null)
				{
					foreach (ExtraFieldHeader ef in this.extraFieldInfos)
					{
						if (id == ef.ID)
						{
							efh	= ef;
							break;
						}
					}
				}
				return efh;
			}

			public bool IsDirectory
			{
				get
				{
					// With no flag for directories in a local header, any entry with zero sizes
					// and a zero CRC counts as a folder. That includes empty files and
					// data-descriptor entries with a zero CRC.
					return (CompressedSize == 0) && (UncompressedSize == 0) && (Crc32 == 0);
				}
			}
		}
		#endregion //Local File Header
		#region Central Directory Record
		/// <summary>
		/// This wraps the fixed 46-byte central directory record followed by its name, extra field
		/// and comment.
		/// </summary>
		public class CentralDirectoryRecord
		{
			public static readonly byte[]	SIGNATURE	= new byte[] {0x50, 0x4b, 0x01, 0x02};
			private			byte[]			body		= new byte[46];
			private			byte[]			fileName	= null;
			private			byte[]			extraField	= null;
			private			byte[]			comment		= null;

			internal CentralDirectoryRecord()
			{
			}
			public void Clear()
			{
				Array.Clear(body, 0, body.Length);
				fileName	= null;
				extraField	= null;
				comment		= null;
			}

			public bool ReadFromStream(Stream stream)
			{
				Clear();

				bool result	= stream.Read(body, 0, body.Length) == body.Length;

				if (result)
				{
					result	= body[0] == SIGNATURE[0] 
						&& body[1] == SIGNATURE[1] 
						&& body[2] == SIGNATURE[2] 
						&& body[3] == SIGNATURE[3];
				}

				if (result)
				{
					if (FileNameLength > 0)
					{
						fileName	= new byte[FileNameLength];
						result		= stream.Read(fileName, 0, FileNameLength) == FileNameLength;
					}
					// Each variable part overwrites result, so only the last read that runs
					// decides success.
					if (ExtraFieldLength > 0)
					{
						extraField	= new byte[ExtraFieldLength];
						result		= stream.Read(extraField, 0, ExtraFieldLength) == ExtraFieldLength;
					}
					if (CommentLength > 0)
					{
						comment		= new byte[CommentLength];
						result		= stream.Read(comment, 0, CommentLength) == CommentLength;
					}
				}

				if (!result)
					Clear();

				return result;
			}

			public ushort VersionMadeBy				{ get { return MiscFunc.MakeUShort(body, 4); } }
			public ushort VersionToExtract			{ get { return MiscFunc.MakeUShort(body, 6); } }
			public ushort Flags						{ get { return MiscFunc.MakeUShort(body, 8); } }
			public ushort Method					{ get { return MiscFunc.MakeUShort(body, 10); } }
			public ushort LastModTime				{ get { return MiscFunc.MakeUShort(body, 12); } }
			public ushort LastModDate				{ get { return MiscFunc.MakeUShort(body, 14); } }
			/// <summary>
			/// Two words: LastModDate, LastModTime
			/// </summary>
			public DateTime FileDateTime		
			{	
				get 
				{
					DateTime	result;
					try
					{
						result	= MiscFunc.DosDateTimeToFileTime(LastModDate, LastModTime); 
					}
					catch (Exception)
					{
						result	= DateTime.MinValue;
					}
					return result;
				}
			}
			public uint Crc32						{ get { return MiscFunc.MakeUInt(body, 16); } }
			public uint CompressedSize				{ get { return MiscFunc.MakeUInt(body, 20); } }
			public uint UncompressedSize			{ get { return MiscFunc.MakeUInt(body, 24); } }
			public ushort FileNameLength			{ get { return MiscFunc.MakeUShort(body, 28); } }
			public ushort ExtraFieldLength			{ get { return MiscFunc.MakeUShort(body, 30); } }
			public ushort CommentLength				{ get { return MiscFunc.MakeUShort(body, 32); } }
			public ushort DiskNumberStart			{ get { return MiscFunc.MakeUShort(body, 34); } }
			public ushort InternalAttributes		{ get { return MiscFunc.MakeUShort(body, 36); } }
			public uint ExternalAttributes			{ get { return MiscFunc.MakeUInt(body, 38); } }
			public uint LocalHeaderRelativeOffset	{ get { return MiscFunc.MakeUInt(body, 42); } }

			public byte[] RawFileName
			{
				get
				{
					return this.fileName;
				}
			}

			public byte[] RawComment
			{
				get
				{
					return this.comment;
				}
			}

			public string FileName
			{
				get
				{
					return (fileName == null) ? String.Empty : ((Flags & 0x0800) != 0 ? Encoding.UTF8 : Encoding.Default).GetString(this.fileName);
				}
			}

			public string Comment
			{
				get
				{
					return (comment == null) ? String.Empty : Encoding.Default.GetString(this.comment);
				}
			}
			public bool IsDirectory	
			{ 
				get 
				{ 
					// 0x10 is the MS-DOS directory attribute bit in the low byte of the external
					// attributes.
					return 0 != (ExternalAttributes & 0x10); 
				} 
			}
		}
		#endregion //Central Directory Record
		#region End of Central Directory
		/// <summary>
		/// This wraps the fixed 22-byte end record followed by the archive comment.
		/// </summary>
		public class EndOfCentralDirectoryRecord
		{
			public static readonly byte[]	SIGNATURE			= new byte[] {0x50, 0x4b, 0x05, 0x06};
			private			byte[]			body				= new byte[22];
			private			byte[]			comment				= null;

			internal EndOfCentralDirectoryRecord()
			{
			}
			public void Clear()
			{
				Array.Clear(body, 0, body.Length);
				comment		= null;
			}

			public bool ReadFromStream(Stream stream)
			{
				Clear();

				bool result	= stream.Read(body, 0, body.Length) == body.Length;

				if (result)
				{
					result	= body[0] == SIGNATURE[0] 
						&& body[1] == SIGNATURE[1] 
						&& body[2] == SIGNATURE[2] 
						&& body[3] == SIGNATURE[3];
				}

				if (result && CommentLength > 0)
				{
					comment		= new byte[CommentLength];
					// A comment cut short by the end of the stream fails the read. The search then
					// moves on to earlier candidates.
					result		= stream.Read(comment, 0, CommentLength) == (long)CommentLength;
				}

				if (!result)
					Clear();

				return result;
			}
			/// <summary>
			/// This is the number of this disk.
			/// </summary>
			public ushort ThisDiskNumber				{ get { return MiscFunc.MakeUShort(body, 4); } }
			/// <summary>
			/// The disk where central directory starts.
			/// </summary>
			public ushort CentralDirectoryStartDisk		{ get { return MiscFunc.MakeUShort(body, 6); } }
			/// <summary>
			/// Number of central directory entries on this disk.
			/// </summary>
			public ushort ThisDiskCentralDirectoryEntryCount { get { return MiscFunc.MakeUShort(body, 8); } }
			/// <summary>
			/// Total number of central directory entries.
			/// </summary>
			public ushort CentralDirectoryTotalEntryCount{ get { return MiscFunc.MakeUShort(body, 10); } }
			/// <summary>
			/// Total size of central directory in bytes
			/// </summary>
			public uint CentralDirectoryTotalSize		{ get { return MiscFunc.MakeUInt(body, 12); } }
			/// <summary>
			/// This is the offset from the start of the first disk on which this part of the central directory starts
			/// to the start of the central directory on this disk. 
			/// </summary>
			public uint CentralDirectoryOffset			{ get { return MiscFunc.MakeUInt(body, 16); } }
			/// <summary>
			/// Length of ZIP file comment.
			/// </summary>
			public ushort CommentLength					{ get { return MiscFunc.MakeUShort(body, 20); } }

			public byte[] RawComment
			{
				get
				{
					return this.comment;
				}
			}

			public string Comment
			{
				get
				{
					return (comment == null) ? String.Empty : Encoding.Default.GetString(this.comment);
				}
			}
		}
		#endregion //End of Central Directory
	}
}
