using System;
using System.Collections;
using System.Runtime.Serialization;
using System.IO;
using System.Text;

using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.ArchiveInfo
{
	#region RarFileInfo
	/// <summary>
	/// RarFileInfo class description.
	/// </summary>
	[Serializable]
	internal class RarFileInfo : ISerializable, IArchiveListingProvider
	{
		#region RarBlock
		/// <summary>
		/// Defines the current available archiver flavours.
		/// </summary>
		public enum PackingMethod: byte
		{
			Store = 0x30,
			FastestCompression = 0x31,
			FastCompression = 0x32,
			NormalCompression = 0x33,
			GoodCompression = 0x34,
			BestCompression = 0x35
		}

		/// <summary>
		/// Defines the supported host operating systems.
		/// </summary>
		public enum HostOS: byte
		{
			MSDOS = 0,
			OS2 = 1,
			Win32 = 2,
			Unix = 3,
			MacOS = 4,
			BeOS =5
		}

		/// <summary>
		/// The Rar block handling class (used in read mode only).
		/// </summary>
		public class RarBlock
		{ 
			/// <summary>
			/// This is the minimal block length (for whole caching) - currently Marker block only.
			/// </summary>
			public const int MIN_BLOCK_SIZE = 7;
			public const int NEW_MIN_BLOCK_SIZE = 7;

			public const int MARKER_BLOCK = 0x72;
			public const int ARCHIVE_HEADER = 0x73;
			public const int FILE_HEADER = 0x74;
			public const int COMMENT_HEADER = 0x75;
			public const int EXTRA_INFORMATION = 0x76;
			public const int SUBBLOCK = 0x77;
			public const int RECOVERY_RECORD = 0x78;
			public const int AUTHENCITY_HEAD = 0x79;
			public const int NEW_SUB_HEAD = 0x7A;
			public const int END_ARC_HEAD = 0x7B;

			public const ushort FLAG_IGNORED_BY_OLDVERSIONS = 0x4000;

			// AKA: LONG_BLOCK
			public const ushort FLAG_HAS_ADD_SIZE = 0x8000;

			#region ReadFromStream
			public bool ReadFromStream(Stream stream)
			{
				byte[] raw = new byte[RarBlock.MIN_BLOCK_SIZE];
				bool isReaded = (stream.Read(raw, 0, raw.Length) == raw.Length);
				if (isReaded)
				{
					rawHeader = raw;
					if (HasAddSize)
					{
						// extend to full size
						byte[] newRaw = new byte[raw.Length+4]; 
						Array.Copy(raw, newRaw, raw.Length);
						isReaded = stream.Read(newRaw, RarBlock.MIN_BLOCK_SIZE, 4) == 4;
						if (isReaded) rawHeader = newRaw;
					}
				}
				return (isReaded && (HeadSize >= rawHeader.Length));
			}
			#endregion

			#region IsSubBlock
			public bool IsSubBlock
			{
				get
				{
					return (HeadType==SUBBLOCK || HeadType==NEW_SUB_HEAD && ((HeadFlags&0x10)!=0));
				}
			}
			#endregion

			#region HasAddSize
			public bool HasAddSize
			{
				get
				{
					return (HeadFlags & FLAG_HAS_ADD_SIZE)!=0;
				}
			}
			#endregion

			#region HeadCrc
			/// <summary>
			/// Return the CRC of the block.
			/// </summary>
			public ushort HeadCrc
			{
				get
				{
					return MiscFunc.MakeUShort(rawHeader, 0);
				}
			}
			#endregion

			#region HeadType
			/// <summary>
			/// Get the type of block.
			/// </summary>
			public byte HeadType
			{
				get
				{
					return rawHeader[2];
				}
			}
			#endregion

			#region HeadFlags
			/// <summary>
			/// return the flag packed in a ushort value.
			/// </summary>
			public ushort HeadFlags
			{
				get
				{
					return MiscFunc.MakeUShort(rawHeader, 3);
				}
			}
			#endregion

			#region HeadSize
			/// <summary>
			/// Get the header size of the block.
			/// </summary>
			public ushort HeadSize
			{
				get
				{
					return MiscFunc.MakeUShort(rawHeader, 5);
				}
			}
			#endregion

			#region AddSize
			/// <summary>
			/// Return the additional size of the data block.
			/// </summary>
			public UInt32 AddSize
			{
				get
				{
					if (rawHeader.Length <= MIN_BLOCK_SIZE) return 0;
					return MiscFunc.MakeUInt(rawHeader, 07);
				}
			}
			#endregion

			/// <summary>
			/// The raw header of the block.
			/// </summary>
			internal byte[] RawHeader
			{
				get
				{
					return rawHeader;
				}
			}
			protected byte[] rawHeader = null;
		}
		#endregion

		#region RarCommentBlock
		public class RarCommentBlock: RarBlock
		{
			#region ReadBody
			internal bool ReadBody(Stream stream)
			{
				byte[] raw = new byte[HeadSize - MIN_BLOCK_SIZE - (HasAddSize ?4:0)]; 
				bool isReaded = (stream.Read(raw, 0, raw.Length) == raw.Length) && (raw.Length >= 6);
				if (isReaded)
				{
					body = raw;
				}
				return isReaded;
			}
			#endregion

			#region UncompressedSize
			/// <summary>UnpSize*8+NumBits - Size of the comment body is uncompressed format.</summary>
			public ushort UncompressedSize
			{
				get
				{
					return MiscFunc.MakeUShort(body, 0);
				}
			}
			#endregion

			#region VersionToExtract
			/// <summary>UnpVer - Version of RAR need to extract comment data.</summary>
			public byte VersionToExtract
			{
				get
				{
					return body[2];
				}
			}
			#endregion

			#region Method
			/// <summary>Method - Type of compression method</summary>
			public byte Method
			{
				get
				{
					return body[3];
				}
			}
			#endregion

			#region CommentCRC
			/// <summary>CommentCRC - CRC32 for comment body.</summary>
			public ushort CommentCRC
			{
				get
				{
					return MiscFunc.MakeUShort(body, 4);
				}
			}
			#endregion

			#region CommentBody
			/// <summary>CommentBody - Comment body.</summary>
			public byte[] CommentBody
			{
				get
				{
					byte[] raw = new byte[body.Length - 6];
					Array.Copy(body, 6, raw, 0, raw.Length);
					return raw;
				}
			}
			#endregion

			private byte[] body = null;
		}
		#endregion

		#region RarArchiveHeaderBlock
		public class RarArchiveHeaderBlock: RarBlock
		{
			public RarArchiveHeaderBlock(RarBlock baseHeader)
			{
				rawHeader = new byte[baseHeader.RawHeader.Length];
				Array.Copy(baseHeader.RawHeader, rawHeader, rawHeader.Length);
			}

			#region ReadBody
			internal bool ReadBody(Stream stream)
			{
				byte[] raw = new byte[HeadSize - MIN_BLOCK_SIZE - (HasAddSize ?4:0)]; 
				bool isReaded = (stream.Read(raw, 0, raw.Length) == raw.Length);
				if (isReaded)
				{
					// read comment block if present
					if (HasArchiveComment)
					{
						commentBlock = new RarCommentBlock();
						isReaded = commentBlock.ReadFromStream(stream);
						if (isReaded)
						{
							commentBlock.ReadBody(stream);
						}
					}
					if (isReaded)
						body = raw;
				}
				return isReaded;
			}
			#endregion

			#region IsVolumeArchive
			public bool IsVolumeArchive
			{
				get
				{
					return ((HeadFlags & 0x0001)!=0);
				}
			}
			#endregion

			#region HasArchiveComment
			public bool HasArchiveComment
			{
				get
				{
					return ((HeadFlags & 0x0002)!=0);
				}
			}
			#endregion

			#region IsLocked
			public bool IsLocked
			{
				get
				{
					return ((HeadFlags & 0x0004)!=0);
				}
			}
			#endregion

			#region IsSolid
			public bool IsSolid
			{
				get
				{
					return ((HeadFlags & 0x0008)!=0);
				}
			}
			#endregion

			#region HasNewNumbering
			public bool HasNewNumbering
			{
				get
				{
					return ((HeadFlags & 0x0010)!=0);
				}
			}
			#endregion

			#region HasAuthenticityInfo
			public bool HasAuthenticityInfo
			{
				get
				{
					return ((HeadFlags & 0x0020)!=0);
				}
			}
			#endregion

			#region HasRecoveryRecord
			public bool HasRecoveryRecord
			{
				get
				{
					return ((HeadFlags & 0x0040)!=0);
				}
			}
			#endregion

			#region IsBlockHeadersEncrypted
			public bool IsBlockHeadersEncrypted
			{
				get
				{
					return ((HeadFlags & 0x0080)!=0);
				}
			}
			#endregion

			#region IsFitstVolume
			public bool IsFitstVolume
			{
				get
				{
					return ((HeadFlags & 0x0100)!=0);
				}
			}
			#endregion

			#region ArchiveCommentBlock
			/// <summary>
			/// Contains archive comment block.
			/// </summary>
			public RarCommentBlock ArchiveCommentBlock
			{
				get
				{
					return commentBlock;
				}
			}
			#endregion

			private byte[] body = null;
			private RarCommentBlock commentBlock = null;
		}
		#endregion

		#region RarFileHeaderBlock
		public class RarFileHeaderBlock: RarBlock
		{
			public RarFileHeaderBlock(RarBlock baseHeader)
			{
				rawHeader = new byte[baseHeader.RawHeader.Length];
				Array.Copy(baseHeader.RawHeader, rawHeader, rawHeader.Length);
			}

			#region ReadBody
			internal bool ReadBody(Stream stream)
			{
				byte[] raw = new byte[HeadSize - MIN_BLOCK_SIZE - (HasAddSize ?4:0)]; 
				bool isReaded = (stream.Read(raw, 0, raw.Length) == raw.Length) && HasValidLayout(raw);
				if (isReaded)
				{
					// read comment block if present
					if (HasComment)
					{
						commentBlock = new RarCommentBlock();
						isReaded = commentBlock.ReadFromStream(stream);
						if (isReaded)
						{
							commentBlock.ReadBody(stream);
						}
					}
					if (isReaded)
						body = raw;
				}
				return isReaded;
			}

			private bool HasValidLayout(byte[] raw)
			{
				if (raw.Length < FileNameOffset) return false;
				int end = FileNameOffset + MiscFunc.MakeUShort(raw, 15) + (HasSalt ? 8 : 0);
				return raw.Length >= end;
			}
			#endregion

			#region IsContinuedFromPrevVolume
			public bool IsContinuedFromPrevVolume
			{
				get
				{
					return ((HeadFlags & 0x0001)!=0);
				}
			}
			#endregion

			#region IsContinuedInNextVolume
			public bool IsContinuedInNextVolume
			{
				get
				{
					return ((HeadFlags & 0x0002)!=0);
				}
			}
			#endregion

			#region IsEncrypted
			public bool IsEncrypted
			{
				get
				{
					return ((HeadFlags & 0x0004)!=0);
				}
			}
			#endregion

			#region HasComment
			public bool HasComment
			{
				get
				{
					return ((HeadFlags & 0x0008)!=0);
				}
			}
			#endregion

			#region IsInfoFromPrevFileUsed
			/// <summary>
			/// Set to true if this file uses information from previous files compression (i.e. file is solid)
			/// </summary>
			public bool IsInfoFromPrevFileUsed
			{
				get
				{
					return ((HeadFlags & 0x0010)!=0);
				}
			}
			#endregion
				
			#region IsDirectoryEntry
			/// <summary>true if this is a directory entry.</summary>
			public bool IsDirectoryEntry 
			{
				get
				{
					return (((HeadFlags >> 5) & 0x0007)==0x0007);
				}
			}
			#endregion

			#region IsDirectory
			/// <summary>
			/// True if it is a directory entrey (bit 4 of file attributes):
			/// Win DOS: directory attribute
			/// Win NT: dwFileAttributes FILE_ATTRIBUTE_DIRECTORY
			/// OS/2: attribute flags bit 3 (x'0008')
			/// Unix: mode & 0x4000
			/// </summary>
			public bool IsDirectory
			{
				get
				{
					if (HostOS == (byte)RarFileInfo.HostOS.Unix)
						return ((FileAttributes & 0xF000)==0x4000) || IsDirectoryEntry;
					return ((FileAttributes & 0x10)!=0) || IsDirectoryEntry;
				}
			}
			#endregion

			#region DictionarySize
			/// <summary>
			/// Get the dictionary size for this file.
			/// </summary>
			public int DictionarySize
			{
				get
				{
					switch ((HeadFlags >> 5) & 0x0007)
					{
						case 0: return 64;
						case 1: return 128;
						case 2: return 256;
						case 3: return 512;
						case 4: return 1024;
						case 5: return 2048;
						case 6: return 4096;
					}
					return 0;
				}
			}
			#endregion

			#region HasHighSizeFields
			public bool HasHighSizeFields
			{
				get
				{
					return ((HeadFlags & 0x0100)!=0);
				}
			}
			#endregion
			
			#region HasUnicodeFileName
			public bool HasUnicodeFileName
			{
				get
				{
					return ((HeadFlags & 0x0200)!=0);
				}
			}
			#endregion
			
			#region HasSalt
			public bool HasSalt
			{
				get
				{
					return ((HeadFlags & 0x0400)!=0);
				}
			}
			#endregion

			#region IsVersionFlagSet
			/// <summary>Version flag was set</summary>
			public bool IsVersionFlagSet
			{
				get
				{
					return ((HeadFlags & 0x0800)!=0);
				}
			}
			#endregion
			
			#region HasExtendedTimeField
			public bool HasExtendedTimeField
			{
				get
				{
					return ((HeadFlags & 0x1000)!=0);
				}
			}
			#endregion

			#region CompressedSize
			/// <summary>Composition of HighPackSize and AddSize entry.</summary>
			public ulong CompressedSize 
			{
				get
				{
					return ((ulong)CompressedSizeHi<<32)+AddSize;
				}
			}
			#endregion
			
			#region UncompressedSize
			/// <summary>Composition of UncompressedSizeHi and UncompressedSize of body part.</summary>
			public ulong UncompressedSize 
			{
				get
				{
					return ((ulong)UncompressedSizeHi<<32)+MiscFunc.MakeUInt(body, 0);
				}
			}
			#endregion

			#region HostOS
			/// <summary>HostOS - Operating system used for archiving</summary>
			public byte HostOS 
			{
				get
				{
					return body[4];
				}
			}
			#endregion

			#region FileCRC
			/// <summary>FileCRC - File CRC</summary>
			public uint FileCRC 
			{
				get
				{
					return MiscFunc.MakeUInt(body, 5);
				}
			}
			#endregion

			#region RawDate
			public ushort RawDate 
			{
				get
				{
					return MiscFunc.MakeUShort(body, 11);
				}
			}
			#endregion

			#region RawTime
			public ushort RawTime 
			{
				get
				{
					return MiscFunc.MakeUShort(body, 9);
				}
			}
			#endregion

			#region FileDateTime
			
			public DateTime FileDateTime 
			{
				get
				{
					try
					{
						return MiscFunc.DosDateTimeToFileTime(RawDate, RawTime);
					}
					catch (Exception)
					{
					}
					return DateTime.MinValue; // error
				}
			}
			#endregion

			#region VersionToExtract
			/// <summary>UnpVer - Version of RAR need to extract current file</summary>
			public byte VersionToExtract 
			{
				get
				{
					return body[13];
				}
			}
			#endregion

			#region Method
			/// <summary>Method - Packing method</summary>
			public byte Method 
			{
				get
				{
					return body[14];
				}
			}
			#endregion
		
			#region NameSize
			/// <summary>Get NameSize - File name size</summary>
			public ushort NameSize 
			{
				get
				{
					return MiscFunc.MakeUShort(body, 15);
				}
			}
			#endregion

			#region FileAttributes
			/// <summary>
			/// Get File attributes.
			/// </summary>
			public uint FileAttributes 
			{
				get
				{
					return MiscFunc.MakeUInt(body, 17);
				}
			}
			#endregion

			#region UncompressedSizeHi
			/// <summary>
			/// High 4 bytes of 64 bit value of uncompressed file size.
			/// </summary>
			public uint UncompressedSizeHi 
			{
				get
				{
					if (HasHighSizeFields) return MiscFunc.MakeUInt(body, 25);
					return 0;
				}
			}
			#endregion

			#region CompressedSizeHi
			/// <summary>
			/// High 4 bytes of 64 bit value of compressed file size.
			/// </summary>
			public uint CompressedSizeHi 
			{
				get
				{
					if (HasHighSizeFields) return MiscFunc.MakeUInt(body, 21);
					return 0;
				}
			}
			#endregion

			#region FileNameOffset
			private int FileNameOffset
			{
				get
				{
					return HasHighSizeFields ? 25+4 : 21;
				}
			}
			#endregion
		
			#region FileName
			/// <summary>FileName - File name</summary>
			public string FileName 
			{
				get
				{
					if (HasUnicodeFileName)
					{
						// The plain name ends at its 0 byte, and the packed Unicode name follows; a name
						// without a 0 byte is UTF-8 as a whole.
						int length = Array.IndexOf(body, (byte)0, FileNameOffset, NameSize) - FileNameOffset;
						if (length < 0)
							length = NameSize;
						return Encoding.Default.GetString(body, FileNameOffset, length);
					}
					return Encoding.Default.GetString(body, FileNameOffset, NameSize);
				}
			}
			#endregion

			#region FileNameUnicode
			/// <summary>
			/// Unicode version of file name.
			/// </summary>
			public string FileNameUnicode
			{
				get
				{
					if (HasUnicodeFileName)
					{
						// After the plain name and its 0 byte: a high byte, then flag bytes, each giving
						// four 2-bit codes: 0 a low byte, 1 a low byte with the high byte, 2 both bytes,
						// 3 a run taken from the plain name (with a correction added when bit 7 is set).
						int length = Array.IndexOf(body, (byte)0, FileNameOffset, NameSize) - FileNameOffset;
						if (length < 0)
							return Encoding.UTF8.GetString(body, FileNameOffset, NameSize);
						int pos = FileNameOffset + length + 1, end = FileNameOffset + NameSize;
						char[] name = new char[NameSize];
						int count = 0, flags = 0, flagBits = 0;
						int highByte = body[pos++] << 8;
						while (pos < end && count < name.Length)
						{
							if (flagBits == 0)
							{
								flags = body[pos++];
								flagBits = 8;
							}
							switch ((flags >> 6) & 3)
							{
								case 0:
									name[count++] = (char)body[pos++];
									break;
								case 1:
									name[count++] = (char)(body[pos++] + highByte);
									break;
								case 2:
									name[count++] = (char)(body[pos] + (body[pos+1] << 8));
									pos += 2;
									break;
								default:
									int run = body[pos++];
									int correction = ((run & 0x80) != 0) ? body[pos++] : -1;
									for (run = (run & 0x7F) + 2; run > 0 && count < length; run--, count++)
										name[count] = (correction < 0) ? (char)body[FileNameOffset+count]
											: (char)(((body[FileNameOffset+count] + correction) & 0xFF) + highByte);
									break;
							}
							flags <<= 2;
							flagBits -= 2;
						}
						return new string(name, 0, count);
					}
					return Encoding.Default.GetString(body, FileNameOffset, NameSize);
				}
			}
			#endregion
		
			#region Salt
			/// <summary>Salt</summary>
			public byte[] Salt 
			{
				get
				{
					if (HasSalt) 
					{
						byte[] raw = new byte[8];
						Array.Copy(body, FileNameOffset+NameSize, raw, 0, raw.Length);
						return raw;
					} 
					return null;
				}
			}
			#endregion
			#region ExtTime
			/// <summary>ExtTime - Extended file time</summary>
			public byte[] ExtTime
			{
				get
				{
					if (HasExtendedTimeField)
					{
						int start = FileNameOffset + NameSize + (HasSalt?8:0);
						byte[] raw = new byte[body.Length - start];
						Array.Copy(body, start, raw, 0, raw.Length);
						return raw;
					}
					return null;
				}
			}
			#endregion
			#region CommentBlock
			/// <summary>
			/// Get the comment block.
			/// </summary>
			public RarCommentBlock CommentBlock
			{
				get
				{
					return commentBlock;
				}
			}
			#endregion

			private byte[] body = null;
			private RarCommentBlock commentBlock = null;
		}
		#endregion

		#region Rar block I/O methods
		#region SkipBlock
		private bool SkipBlock(RarBlock block, Stream stream)
		{
			bool success = false;
			try 
			{
				stream.Seek(block.HeadSize - RarBlock.MIN_BLOCK_SIZE, SeekOrigin.Current);
				if (block.HasAddSize) stream.Seek(block.AddSize - 4, SeekOrigin.Current);
				success = true;
			} 
			catch(Exception) 
			{
				success = false;
			}
			return success;
		}
		#endregion

		#region ReadSignature
		/// <summary>
		/// Read (and skip if valid) the Rar marker pattern.
		/// </summary>
		private bool ReadSignature(Stream stream)
		{
			RarBlock block = new RarBlock();
			bool isRar = block.ReadFromStream(stream) && (block.HeadType == RarBlock.MARKER_BLOCK);
			if (isRar)
			{
				// skip signature bytes
				for (int i=0; i<block.RawHeader.Length; i++)
				{
					if (block.RawHeader[i] != RAR_SIGNATURE[i])
					{	// Rar ID doesnt match
						isRar = false;
						break;
					}
				}
			}
			return isRar;
		}
		#endregion

		#region ReadArchiveHeaderBlock
		/// <summary>
		/// Read the Rar file archive header block.
		/// </summary>
		private bool ReadArchiveHeaderBlock(Stream stream)
		{
			RarBlock headerBlock = new RarBlock();
			bool isHeadValid = headerBlock.ReadFromStream(stream) && (headerBlock.HeadType == RarBlock.ARCHIVE_HEADER);
			if (isHeadValid)
			{
				// init archive header block and read additional data
				archiveHeaderBlock = new RarArchiveHeaderBlock(headerBlock);
				isHeadValid = archiveHeaderBlock.ReadBody(stream);
				
				// archive header can have 'add size'  data!!!
				if (headerBlock.HasAddSize)
				{
					stream.Seek(archiveHeaderBlock.AddSize, SeekOrigin.Current);
				}
			}
			return isHeadValid;
		}
		#endregion

		#region ReadBlock
		private bool ReadBlock(Stream stream)
		{
			// read block
			RarBlock header = new RarBlock();
			bool isHeadValid = header.ReadFromStream(stream);
			if (isHeadValid)
			{
				switch (header.HeadType)
				{
					case RarBlock.FILE_HEADER:
					{
						// init header
						RarFileHeaderBlock hdrFile = new RarFileHeaderBlock(header);
						// read the rest of packed data
						isHeadValid = hdrFile.ReadBody(stream);
						if (isHeadValid)
						{
							//end record
							fileBlocks.Add(hdrFile);

							// file headers can have 'add size' data (with the high pack size)!!!
							stream.Seek((long)hdrFile.CompressedSize, SeekOrigin.Current);

							totalFiles++;
							totalSize += hdrFile.UncompressedSize;
							totalCompressedSize += hdrFile.CompressedSize;
						}
						break;
					}
					default:
					{
						// skip it to the next header
						SkipBlock(header, stream);
						break;
					}
				}
			}
			return isHeadValid;
		}
		#endregion
		#endregion

		#region ReadFromStream
		/// <summary>
		/// Read the info from a Rar file stream.
		/// </summary>
		public bool ReadFromStream(Stream stream)
		{
			Clear();

			lastError = string.Empty;
			bool success = false;

			try
			{
				// rar signature block
				success = ReadSignature(stream);
				 
				// archive hdr block
				if (success)
				{
					success = ReadArchiveHeaderBlock(stream);
					if (success)
					{
						do 
						{
						} while (ReadBlock(stream));

						log.trace("Files: {0}, size: {1:#,0}, compressed: {2:#,0}", totalFiles, totalSize, totalCompressedSize);
						log.trace("File blocks: {0}", fileBlocks.Count);
					} 
					else 
					{
						lastError = Loc.GetString("RarFileInfo.ErrReadMainHead");
					}
				} 
				else 
				{
					lastError = Loc.GetString("RarFileInfo.ErrNotARar");
				}
			}
			finally
			{
				if (!success) Clear();
			}
			return success;
		}
		#endregion

		public int FileBlockCount
		{
			get
			{
				if (fileBlocks==null) return 0;
				return fileBlocks.Count;
			}
		}
		public RarFileHeaderBlock GetFileBlock(int i)
		{
			if ((i>=0) && (i<FileBlockCount)) 
			{
				return (RarFileHeaderBlock)fileBlocks[i];
			}
			return null;
		}
		public uint TotalFiles
		{
			get
			{
				return totalFiles;
			}
		}
		public UInt64 TotalUncompressedSize
		{
			get
			{
				return totalSize;
			}
		}
		public UInt64 TotalCompressedSize
		{
			get
			{
				return totalCompressedSize;
			}
		}

		#region ToArchiveListing
		public ArchiveFileListing GetArchiveListing()
		{
			if (listing == null)
			{
				listing = new ArchiveFileListing();
				listing.rootItem.CompressedSize = TotalCompressedSize;
				listing.rootItem.UncompressedSize = TotalUncompressedSize;
				listing.rootItem.LastModified = archiveDateTime;

				// populate the rest of data and tree
				foreach (RarFileHeaderBlock block in fileBlocks)
				{
					string tmpFilePath = block.FileNameUnicode.Replace('\\', '/');	// stored with '\', which Path only splits on Windows
					string tmpDirPath = block.IsDirectory ? tmpFilePath : Path.GetDirectoryName(tmpFilePath);
					
					ArchiveItem tmpItem = listing.rootItem.EnsureFolder(tmpDirPath);
					if (!block.IsDirectory)
					{
						string tmpFileName = Path.GetFileName(tmpFilePath);
						tmpItem.AddChild(new ArchiveItem(tmpFileName, false, block.CompressedSize, block.UncompressedSize, block.FileDateTime));
					}
				}
				listing.UpdateSizes();
			}
			return listing;
		}
		#endregion

		#region Overrides and misc
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("ClassVersion", RarFileInfo.ClassVersion);
			string s = GetArchiveListing().rootItem.AsString();
			log.trace(s);
			info.AddValue("ArchiveItems", s);
		}

		public const double ClassVersion = 1;

		protected RarFileInfo(SerializationInfo info, StreamingContext context)
		{
			double classVersion = info.GetDouble("ClassVersion");

			string s = info.GetString("ArchiveItems");
			if (s.Length>0)
			{
				listing = new ArchiveFileListing();
				listing.rootItem.FromString(s);
			}
		}
			
		public RarFileInfo()
		{
		}

		private string lastError = string.Empty;
		public string LastError
		{
			get
			{
				return lastError;
			}
		}

		private RarArchiveHeaderBlock archiveHeaderBlock = null;
		private ArrayList fileBlocks = new ArrayList();
		private uint totalFiles = 0;
		private UInt64 totalSize = 0;
		private UInt64 totalCompressedSize = 0;
		private DateTime archiveDateTime = DateTime.MinValue;
		private ArchiveFileListing listing = null;
		private Logger log = new Logger(AppDomain.CurrentDomain.BaseDirectory+"RarFileInfo.log", "RarFileInfo");

		/// <summary>
		/// Clear all the fields.
		/// </summary>
		public void Clear()
		{
			listing = null;
			archiveHeaderBlock = null;
			fileBlocks.Clear();
			totalFiles = 0;
			totalSize = 0;
			totalCompressedSize = 0;
		}

		public static readonly byte[] RAR_SIGNATURE = {(byte) 'R', 
								(byte) 'a', 
								(byte) 'r', 
								(byte) '!', 
								0x1A,
								0x07, 0x00};
		#endregion

		#region static helpers
		public static PackingMethod ToPackingMethod(byte method)
		{
			return (PackingMethod)method;
		}

		public static string DecodeRarVersion(byte rarVersion)
		{
			return String.Format("{0}.{1:0}", rarVersion / 10, rarVersion % 10);
		}
		#endregion

		#region ReadFromFile
		/// <summary>
		/// Read the RAR file information from given file name.
		/// </summary>
		public bool ReadFromFile(string fileName)
		{
			Clear();
			lastError = string.Empty;
			
			bool success = System.IO.File.Exists(fileName);
			if (success)
			{
				archiveDateTime = System.IO.File.GetLastWriteTime(fileName);

				FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				try
				{
					if (FilterConfig.IsExecutable(fileName) && FilterConfig.Cfg.ProcessSFX)
					{
						ExeFileInfo info = new ExeFileInfo();
						success = info.ReadFromStream(fs);
						if (success)
						{
							if (info.IsPortableExecutable)
							{
								log.trace("IsPortableExecutable!");
								success = info.SectionHeaderCount > 0;
								if (success)
								{
									ExeFileInfo.SectionHeader header = info.GetSectionHeader(info.SectionHeaderCount-1);
									uint start = header.PointerToRawData + header.SizeOfRawData;
									success = (ulong)fs.Seek(start, SeekOrigin.Begin) == start;
								}
							}
							else if (info.IsDPMIExtender)
							{
								log.trace("IsDPMIExtender! DosExeSize: {0:x}", info.DosExeSize);
								ulong lastPtr = 0;
								for (int i=0;i<info.SectionHeaderCount;i++)
								{
									ExeFileInfo.SectionHeader header = info.GetSectionHeader(i);
									if ((header.PointerToRawData + header.SizeOfRawData)>lastPtr)
									{
										lastPtr = header.PointerToRawData + header.SizeOfRawData;
									}
								}
								success = (ulong)fs.Seek(info.DosExeSize + (long)lastPtr, SeekOrigin.Begin) == (uint)info.DosExeSize+lastPtr;
							}
							else
							{
								log.trace("Bare DOS exe! DosExeSize: {0:x}", info.DosExeSize);
								success = (ulong)fs.Seek(info.DosExeSize, SeekOrigin.Begin) == (ulong)info.DosExeSize;
							}
						}
						if (success)
						{
							log.trace("Compressed data are expected to reside at {0:x}", fs.Position);
						}
						else
						{
							lastError = Loc.GetString("RarFileInfo.ErrNotAnSFX");
						}
					}
					
					if (success)
					{
						success = ReadFromStream(fs);
					}
				}
				finally
				{
					fs.Close();
				}
			}
			else
			{
				lastError = Loc.GetString("messages.FileNotExist");
			}
			return success;
		}
		#endregion

	}
	#endregion
}
