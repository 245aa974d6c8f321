/*
 * Models an audio CD's table of contents and CD-Text data as fixed-size byte buffers and turns
 * them into track, album and language information. TOC and CDTEXT each hold a 4-byte header
 * (length, first and last track) plus a flat byte array. Their indexers cut that array into 8-byte
 * TOCTRACK entries or 18-byte CDTextPackData packs, decoding a fresh copy on every read.
 * CDTextParser copies the non-empty packs of a CDTEXT into a list. Each of its properties then
 * rescans that list for one pack type in the active block, joining matching packs into album and
 * per-track strings. PackSizeInfo reads the joined size-information packs by fixed byte offsets to
 * supply language codes and the sequence count.
 */
using System;
using System.Collections;
using System.Text;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	/// <summary>
	/// Common definitions, structures and functions
	/// </summary>
	public class CDTOC {
		/* Defaults for CD-ROM stuff */
		public const int TOCTRACKSize						= 8;
		/// <summary>
		/// MaxCDTracks times TOCTRACKSize fixes the TOC track buffer at 800 bytes, so a TOC always
		/// reserves room for 100 entries, however many tracks the disc holds.
		/// </summary>
		public const int MaxCDTracks						= 100;
		/// <summary>
		/// 36 * 1024 + 1 = 36865 bytes of CD-Text payload follow the 4-byte header; CDTEXT.Size
		/// adds that header to give 36869.
		/// </summary>
		public const int CDTEXTBufferSize					= 36 * 1024 + 1;


		/* GENRE for pack type 0x87 (CDROM_CD_TEXT_PACK_GENRE) */
		public const int CDTEXT_GENRE_UNUSED				= 0x0000;
		public const int CDTEXT_GENRE_UNDEFINED				= 0x0001;
		public const int CDTEXT_GENRE_ADULT_CONTEMP			= 0x0002;
		public const int CDTEXT_GENRE_ALT_ROCK				= 0x0003;
		public const int CDTEXT_GENRE_CHILDRENS				= 0x0004;
		public const int CDTEXT_GENRE_CLASSIC				= 0x0005;
		public const int CDTEXT_GENRE_CHRIST_CONTEMP		= 0x0006;
		public const int CDTEXT_GENRE_COUNTRY				= 0x0007;
		public const int CDTEXT_GENRE_DANCE					= 0x0008;
		public const int CDTEXT_GENRE_EASY_LISTENING		= 0x0009;
		public const int CDTEXT_GENRE_EROTIC				= 0x000a;
		public const int CDTEXT_GENRE_FOLK					= 0x000b;
		public const int CDTEXT_GENRE_GOSPEL				= 0x000c;
		public const int CDTEXT_GENRE_HIPHOP				= 0x000d;
		public const int CDTEXT_GENRE_JAZZ					= 0x000e;
		public const int CDTEXT_GENRE_LATIN					= 0x000f;
		public const int CDTEXT_GENRE_MUSICAL				= 0x0010;
		public const int CDTEXT_GENRE_NEWAGE				= 0x0011;
		public const int CDTEXT_GENRE_OPERA					= 0x0012;
		public const int CDTEXT_GENRE_OPERETTA				= 0x0013;
		public const int CDTEXT_GENRE_POP					= 0x0014;
		public const int CDTEXT_GENRE_RAP					= 0x0015;
		public const int CDTEXT_GENRE_REGGAE				= 0x0016;
		public const int CDTEXT_GENRE_ROCK					= 0x0017;
		public const int CDTEXT_GENRE_RYTHMANDBLUES			= 0x0018;
		public const int CDTEXT_GENRE_SOUNDEFFECTS	        = 0x0019;
		public const int CDTEXT_GENRE_SPOKEN_WORD			= 0x001a;
		public const int CDTEXT_GENRE_WORLD_MUSIC			= 0x001c;
		public const int CDTEXT_GENRE_RESERVED				= 0x001d;
		public const int CDTEXT_GENRE_RIAA					= 0x8000;

		/* Character codes in music indexes */
		public const byte CC_8859_1							= 0;
		public const byte CC_ASCII							= 1;
		public const byte CC_RESERVED_02					= 0x2;
		public const byte CC_KANJI							= 0x80;
		public const byte CC_KOREAN							= 0x81;
		public const byte CC_CHINESE						= 0x82;
		public const byte CC_RESERVED_83					= 0x83;

		/* Language codes in music indexes */
		public const byte CDTEXT_LANG_UNDEFINED				= 0;
		public const byte CDTEXT_LANG_CZECH					= 6;
		public const byte CDTEXT_LANG_DANISH				= 7;
		public const byte CDTEXT_LANG_GERMAN				= 8;
		public const byte CDTEXT_LANG_ENGLISH				= 9;
		public const byte CDTEXT_LANG_SPANISH				= 10;
		public const byte CDTEXT_LANG_FRENCH				= 15;
		public const byte CDTEXT_LANG_ITALIAN				= 21;
		public const byte CDTEXT_LANG_HUNGARIAN				= 27;
		public const byte CDTEXT_LANG_DUTCH					= 29;
		public const byte CDTEXT_LANG_NORWEGIAN				= 30;
		public const byte CDTEXT_LANG_POLISH				= 32;
		public const byte CDTEXT_LANG_PORTUGUESE			= 33;
		public const byte CDTEXT_LANG_SLOVENE				= 38;
		public const byte CDTEXT_LANG_FINNISH				= 39;
		public const byte CDTEXT_LANG_SWEDISH				= 40;
		public const byte CDTEXT_LANG_RUSSIAN				= 86;
		public const byte CDTEXT_LANG_KOREAN				= 101;
		public const byte CDTEXT_LANG_JAPANESE				= 105;
		public const byte CDTEXT_LANG_GREEK					= 112;
		public const byte CDTEXT_LANG_CHINESE				= 117;

		/* Pack types */
		public const byte CDROM_CD_TEXT_PACK_ALBUM_NAME		= 0x80;
		public const byte CDROM_CD_TEXT_PACK_PERFORMER		= 0x81;
		public const byte CDROM_CD_TEXT_PACK_SONGWRITER		= 0x82;
		public const byte CDROM_CD_TEXT_PACK_COMPOSER		= 0x83;
		public const byte CDROM_CD_TEXT_PACK_ARRANGER		= 0x84;
		public const byte CDROM_CD_TEXT_PACK_MESSAGES		= 0x85;
		public const byte CDROM_CD_TEXT_PACK_DISC_ID		= 0x86;
		public const byte CDROM_CD_TEXT_PACK_GENRE			= 0x87;
		public const byte CDROM_CD_TEXT_PACK_TOC_INFO		= 0x88;
		public const byte CDROM_CD_TEXT_PACK_TOC_INFO2		= 0x89;
		public const byte CDROM_CD_TEXT_PACK_UPC_EAN		= 0x8E;
		public const byte CDROM_CD_TEXT_PACK_SIZE_INFO		= 0x8F;

		/// <summary>
		/// Block numbers taken from pack byte 3 are three bits wide, so 0 to 7 are the only blocks
		/// ActiveSequenceIndex accepts, and PackSizeInfo reserves eight last-sequence bytes and
		/// eight language bytes.
		/// </summary>
		public const byte CD_TEXT_MAX_SEQUENCES				= 8;

		/// <summary>
		/// A track of a Table Of Content of an Audio CD
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
		public struct TOCTRACK {
			/// <summary>
			/// Field order matches the 8-byte TOC entry: byte 0 reserved, byte 1 the ADR/control
			/// flags, byte 2 the track number, byte 3 reserved, then four address bytes read and
			/// written by the constructors and ToByteArray.
			/// </summary>
			byte								rsvd;
			byte								ADR;
			byte								trackNumber;
			byte								rsvd2;

			byte[]								addr;

			/// <summary>
			/// Unpacks tmsf from the least significant byte up: bits 0-7 are the track number, then
			/// minutes, seconds and frames go to addr[1..3], and addr[0] stays zero. For example
			/// 0x05020301 gives track 1 at 3 minutes, 2 seconds, frame 5.
			/// </summary>
			internal TOCTRACK(byte ADR, uint tmsf) {
				this.ADR		= ADR;
				trackNumber		= (byte)(tmsf & 0xFF);
				addr			= new byte[4];

				addr[1] = (byte)((tmsf >> 8) & 0xFF);
				addr[2] = (byte)((tmsf >> 16) & 0xFF);
				addr[3] = (byte)((tmsf >> 24) & 0xFF);

				rsvd = rsvd2 = 0;
			}

			/// <summary>
			/// Reads one entry starting at offset; the buffer must hold at least 8 bytes from
			/// offset, otherwise indexing or Array.Copy throws.
			/// </summary>
			internal TOCTRACK(byte[] buffer, int offset) {
				rsvd		= buffer[offset];
				ADR			= buffer[offset + 1];
				trackNumber	= buffer[offset + 2];
				rsvd2		= buffer[offset + 3];
				addr		= new byte[4];

				System.Array.Copy(buffer, offset + 4, addr, 0, addr.Length);
			}

			/// <summary>
			/// Writes the same 8-byte layout back; when addr is null, as in a default-constructed
			/// struct, the four address bytes in buffer are left unchanged.
			/// </summary>
			internal void ToByteArray(byte[] buffer, int offset) {
				buffer[offset]		= rsvd;
				buffer[offset + 1]	= ADR;
				buffer[offset + 2]	= trackNumber;
				buffer[offset + 3]	= rsvd2;

				if (addr != null) {
					System.Array.Copy(addr, 0, buffer, offset + 4, addr.Length);
				}
			}

			/// <summary>
			/// Clear struct's content.
			/// </summary>
			public void Clear() {
				// Allocating addr here lets a default struct be cleared and later serialized with
				// four zero address bytes.
				rsvd = ADR = trackNumber = rsvd2 = 0;

				if (null == addr) addr = new byte[4];
				System.Array.Clear(addr, 0, addr.Length);
			}

			// bits of ADR property
			public bool					IsPreEmphasised			{ get { return ((ADR & 0x01) != 0); } }
			/// <summary>
			/// IsDigitalCopyProhibited and IsAudioTrack are true when their bit is clear, unlike
			/// the other two flags, which are true when their bit is set.
			/// </summary>
			public bool					IsDigitalCopyProhibited	{ get { return ((ADR & 0x02) == 0); } }
			public bool					IsAudioTrack			{ get { return ((ADR & 0x04) == 0); } }
			public bool					IsFourChannelAudio		{ get { return ((ADR & 0x08) != 0); } }
			public byte					TrackNumber				{ get { return trackNumber; } }

			/// <summary>
			/// addr[0] is never exposed; the three time fields come from addr[1..3], and a struct
			/// whose addr was never allocated reports zeros.
			/// </summary>
			public byte					Minutes					{ get { return ((addr != null) ? addr[1] : (byte)0); } }
			public byte					Seconds					{ get { return ((addr != null) ? addr[2] : (byte)0); } }
			public byte					Frames					{ get { return ((addr != null) ? addr[3] : (byte)0); } }
		}

		/// <summary>
		/// Raw TOC reply: a 2-byte length, the first and last track numbers, then up to 100 packed
		/// 8-byte entries. Entries exist only as bytes in tracks, so the indexer returns a decoded
		/// copy; changing that copy has no effect until it is assigned back through the indexer
		/// setter.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
		public struct TOC {
			public ushort						tocLen;
		
			public byte							firstTrack;
			public byte							lastTrack;


			/// <summary>
			/// The MarshalAs size lets the struct marshal to a fixed 800-byte block, which is Size
			/// minus the 4 header bytes.
			/// </summary>
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=TOCTRACKSize*MaxCDTracks, ArraySubType=System.Runtime.InteropServices.UnmanagedType.U1)]
			public byte[]						tracks;

			/// <summary>
			/// Clear struct's content.
			/// </summary>
			public void Clear() {
				// Only the header is reset. An already allocated tracks array keeps its bytes,
				// because CreateTracksArray allocates only when tracks is null.
				tocLen = 0;
				firstTrack = lastTrack = 0;
				CreateTracksArray();
			}

			/// <summary>
			/// Gets size of the structure
			/// </summary>
			public static int					Size						{ get { return 4 + (MaxCDTracks * (TOCTRACKSize)); } }

			private int GetTrackOffset(int trackIndex) {
				return trackIndex * TOCTRACKSize;
			}

			private void CreateTracksArray() {
				if (tracks == null) {
					tracks = new byte[MaxCDTracks * TOCTRACKSize]; 
					System.Array.Clear(tracks, 0, tracks.Length);
				}
			}

			/// <summary>
			/// Gets count of audio tracks in this TOC.
			/// </summary>
			public int AudioTrackCount {
				// Counts entries 0 to TrackCount-1 whose IsAudioTrack flag holds; entries are
				// indexed from zero whatever value firstTrack has.
				get {
					int count = 0;
					for (int trackIndex = 0; trackIndex < TrackCount; trackIndex++) {
						if (this[trackIndex].IsAudioTrack) count++;
					}
					return count;
				}
			}

			/// <summary>
			/// Identifies if there are mixed audio/data tracks.
			/// </summary>
			public bool IsMixedModeCD { 
				// A disc counts as mixed when at least one of its TrackCount entries is not an
				// audio track.
				get { return TrackCount > AudioTrackCount; }
			}

			/// <summary>
			/// Identifies if there are audio tracks.
			/// </summary>
			public bool HasAudioTracks { 
				get { return AudioTrackCount > 0; }
			}

			/// <summary>
			/// Gets count of tracks in this TOC.
			/// </summary>
			public int TrackCount { 
				// For example, firstTrack 1 and lastTrack 12 give 12. A lastTrack of 0 means an
				// empty TOC and gives 0 whatever firstTrack holds.
				get { return ((lastTrack > 0) ? lastTrack - firstTrack + 1 : 0); }
			}

			/// <summary>
			/// Indexer for Track property.
			/// </summary>
			public TOCTRACK this[int trackIndex] {
				get {
					// An index outside 0 to 99, or an unallocated buffer, yields a cleared
					// TOCTRACK rather than throwing.
					if (((0 <= trackIndex) && (trackIndex < MaxCDTracks)) && (tracks != null)) return new TOCTRACK(tracks, GetTrackOffset(trackIndex));
					TOCTRACK emptyTrack = new TOCTRACK();
					emptyTrack.Clear();
					return emptyTrack;
				}
				// The setter allocates the buffer first, so assignment works on a default struct;
				// an out-of-range index is silently ignored.
				set { CreateTracksArray(); if ((0 <= trackIndex) && (trackIndex < MaxCDTracks)) value.ToByteArray(tracks, GetTrackOffset(trackIndex)); }
			}

			/// <summary>
			/// Accepts short input: each header field is filled only if its bytes are present, and
			/// at most 800 track bytes are copied. Longer input is truncated, and buffer bytes past
			/// the copied length keep their prior contents.
			/// </summary>
			internal void FromByteArray(byte[] b) {
				Clear();

				if (b.Length > 1) tocLen = MiscFunc.MakeUShort(b, 0);
				if (b.Length > 2) firstTrack = b[2];
				if (b.Length > 3) lastTrack = b[3];
				if (b.Length > 4) System.Array.Copy(b, 4, tracks, 0, Math.Min(b.Length - 4, tracks.Length));
			}

			internal byte[] ToByteArray() {
				// The output holds the header plus TrackCount + 1 entries, one entry beyond the
				// last counted track; with 12 tracks that is 4 + 13 * 8 = 108 bytes.
				byte[] b = new byte[4 + (TrackCount + 1) * TOCTRACKSize];

				DiskCatalogue.Common.MiscFunc.UShortToBytes(tocLen, b, 0);
				b[2] = firstTrack;
				b[3] = lastTrack;
				Array.Copy(tracks, 0, b, 4, (TrackCount + 1) * TOCTRACKSize);

				return b;
			}
		};

		/// <summary>
		/// This is the structure returned by READ TOC CDText command.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
		public struct CDTEXT {
			/// <summary>
			/// Uses the same 4-byte header layout as TOC, but data holds raw 18-byte CD-Text packs,
			/// and tocLen is the byte count that ToByteArray copies out of data.
			/// </summary>
			internal ushort						tocLen;
		
			internal byte						firstTrack;
			internal byte						lastTrack;

			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=CDTEXTBufferSize, 
				 ArraySubType=System.Runtime.InteropServices.UnmanagedType.U1)]
			internal byte[]						data;

			/// <summary>
			/// Clear struct's content.
			/// </summary>
			public void Clear() {
				// As with TOC, an existing data buffer is not zeroed; only a missing one is
				// allocated.
				tocLen = 0;
				firstTrack = lastTrack = 0;
				CreateTracksArray();
			}

			/// <summary>
			/// Gets size of the structure
			/// </summary>
			public static int					Size						{ get { return 4 + CDTEXTBufferSize; } }

			private void CreateTracksArray() {
				if (data == null) {
					data = new byte[CDTEXTBufferSize]; 
					System.Array.Clear(data, 0, data.Length);
				}
			}

			/// <summary>
			/// Copies whichever header fields are present and at most 36865 payload bytes; tocLen
			/// is taken from the input, not from the number of bytes copied.
			/// </summary>
			public void FromByteArray(byte[] b) {
				Clear();

				if (b.Length > 1) tocLen = MiscFunc.MakeUShort(b, 0);
				if (b.Length > 2) firstTrack = b[2];
				if (b.Length > 3) lastTrack = b[3];
				if (b.Length > 4) System.Array.Copy(b, 4, data, 0, Math.Min(b.Length - 4, data.Length));
			}

			public byte[] ToByteArray() {
				// The result is sized by tocLen alone: a tocLen of 0 gives just the 4 header
				// bytes, and tocLen must not exceed the length of data for the copy to succeed.
				byte[] b = new byte[4 + tocLen];
  
				DiskCatalogue.Common.MiscFunc.UShortToBytes(tocLen, b, 0);
				b[2] = firstTrack;
				b[3] = lastTrack;
				Array.Copy(data, 0, b, 4, tocLen);

				return b;
			}

			public ushort TocLen { 
				get { return tocLen; }
			}

			/// <summary>
			/// Packs are stored back to back with no gap, so pack n starts at n * 18 bytes; pack 3
			/// begins at offset 54.
			/// </summary>
			private int GetPackDataOffset(int index) {
				return index * CDTextPackData.Size;
			}

			/// <summary>
			/// Returns null both near the buffer end and at the first pack whose type byte is 0,
			/// which CDTextParser.CreateLists uses as its end marker. Only offsets below
			/// data.Length - 18 are read, so with 36865 bytes the last usable index is 2047.
			/// </summary>
			internal CDTextPackData	this[int index] {
				get {
					int offs = GetPackDataOffset(index);
					if (offs >= 0 && offs < data.Length - CDTextPackData.Size) {
						CDTextPackData pd = new CDTextPackData(data, offs);
						if (pd.PackType != 0x00) return pd;
					}
					return null;
				}
			}
		}

		/// <summary>
		/// Turns one CDTEXT into strings. CreateLists, or the CDText setter, must run before the
		/// other members; before that, or after Clear, every lookup sees no packs and PackSizeInfo
		/// is null.
		/// </summary>
		public class CDTextParser {
			/// <summary>
			/// Holds CDTextPackData copies in disc order; every lookup scans this list, not the
			/// CDTEXT buffer.
			/// </summary>
			ArrayList	packs = new ArrayList();
			/// <summary>
			/// Built by CreateLists from the size-info packs of the block that is active at that
			/// moment; changing ActiveSequenceIndex afterwards does not rebuild it.
			/// </summary>
			PackSizeInfo packSizeInfo = null;

			public void Clear() {
				packs.Clear();
				packSizeInfo = null;
			}

			public CDTEXT CDText {
				set { CreateLists(value); }
			}

			/// <summary>
			/// Creates the list of all CD-Text packs.<br></br>
			/// This list is used on all processing in this class.
			/// </summary>
			/// <param name="cdText">CD-Text data</param>
			public void CreateLists(CDTEXT cdText) {
				// Packs are appended to whatever the list already holds, so Clear must be called
				// before parsing another disc, or the old packs stay in the list. The walk ends at
				// the first zero-type pack or at the end of the buffer.
				int i = 0;
				CDTextPackData pd = cdText[i];
				while (pd != null) {
					packs.Add(pd);
					pd = cdText[++i];
				}

				/* parse header */
				bool bUnicode;
				// A PackSizeInfo is created here even when no size-info pack matched and the body
				// is null; in that case its getters return their defaults.
				packSizeInfo = new PackSizeInfo(GetPackData(CDROM_CD_TEXT_PACK_SIZE_INFO, out bUnicode));
			}

			internal CDTextPackData	this[int index] {
				get {
					return (index >= 0 && index < packs.Count) ? (CDTextPackData) packs[index] : null;
				}
			}

			/// <summary>
			/// Joins the 12 payload bytes (offsets 4 to 15) of each pack of this type in the active
			/// block, in list order, growing the result by 12 per match, so three matching packs
			/// give 36 bytes. isUnicode reports the flag of the last matched pack, and null means
			/// no pack matched.
			/// </summary>
			private byte[] GetPackData(byte packType, out bool isUnicode) {
				isUnicode = false;
				byte[] ret = null;

				int i = 0;
				CDTextPackData pd = this[i];
				while (pd != null) {
					if (pd.PackType == packType && pd.BlockNumber == ActiveSequenceIndex) {
						int offs = (ret == null) ? 0 : ret.Length;
						int siz = offs + 12;
						byte[] tmp = new byte[siz];
						if (ret != null) Array.Copy(ret, 0, tmp, 0, offs);
						Array.Copy(pd.data, 4, tmp, offs, siz - offs);
						ret = tmp;
						isUnicode = pd.IsUnicode;
					}
					pd = this[++i];
				}

				return ret;
			}

			/// <summary>
			/// Decodes each matching pack's 12 bytes separately and concatenates the results, so
			/// strings that span packs rejoin. It then drops trailing NULs and splits on NUL,
			/// giving one string per entry; "Album\0Song1\0" followed by "Song2\0" gives Album,
			/// Song1, Song2. containsAlbumEntry becomes true if any matching pack carries track
			/// number 0, meaning the first string belongs to the album.
			/// </summary>
			private string[] GetTrackDataList(byte packType, out bool containsAlbumEntry) {
				StringBuilder sb = new StringBuilder();

				containsAlbumEntry = false;
				int i = 0;
				CDTextPackData pd = this[i];
				while (pd != null) {
					if (pd.PackType == packType && pd.BlockNumber == ActiveSequenceIndex) {
						if (pd.TrackNumber == 0) containsAlbumEntry = true;
						sb.Append(pd.Text);
					}
					pd = this[++i];                                                        
				}

				string s = sb.ToString();
				// No matching text yields an empty array rather than null, so callers always get a
				// non-null result.
				string[] ret = (s.Length > 0) ? s.TrimEnd('\0').Split('\0') : new string[0];
				// An entry of one or two tab characters is replaced by the previous entry. The
				// loop runs forward, so repeated tabs chain back to the last real value, and index
				// 0 is left as is.
				for(i = 1; i < ret.Length; i++) {
					if (ret[i] == "\x09" || ret[i] == "\x09\x09") ret[i] = ret[i - 1];
				}

				return ret;
			}

			/// <summary>
			/// Returns the first decoded string only when an album entry (track 0) is present;
			/// otherwise it returns String.Empty, even if track strings exist.
			/// </summary>
			private string GetValueForAlbum(byte packType) {
				string ret = String.Empty;
				bool bContainsAlbumEntry = false;
				string[] vals = GetTrackDataList(packType, out bContainsAlbumEntry);
				if (vals != null && vals.Length > 0) {
					if (bContainsAlbumEntry) {
						ret = vals[0];
					}
				}
				return ret;
			}

			/// <summary>
			/// Strips the leading album string when one exists, so index 0 of the result is the
			/// first track's entry; without an album entry every string is returned as a track
			/// entry.
			/// </summary>
			private string[] GetValueForTracks(byte packType) {
				bool bContainsAlbumEntry = false;
				string[] vals = GetTrackDataList(packType, out bContainsAlbumEntry);
				if (vals != null) {
					if (bContainsAlbumEntry && vals.Length > 0) {
						string[] tmp = new string[vals.Length - 1];
						System.Array.Copy(vals, 1, tmp, 0, tmp.Length);
						vals = tmp;
					}
				}
				return vals;
			}

			byte						activeSequenceIndex = 0;
			public byte					ActiveSequenceIndex {
				get { return activeSequenceIndex; }
				// Values of 8 or more are ignored and the current block is kept; the lower-bound
				// test always holds for a byte.
				set { activeSequenceIndex = (0 <= value && value < CD_TEXT_MAX_SEQUENCES) ? value : activeSequenceIndex; }
			}

			/// <summary>
			/// Each property call rescans every pack; the album and track variants of a pack type
			/// come from the same list, split by the album entry.
			/// </summary>
			public string				AlbumName				{ get { return GetValueForAlbum(CDROM_CD_TEXT_PACK_ALBUM_NAME); } }
			public string[]				TrackNames				{ get { return GetValueForTracks(CDROM_CD_TEXT_PACK_ALBUM_NAME); } }

			public string				AlbumPerformer			{ get { return GetValueForAlbum(CDROM_CD_TEXT_PACK_PERFORMER); } }
			public string[]				TrackPerformers			{ get { return GetValueForTracks(CDROM_CD_TEXT_PACK_PERFORMER); } }

			public string				AlbumSongwriter			{ get { return GetValueForAlbum(CDROM_CD_TEXT_PACK_SONGWRITER); } }
			public string[]				TrackSongwriters		{ get { return GetValueForTracks(CDROM_CD_TEXT_PACK_SONGWRITER); } }

			public string				AlbumComposer			{ get { return GetValueForAlbum(CDROM_CD_TEXT_PACK_COMPOSER); } }
			public string[]				TrackComposers			{ get { return GetValueForTracks(CDROM_CD_TEXT_PACK_COMPOSER); } }

			public string				AlbumArranger			{ get { return GetValueForAlbum(CDROM_CD_TEXT_PACK_ARRANGER); } }
			public string[]				TrackArrangers			{ get { return GetValueForTracks(CDROM_CD_TEXT_PACK_ARRANGER); } }

			public string				AlbumMessages			{ get { return GetValueForAlbum(CDROM_CD_TEXT_PACK_MESSAGES); } }
			public string[]				TrackMessages			{ get { return GetValueForTracks(CDROM_CD_TEXT_PACK_MESSAGES); } }

			/// <summary>
			/// The UPC/EAN pack supplies both the album-level code and the per-track strings
			/// exposed as TrackISRCs.
			/// </summary>
			public string				AlbumEAN				{ get { return GetValueForAlbum(CDROM_CD_TEXT_PACK_UPC_EAN); } }
			public string[]				TrackISRCs				{ get { return GetValueForTracks(CDROM_CD_TEXT_PACK_UPC_EAN); } }

			/// <summary>
			/// Calls the seven track getters once each, which means seven scans of the pack list,
			/// then pads every column to the longest list. With 10 names and 9 performers the
			/// result has 10 entries, and the tenth performer is String.Empty.
			/// </summary>
			public CDTextTrackInfo[] TrackInfos { 
				get {
					ArrayList ali = new ArrayList();

					string[] TrackNames = this.TrackNames;
					string[] TrackPerformers = this.TrackPerformers;
					string[] TrackSongwriters = this.TrackSongwriters;
					string[] TrackComposers = this.TrackComposers;
					string[] TrackArrangers = this.TrackArrangers;
					string[] TrackMessages = this.TrackMessages;
					string[] TrackISRCs = this.TrackISRCs;

					int siz = Math.Max(TrackNames != null ? TrackNames.Length : 0, 
						Math.Max(TrackPerformers != null ? TrackPerformers.Length : 0, 
						Math.Max(TrackSongwriters != null ? TrackSongwriters.Length : 0, 
						Math.Max(TrackComposers != null ? TrackComposers.Length : 0, 
						Math.Max(TrackArrangers != null ? TrackArrangers.Length : 0, 
						Math.Max(TrackMessages != null ? TrackMessages.Length : 0, 
						TrackISRCs != null ? TrackISRCs.Length : 0))))));

					for(int i = 0; i < siz; i++) {
						string trackName = (TrackNames != null && TrackNames.Length > i) ? TrackNames[i] : String.Empty;
						string trackPerformer = (TrackPerformers != null && TrackPerformers.Length > i) ? TrackPerformers[i] : String.Empty;
						string trackSongwriter = (TrackSongwriters != null && TrackSongwriters.Length > i) ? TrackSongwriters[i] : String.Empty;
						string trackComposer = (TrackComposers != null && TrackComposers.Length > i) ? TrackComposers[i] : String.Empty;
						string trackArranger = (TrackArrangers != null && TrackArrangers.Length > i) ? TrackArrangers[i] : String.Empty;
						string trackMessage = (TrackMessages != null && TrackMessages.Length > i) ? TrackMessages[i] : String.Empty;
						string trackISRC = (TrackISRCs != null && TrackISRCs.Length > i) ? TrackISRCs[i] : String.Empty;
						ali.Add(new CDTextTrackInfo(trackName, trackPerformer, trackSongwriter, trackComposer, trackArranger, trackMessage, trackISRC)); 
					}
					return (CDTextTrackInfo[]) ali.ToArray(typeof(CDTextTrackInfo));
				}
			}

			/// <summary>
			/// DiskID is the album-level string of the disc-ID pack and is empty when that pack has
			/// no track-0 entry.
			/// </summary>
			public string				DiskID					{ get { return GetValueForAlbum(CDROM_CD_TEXT_PACK_DISC_ID); } }

			/// <summary>
			/// Reads the joined genre payload: byte 1 is taken as the genre code, byte 0 is not
			/// read, and bytes from index 2 onward are decoded as free text. Non-empty text, after
			/// trailing NULs are trimmed, is returned instead of the name for the code.
			/// </summary>
			public string				Genre {
				get {
					bool isUnicode;
					byte[] vals = GetPackData(CDROM_CD_TEXT_PACK_GENRE, out isUnicode);
					if (vals != null && vals.Length > 1) {
						int val = vals[1];
						string additionalInfo = String.Empty;
						if (vals.Length > 2) {
							additionalInfo = isUnicode ? System.Text.Encoding.Unicode.GetString(vals, 2, vals.Length - 2) : System.Text.Encoding.Default.GetString(vals, 2, vals.Length - 2);
							additionalInfo = additionalInfo.TrimEnd('\0'); 
						}

						if (additionalInfo.Length == 0) {
							switch (val) {
								case CDTEXT_GENRE_UNUSED: return "Not used";
								case CDTEXT_GENRE_UNDEFINED: return "Not defined";
								case CDTEXT_GENRE_ADULT_CONTEMP: return "Adult Contemporary";
								case CDTEXT_GENRE_ALT_ROCK: return "Alternative Rock";
								case CDTEXT_GENRE_CHILDRENS: return "Childrens Music";
								case CDTEXT_GENRE_CLASSIC: return "Classical";
								case CDTEXT_GENRE_CHRIST_CONTEMP: return "Contemporary Christian";
								case CDTEXT_GENRE_COUNTRY: return "Country";
								case CDTEXT_GENRE_DANCE: return "Dance";
								case CDTEXT_GENRE_EASY_LISTENING: return "Easy Listening";
								case CDTEXT_GENRE_EROTIC: return "Erotic";
								case CDTEXT_GENRE_FOLK: return "Folk";
								case CDTEXT_GENRE_GOSPEL: return "Gospel";
								case CDTEXT_GENRE_HIPHOP: return "Hip Hop";
								case CDTEXT_GENRE_JAZZ: return "Jazz";
								case CDTEXT_GENRE_LATIN: return "Latin";
								case CDTEXT_GENRE_MUSICAL: return "Musical";
								case CDTEXT_GENRE_NEWAGE: return "New Age";
								case CDTEXT_GENRE_OPERA: return "Opera";
								case CDTEXT_GENRE_OPERETTA: return "Operetta";
								case CDTEXT_GENRE_POP: return "Pop Music";
								case CDTEXT_GENRE_RAP: return "Rap";
								case CDTEXT_GENRE_REGGAE: return "Reggae";
								case CDTEXT_GENRE_ROCK: return "Rock Music";
								case CDTEXT_GENRE_RYTHMANDBLUES: return "Rhythm & Blues";
								case CDTEXT_GENRE_SOUNDEFFECTS: return "Sound Effects";
								case CDTEXT_GENRE_SPOKEN_WORD: return "Spoken Word";
								case CDTEXT_GENRE_WORLD_MUSIC: return "World Music";
								case CDTEXT_GENRE_RESERVED: return "Reserved";
								case CDTEXT_GENRE_RIAA: return "Registration by RIAA";
								// Codes without a name come back in parentheses; for example 0x1b
								// is returned as "(27)".
								default: return String.Format("({0})", val);
							}
						} else {
							return additionalInfo;
						}
					} 

					// Fewer than two joined bytes, or no genre pack in the active block, gives an
					// empty string.
					return String.Empty;
				}
			}

			/// <summary>
			/// Information about number of packages belonging to the entire album
			/// </summary>
			public PackSizeInfo PackSizeInfo {
				get { return packSizeInfo; }
			}

			/// <summary>
			/// 0xFF serves as the value for no information. It comes back when PackSizeInfo is
			/// missing, when the index is outside 0 to 7, or when the body is too short, and it
			/// maps to an empty string.
			/// </summary>
			public string GetLanguage(int sequenceIndex) {
				byte val = (this.PackSizeInfo != null) ? this.PackSizeInfo.GetLanguageCode(sequenceIndex) : (byte) 0xFF;
				switch (val) {
					case CDTEXT_LANG_UNDEFINED: return "Undefined";
					case CDTEXT_LANG_CZECH: return "Czech";
					case CDTEXT_LANG_DANISH: return "Danish";
					case CDTEXT_LANG_GERMAN: return "German";
					case CDTEXT_LANG_ENGLISH: return "English";
					case CDTEXT_LANG_SPANISH: return "Spanish";
					case CDTEXT_LANG_FRENCH: return "French";
					case CDTEXT_LANG_ITALIAN: return "Italian";
					case CDTEXT_LANG_HUNGARIAN: return "Hungarian";
					case CDTEXT_LANG_DUTCH: return "Dutch";
					case CDTEXT_LANG_NORWEGIAN: return "Norwegian";
					case CDTEXT_LANG_POLISH: return "Polish";
					case CDTEXT_LANG_PORTUGUESE: return "Portuguese";
					case CDTEXT_LANG_SLOVENE: return "Slovene";
					case CDTEXT_LANG_FINNISH: return "Finnish";
					case CDTEXT_LANG_SWEDISH: return "Swedish";
					case CDTEXT_LANG_RUSSIAN: return "Russian";
					case CDTEXT_LANG_KOREAN: return "Korean";
					case CDTEXT_LANG_JAPANESE: return "Japanese";
					case CDTEXT_LANG_GREEK: return "Greek";
					case CDTEXT_LANG_CHINESE: return "Chinese";
					case 0xFF: return String.Empty;
					// Any other code is shown as a number; for example 44 becomes "Unknown (44)".
					default: return String.Format("Unknown ({0})", this.PackSizeInfo.GetLanguageCode(sequenceIndex));
				}
			}

			/// <summary>
			/// Counts leading blocks whose last-sequence byte is nonzero and stops at the first
			/// zero, so bytes 3, 3, 0 at offsets 20 to 22 give 2. Returns 0 before CreateLists has
			/// run.
			/// </summary>
			public int SequencesCount {
				get {
					if (this.PackSizeInfo == null) return 0;

					for (int sequenceIndex = 0; sequenceIndex < CD_TEXT_MAX_SEQUENCES; sequenceIndex++) {
						byte last = PackSizeInfo.GetLastSequenceNumber(sequenceIndex);
						if (last == 0) return sequenceIndex;
					}

					return CD_TEXT_MAX_SEQUENCES;
				}
			}
		}

		/// <summary>
		/// An immutable record of one track's CD-Text strings, filled by CDTextParser.TrackInfos,
		/// which passes String.Empty for missing values.
		/// </summary>
		public class CDTextTrackInfo {
			private string trackName = String.Empty;
			private string performer = String.Empty;
			private string songwriter = String.Empty;
			private string composer = String.Empty;
			private string arranger = String.Empty;
			private string message = String.Empty;
			private string isrc = String.Empty;

			public CDTextTrackInfo(string trackName, string performer, string songwriter, string composer, string arranger, string message, string isrc) {
				this.trackName = trackName;
				this.performer = performer;
				this.songwriter = songwriter;
				this.composer = composer;
				this.arranger = arranger;
				this.message = message;
				this.isrc = isrc;
			}

			public string TrackName { get { return this.trackName; } }
			public string Performer { get { return this.performer; } }
			public string Songwriter { get { return this.songwriter; } }
			public string Composer { get { return this.composer; } }
			public string Arranger { get { return this.arranger; } }
			public string Message { get { return this.message; } }
			public string ISRC { get { return this.isrc; } }
		}

		/// <summary>
		/// Owns an 18-byte copy of one pack: byte 0 is the pack type, byte 1 the track number and
		/// extension flag, byte 2 the sequence number, byte 3 the character position, block number
		/// and Unicode flag, bytes 4 to 15 the text and bytes 16 and 17 the CRC.
		/// </summary>
		internal class CDTextPackData {
			internal byte[] data;

			internal CDTextPackData(byte[] b, int startIndex) {
				data = new byte[Size];
				// When fewer than 18 bytes remain after startIndex, only those are copied and the
				// rest of data stays zero.
				System.Array.Copy(b, startIndex, data, 0, Math.Min(b.Length - startIndex, data.Length));
			}

			public static int Size			{ get { return 18; } }
			public byte PackType			{ get { return data[0]; } }
			/// <summary>
			/// The low seven bits give the track number, with 0 marking the album entry; bit 7 is
			/// the extension flag read by IsExtensionFlagSet.
			/// </summary>
			public byte TrackNumber			{ get { return (byte) (data[1] & 0x7F); } }
			public bool IsExtensionFlagSet	{ get { return (data[1] & 0x80) != 0; } }
			public byte SequenceNumber		{ get { return data[2]; } }
			public byte CharacterPosition	{ get { return (byte) (data[3] & 0x0F); } }
			/// <summary>
			/// Byte 3 packs three fields: bits 0-3 hold the character position, bits 4-6 the block
			/// number and bit 7 the double-byte flag, so 0x95 gives position 5, block 1, Unicode.
			/// </summary>
			public byte BlockNumber			{ get { return (byte) ((uint) (data[3] >> 4) & 0x7); } }
			public bool IsUnicode			{ get { return (data[3] >> 7) != 0; } }
			public static int TextOffset	{ get { return 4; } }
			/// <summary>
			/// Always decodes exactly 12 bytes: as little-endian UTF-16 when IsUnicode is set,
			/// otherwise with the system default code page. Embedded NULs are kept so that callers
			/// can split on them.
			/// </summary>
			public string Text				{ get { string ret = (IsUnicode) ? System.Text.Encoding.Unicode.GetString(data, TextOffset, 12) : System.Text.Encoding.Default.GetString(data, TextOffset, 12); return ret;} }
			public ushort CRC				{ get { return MiscFunc.MakeUShort(this.data, 16); } }
		}

		public class PackSizeInfo {
			byte[] body = null;

			/// <summary>
			/// Keeps its own copy, so later changes to the passed array do not show here; a null
			/// body leaves every getter on its default.
			/// </summary>
			internal PackSizeInfo(byte[] body) {
				if (body != null) {
					this.body = new byte[body.Length];
					Array.Copy(body, 0, this.body, 0, body.Length);
				}
			}

			private byte SafeGetByte(int index, byte defValue) {
				// Turns any out-of-range index or null-body read into defValue, which is why none
				// of the getters in this class throws.
				return (body != null && index >= 0 && index < body.Length) ? body[index] : defValue;
			}

			/// <summary>
			/// Character Code (0: 8859-1, 1: ASCII, 2-127: Reserved, 128: Music Shift-JIS Kanji, 129: KSC 5701-1993, 130: GB 2312-80)
			/// </summary>
			public byte CharCode			{ get { return SafeGetByte(0, 0); } }

			/// <summary>
			/// First track number used on the disk!
			/// </summary>
			public byte FirstTrack			{ get { return SafeGetByte(1, 0); } }

			/// <summary>
			/// Last track number used on the disk!
			/// </summary>
			public byte LastTrack			{ get { return SafeGetByte(2, 0); } }
 
			/// <summary>
			/// Count of Tracks
			/// </summary>
			public byte TrackCount			{ get { return (LastTrack >= FirstTrack && LastTrack > 0) ? (byte) (LastTrack - FirstTrack + 1) : (byte) 0; } }

			/// <summary>
			/// Copyright Flag for each Sequence
			/// </summary>
			public byte CopyrightFlags		{ get { return SafeGetByte(3, 0); } }

			/// <summary>
			/// Pack types 0x80 to 0x8F map to offsets 4 to 19, so the genre type 0x87 reads offset
			/// 11; any other value returns 0.
			/// </summary>
			public byte GetPackCount(int packType) {
				return ((packType >= CDROM_CD_TEXT_PACK_ALBUM_NAME && packType <= CDROM_CD_TEXT_PACK_SIZE_INFO))  ? SafeGetByte(4 + packType - CDROM_CD_TEXT_PACK_ALBUM_NAME, 0) : (byte) 0;
			}

			public byte GetLastSequenceNumber(int sequenceIndex) {
				return ((sequenceIndex >= 0 && sequenceIndex < CD_TEXT_MAX_SEQUENCES))  ? SafeGetByte(20 + sequenceIndex, 0) : (byte) 0;
			}

			/// <summary>
			/// 0xFF rather than 0 is the default here, because 0 is a real code that GetLanguage
			/// maps to "Undefined".
			/// </summary>
			public byte GetLanguageCode(int sequenceIndex) {
				return ((sequenceIndex >= 0 && sequenceIndex < CD_TEXT_MAX_SEQUENCES))  ? SafeGetByte(28 + sequenceIndex, (byte) 0xFF) : (byte) 0xFF;
			}

			/// <summary>
			/// Gives the same count as CDTextParser.SequencesCount, but computed on this instance
			/// directly; a body without sequence bytes gives 0.
			/// </summary>
			public int SequencesCount {
				get { 
					for (int sequenceIndex = 0; sequenceIndex < CD_TEXT_MAX_SEQUENCES; sequenceIndex++) {
						byte last = GetLastSequenceNumber(sequenceIndex);
						if (last == 0) return sequenceIndex;
					}

					return CD_TEXT_MAX_SEQUENCES;
				}
			}
		}
	}
}
