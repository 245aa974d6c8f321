/*
 * Parses an ID3v2 tag block from a stream and exposes its frames. It reads the 10-byte header,
 * then an optional extended header and CRC, then repeatedly calls ID3Version2Tag.ReadFromStream
 * until the declared size is used up or a frame read returns null. After a successful read, the
 * raw bytes from the start position to the end of the block are kept in tagsBody. Serialization
 * writes only those bytes, and deserialization parses them again through ReadFromStream, so the
 * frame list is rebuilt rather than stored. Lookups scan the frames in file order, and the typed
 * properties cast the first frame with a given ID.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.Serialization;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	/// <summary>
	/// MP3 file tags version 2 class.
	/// </summary>
	[Serializable]
	internal class ID3Version2Tags: ISerializable
	{
		//************************************************************************
		public const double ClassVersion = 1.0; // used in serialization/deserialization

		/// <summary>Tags identifier</summary>
		public const string TAGS_ID = "ID3";
		/// <summary>Default length of tags header</summary>
		public const int TAGS_HEADER_LEN = 10;

		/// <summary>
		/// Read methods set this on failure, and each frame read also overwrites it through its out
		/// parameter.
		/// </summary>
		private string lastError = string.Empty;

		/// <summary>
		/// Holds ID3Version2Tag objects in file order, and several frames with the same ID are all
		/// kept.
		/// </summary>
		private System.Collections.ArrayList tags = new System.Collections.ArrayList();
		
		private byte versionMajor = 0;
		private byte versionMinor = 0;
		private byte flags = 0;
		/// <summary>
		/// Tag size decoded from header bytes 6 to 9, excluding the 10 header bytes; zero means
		/// nothing has been read.
		/// </summary>
		private uint size = 0;
		private uint extendedHeaderSize = 0;
		private byte[] extendedFlags = new byte[2];
		private uint extendedSizeOfPadding = 0;
		private uint totalFrameCRC = 0;

		/// <summary>
		/// Raw bytes of the last successful read, header included; it is null after Clear or a
		/// failed read.
		/// </summary>
		private byte[] tagsBody = null;

		/// <summary>
		/// Default constructor. Creates empty tags.
		/// </summary>
		public ID3Version2Tags()
		{
		}

		/// <summary>
		/// Returns last error description.
		/// </summary>
		public string LastError
		{
			get {return lastError;}
		}

		/// <summary>
		/// Clear all tags.
		/// </summary>
		public void Clear()
		{
			// The parsed frame list is emptied as well, so no frames from an earlier read remain.
			tags.Clear();
			// Clear leaves lastError untouched, so a message set before a Clear call survives it.
			versionMajor = 0;
		    versionMinor = 0;
			flags = 0;
			size = 0;
			extendedHeaderSize = 0;
			extendedFlags[0] = extendedFlags[1] = 0;
			extendedSizeOfPadding = 0;
			totalFrameCRC = 0;
			tagsBody = null;
		}

		protected ID3Version2Tags
			(SerializationInfo info, StreamingContext context)
		{
			double classVersion = info.GetDouble ("ClassVersion");

			// GetObjectData adds tagsBody only when it is non-null, so a missing entry throws
			// SerializationException; this is caught, data stays null and the object stays empty.
			byte[] data = null;
			try
			{
				data = (byte[])info.GetValue ("tagsBody", typeof(byte[]));
			}
			catch (SerializationException)
			{
			}
			if (data != null)
			{
				MemoryStream ms = new MemoryStream (data, 0, data.Length);
				try 
				{
					// The read result is not checked, so bytes that fail to parse leave an empty,
					// cleared object.
					ReadFromStream (ms);
				}
				finally
				{
					ms.Close ();
				}
			}
		}

		/// <summary>
		/// Only the class version and the raw bytes are written; the frames themselves are never
		/// serialized.
		/// </summary>
		public virtual void GetObjectData
			(SerializationInfo info, StreamingContext context)
		{
			info.AddValue ("ClassVersion", ClassVersion);
			if (tagsBody != null)
			{
				info.AddValue ("tagsBody", tagsBody, typeof(byte[]));
			}
		}

		/// <summary>
		/// Return tags size in bytes (including header size).
		/// </summary>
		public uint TagsSize
		{
			// Adds the header length back, so a size of 1000 reports 1010, while zero stays zero
			// so an empty object reports no size.
			get {return (size > 0) ? (size+TAGS_HEADER_LEN) : 0;}
		}

		/// <summary>
		/// Returns true if Unsynchronisation is used.
		/// </summary>
		public bool IsUnsynchronisationUsed
		{
			// Bit 7 of the header flags byte; it is passed to every frame read so frames can undo
			// unsynchronisation.
			get {return (flags & 0x80) != 0;}
		}

		/// <summary>
		/// Returns true if Extended is present.
		/// </summary>
		public bool IsExtendedHeaderPresent
		{
			get {return (flags & 0x40) != 0;}
		}

		/// <summary>
		/// Returns true if Experimental indicator.
		/// </summary>
		public bool IsExperimental
		{
			get {return (flags & 0x20) != 0;}
		}

		/// <summary>
		/// Returns true if CRC is present.
		/// </summary>
		public bool IsCRCPresent
		{
			// Tests bit 7 of the first extended flags byte, which is only filled in when an
			// extended header was parsed.
			get {return (extendedFlags[0] & 0x80) != 0;}
		}

		/// <summary>
		/// Return total frame CRC code.
		/// </summary>
		public uint TotalFrameCRC
		{
			get {return totalFrameCRC;}
		}

		/// <summary>
		/// Returns number of tags.
		/// </summary>
		public int TagCount
		{
			get {return tags.Count;}
		}

		/// <summary>
		/// Returns individual tag with index.
		/// </summary>
		public ID3Version2Tag this[int index]
		{
			get 
			{
				// An out-of-range index returns null instead of throwing.
				if ((index >= 0) && (index < this.TagCount))
				{
					return tags[index] as ID3Version2Tag;
				}
				return null;
			}
		}

		/// <summary>
		/// Reads tags from file. Current file position is not used.
		/// </summary>
		/// <param name="fileName">Name of file to read tags from.</param>
		/// <returns>True on success; otherwise result is False and LastError property value is set.</returns>
		public bool ReadFromFile(string fileName)
		{
			// Clears before the existence check, so a missing file also leaves the object empty.
			Clear();

			bool result = File.Exists (fileName);
			if (result)
			{
				// read file
				FileStream fs = new FileStream (
					fileName,
					FileMode.Open,
					FileAccess.Read,
					FileShare.Read|FileShare.Write
				);
				try
				{
					// Any exception from opening or reading propagates to the caller, but the
					// finally block still closes the stream.
					result = ReadFromStream (fs);
				}
				finally
				{
					fs.Close();
				}
			}
			else
			{
				lastError = Loc.GetString ("messages.ErrFileNotExist");
			}

			return result;
		}

		/// <summary>
		/// Reads tags from the current position of file stream.
		/// </summary>
		/// <param name="stream">Stream to read tags from.</param>
		/// <returns>True on success; otherwise result is False and LastError property value is set.</returns>
		public bool ReadFromStream(Stream stream)
		{
			// Clear does not reset lastError, so it is reset here explicitly.
			Clear();
			lastError = string.Empty;

			// The start position is remembered so that the whole block can be reread into tagsBody
			// at the end.
			long prevPos = stream.Position;
			long tagsEndPos = 0;

			// More than 10 bytes must remain, so a stream holding exactly a bare header fails as
			// too short.
			bool result = (stream.Length - stream.Position > TAGS_HEADER_LEN);
			if (result)
			{
				// read header
				byte[] data = new byte[TAGS_HEADER_LEN];
				result = stream.Read(data, 0, data.Length) == data.Length;
				if (result)
				{
					// The first three bytes must spell ID3; byte 3 is the major version, byte 4
					// the minor version, byte 5 the flags, and bytes 6 to 9 the size.
					result = System.Text.Encoding.ASCII.GetString (data, 0, TAGS_ID.Length) == TAGS_ID;
					if (result)
					{
						versionMajor = data[3];
						versionMinor = data[4];
						flags = data[5];

						// Each size byte adds seven bits, so bytes 00 00 02 01 give (2 << 7) | 1 =
						// 257.
						size = data[9]
							| (uint)data[8] << 7
							| (uint)data[7] << 14
							| (uint)data[6] << 21;

						// The end position is counted from just after the header, so the extended
						// header lies inside the declared size.
						tagsEndPos = stream.Position + size;					

						// read extended header
						if (IsExtendedHeaderPresent)
						{
							// The extended header is read as a fixed 10 bytes: a size decoded like
							// the main size, two flag bytes, and the padding size in bytes 6 to 9.
							data = new byte[TAGS_HEADER_LEN];
							stream.Read (data, 0, data.Length);

							extendedHeaderSize = data[3]
								| (uint)data[2] << 7
								| (uint)data[1] << 14
								| (uint)data[0] << 21;

							extendedFlags[0] = data[4];
							extendedFlags[1] = data[5];

							extendedSizeOfPadding = data[9]
								| (uint)data[8] << 7
								| (uint)data[7] << 14
								| (uint)data[6] << 21;

							// check CRC
							if (IsCRCPresent)
							{
								// The CRC is read as four bytes and decoded with the same
								// seven-bits-per-byte scheme.
								data = new byte[4];
								stream.Read (data, 0, data.Length);

								totalFrameCRC = data[3]
									| (uint)data[2] << 7
									| (uint)data[1] << 14
									| (uint)data[0] << 21;
							}
						}

						// read individual tags
						while (stream.Position < tagsEndPos)
						{
							ID3Version2Tag tag = ID3Version2Tag.ReadFromStream (stream, this.IsUnsynchronisationUsed, versionMajor, out lastError);
							if (tag == null)
							{
								// A failed frame stops parsing but does not fail the read; frames
								// already parsed are kept and result stays true.
								break;
							}

							tags.Add (tag);
						}
					}
					else
					{
						lastError = Loc.GetString ("ID3Version2Tags.ErrNotV2Tag");
					}
				}
				else
				{
					lastError = Loc.GetString ("ID3Version2Tags.ErrUnableToReadStream");
				}
			}
			else
			{
				lastError = Loc.GetString ("ID3Version2Tag.ErrStreamTooShort");
			}

			// get all tags data
			if (result)
			{
				// Length is the header plus the size, for example 10 + 257 = 267 when reading
				// starts at position 0; rewinding requires a seekable stream.
				tagsBody = new byte[tagsEndPos - prevPos];
				stream.Position = prevPos;
				stream.Read (tagsBody, 0, tagsBody.Length);
			}
			else
			{
				// Drops any partly parsed state while keeping the lastError message for the
				// caller.
				Clear ();
			}

			return result;
		}

		/// <summary>
		/// Returns number of tags with given ID.
		/// </summary>
		public int GetTagByNameCount (string tagID)
		{
			int count = 0;
			foreach (ID3Version2Tag tag in tags)
			{
				// The match is an exact, case-sensitive comparison of frame IDs.
				if (tag.TagID == tagID)
				{
					count ++;
				}
			}

			return count;
		}

		/// <summary>
		/// Returns given tag in position index.
		/// </summary>
		public ID3Version2Tag GetTagByName (string tagID, int index)
		{
			// Matches are counted first, so an out-of-range index returns null before the second
			// scan.
			if ((index >= 0) && (index < this.GetTagByNameCount (tagID)))
			{
				int counter = 0;
				foreach (ID3Version2Tag tag in tags)
				{
					if (tag.TagID == tagID)
					{
						// Only matching frames advance the counter: with frames TXXX, TALB, TXXX,
						// an index of 1 for TXXX returns the third frame.
						if (counter == index)
						{
							return tag;
						}
						else
						{
							counter ++;
						}
					}
				}
			}
				
			return null;
		}

		/// <summary>
		/// Returns fist instance of given tag.
		/// </summary>
		public ID3Version2Tag GetTagByName (string tagID)
		{
			return GetTagByName (tagID, 0);
		}

		/// <summary>
		/// Each typed property casts the first frame with its ID; the result is null when no such
		/// frame exists, and the cast throws if that frame is a different class.
		/// </summary>
		public ID3Version2Tag_TextInformation AlbumTitle {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TALB");}}
		public ID3Version2Tag_TextInformation Composer {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TCOM");}}
		public ID3Version2Tag_TextInformation Genre {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TCON");}}
		public ID3Version2Tag_TextInformation Copyright {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TCOP");}}
		public ID3Version2Tag_TextInformation RecordingDate {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TDAT");}}
		public ID3Version2Tag_TextInformation PlaylistDelay {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TDLY");}}
		public ID3Version2Tag_TextInformation EncodedBy {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TENC");}}
		public ID3Version2Tag_TextInformation Lyricist {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TEXT");}}
		public ID3Version2Tag_TextInformation ContentGroupDescription {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TIT1");}}
		public ID3Version2Tag_TextInformation SongName {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TIT2");}}
		public ID3Version2Tag_TextInformation SongSubTitle {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TIT3");}}
		public ID3Version2Tag_TextInformation Language {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TLAN");}}
		public ID3Version2Tag_TextInformation OriginalAlbum {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TOAL");}}
		public ID3Version2Tag_TextInformation OriginalFilename {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TOFN");}}
		public ID3Version2Tag_TextInformation OriginalLyricist {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TOLY");}}
		public ID3Version2Tag_TextInformation OriginalArtist {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TOPE");}}
		public ID3Version2Tag_TextInformation OriginalReleaseYear {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TORY");}}
		public ID3Version2Tag_TextInformation FileOwner {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TOWN");}}
		public ID3Version2Tag_TextInformation LeadArtist {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TPE1");}}
		public ID3Version2Tag_TextInformation Accompaniment {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TPE2");}}
		public ID3Version2Tag_TextInformation Conductor {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TPE3");}}
		public ID3Version2Tag_TextInformation ModifiedBy {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TPE4");}}
		public ID3Version2Tag_TextInformation PartOfSet {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TPOS");}}
		public ID3Version2Tag_TextInformation Publisher {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TPUB");}}
		public ID3Version2Tag_TextInformation TrackNumber {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TRCK");}}
		public ID3Version2Tag_TextInformation RecordingDates {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TRDA");}}
		public ID3Version2Tag_TextInformation Year {get {return (ID3Version2Tag_TextInformation)GetTagByName ("TYER");}}

		/// <summary>
		/// The URL link properties follow the same rule and return the first W-frame with their ID
		/// cast to ID3Version2Tag_URLLink.
		/// </summary>
		public ID3Version2Tag_URLLink CommercialInformationLink {get {return (ID3Version2Tag_URLLink)GetTagByName ("WCOM");}}
		public ID3Version2Tag_URLLink CopyrightLink {get {return (ID3Version2Tag_URLLink)GetTagByName ("WCOP");}}
		public ID3Version2Tag_URLLink OfficialAudioFileLink {get {return (ID3Version2Tag_URLLink)GetTagByName ("WOAF");}}
		public ID3Version2Tag_URLLink OfficialArtistLink {get {return (ID3Version2Tag_URLLink)GetTagByName ("WOAR");}}
		public ID3Version2Tag_URLLink OfficialAudioSourceLink {get {return (ID3Version2Tag_URLLink)GetTagByName ("WOAS");}}
		public ID3Version2Tag_URLLink PaymentLink {get {return (ID3Version2Tag_URLLink)GetTagByName ("WPAY");}}
		public ID3Version2Tag_URLLink PublishersOfficialLink {get {return (ID3Version2Tag_URLLink)GetTagByName ("WPUB");}}

		/// <summary>
		/// The lyrics, picture and comment properties return only the first frame of their kind;
		/// use GetTagByName with an index to reach the others.
		/// </summary>
		public ID3Version2Tag_LyricsText LyricsText {get {return (ID3Version2Tag_LyricsText)GetTagByName ("USLT");}}
		public ID3Version2Tag_AttachedPicture AttachedPicture {get {return (ID3Version2Tag_AttachedPicture)GetTagByName ("APIC");}}
		public ID3Version2Tag_Comment Comment {get {return (ID3Version2Tag_Comment)GetTagByName ("COMM");}}

		/// <summary>
		/// Returns raw tags data.
		/// </summary>
		public byte[] Body {get {return tagsBody;}}
	}
}
