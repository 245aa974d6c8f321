/*
 * Collects per-stream statistics for one MPEG file while it is parsed. Each PES packet passed to
 * Add either joins the MpegStreamInfo that already holds its stream id (or, for private stream 1,
 * its data identifier) or starts a new video, audio, private or generic info. Pack headers, system
 * headers and directories are not kept per stream: only the first of each kind is stored, next to
 * a count, a failure count and a summed length. File-wide first/last PTS, maximum rate, failure
 * total and the Macrovision flag are updated on every Add. Dump writes all of this as a
 * fixed-order binary record, ReadFromDump reads it back in the same order, and DumpToLog prints a
 * readable summary.
 */
using System;
using System.Collections;
using System.IO;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.VideoInfo {
	/// <summary>
	/// Summary description for MpegStreamList.
	/// </summary>
	public class MpegStreamList {
		/// <summary>
		/// First byte of every Dump record; ReadFromDump reads it and discards it without checking
		/// it.
		/// </summary>
		private const byte ClassVersion = 1;
		//
		// A list of streams grabbed from the file
		//
		private ArrayList streams = new ArrayList();
		/// <summary>
		/// Defaults to true, which keeps UnparcedCorrection at 1 so the scaled count and size
		/// properties equal the raw counters; it is saved and restored by Dump/ReadFromDump, and
		/// Clear leaves it unchanged.
		/// </summary>
		private bool isFullScan = true;
		/// <summary>
		/// Kept mutually exclusive with isAudioOnlyMpeg by the two property setters; ReadFromDump
		/// assigns both fields directly from the dump bytes, bypassing those setters.
		/// </summary>
		private bool isVideoOnlyMpeg = false;
		//
		// Is Audio stream info the only info in the file.
		//
		private bool isAudioOnlyMpeg = false;
		/// <summary>
		/// Set from outside this class; here it is only written to and read from the dump, one
		/// byte.
		/// </summary>
		internal bool isRiffCDXA = false;
		//
		// Variable to keep the number of failures
		//
		internal int totalFailures = 0;
		/// <summary>
		/// Set through FileSize and BytesParsed. UnparsedSize subtracts these as unsigned values,
		/// so it relies on bytesParsed not exceeding fileSize.
		/// </summary>
		private ulong fileSize = 0;
		private ulong bytesParsed = 0;
		//
		// Macrovision protection indicator, true, iff it is on in the stream
		// (at least one packet has its Copyright Extension Copyright flag on)
		//
		internal bool isMacrovisionOn = false;
		//
		// PTSs are additionally stored so to evaluate the duration of the
		// streams
		//
		internal ulong firstPTS = 0xffffffffffffffff;
		/// <summary>
		/// Only ever raised by Add, so after a scan it is the largest PTS seen. firstPTS, by
		/// contrast, keeps the first PTS to arrive, which need not be the smallest.
		/// </summary>
		internal ulong lastPTS = 0;
		/// <summary>
		/// Largest rate_bound among all system headers added, failed ones included; DumpToLog
		/// multiplies it by 400 to print bps.
		/// </summary>
		internal uint maxRate = 0;
		/// <summary>
		///  Program Streams data
		/// </summary>
		//
		// Program Stream Map
		//
		private uint programStreamPackHeaderCount = 0;
		/// <summary>
		/// Each header kind has the same triple of counters: how many were added, how many of those
		/// failed, and the sum of their PacketLength values. These raw values are what Dump stores;
		/// the public properties scale them.
		/// </summary>
		private uint failedProgramStreamPackHeaderCount = 0;
		private ulong programStreamPackHeadersSize = 0;
		/// <summary>
		/// Holds the first pack header ever added, not the latest; null means none has been seen
		/// yet, which is how Add recognises the first one.
		/// </summary>
		private MpegSystemStreams.ProgramStreamPackHeader
			programStreamPackHeader = null;
		//
		// Program Stream System Header
		//
		private uint programStreamSystemHeaderCount = 0;
		private uint failedProgramStreamSystemHeaderCount = 0;
		private ulong programStreamSystemHeadersSize = 0;
		/// <summary>
		/// The first system header added. Later headers do not replace it, but Add raises its
		/// audio_bound and video_bound in place to the maxima seen, so the object passed in first
		/// is modified.
		/// </summary>
		private MpegSystemStreams.ProgramStreamSystemHeader
			programStreamSystemHeader = null;
		//
		// Program Stream Directory
		//
		private uint programStreamDirectoryCount = 0;
		private uint failedProgramStreamDirectoryCount = 0;
		private ulong programStreamDirectoriesSize = 0;
		/// <summary>
		/// The first directory added, or null when none has been seen; later directories only
		/// update the counters.
		/// </summary>
		private MpegSystemStreams.ProgramStreamDirectory
			programStreamDirectory = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public MpegStreamList() {
		}

		/// <summary>
		/// Resets the list
		/// </summary>
		public void Clear() {
			// Resets all collected data and puts firstPTS back to its all-ones sentinel so the
			// next PTS becomes the first one. The flag fields are not touched here; ReadFromDump,
			// which calls this, overwrites them right after.
			streams.Clear();
			totalFailures = 0;
			firstPTS = 0xffffffffffffffff;
			lastPTS = 0;
			maxRate = 0;
			bytesParsed = 0;
			fileSize = 0;
			//
			// Program Stream data
			//
			programStreamPackHeaderCount = 0;
			failedProgramStreamPackHeaderCount = 0;
			programStreamPackHeadersSize = 0;
			programStreamPackHeader = null;
			programStreamSystemHeaderCount = 0;
			failedProgramStreamSystemHeaderCount = 0;
			programStreamSystemHeadersSize = 0;
			programStreamSystemHeader = null;
			programStreamDirectoryCount = 0;
			failedProgramStreamDirectoryCount = 0;
			programStreamDirectoriesSize = 0;
			programStreamDirectory = null;
		}

		/// <summary>
		/// The number of streams found in the file
		/// </summary>
		public int StreamCount {
			get { return streams.Count; }
		}

		/// <summary>
		/// Indicates that the file holds the video streams only.
		/// </summary>
		internal bool IsVideoOnlyMpeg {
			// Setting true clears the audio flag through its property; setting false leaves the
			// other flag as it is. The two setters call each other only with false, which does not
			// recurse again, so the pair cannot loop.
			get { return isVideoOnlyMpeg; }
			set {
				isVideoOnlyMpeg = value;
				if ( value ) {
					IsAudioOnlyMpeg = false;
				}
			}
		}

		internal bool IsAudioOnlyMpeg {
			get { return isAudioOnlyMpeg; }
			set {
				isAudioOnlyMpeg = value;
				if ( value ) {
					IsVideoOnlyMpeg = false;
				}
			}
		}

		/// <summary>
		/// Indexed access to particular stream info
		/// </summary>
		internal MpegStreamInfo this[int index] {
			// An out-of-range index yields null instead of an exception, and Dump and DumpToLog
			// rely on looping only over 0..StreamCount-1.
			get {
				return
					index >= 0 && index < StreamCount ?
						streams[index] as MpegStreamInfo : null;
			}
		}

		/// <summary>
		/// Retrieves the index-th stream info with the given stream id
		/// </summary>
		internal MpegStreamInfo this[MpegStartCodes streamId, int index] {
			// Linear scan that counts only entries whose StreamID matches. With ids A, B, A in the
			// list, this[A,0] is the first entry, this[A,1] the third and this[A,2] null; a
			// negative index never equals the counter, so it also gives null.
			get {
				int i = 0;
				foreach ( MpegStreamInfo streaminfo in streams ) {
					if ( streaminfo.StreamID == (byte)streamId ) {
						if ( i == index ) {
							return streaminfo;
						}
						else {
							i++;
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Accesses the first stream info with the given stream id
		/// </summary>
		internal MpegStreamInfo this[MpegStartCodes streamId] {
			get {
				// For PRIVATE_STREAM_1 this returns the first substream whatever its data
				// identifier, which is why Add looks those packets up with GetPrivateStream1 by
				// identifier instead.
				return this[streamId ,0];
			}
		}

		/// <summary>
		/// Adds a packet to the stream list. If the previous header has
		/// the same type as the given one, then adds the packet to its
		/// reference list.
		/// </summary>
		/// <param name="packet">Parsed packet</param>
		/// <param name="isFailed">True iff the packet was badly parsed</param>
		/// <returns>Index of the added header within the list</returns>
		internal int Add(
			MpegSystemStreams.PESPacket packet,
			bool isFailed ) {
			// A failed packet is still recorded below; the flag only raises the failure total here
			// and is passed on to the stream info.
			if ( isFailed ) {
				totalFailures++;
			}
			// firstPTS is assigned only while it still holds the sentinel, so it keeps the first
			// PTS seen; lastPTS follows the maximum.
			if ( packet.IsPTSPresent ) {
				if ( firstPTS == 0xffffffffffffffff ) {
					firstPTS = packet.PTS;
				}
				if ( packet.PTS > lastPTS ) {
					lastPTS = packet.PTS;
				}
			}
			//
			// Set the Macrovision indicator to true iff
			// the stream packet header contained Extension and
			// Copyright data and the Copyright flag is on
			//
			if ( packet.isMacrovisionOn ) {
				// Sticky: no code in this class sets it back to false, so one flagged packet marks
				// the whole file.
				isMacrovisionOn = true;
			}
			//
			// Locates the appropriate MPEG stream info.
			//
			MpegStreamInfo streaminfo = null;
			// All private stream 1 packets share one stream id and are told apart by
			// data_identifier; the cast assumes every packet with that id is a
			// PrivateStream1PESPacket.
			bool isPrivateStream1 =
				packet.streamId == (byte)MpegStartCodes.PRIVATE_STREAM_1;
			if ( isPrivateStream1 ) {
				streaminfo = GetPrivateStream1(
					(PrivateStream1DataIDs)
						((MpegSystemStreams.PrivateStream1PESPacket)packet).
							data_identifier);
				if ( streaminfo == null ) {
					FilterConfig.Log.trace(
						"Adding a private stream {0}",
						(PrivateStream1DataIDs)
							((MpegSystemStreams.PrivateStream1PESPacket)packet).
								data_identifier);
				}
			}
			else {
				// Any other id joins the first stream info with the same id, so two streams with
				// one id are never separated.
				streaminfo = this[(MpegStartCodes)packet.streamId];
			}
			// No match: the type of the new info is chosen in this order, private stream 1 first,
			// then video, then audio, else generic. The first packet and its failure flag go to
			// the constructor rather than through PacketAdded.
			if ( streaminfo == null ) {
				MpegStreamInfo newstream = null;
				//
				// No stream with the given start code yet:
				// init the appropriate stream info type
				//
				if ( isPrivateStream1 ) {
					newstream =
						new MpegPrivateStream1Info(
							this,
							packet,
							isFailed);
				}
				else if ( packet.IsVideoStream ) {
					newstream =
						new MpegVideoStreamInfo(
							this,
							packet,
							isFailed);
				}
				else if ( packet.IsAudioStream ) {
					newstream =
						new MpegAudioStreamInfo(
							this,
							packet,
							isFailed);
				}
				else {
					newstream =
						new MpegStreamInfo(
							this,
							packet,
							isFailed);
				}
				// ArrayList.Add returns the position of the new entry, which is the index this
				// method reports.
				return
					streams.Add(newstream);
			}
			else {
				// The existing info absorbs the packet; IndexOf then searches the list again to
				// report its position.
				streaminfo.PacketAdded(packet, isFailed);
				return
					streams.IndexOf(streaminfo);
			}
		}

		/// <summary>
		/// Retrieves the number of private stream 1 substreams
		/// </summary>
		public int PrivateStream1Count {
			// Counts on every call by scanning the whole list; nothing is cached.
			get {
				int result = 0;
				foreach ( MpegStreamInfo streaminfo in streams ) {
					if ( streaminfo.IsPrivateStream1 ) {
						result++;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Retrieves the number of audio streams in the file
		/// </summary>
		public int AudioStreamCount {
			get {
				int result = 0;
				foreach ( MpegStreamInfo streaminfo in streams ) {
					if ( streaminfo.IsAudioStream ) {
						result++;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Comes from audio_bound of the stored system header, which Add keeps at the largest value
		/// seen; 0 when no system header was added.
		/// </summary>
		public int ExpectedAudioStreamCount {
			get {
				int result = 0;
				if ( ProgramStreamSystemHeader != null ) {
					result = ProgramStreamSystemHeader.audio_bound;
				}
				return result;
			}
		}

		/// <summary>
		/// Retrieves the number of video streams in the file
		/// </summary>
		public int VideoStreamCount {
			get {
				int result = 0;
				foreach ( MpegStreamInfo streaminfo in streams ) {
					if ( streaminfo.IsVideoStream ) {
						result++;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Retrieves the number of the video streams specified in the
		/// Program Stream System Header
		/// </summary>
		public int ExpectedVideoStreamCount {
			// Same as ExpectedAudioStreamCount but with video_bound; 0 when there is no system
			// header.
			get {
				int result = 0;
				if ( ProgramStreamSystemHeader != null ) {
					result = ProgramStreamSystemHeader.video_bound;
				}
				return result;
			}
		}

		/// <summary>
		/// Retrieves the index-th stream info of a given type from dumped streams
		/// </summary>
		/// <param name="type">Stream info type</param>
		/// <param name="index">Index of the stream among those of the type</param>
		/// <returns></returns>
		internal MpegStreamInfo GetStreamByType(
			Type type,
			int index) {
			// The index is checked against the total stream count, not the count of this type; an
			// index that is in range but larger than the number of matches still ends in null
			// after the scan. Matching is left to each info's IsOfType.
			if ( index >= 0 && index < StreamCount ) {
				int i = 0;
				foreach ( MpegStreamInfo streaminfo in streams ) {
					if ( streaminfo.IsOfType(type) ) {
						if ( i == index ) {
							return streaminfo;
						}
						else {
							i++;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Retrieves the index-th audio stream
		/// </summary>
		/// <param name="index">Index of the audio stream</param>
		/// <returns></returns>
		internal MpegStreamInfo GetAudioStream(int index) {
			// Bounded by AudioStreamCount, so a valid call scans the list twice: once to count and
			// once to find the entry.
			if ( index >= 0 && index < AudioStreamCount ) {
				int i = 0;
				foreach ( MpegStreamInfo streaminfo in streams ) {
					if ( streaminfo.IsAudioStream ) {
						if ( i == index ) {
							return streaminfo;
						}
						else {
							i++;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Retrieves the index-th video stream
		/// </summary>
		/// <param name="index">Index of the video stream</param>
		/// <returns></returns>
		internal MpegStreamInfo GetVideoStream(int index) {
			// Selects video streams by packet type through GetStreamByType rather than by
			// IsVideoStream as VideoStreamCount does.
			return
				GetStreamByType(
					typeof(MpegVideo.VideoPESPacket),
					index);
		}

		/// <summary>
		/// Retrieves the index-th private stream 1 data
		/// </summary>
		/// <param name="index">Index of the private stream 1</param>
		/// <returns></returns>
		internal MpegStreamInfo GetPrivateStream1(int index) {
			// Positional lookup among private stream 1 entries; the overload below instead finds a
			// substream by its data identifier.
			return
				GetStreamByType(
					typeof(MpegSystemStreams.PrivateStream1PESPacket),
					index);
		}

		internal MpegStreamInfo
			GetPrivateStream1(PrivateStream1DataIDs privateStream1DataID) {
			// Matches on the data_identifier of the stored packet. The as-cast relies on entries
			// reporting IsPrivateStream1 being MpegPrivateStream1Info, which Add and ReadFromDump
			// create for that stream id.
			foreach ( MpegStreamInfo streaminfo in streams ) {
				if ( streaminfo.IsPrivateStream1 &&
					(streaminfo as MpegPrivateStream1Info).Packet.data_identifier
						== (byte)privateStream1DataID ) {
					return streaminfo;
				}
			}
			return null;
		}

		/// <summary>
		/// Retrieves the last Program Stream Pack Header
		/// </summary>
		internal MpegSystemStreams.ProgramStreamPackHeader
			ProgramStreamPackHeader {
			get { return programStreamPackHeader; }
		}

		/// <summary>
		/// Adds the packet to the stream
		/// </summary>
		/// <param name="psPackHeader"></param>
		/// <param name="isFailed"></param>
		internal void Add(
			MpegSystemStreams.ProgramStreamPackHeader psPackHeader,
			bool isFailed) {
			// Same pattern for all three header kinds: the first header is stored and its counters
			// are set from scratch; every later header only adds to the counters.
			if ( isFailed ) {
				totalFailures++;
			}
			// The first header initialises the counters instead of adding to them, e.g. a failed
			// first header gives count 1, failed 1 and size equal to its PacketLength.
			if ( ProgramStreamPackHeader == null ) {
				programStreamPackHeader = psPackHeader;
				programStreamPackHeaderCount = 1;
				failedProgramStreamPackHeaderCount = (uint)(isFailed ? 1 : 0);
				programStreamPackHeadersSize = psPackHeader.PacketLength;
			}
			else {
				programStreamPackHeaderCount++;
				if ( isFailed ) {
					failedProgramStreamPackHeaderCount++;
				}
				programStreamPackHeadersSize += psPackHeader.PacketLength;
			}
		}

		/// <summary>
		/// Retrieves the last Program Stream System Header
		/// </summary>
		internal MpegSystemStreams.ProgramStreamSystemHeader
			ProgramStreamSystemHeader {
			get { return programStreamSystemHeader; }
		}

		/// <summary>
		/// Adds the packet to the stream
		/// </summary>
		/// <param name="psSystemHeader"></param>
		/// <param name="isFailed"></param>
		internal void Add(
			MpegSystemStreams.ProgramStreamSystemHeader psSystemHeader,
			bool isFailed) {
			if ( isFailed ) {
				totalFailures++;
			}
			// Updated before the first/later split, so every system header, failed or not, can
			// raise maxRate.
			if ( psSystemHeader.rate_bound > maxRate ) {
				maxRate = psSystemHeader.rate_bound;
			}
			if ( ProgramStreamSystemHeader == null ) {
				programStreamSystemHeader = psSystemHeader;
				programStreamSystemHeaderCount = 1;
				failedProgramStreamSystemHeaderCount = (uint)(isFailed ? 1 : 0);
				programStreamSystemHeadersSize = psSystemHeader.PacketLength;
			}
			else {
				programStreamSystemHeaderCount++;
				if ( isFailed ) {
					failedProgramStreamSystemHeaderCount++;
				}
				programStreamSystemHeadersSize += psSystemHeader.PacketLength;
				// Bounds are merged into the stored first header: if it declared audio_bound 1 and
				// a later one declares 2, the stored value becomes 2 and ExpectedAudioStreamCount
				// reports 2.
				if ( psSystemHeader.audio_bound >
						programStreamSystemHeader.audio_bound ) {
					programStreamSystemHeader.audio_bound =
						psSystemHeader.audio_bound;
				}
				if ( psSystemHeader.video_bound >
						programStreamSystemHeader.video_bound ) {
					programStreamSystemHeader.video_bound =
						psSystemHeader.video_bound;
				}
			}
		}

		/// <summary>
		/// Retrieves the last Program Stream Directory
		/// </summary>
		internal MpegSystemStreams.ProgramStreamDirectory
			ProgramStreamDirectory {
			get { return programStreamDirectory; }
		}

		/// <summary>
		/// Adds the packet to the stream
		/// </summary>
		/// <param name="psDirectory"></param>
		/// <param name="isFailed"></param>
		internal void Add(
			MpegSystemStreams.ProgramStreamDirectory psDirectory,
			bool isFailed) {
			if ( isFailed ) {
				totalFailures++;
			}
			// Keeps only the first directory object; later ones just add their count, failure and
			// PacketLength.
			if ( ProgramStreamDirectory == null ) {
				programStreamDirectory = psDirectory;
				programStreamDirectoryCount = 1;
				failedProgramStreamDirectoryCount = (uint)(isFailed ? 1 : 0);
				programStreamDirectoriesSize = psDirectory.PacketLength;
			}
			else {
				programStreamDirectoryCount++;
				if ( isFailed ) {
					failedProgramStreamDirectoryCount++;
				}
				programStreamDirectoriesSize += psDirectory.PacketLength;
			}
		}

		/// <summary>
		/// Number of parsing failures
		/// </summary>
		public int TotalFailures {
			get { return totalFailures; }
		}

		/// <summary>
		/// Indicates how many bytes hasn't been parsed
		/// </summary>
		public ulong UnparsedSize {
			// Unsigned subtraction of the two counters set by the caller; 0 when the whole file
			// was parsed.
			get { return fileSize - bytesParsed; }
		}

		/// <summary>
		/// Number to multiply the counted size information with
		/// </summary>
		public double UnparcedCorrection {
			// Equals fileSize / bytesParsed for a partial scan. With fileSize 100 MB and
			// bytesParsed 25 MB: 1 + 75/25 = 4. It stays 1 for a full scan, when nothing is left
			// unparsed, or when nothing was parsed, which also avoids dividing by zero.
			get {
				return
					1.0 +
						(isFullScan || UnparsedSize == 0 || bytesParsed == 0 ?
							0.0 : 1.0 * UnparsedSize / bytesParsed);
			}
		}

		/// <summary>
		/// The number of program stream pack headers within a file
		/// </summary>
		public uint ProgramStreamPackHeaderCount {
			// Extrapolates the raw count to the whole file: 3 headers with a correction of 4 give
			// 12. Convert.ToUInt32 rounds the double to the nearest integer and throws if it
			// exceeds the uint range.
			get {
				return
					Convert.ToUInt32(
						programStreamPackHeaderCount * UnparcedCorrection);
			}
		}

		/// <summary>
		/// The number of failed program stream pack headers within a file
		/// </summary>
		public uint FailedProgramStreamPackHeaderCount {
			get {
				return
					Convert.ToUInt32(
						failedProgramStreamPackHeaderCount * UnparcedCorrection);
			}
		}

		/// <summary>
		/// The size of program stream pack headers within a file
		/// </summary>
		public ulong ProgramStreamPackHeadersSize {
			get {
				return
					Convert.ToUInt64(
						programStreamPackHeadersSize * UnparcedCorrection);
			}
		}

		/// <summary>
		/// The number of program stream system headers within a file
		/// </summary>
		public uint ProgramStreamSystemHeaderCount {
			get {
				return
					Convert.ToUInt32(
						programStreamSystemHeaderCount * UnparcedCorrection);
			}
		}

		/// <summary>
		/// The number of failed program stream system headers within a file
		/// </summary>
		public uint FailedProgramStreamSystemHeaderCount {
			get {
				return
					Convert.ToUInt32(
						failedProgramStreamSystemHeaderCount
							* UnparcedCorrection);
			}
		}

		/// <summary>
		/// The size of program stream system headers within a file
		/// </summary>
		public ulong ProgramStreamSystemHeadersSize {
			get {
				return
					Convert.ToUInt64(
						programStreamSystemHeadersSize * UnparcedCorrection);
			}
		}

		/// <summary>
		/// The number of program stream Directories within a file
		/// </summary>
		public uint ProgramStreamDirectoryCount {
			get {
				return
					Convert.ToUInt32(
						programStreamDirectoryCount * UnparcedCorrection);
			}
		}

		/// <summary>
		/// The number of failed program stream Directories within a file
		/// </summary>
		public uint FailedProgramStreamDirectoryCount {
			get {
				return
					Convert.ToUInt32(
						failedProgramStreamDirectoryCount * UnparcedCorrection);
			}
		}

		/// <summary>
		/// The size of program stream Directories within a file
		/// </summary>
		public ulong ProgramStreamDirectoriesSize {
			get {
				return
					Convert.ToUInt64(
						programStreamDirectoriesSize * UnparcedCorrection);
			}
		}

		/// <summary>
		/// Writes all the details from the list to the stream
		/// </summary>
		/// <param name="stream">Stram to write the details to</param>
		public virtual void Dump(Stream stream) {
			// The enter/leave hooks bracket the write in try/finally so the leave hook runs even
			// when a write throws.
			FilterConfig.MpegEnterDump(this, stream);
			try {
				//
				// Class version
				//
				stream.WriteByte(ClassVersion);
				//
				// Flags
				//
				stream.WriteByte((byte)(isFullScan ? 1 : 0));
				// One byte per flag, 1 for true; the order must match the reads in ReadFromDump
				// exactly.
				stream.WriteByte((byte)(isVideoOnlyMpeg ? 1 : 0));
				stream.WriteByte((byte)(isAudioOnlyMpeg ? 1 : 0));
				stream.WriteByte((byte)(isRiffCDXA ? 1 : 0));
				stream.WriteByte((byte)(isMacrovisionOn ? 1 : 0));
				//
				// Total Failures
				//
				byte[] buffer = new byte[8];
				// One 8-byte buffer is reused for every field; uint fields write only its first 4
				// bytes. MakeUInt and MakeULong in ReadFromDump must be the inverses of these
				// converters.
				MiscFunc.UIntToBytes((uint)totalFailures, buffer, 0);
				stream.Write(buffer, 0, 4);
				//
				// Indicators of the stream duration
				//
				MiscFunc.ULongToBytes(firstPTS, buffer, 0);
				// With no streams and no headers the record is 101 bytes: 50 up to and including
				// the stream count, then 17 for each of the three header kinds.
				stream.Write(buffer, 0, 8);
				MiscFunc.ULongToBytes(lastPTS, buffer, 0);
				stream.Write(buffer, 0, 8);
				MiscFunc.UIntToBytes(maxRate, buffer, 0);
				stream.Write(buffer, 0, 4);
				//
				// Parcing info
				//
				MiscFunc.ULongToBytes(bytesParsed, buffer, 0);
				stream.Write(buffer, 0, 8);
				MiscFunc.ULongToBytes(fileSize, buffer, 0);
				stream.Write(buffer, 0, 8);
				//
				// Streams
				//
				MiscFunc.UIntToBytes((uint)StreamCount, buffer, 0);
				stream.Write(buffer, 0, 4);
				// Each stream is preceded by its StreamID byte so ReadFromDump can choose the info
				// type before handing the rest of the bytes to that info.
				for ( int i = 0; i < StreamCount; i++ ) {
					stream.WriteByte(this[i].StreamID);
					this[i].Dump(stream);
				}
				//
				// Program Stream Header data
				//
				MiscFunc.UIntToBytes(programStreamPackHeaderCount, buffer, 0);
				// Raw unscaled counters are stored; the correction is reapplied on read because
				// fileSize, bytesParsed and isFullScan are stored too.
				stream.Write(buffer, 0, 4);
				MiscFunc.UIntToBytes(
					failedProgramStreamPackHeaderCount,
					buffer,
					0);
				stream.Write(buffer, 0, 4);
				MiscFunc.ULongToBytes(programStreamPackHeadersSize, buffer, 0);
				stream.Write(buffer, 0, 8);
				// A presence byte precedes each optional header; the header bytes follow only when
				// it is 1.
				stream.WriteByte(
					(byte)(programStreamPackHeader != null ? 1 : 0));
				if ( programStreamPackHeader != null ) {
					programStreamPackHeader.Dump(stream);
				}
				//
				// Program Stream System Header data
				//
				MiscFunc.UIntToBytes(programStreamSystemHeaderCount, buffer, 0);
				stream.Write(buffer, 0, 4);
				MiscFunc.UIntToBytes(
					failedProgramStreamSystemHeaderCount,
					buffer,
					0);
				stream.Write(buffer, 0, 4);
				MiscFunc.ULongToBytes(
					programStreamSystemHeadersSize,
					buffer,
					0);
				stream.Write(buffer, 0, 8);
				stream.WriteByte(
					(byte)(programStreamSystemHeader != null ? 1 : 0));
				if ( programStreamSystemHeader != null ) {
					programStreamSystemHeader.Dump(stream);
				}
				//
				// Program Stream Directory data
				//
				MiscFunc.UIntToBytes(programStreamDirectoryCount, buffer, 0);
				stream.Write(buffer, 0, 4);
				MiscFunc.UIntToBytes(
					failedProgramStreamDirectoryCount,
					buffer,
					0);
				stream.Write(buffer, 0, 4);
				MiscFunc.ULongToBytes(programStreamDirectoriesSize, buffer, 0);
				stream.Write(buffer, 0, 8);
				stream.WriteByte(
					(byte)(programStreamDirectory != null ? 1 : 0));
				if ( programStreamDirectory != null ) {
					programStreamDirectory.Dump(stream);
				}
			} finally {
				FilterConfig.MpegLeaveDump(this, stream);
			}
		}

		/// <summary>
		/// Reads from the dump stream
		/// </summary>
		/// <param name="stream">Stream to read from</param>
		/// <returns>True iff the parsing was successful</returns>
		public virtual bool ReadFromDump(Stream stream) {
			// Stays false unless every step succeeds. Because Clear runs first and fields are
			// filled in order, a failed read leaves the object holding whatever was read before
			// the failure.
			bool result = false;
			FilterConfig.MpegEnterReadFromDump(this, stream);
			try {
				//
				// Clear it all
				//
				Clear();
				//
				// The least number of bytes of a dump
				//
				result = (stream.Length - stream.Position) >= 80;
				// Reading starts only when at least 80 bytes remain from the current position;
				// every later read still checks the number of bytes it got.
				if ( result ) {
					//
					// Class Version
					//
					stream.ReadByte();
					//
					// Flags
					//
					isFullScan = stream.ReadByte() == 1;
					// Assigned straight to the fields, so the property setters that keep the two
					// only-flags exclusive are not applied. ReadByte returns -1 at end of stream,
					// which compares as false, so these reads cannot detect a short stream.
					isVideoOnlyMpeg = stream.ReadByte() == 1;
					isAudioOnlyMpeg = stream.ReadByte() == 1;
					isRiffCDXA = stream.ReadByte() == 1;
					isMacrovisionOn = stream.ReadByte() == 1;
					//
					// Total Failures
					//
					byte[] buffer = new byte[8];
					bool isDataPresent = false;
					// Each field is read only if the previous read succeeded; one short read turns
					// result false and skips everything after it.
					result = stream.Read(buffer, 0, sizeof(uint)) == sizeof(uint);
					if ( result ) {
						totalFailures =
							(int)MiscFunc.MakeUInt(buffer, 0);
					}
					if ( result ) {
						result =
							stream.Read(buffer, 0, sizeof(ulong)) ==
								sizeof(ulong);
					}
					if ( result ) {
						//
						// Indicators of the stream duration
						//
						firstPTS =
							MiscFunc.MakeULong(buffer, 0);
					}
					if ( result ) {
						result =
							stream.Read(buffer, 0, sizeof(ulong)) ==
								sizeof(ulong);
					}
					if ( result ) {
						lastPTS =
							MiscFunc.MakeULong(buffer, 0);
					}
					if ( result ) {
						result =
							stream.Read(buffer, 0, sizeof(uint)) == sizeof(uint);
					}
					if ( result ) {
						maxRate =
							MiscFunc.MakeUInt(buffer, 0);
					}
					if ( result ) {
						result =
							stream.Read(buffer, 0, sizeof(ulong)) ==
								sizeof(ulong);
					}
					if ( result ) {
						bytesParsed =
							MiscFunc.MakeULong(buffer, 0);
					}
					if ( result ) {
						result =
							stream.Read(buffer, 0, sizeof(ulong)) ==
								sizeof(ulong);
					}
					if ( result ) {
						fileSize =
							MiscFunc.MakeULong(buffer, 0);
					}
					if ( result ) {
						//
						// Streams
						//
						result =
							stream.Read(buffer, 0, sizeof(uint)) == sizeof(uint);
						// A failed count read gives length 0, so the loop below is skipped.
						uint length =
							result ?
								MiscFunc.MakeUInt(buffer, 0): 0;
						// The loop stops at the first stream whose read fails, leaving the earlier
						// streams in the list.
						for ( int index = 0;
								index < length && result !=false;
								index++ ) {
							// The info type is chosen from this id byte in the same order Add
							// uses, but with the static MpegSystemStreams checks because no packet
							// exists; the constructors get a null packet and the rest is left to
							// the info's own ReadFromDump.
							byte streamId = (byte)stream.ReadByte();
							bool isPrivateStream1 =
								streamId == (int)MpegStartCodes.PRIVATE_STREAM_1;
							MpegStreamInfo newstream = null;
							if ( isPrivateStream1 ) {
								newstream =
									new MpegPrivateStream1Info(
										this,
										null,
										false);
							}
							else if ( MpegSystemStreams.IsVideoStream(streamId) ) {
								newstream =
									new MpegVideoStreamInfo(
										this,
										null,
										false);
							}
							else if ( MpegSystemStreams.IsAudioStream(streamId) ) {
								newstream =
									new MpegAudioStreamInfo(
										this,
										null,
										false);
							}
							else {
								newstream =
									new MpegStreamInfo(
										this,
										null,
										false);
							}
							// Only streams read successfully are added, so list order follows dump
							// order.
							if ( result && newstream != null ) {
								result =
									newstream.ReadFromDump(
										stream);
								if ( result ) {
									streams.Add(newstream);
								}
							}
						}
					}
					//
					// Program Stream Pack data
					//
					if ( result ) {
						result =
							stream.Read(buffer, 0, sizeof(uint)) == sizeof(uint);
						if ( result ) {
							programStreamPackHeaderCount =
								MiscFunc.MakeUInt(buffer, 0);
						}
						if ( result ) {
							result =
								stream.Read(buffer, 0, sizeof(uint)) ==
									sizeof(uint);
						}
						if ( result ) {
							failedProgramStreamPackHeaderCount =
								MiscFunc.MakeUInt(buffer, 0);
						}
						if ( result ) {
							result =
								stream.Read(buffer, 0, sizeof(ulong)) ==
									sizeof(ulong);
						}
						if ( result ) {
							programStreamPackHeadersSize =
								MiscFunc.MakeULong(buffer, 0);
						}
						// Presence byte written by Dump; 1 means the header bytes follow.
						if ( result ) {
							isDataPresent =
								stream.ReadByte() == 1;
						}
						if ( result ) {
							// When the byte is not 1 the header stays null as left by Clear, and
							// the property reports no header.
							if ( isDataPresent ) {
								programStreamPackHeader =
									new MpegSystemStreams.ProgramStreamPackHeader();
								result =
									programStreamPackHeader.ReadFromDump(stream);
							}
						}
					}
					//
					// Program Stream System Header data
					//
					if ( result ) {
						result =
							stream.Read(buffer, 0, sizeof(uint)) == sizeof(uint);
						if ( result ) {
							programStreamSystemHeaderCount =
								MiscFunc.MakeUInt(buffer, 0);
						}
						if ( result ) {
							result =
								stream.Read(buffer, 0, sizeof(uint)) ==
									sizeof(uint);
						}
						if ( result ) {
							failedProgramStreamSystemHeaderCount =
								MiscFunc.MakeUInt(buffer, 0);
						}
						if ( result ) {
							result =
								stream.Read(buffer, 0, sizeof(ulong)) ==
									sizeof(ulong);
						}
						if ( result ) {
							programStreamSystemHeadersSize =
								MiscFunc.MakeULong(buffer, 0);
						}
						if ( result ) {
							isDataPresent =
								stream.ReadByte() == 1;
						}
						if ( result ) {
							if ( isDataPresent ) {
								programStreamSystemHeader =
									new MpegSystemStreams.ProgramStreamSystemHeader();
								result =
									programStreamSystemHeader.ReadFromDump(
										stream);
							}
						}
					}
					//
					// Program Stream Directory data
					//
					if ( result ) {
						result =
							stream.Read(buffer, 0, sizeof(uint)) ==
								sizeof(uint);
						if ( result ) {
							programStreamDirectoryCount =
								MiscFunc.MakeUInt(buffer, 0);
						}
						if ( result ) {
							result =
								stream.Read(buffer, 0, sizeof(uint)) ==
									sizeof(uint);
						}
						if ( result ) {
							failedProgramStreamDirectoryCount =
								MiscFunc.MakeUInt(buffer, 0);
						}
						if ( result ) {
							result =
								stream.Read(buffer, 0, sizeof(ulong)) ==
									sizeof(ulong);
						}
						if ( result ) {
							programStreamDirectoriesSize =
								MiscFunc.MakeULong(buffer, 0);
						}
						if ( result ) {
							isDataPresent =
								stream.ReadByte() == 1;
						}
						if ( result ) {
							if ( isDataPresent ) {
								programStreamDirectory =
									new MpegSystemStreams.ProgramStreamDirectory();
								result =
									programStreamDirectory.ReadFromDump(stream);
							}
						}
					}
					// Trailing bytes only produce a warning; the result stays true.
					if ( result && stream.Position != stream.Length ) {
						FilterConfig.Log.warn(
							"stream.Position () != stream.Length ()",
							stream.Position,
							stream.Length);
					}
				}
			} finally {
				// The leave hook gets the final result, and DumpToLog runs even after a failure or
				// exception, logging whatever was restored.
				FilterConfig.MpegLeaveReadFromDump(
					this,
					stream,
					result);
				DumpToLog();
			}
			return result;
		}

		/// <summary>
		/// Indiacates whiether the whole file was scanned
		/// </summary>
		internal bool IsFullScan {
			get { return isFullScan; }
			set { isFullScan = value; }
		}

		/// <summary>
		/// File size
		/// </summary>
		internal ulong FileSize {
			get { return fileSize; }
			set { fileSize = value; }
		}

		/// <summary>
		/// How many bytes have been parsed
		/// </summary>
		internal ulong BytesParsed {
			get { return bytesParsed; }
			set { bytesParsed = value; }
		}

		/// <summary>
		/// Writes a readable summary to the filter log without changing any state: one block per
		/// stream, then the three program stream header kinds, then file-wide PTS span, maximum
		/// rate, failures and scan coverage.
		/// </summary>
		internal void DumpToLog() {
			for ( int i = 0; i < StreamCount; i++ ) {
				MpegStreamInfo streaminfo = this[i];
				// The label starts as the start code name and is replaced by AUDIO or VIDEO;
				// private audio gets its data type appended, and non-audio private streams get
				// sub-type and data identifier.
				string streamtype =
					streaminfo.MpegStartCode.ToString();
				if ( streaminfo.IsAudioStream ) {
					streamtype = "AUDIO";
					if ( streaminfo.IsPrivateStream1 ) {
						streamtype += " - PRIVATE - ";
						streamtype +=
							((MpegPrivateStream1Info)
								streaminfo).Packet.DataType.ToString();
					}
				}
				else if ( streaminfo.IsVideoStream ) {
					streamtype = "VIDEO";
				}
				else if ( streaminfo.IsPrivateStream1 ) {
					streamtype +=
						String.Format(
							" - PRIVATE; sub-type: {0} data_identifier: {1}",
							((MpegPrivateStream1Info)
								streaminfo).Packet.DataType.ToString(),
							((MpegPrivateStream1Info)
								streaminfo).Packet.data_identifier);
				}
				// MinValue marks "no duration known". It is set from PTS values when possible,
				// else from GOP time codes for video, and it gates the bitrate figures below.
				TimeSpan duration = TimeSpan.MinValue;
				FilterConfig.Log.enter(
					"*** Stream {0}: 0x{1} ({2})",
					i,
					streaminfo.StreamID.ToString("X2"),
					streamtype);
				FilterConfig.Log.trace(
					"Packets: {0}",
					streaminfo.PacketCount);
				FilterConfig.Log.trace(
					"Failed Packets: {0}",
					streaminfo.FailedPacketCount);
				// A stream whose packets all failed gets only its packet counts logged.
				if ( streaminfo.AllPacketsFailed ) {
					FilterConfig.Log.trace(
						"All stream packets were invalid, skipping the stream");
				}
				else {
					FilterConfig.Log.trace(
						"Stream Size: {0}",
						streaminfo.PacketsSize);
					// A PTS duration is computed only when the stream saw a PTS and its last value
					// is greater than its first.
					if ( streaminfo.FirstPTS < UInt64.MaxValue &&
							streaminfo.LastPTS > streaminfo.FirstPTS ) {
						FilterConfig.Log.trace(
							"Start: {0} ({1} sec.)",
							streaminfo.FirstPTS,
							1.0 * streaminfo.FirstPTS /
								MpegSystemStreams.PTS_Unit);
						FilterConfig.Log.trace(
							"Finish: {0} ({1} sec.)",
							streaminfo.LastPTS,
							1.0 * streaminfo.LastPTS /
								MpegSystemStreams.PTS_Unit);
						// PTS ticks are turned into milliseconds by dividing by the ratio of the
						// two MpegSystemStreams conversion factors.
						duration =
							TimeSpan.FromMilliseconds(
								1.0 *
									(streaminfo.LastPTS - streaminfo.FirstPTS) /
									(MpegSystemStreams.ClockConversionFactor /
										MpegSystemStreams.PTSConversionFactor));
						FilterConfig.Log.trace(
							"Duration: {0} ({1}:{2}:{3}.{4})",
							streaminfo.LastPTS - streaminfo.FirstPTS,
							duration.Hours,
							duration.Minutes,
							duration.Seconds,
							duration.Milliseconds);
					}
					if ( streaminfo.IsVideoStream &&
							streaminfo.Packet != null ) {
						MpegVideo.VideoPESPacket firstPacket =
							((MpegVideoStreamInfo)streaminfo).Packet;
						MpegVideo.VideoPESPacket lastPacket =
							((MpegVideoStreamInfo)streaminfo).LastPacket;
						if ( firstPacket.gopHeader != null ) {
							FilterConfig.Log.trace(
								"First time_code: {0}:{1}:{2}",
								firstPacket.gopHeader.TimeCodeHours,
								firstPacket.gopHeader.TimeCodeMinutes,
								firstPacket.gopHeader.TimeCodeSeconds);
						}
						if ( lastPacket != null &&
								lastPacket.gopHeader != null ) {
							FilterConfig.Log.trace(
								"Last time_code: {0}:{1}:{2}",
								lastPacket.gopHeader.TimeCodeHours,
								lastPacket.gopHeader.TimeCodeMinutes,
								lastPacket.gopHeader.TimeCodeSeconds);
						}
						if ( firstPacket.gopHeader != null &&
								lastPacket != null &&
								lastPacket.gopHeader != null ) {
							// Built from per-field differences, which may be negative; TimeSpan
							// normalises them. From 0:59:50 to 1:00:10: 1 h, -59 min, -40 s gives
							// 3600 - 3540 - 40 = 20 s.
							TimeSpan timeCodeDuration =
								new TimeSpan(
									lastPacket.gopHeader.TimeCodeHours -
										firstPacket.gopHeader.TimeCodeHours,
									lastPacket.gopHeader.TimeCodeMinutes -
										firstPacket.gopHeader.TimeCodeMinutes,
									lastPacket.gopHeader.TimeCodeSeconds -
										firstPacket.gopHeader.TimeCodeSeconds);
							// The time-code duration is used only when no PTS duration was found.
							if ( duration == TimeSpan.MinValue ) {
								duration = timeCodeDuration;
								FilterConfig.Log.trace(
									"Duration: {0}:{1}:{2}",
									duration.Hours,
									duration.Minutes,
									duration.Seconds);
							}
						}
						FilterConfig.Log.trace(
							"Pictures Length: {0} bytes",
							firstPacket.picturesLength);
						int kbps = 0;
						// Average bitrate = picture bytes * 8 / seconds, computed only for a
						// positive duration. 1,000,000 bytes over 10 s give 800,000 bps, shown as
						// 781 Kbps and 97 KBps after integer division by 1024.
						if ( duration > TimeSpan.Zero ) {
							kbps =
								Convert.ToInt32(
									Math.Round(
										firstPacket.picturesLength *
											8 / duration.TotalSeconds));
							FilterConfig.Log.trace(
								"Avg. Bitrate: {0} bps ({1} Kbps, {2} KBps)",
								kbps,
								kbps / 1024,
								((kbps >> 3) / 1024));
						}
						if ( firstPacket.seqHeader != null ) {
							FilterConfig.Log.trace(
								"Version: {0}",
								firstPacket.conformance);
							FilterConfig.Log.trace(
								"Dimensions: {0}x{1}",
								firstPacket.seqHeader.width,
								firstPacket.seqHeader.height);
							// The aspect name table depends on the stream version; a code beyond
							// the table prints "Unrecognized" instead of indexing past the array.
							string[] aspects =
								firstPacket.conformance ==
										MpegVersion.MPEG1 ?
									MpegVideo.AspectRatioNames1 :
									MpegVideo.AspectRatioNames2;
							string aspectratiostring =
								firstPacket.seqHeader.aspectRatio <
										aspects.Length ?
									aspects[firstPacket.seqHeader.aspectRatio] :
									"Unrecognized";
							FilterConfig.Log.trace(
								"Aspect ratio: {0} ({1})",
								firstPacket.seqHeader.aspectRatio,
								aspectratiostring);
							// Same bounds guard as the aspect ratio: an out-of-range rate code
							// prints "Unknown".
							string pictureRatio =
								firstPacket.seqHeader.pictureRate <
										MpegVideo.PictureRateValues.Length ?
									MpegVideo.
									PictureRateValues[
										firstPacket.seqHeader.pictureRate].
									ToString() :
									"Unknown";
							FilterConfig.Log.trace(
								"Picture ratio: {0}",
								pictureRatio);
							// The sequence header bitrate is multiplied by 400 to get bps, so
							// 15000 gives 6,000,000 bps; the result reuses kbps after the average
							// figure was logged.
							kbps = (int)firstPacket.seqHeader.bitrate * 400;
							FilterConfig.Log.trace(
								"Max Bitrate: {0} bps ({1} Kbps, {2} KBps)",
								kbps,
								kbps / 1024,
								((kbps >> 3) / 1024));
						}
						if ( firstPacket.sequenceDisplayExtension != null ) {
							FilterConfig.Log.trace(
								"Video Format: {0}",
								firstPacket.sequenceDisplayExtension.video_format);
						}
					}
					if ( streaminfo.IsAudioStream &&
							streaminfo.Packet != null ) {
						if ( streaminfo.IsPrivateStream1 ) {
							MpegPrivateStream1Info privateStream1Info =
								(MpegPrivateStream1Info)streaminfo;
							FilterConfig.Log.trace(
								"Data Identifier: {0}",
								(PrivateStream1DataIDs)
									privateStream1Info.Packet.data_identifier);
							FilterConfig.Log.trace(
								"Samples Count: {0}",
								privateStream1Info.SamplesCount);
							FilterConfig.Log.trace(
								"Samples Duration: {0} sec.",
								privateStream1Info.SamplesDuration / 1000.0);
							FilterConfig.Log.trace(
								"Samples Length: {0} bytes ({1} kB)",
								privateStream1Info.SamlesLength,
								privateStream1Info.SamlesLength / 1024);
							int kbps = 0;
							// SamplesDuration is in milliseconds, as the /1000.0 above shows. When
							// it is 0 the stream's PTS or time-code duration is used instead, so
							// bytes * 8 / ms gives Kbps: 448,000 bytes over 8000 ms give 448 Kbps.
							double phoneyDuration =
								privateStream1Info.SamplesDuration;
							if ( phoneyDuration == 0 &&
									duration > TimeSpan.MinValue ) {
								phoneyDuration = duration.TotalMilliseconds;
							}
							if ( privateStream1Info.SamlesLength > 0 &&
									phoneyDuration > 0 ) {
								kbps =
									Convert.ToInt32(
										Math.Round(
											privateStream1Info.SamlesLength *
												8 / phoneyDuration));
								FilterConfig.Log.trace(
									"Avg. Bitrate: {0} Kbps",
									kbps);
							}
							// The AC-3, PCM and DTS blocks are each logged when their sample
							// object is present; optional fields are printed only when their own
							// flag is set.
							if ( privateStream1Info.ac3sample != null ) {
								FilterConfig.Log.trace(
									"Mode: {0}",
									privateStream1Info.ac3sample.acmod);
								FilterConfig.Log.trace(
									"Surround mode: {0}",
									privateStream1Info.ac3sample.dsurmod);
								FilterConfig.Log.trace(
									"Subwoofer channel: {0}",
									privateStream1Info.ac3sample.lfeon);
								if ( privateStream1Info.ac3sample.langcode ) {
									FilterConfig.Log.trace(
										"Language: {0}",
										privateStream1Info.ac3sample.langcod);
								}
								if ( privateStream1Info.ac3sample.langcod2e ) {
									FilterConfig.Log.trace(
										"Language 2: {0}",
										privateStream1Info.ac3sample.langcod2);
								}
								FilterConfig.Log.trace(
									"Room type: {0}",
									privateStream1Info.ac3sample.roomtyp);
								FilterConfig.Log.trace(
									"Room type 2: {0}",
									privateStream1Info.ac3sample.roomtyp2);
								FilterConfig.Log.trace(
									"Dialogue normalization: {0}",
									privateStream1Info.ac3sample.dialnorm);
								FilterConfig.Log.trace(
									"Copyrighted: {0}",
									privateStream1Info.ac3sample.copyrightb);
								FilterConfig.Log.trace(
									"Original: {0}",
									privateStream1Info.ac3sample.origbs);
								FilterConfig.Log.trace(
									"BitRate: {0} Kbps",
									privateStream1Info.ac3sample.BitRate);
								FilterConfig.Log.trace(
									"Type of Service: {0}",
									privateStream1Info.ac3sample.TypeOfService);
								FilterConfig.Log.trace(
									"Sampling Frequency: {0}",
									privateStream1Info.ac3sample.SamplingFrequency);
								FilterConfig.Log.trace(
									"Sample Duration: {0}",
									privateStream1Info.ac3sample.SampleDuration);
								FilterConfig.Log.trace(
									"Alternate syntax: {0}",
									privateStream1Info.ac3sample.IsAlternativeBitStreamSystax);
								if ( privateStream1Info.ac3sample.IsAlternativeBitStreamSystax ) {
									FilterConfig.Log.trace(
										"Dolby Surrond EX mode: {0}",
										privateStream1Info.ac3sample.dsurexmod);
									FilterConfig.Log.trace(
										"Dolby Surrond Headphone mode: {0}",
										privateStream1Info.ac3sample.dheadphonmod);
									FilterConfig.Log.trace(
										"A/D Converter Type: {0}",
										privateStream1Info.ac3sample.adconvtyp);
								}
							}
							if ( privateStream1Info.pcmSample != null ) {
								FilterConfig.Log.trace(
									"BitRate: {0} Kbps",
									privateStream1Info.pcmSample.BitRate);
								FilterConfig.Log.trace(
									"Bits per Sample: {0}",
									privateStream1Info.pcmSample.BitsPerSample);
								FilterConfig.Log.trace(
									"Sampling Frequency: {0}",
									privateStream1Info.pcmSample.SamplingFrequency);
								FilterConfig.Log.trace(
									"Number of Channels: {0}",
									privateStream1Info.pcmSample.NumberOfChannels);
								FilterConfig.Log.trace(
									"Is Dynamic Range Control On: {0}",
									privateStream1Info.pcmSample.IsDynamicRangeControlOn);
								if ( privateStream1Info.pcmSample.IsDynamicRangeControlOn ) {
									FilterConfig.Log.trace(
										"Dynamic Range: {0}",
										privateStream1Info.pcmSample.dynamic_range);
								}
							}
							if ( privateStream1Info.dtsFrame != null ) {
								FilterConfig.Log.trace(
									"BitRate: {0} Kbps",
									privateStream1Info.dtsFrame.BitRate);
								FilterConfig.Log.trace(
									"BitRate Type: {0}",
									privateStream1Info.dtsFrame.BitRateType);
								FilterConfig.Log.trace(
									"Bits per Sample: {0}",
									privateStream1Info.dtsFrame.BitsPerSample);
								FilterConfig.Log.trace(
									"Sampling Frequency: {0}",
									privateStream1Info.dtsFrame.SamplingFrequency);
								FilterConfig.Log.trace(
									"Number of Channels: {0}",
									privateStream1Info.dtsFrame.NumberOfChannels);
								FilterConfig.Log.trace(
									"Channels Configuration: {0}",
									privateStream1Info.dtsFrame.ChannelString);
								FilterConfig.Log.trace(
									"Primary Channels: {0}",
									privateStream1Info.dtsFrame.PrimaryChannelCount);
								FilterConfig.Log.trace(
									"LFE Present: {0}",
									privateStream1Info.dtsFrame.IsLFEPresent);
								if ( privateStream1Info.dtsFrame.IsLFEPresent ) {
									FilterConfig.Log.trace(
										"LFE Mode: {0}",
										privateStream1Info.dtsFrame.LFF);
									FilterConfig.Log.trace(
										"LFE Interpolation Factor: {0}",
										privateStream1Info.dtsFrame.LFEInterpolationFactor);
								}
								FilterConfig.Log.trace(
									"Extension Present: {0}",
									privateStream1Info.dtsFrame.IsExtensionDataPresent);
								if ( privateStream1Info.dtsFrame.IsExtensionDataPresent ) {
									FilterConfig.Log.trace(
										"Extension Type: {0}",
										privateStream1Info.dtsFrame.ExtensionDataType);
								}
							}
						}
						else {
							MpegAudioStreamInfo audioInfo =
								(MpegAudioStreamInfo)streaminfo;
							FilterConfig.Log.trace(
								"Samples Count: {0}",
								audioInfo.SamplesCount);
							FilterConfig.Log.trace(
								"Samples Duration: {0} sec.",
								audioInfo.SamplesDuration / 1000.0);
							FilterConfig.Log.trace(
								"Samples Length: {0} bytes ({1} kB)",
								audioInfo.SamlesLength,
								audioInfo.SamlesLength / 1024);
							int kbps = 0;
							// Unlike the private stream branch there is no fallback duration:
							// without a positive SamplesDuration no average bitrate is computed
							// and kbps stays 0.
							if ( audioInfo.SamplesDuration > 0 ) {
								kbps =
									Convert.ToInt32(
										Math.Round(
											audioInfo.SamlesLength *
												8 / audioInfo.SamplesDuration));
								FilterConfig.Log.trace(
									"Avg. Bitrate: {0} Kbps",
									kbps);
							}
							if ( audioInfo.sample != null ) {
								FilterConfig.Log.trace(
									"Mpeg Layer: {0}",
									audioInfo.sample.layer);
								FilterConfig.Log.trace(
									"Mpeg Version: {0}",
									audioInfo.sample.version);
								FilterConfig.Log.trace(
									"Bitrate: {0} Kbps",
									audioInfo.sample.BitRate);
								// Reported as VBR when both the computed average and the header
								// bitrate are positive and differ; an average of 190 against a
								// header value of 192 gives true, so rounding alone can set it.
								FilterConfig.Log.trace(
									"VBR: {0}",
									kbps > 0 && audioInfo.sample.BitRate > 0 &&
										kbps != audioInfo.sample.BitRate);
								FilterConfig.Log.trace(
									"Sampling Frequency: {0} Hz",
									audioInfo.sample.SamplingFrequency);
								FilterConfig.Log.trace(
									"Mpeg Mode: {0}",
									audioInfo.sample.mode);
								FilterConfig.Log.trace(
									"Is copyrighted: {0}",
									audioInfo.sample.copyright);
								FilterConfig.Log.trace(
									"Original: {0}",
									audioInfo.sample.original);
								FilterConfig.Log.trace(
									"Mpeg Emphasis: {0}",
									audioInfo.sample.emphasis);
							}
						}
					}
				}
				FilterConfig.Log.leave("***");
			}
			//
			// Program Stream Map dump
			//
			if ( ProgramStreamPackHeader != null ) {
				// Shows the raw counters next to the scaled properties; the two match unless a
				// partial scan makes UnparcedCorrection greater than 1.
				FilterConfig.Log.enter("*** Program Stream Map Headers");
				FilterConfig.Log.trace(
					"Packets: {0} (total: {1})",
					programStreamPackHeaderCount,
					ProgramStreamPackHeaderCount);
				FilterConfig.Log.trace(
					"Size: {0} (total: {1})",
					programStreamPackHeadersSize,
					ProgramStreamPackHeadersSize);
				FilterConfig.Log.leave("***");
			}
			//
			// Program Stream System Header dump
			//
			if ( ProgramStreamSystemHeader != null ) {
				FilterConfig.Log.enter("*** Program Stream System Headers");
				FilterConfig.Log.trace(
					"Packets: {0} (total: {1})",
					programStreamSystemHeaderCount,
					ProgramStreamSystemHeaderCount);
				FilterConfig.Log.trace(
					"Size: {0} (total: {1})",
					programStreamSystemHeadersSize,
					ProgramStreamSystemHeadersSize);
				// These are the merged maxima kept in the first system header, not necessarily the
				// values that header declared.
				FilterConfig.Log.trace(
					"Audio streams: {0}",
					ProgramStreamSystemHeader.audio_bound);
				FilterConfig.Log.trace(
					"Video streams: {0}",
					ProgramStreamSystemHeader.video_bound);
				FilterConfig.Log.leave("***");
			}
			//
			// Program Stream Directory dump
			//
			if ( ProgramStreamDirectory != null ) {
				FilterConfig.Log.enter("*** Program Stream Directory");
				FilterConfig.Log.trace(
					"Packets: {0} (total: {1})",
					programStreamDirectoryCount,
					ProgramStreamDirectoryCount);
				FilterConfig.Log.trace(
					"Size: {0} (total: {1})",
					programStreamDirectoriesSize,
					ProgramStreamDirectoriesSize);
				FilterConfig.Log.leave("***");
			}
			// File-wide span, printed only when some packet carried a PTS; computed like the
			// per-stream duration but without requiring lastPTS to exceed firstPTS.
			if ( firstPTS < UInt64.MaxValue ) {
				FilterConfig.Log.trace(
					"Start: {0} ({1} sec.)",
					firstPTS,
					1.0 * firstPTS / MpegSystemStreams.PTS_Unit);
				FilterConfig.Log.trace(
					"Finish: {0} ({1} sec.)",
					lastPTS,
					1.0 * lastPTS / MpegSystemStreams.PTS_Unit);
				TimeSpan duration =
					TimeSpan.FromMilliseconds(
						1.0 *
							(lastPTS - firstPTS) /
							(MpegSystemStreams.ClockConversionFactor /
								MpegSystemStreams.PTSConversionFactor));
				FilterConfig.Log.trace(
					"Duration: {0} ({1}:{2}:{3}.{4})",
					lastPTS - firstPTS,
					duration.Hours,
					duration.Minutes,
					duration.Seconds,
					duration.Milliseconds);
			}
			if ( maxRate > 0 ) {
				// Same 400-bps unit as the sequence header bitrate: a maxRate of 25200 prints
				// 10,080,000 bps.
				int kbps = (int)maxRate * 400;
				FilterConfig.Log.trace(
					"MAX Data Rate: {0} bps ({1} Kbps, {2} KBps)",
					kbps,
					kbps / 1024,
					((kbps >> 3) / 1024));
			}
			if ( TotalFailures > 0 ) {
				FilterConfig.Log.trace(
					"There were {0} wrong packets within the stream",
					TotalFailures);
			}
			FilterConfig.Log.trace(
				"Whole file parsed: {0}",
				isFullScan);
			// The parsed byte count is printed only for a partial scan, the case in which the
			// scaled totals above were extrapolated from it.
			if ( !isFullScan ) {
				FilterConfig.Log.trace(
					"Bytes Parsed: {0}",
					bytesParsed);
			}
		}
	}
}
