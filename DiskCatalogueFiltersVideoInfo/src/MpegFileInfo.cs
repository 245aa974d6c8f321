using System;
using System.IO;
using System.Runtime.Serialization;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Reads and holds stream information of an MPEG file.
	/// </summary>
	[Serializable()]
	internal class MpegFileInfo : ISerializable
	{
		#region Versioning
		private const int ClassVersion = 1;

		/// <summary>
		/// Cosntructor for serializer.
		/// </summary>
		/// <param name="info">A target SerializationInfo.</param>
		/// <param name="context">The source.</param>
		protected MpegFileInfo(SerializationInfo info, StreamingContext context)
		{
			// The version is read and discarded; only version 1 data is ever written.
			info.GetInt32("ClassVersion");

			int len = info.GetInt32("Len");
			byte[] buff = (byte[])info.GetValue("Data", typeof(byte[]));
			bool result = buff != null;
			if (result)
			{
				// Only the first len bytes hold the dump, since Len records the written length.
				MemoryStream memstream = new MemoryStream(buff, 0, len);
				try
				{
					result = streamList.ReadFromDump(memstream);
				}
				finally
				{
					memstream.Close();
				}
			}

			// A missing or unreadable dump leaves an empty stream list rather than partial data.
			if (!result)
				streamList.Clear();
		}

		/// <summary>
		/// Default serializer.
		/// </summary>
		/// <param name="info">A target SerializationInfo.</param>
		/// <param name="context">The source.</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("ClassVersion", ClassVersion);

			MemoryStream memstream = new MemoryStream();
			try
			{
				streamList.Dump(memstream);
				memstream.Flush();
				// Position is the number of bytes written; GetBuffer may be longer, so only that
				// many bytes are copied.
				info.AddValue("Len", memstream.Position);

				byte[] buff = new byte[memstream.Position];
				Array.Copy(memstream.GetBuffer(), 0, buff, 0, buff.Length);
				info.AddValue("Data", buff);
			}
			finally
			{
				memstream.Close();
			}
		}
		#endregion

		/// <summary>
		/// Maximum number of errors per 1 MB of MPEG file.
		/// </summary>
		public const int MaxFailureCountPerMb = 1;

		internal MpegStreamList streamList = new MpegStreamList();
		private string lastError = string.Empty;

		/// <summary>
		/// Will construct a new MpegFileInfo.
		/// </summary>
		public MpegFileInfo() { }

		/// <summary>
		/// Will clear all properties.
		/// </summary>
		public void Clear()
		{
			streamList = new MpegStreamList();
		}

		/// <summary>
		/// Will read all available information from a given MPEG file.
		/// </summary>
		/// <remarks>This member should be the only one accessible for external classes.</remarks>
		/// <param name="fileName">Name & path to the file to read.</param>
		/// <returns>true if successful, false if failed.</returns>
		public bool ReadFromFile(string fileName)
		{
			FilterConfig.Log.enter("MpegFileInfo.ReadFromFile(`{0}')", fileName);
			bool result = false;
			try
			{
				Clear();
				lastError = string.Empty;

				result = File.Exists(fileName);
				if (result) // file exist
				{
					// FileShare.ReadWrite lets files that another process still holds open for
					// writing be catalogued.
					FileStream fstream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					try
					{
						result = ReadFromStream(fstream);
					}
					finally
					{
						fstream.Close();
					}
				}
				else
				{
					lastError = Loc.GetString("messages.FileNotExist");
				}
			}
			finally
			{
				FilterConfig.Log.leave("MpegFileInfo.ReadFromFile() = {0}", result);
			}
			return result;
		}

		/// <summary>
		/// Will read all available information from a given MPEG stream.
		/// </summary>
		/// <param name="stream">A stream from which to retrieve the MPEG data.</param>
		/// <returns>true if successful, false if failed.</returns>
		public bool ReadFromStream(Stream stream)
		{
			FilterConfig.Log.enter("MpegFileInfo.ReadFromStream()");
			long BEGIN_TICKS = DateTime.Now.Ticks;
			bool result = false;
			try
			{
				BitStream bs = new BitStream(stream);
				string logMessage = string.Empty;

				Clear();
				lastError = string.Empty;
				bs.Position = 0;

				// Reset before detection, since the unknown-stream handling below depends on this
				// flag.
				streamList.isRiffCDXA = false;

				// Determine an MPEG file type
				// 1] standard MPEG
				result = bs.next_start_code(4) && bs.Position < bs.Length - 1;
				if (!result)
				{
					bs.Position = 0;
					// 2] RIFF CDXA
					// RIFF header
					byte[] buff = bs.GetBytes(4);
					// Not a start code within the first bytes: the file may be a RIFF CDXA image,
					// checked tag by tag.
					result = System.Text.Encoding.ASCII.GetString(buff).CompareTo("RIFF") == 0;
					if (result)
					{
						uint rifftag_size = 0; // size of the 'rifftag' in bytes
						// RIFF length
						uint file_size = Common.MiscFunc.MakeUInt(bs.GetBytes(4), 0);
						// The RIFF size excludes the 8-byte "RIFF" tag and size field, so a
						// 1000-byte file stores 992.
						result = (long)(file_size + 8u) == bs.Length;
						
						// RIFF type
						if (result)
							result = System.Text.Encoding.ASCII.GetString(bs.GetBytes(4)).CompareTo("CDXA") == 0;

						// 'fmt ' tag
						if (result)
							result = System.Text.Encoding.ASCII.GetString(bs.GetBytes(4)).CompareTo("fmt ") == 0;
						if (result)
						{
							rifftag_size = Common.MiscFunc.MakeUInt(bs.GetBytes(4), 0); // fmt tag size
							// The position is moved one byte short of the tag end; the search loop
							// below must tolerate this offset.
							bs.Position += rifftag_size - 1;
						}

						// 'data' tag
						if (result)
							result = System.Text.Encoding.ASCII.GetString(bs.GetBytes(4)).CompareTo("data") == 0;
						if (result)
						{
							rifftag_size = Common.MiscFunc.MakeUInt(bs.GetBytes(4), 0); // data tag size
						}

						// search for the first MPEG block; quit after 50-th failure
						// (to prevent from hanging when too much packets is corrupted)
						bool break_loop = false;
						// At most 50 sectors are tried, so a damaged image fails quickly instead
						// of scanning the whole file.
						for (int i = 0; i < 50 && result != false && !break_loop; i++)
						{
							FilterConfig.Log.trace("Pos: 0x{0} ({1})", bs.Position.ToString("X8"), i);

							// read variable values
							// declare them here to prevent shared naming problem
							byte[] subheader = null;
							byte[] btime = null;
							byte cddamode = 0;

							// start of the block
							byte[] buff2 = bs.GetBytes(CDXA_Sync.Length);
							// Any sync byte mismatch ends the search with failure.
							for (int index = 0; index < buff2.Length && result != false; index++)
								result = buff2[index] == CDXA_Sync[index];
							
							// read the block "header"
							if (result)
							{
								// minutes, seconds, frames
								btime = bs.GetBytes(3);
								// convert N[BCD] to N[HEX]
								int minutes = (btime[0] & 0xf) + ((btime[0] & 0xf0) >> 4) * 10;
								int seconds = (btime[1] & 0xf) + ((btime[1] & 0xf0) >> 4) * 10;
								int frames = (btime[2] & 0xf) + ((btime[2] & 0xf0) >> 4) * 10;

								// mode
								cddamode = bs.GetByte(8);
								FilterConfig.Log.trace("msf: {0:00}:{1:00}:{2:00}, mode {3}", minutes, seconds, frames, cddamode);

								// additional data tags
								if (cddamode == 0x02)
								{
									subheader = bs.GetBytes(8); // = [0x00 0x00 0x20 0x20][0x00 0x00 0x20 0x20]
									FilterConfig.Log.trace("Subheader: 0x{0}-0x{1}-0x{2}-0x{3}-0x{4}-0x{5}-0x{6}-0x{7}",
										subheader[0].ToString("X2"), subheader[1].ToString("X2"), subheader[2].ToString("X2"), subheader[3].ToString("X2"),
										subheader[4].ToString("X2"), subheader[5].ToString("X2"), subheader[6].ToString("X2"), subheader[7].ToString("X2"));
								}
								
								// skip the rest of the block
								long post_block_pos = bs.Position + (2352 - CDXA_Sync.Length - btime.Length - 1 - (subheader == null ? 0 : subheader.Length) - 1);

								// search for the next signature "header" (next MPEG packet or next block)
								break_loop = bs.next_start_code(4);
								if (!break_loop)
									bs.Position = post_block_pos;
								else
								{
									streamList.isRiffCDXA = true;
									FilterConfig.Log.trace("Packet found at 0x{0}", bs.Position.ToString("X8"));
								}
							}
						}
					}
					else // standard MPEG file
					{
						// Not RIFF either: a wider 1024-byte search for a start code handles files
						// with leading junk.
						result = bs.next_start_code(1024) && bs.Position < bs.Length - 1; // stream won't break the limit
					}
				}
				else // normal MPEG file mode
					FilterConfig.Log.trace("Packet found at 0x{0}", bs.Position.ToString("X8"));

				// MPEG packets
				if (result) // stream won't break the limit
				{
					// parse file until no error occurs, or the end of file is reached
					ulong m_BEGIN_POS = (ulong)(bs.Position - 3);
					bool end_of_stream = false;
					MpegSystemStreams.ProgramStreamPackHeader psph_h = null;
					MpegSystemStreams.ProgramStreamSystemHeader psysh_h = null;
					MpegSystemStreams.ProgramStreamDirectory psd_h = null;
					MpegSystemStreams.ProgramStreamMapPacket psms_h = null;

					// mpeg2 handling
					MpegVideo.VideoPESPacket tmp_videoPacket_h = null; // temporary packet buffer
					System.Collections.Hashtable tmp_videoPackets_h = new System.Collections.Hashtable();
					System.Collections.Hashtable tmp_videoStreams_h = new System.Collections.Hashtable();
					System.Collections.Hashtable tmp_seqext_h = new System.Collections.Hashtable();
					System.Collections.Hashtable tmp_picext_h = new System.Collections.Hashtable();

					// audio handling
					MpegAudio.AudioPESPacket tmp_audioPacket_h = null;
					System.Collections.Hashtable tmp_audioPacketsHt_h = new System.Collections.Hashtable();
					System.Collections.Hashtable tmp_privateStreams_h = new System.Collections.Hashtable();

					// private stream 1 handling (AC3 & DTS)
					MpegSystemStreams.PrivateStream1PESPacket tmp_privateStrPacket_h = new MpegSystemStreams.PrivateStream1PESPacket();
					long cur_packet = 0;
					bool mpeg2_parse_all = true;
					// parse whole file if it is small enough
					bool mpeg2_parse_to_the_end = FilterConfig.Cfg.ParseWholeMpegFile || !(bs.Length > FilterConfig.Cfg.ParseWholeMpegMinSize*1024L*1024L);
					streamList.FileSize = (ulong)bs.Length;
					streamList.IsFullScan = mpeg2_parse_to_the_end;
					// Sampling reads half the threshold from the head and the same amount from the
					// tail; with 20 MB that is 10 MB each.
					long tmp_stream_break_pos = (FilterConfig.Cfg.ParseWholeMpegMinSize*1024L*1024L) >> 1;
					long tmp_stream_break_pos2 = bs.Length - tmp_stream_break_pos;
					bool bytes_parsed_inited = true;
					long parse_time_max = mpeg2_parse_to_the_end ? stream.Length : tmp_stream_break_pos*2;
					// About one tolerated failure per parsed MB plus five; a 10 MB scan allows 15.
					int MAX_FAILURES_ALLOWED = unchecked((int)((parse_time_max)/(1024*1024) + 5)); // allowed number of separate failures

					while (result && !end_of_stream && bs.Position < bs.Length)
					{
						ulong packetStart = (ulong)bs.Position; // save packet pos for the dumping function
						byte streamId = 0;
						ILoadable tmpLoadable = null; // temporary packet pointer
						bool packetDataRead = false;
						streamId = bs.GetByte();

						switch ((MpegStartCodes)streamId)
						{
							case MpegStartCodes.PACK_START_CODE:
								// ProgramStream Pack Start Code
								psph_h = psph_h == null ? new MpegSystemStreams.ProgramStreamPackHeader() : psph_h; // dont' create a new instance many times
								tmpLoadable = psph_h;
								break;

							case MpegStartCodes.SYSTEM_HEADER_START_CODE:
								psysh_h = psysh_h == null ? new MpegSystemStreams.ProgramStreamSystemHeader() : psysh_h;
								tmpLoadable = psysh_h;
								break;

							case MpegStartCodes.PACKET_MIN_START_CODE:
								// Program stream. map packet
								psms_h = psms_h == null ? new MpegSystemStreams.ProgramStreamMapPacket() : psms_h;
								tmpLoadable = psms_h;
								break;

							case MpegStartCodes.PROGRAM_STREAM_DIRECTORY:
								psd_h = psd_h == null ? new MpegSystemStreams.ProgramStreamDirectory() : psd_h;
								tmpLoadable = psd_h;
								break;

							case MpegStartCodes.MPEG_PROGRAM_END_CODE:
								end_of_stream = true;
								FilterConfig.Log.trace("END_OF_STREAM encountered.");
								break;

							case MpegStartCodes.PRIVATE_STREAM_1:
								tmpLoadable = tmp_privateStrPacket_h;
								break;

							default:
								// are we there?
								if (MpegSystemStreams.IsVideoStream(streamId))
								{
									// Video mpeg1, mpeg2
									tmp_videoPacket_h = (MpegVideo.VideoPESPacket)tmp_videoPackets_h[streamId];
									// Packets are kept per stream id; extensions from earlier
									// packets are restored because later packets may omit them.
									tmp_videoPacket_h = tmp_videoPacket_h == null ? new MpegVideo.VideoPESPacket(streamId) : tmp_videoPacket_h;
									tmp_videoPacket_h.sequenceExtension = (MpegVideo.SequenceExtension)tmp_seqext_h[streamId];
									tmp_videoPacket_h.pictureCodingExtension = (MpegVideo.PictureCodingExtension)tmp_picext_h[streamId];
									tmpLoadable = tmp_videoPacket_h;
								}
								else if (MpegSystemStreams.IsAudioStream(streamId))
								{
									tmp_audioPacket_h = (MpegAudio.AudioPESPacket)tmp_audioPacketsHt_h[streamId];
									tmp_audioPacket_h = tmp_audioPacket_h == null ? new MpegAudio.AudioPESPacket(streamId) : tmp_audioPacket_h;
									tmpLoadable = tmp_audioPacket_h;
								}
								else
									// Streams with a stream ID of 0xBC and above carry other (e.g. private) data.
									if (streamId >= 0xBC) // (0xBC - 0xFF), 0xBB - exclusively
									{
										tmpLoadable = new MpegSystemStreams.PESPacket(streamId);
									}
									else
									{
										// video checking (mpeg1) version
										if (mpeg2_parse_all)
											streamList.IsVideoOnlyMpeg = streamId == 0xB3; // video sequence start code
										if (streamList.IsVideoOnlyMpeg)
										{
											// moveback 4 bytes - without headers MPEG file is kinda continuous stream
											bs.Position -= 4;
											// note! we have exactly 1 video stream in this mode
											streamId = 0xE0;
											tmp_videoPacket_h = (MpegVideo.VideoPESPacket)tmp_videoPackets_h[streamId];
											if (tmp_videoPacket_h == null)
												tmp_videoPacket_h = new MpegVideo.VideoPESPacket(streamId);
											else
												tmp_videoPacket_h.ExternalClear(); // we need that to drop previously parsed packets
											tmp_videoPacket_h.sequenceExtension = (MpegVideo.SequenceExtension)tmp_seqext_h[streamId];
											tmp_videoPacket_h.pictureCodingExtension = (MpegVideo.PictureCodingExtension)tmp_picext_h[streamId];
											tmpLoadable = tmp_videoPacket_h;
											// Without PES headers the data has no length field, so
											// ushort.MaxValue is the read limit.
											result = tmp_videoPacket_h.ReadPacketData(bs, ushort.MaxValue);
											if (result)
												packetDataRead = true;
											else
												lastError = tmpLoadable.LastError;
										}
										else
										{
											// unknown streamID!
											FilterConfig.Log.trace("Unknown/invalid stream ID value 0x{0}", streamId.ToString("X2"));

											// handling of RIFF CDXA files, with small binary data at the end of the file;
											// we just know that current packet is data, filler etc. and we are at video or audio stream
											if (streamList.isRiffCDXA)
											{
												int totalStreamsExpected = streamList.ExpectedAudioStreamCount + streamList.ExpectedVideoStreamCount;
												// In a CDXA image, trailing non-MPEG data ends
												// parsing once every expected stream is found; the
												// scan then counts as partial.
												if (totalStreamsExpected > 0
													&& streamList.AudioStreamCount == streamList.ExpectedAudioStreamCount
													&& streamList.VideoStreamCount == streamList.ExpectedVideoStreamCount) // some streams are detected
												{
													tmpLoadable = null;
													end_of_stream = true;
													streamList.BytesParsed = (ulong)bs.Position - m_BEGIN_POS;
													streamList.IsFullScan = false;
												}
												else
												{
													result = false; // skip this packet
												}
											}
											else
											{
												result = false; // skip this packet
											}
										}
									}
								break;
						}

						if (FilterConfig.paranoidalLogging)
						{
							logMessage = string.Format("Pos: 0x{0}, streamId: 0x{1}", packetStart.ToString("X8"), streamId.ToString("X2"));
						}

						if (result && tmpLoadable != null)
						{
							if (!packetDataRead)
								result = tmpLoadable.ReadFromStream(bs);

							// A failed read still records the packet while the failure count stays
							// under the limit.
							if (result || !result && streamList.TotalFailures < MAX_FAILURES_ALLOWED) // check if we an go futher
							{
								if (FilterConfig.paranoidalLogging)
								{
									logMessage += string.Format(", len: 0x{0}, end: 0x{1}", 
										tmpLoadable.PacketLength.ToString("X4"), (packetStart+tmpLoadable.PacketLength).ToString("X8"));
									if (!result)
										FilterConfig.Log.warn("Error reading a packet!");
								}

								if (tmpLoadable is MpegVideo.VideoPESPacket)
								{
									// a switch statement might be no good for video/audio packets, because there can be many streams of the same type;
									// new stream means new PES header though streamID is the same
									int newindex = 0;
									newindex = streamList.Add(tmpLoadable as MpegSystemStreams.PESPacket, !result);
									// The first packet of a new stream goes into the list; a fresh
									// buffer is then stored for that id so the list's packet is
									// never reused.
									if (tmp_videoPackets_h[streamId] == null) // a stream wasn't detected previously, check it!
									{
										tmp_videoStreams_h[streamId] = streamList[newindex];
										tmp_videoPackets_h[streamId] = new MpegVideo.VideoPESPacket(streamId);
									}
									tmp_seqext_h[streamId] = (tmpLoadable as MpegVideo.VideoPESPacket).sequenceExtension;
									tmp_picext_h[streamId] = (tmpLoadable as MpegVideo.VideoPESPacket).pictureCodingExtension;
								}
								else if (tmpLoadable is MpegAudio.AudioPESPacket)
								{
									streamList.Add(tmpLoadable as MpegSystemStreams.PESPacket, !result);
									if (tmp_audioPacketsHt_h[streamId] == null)
										tmp_audioPacketsHt_h[streamId] = new MpegAudio.AudioPESPacket(streamId);
								}
								else if (ReferenceEquals(tmpLoadable, tmp_privateStrPacket_h))
								{
									int newindex = streamList.Add(tmpLoadable as MpegSystemStreams.PESPacket, !result);
									int private_stream_1_data_identifier = (tmpLoadable as MpegSystemStreams.PrivateStream1PESPacket).data_identifier;
									// Private stream 1 is keyed by its data identifier, not its
									// stream id, since AC3 and DTS share one id.
									if (tmp_privateStreams_h[private_stream_1_data_identifier] == null)
									{
										tmp_privateStreams_h[private_stream_1_data_identifier] = streamList[newindex];
										// create a new instance only when the stream is FIRST properly recorded
										tmp_privateStrPacket_h = new MpegSystemStreams.PrivateStream1PESPacket();
									}
								}
								else if (ReferenceEquals(tmpLoadable, psms_h))
								{
									// check if we need to add a new instance
									if (streamList[streamId] == null)
									{
										streamList.Add(psms_h, !result);
										// Clearing the field makes the next map packet use a new
										// instance, since the list now holds this one.
										psms_h = null; // allow 'new' operator to create a new instance
									}
									else // multiple packets might be sent with the same ID
									{
										streamList.Add(psms_h, !result);
									}
								}
								else if (tmpLoadable is MpegSystemStreams.PESPacket)// for a packet common to all streams
								{
									streamList.Add(tmpLoadable as MpegSystemStreams.PESPacket, !result);
								}
								else if (ReferenceEquals(tmpLoadable, psph_h))
								{
									if (streamList.ProgramStreamPackHeader == null)
									{
										streamList.Add(psph_h, !result);
										psph_h = null;
									}
									else
									{
										streamList.Add(psph_h, !result);
									}
								}
								else if (ReferenceEquals(tmpLoadable, psysh_h))
								{
									if (streamList.ProgramStreamSystemHeader == null)
									{
										streamList.Add(psysh_h, !result);
										psysh_h = null;
									}
									else
									{
										streamList.Add(psysh_h, !result);
									}
								}
								else if (ReferenceEquals(tmpLoadable, psd_h))
								{
									if (streamList.ProgramStreamDirectory == null)
									{
										streamList.Add(psd_h, !result);
										psd_h = null;
									}
									else
									{
										streamList.Add(psd_h, !result);
									}
								}

							}
							else
							{
								lastError = tmpLoadable.LastError;
								if (FilterConfig.paranoidalLogging)
									logMessage += ", ERROR";
							}

							if (!result)
							{
								// Under the limit, the error is logged and cleared so parsing goes
								// on at the next start code.
								if (streamList.TotalFailures < MAX_FAILURES_ALLOWED)
								{
									FilterConfig.Log.warn("{0} Packet start: {1}, Pos: {2}", lastError, packetStart, bs.Position);
									lastError = string.Empty;
									result = true;
								}
								else
								{
									FilterConfig.Log.error(tmpLoadable.LastError);
									FilterConfig.Log.error("The number of MPEG stream errors is too high (more than {0}), quitting.", MAX_FAILURES_ALLOWED);
								}
							}
						}
						
						if (FilterConfig.paranoidalLogging)
						{
							FilterConfig.Log.trace("{0}, ({1})", logMessage,
								MpegSystemStreams.IsAudioStream(streamId) ? "AUDIO" :
								MpegSystemStreams.IsVideoStream(streamId) ? "VIDEO" : ((MpegStartCodes)streamId).ToString());
						}

						if ((++cur_packet % 10000) == 0)
						{
							FilterConfig.Log.trace(cur_packet.ToString());
						}

						if (result && !end_of_stream)
						{
							// After the first packet, a video-only file is no longer re-detected.
							mpeg2_parse_all = false;
							// read the head of the file, then jump to its tail
							if (!mpeg2_parse_to_the_end && bs.Position >= tmp_stream_break_pos)
							{
								streamList.BytesParsed = (ulong)bs.Position - m_BEGIN_POS;
								mpeg2_parse_to_the_end = true;
								bytes_parsed_inited = false;
								bs.Position = tmp_stream_break_pos2;
							}
							// find a 0x000001 bit seq.
							bs.next_start_code(0);
							// correct stats - we're at the end of the file
							if (!bytes_parsed_inited)
							{
								// The whole tail from the resync point is counted as parsed ahead
								// of time.
								streamList.BytesParsed += (ulong)(bs.Length - bs.Position);
								bytes_parsed_inited = true;
							}
						}
					}

					// check if the MPEG file is properly read
					if (result)
					{
						// Parsing without any stream found is still a failure, so non-MPEG files
						// fall through to the audio-only attempt.
						result = streamList.StreamCount > 0;
						if (!result && lastError.Length == 0)
							lastError = "Not an MPEG stream.";
					}
					// write all found streams to the log
					if (result)
						streamList.DumpToLog();
				}

				if (!result)
				{
					// Any failure of the container parse retries the file as a bare audio stream.
					result = ReadFromAudioOnlyStream(bs);
				}
				
				FilterConfig.Log.trace("Overall processing took {0} sec.", ((DateTime.Now.Ticks - BEGIN_TICKS) / 1e7));
			}
			catch (Exception exc)
			{
				lastError = exc.Message;
				result = false;
				FilterConfig.Log.error(exc);
			}
			finally
			{
				FilterConfig.Log.leave("MpegFileInfo.ReadFromStream() = {0}, `{1}'", result, lastError);
				if (!result)
					Clear();
			}
			return result;
		}

		/// <summary>
		/// Will read the audio-only stream from the given bit-stream.
		/// </summary>
		/// <param name="bs">An MPEG audio, AC3 or DTS audio stream.</param>
		/// <returns>true if successful, false otherwise.</returns>
		private bool ReadFromAudioOnlyStream(BitStream bs)
		{
			bool result = false;
			try
			{
				string logMessage = string.Empty;
				lastError = string.Empty;
				bs.Position = 0;
				Clear();

				streamList.FileSize = (ulong)bs.Length;
				streamList.IsAudioOnlyMpeg = true;

				// MPEG audio
				bool isMpeg = bs.next_MPA_syncword(4) && bs.Position < bs.Length-1;
				bool isAC3 = false;
				bool isDts = false;
				if (!isMpeg)
				{
					bs.Position = 0;
					isDts = bs.next_DTS_start_code(4) && bs.Position < bs.Length-1;
					if (!isDts)
					{
						// DTS and AC3 sync words are found after the search consumed them, so the
						// position is moved back to the frame start.
						bs.Position = 0; // AC3 may be shifted one more byte towards the file beginning
						isAC3 = bs.next_AC3_start_code(2) && bs.Position < bs.Length-1;
						if (isAC3)
							bs.Position -= 2;
					}
					else
						bs.Position -= 4;
				}
				result = isMpeg || isAC3 || isDts;

				if (result)
				{
					// MPEG audio
					if (isMpeg)
					{
						MpegAudio.AudioPESPacket apkt = new MpegAudio.AudioPESPacket(0xC0);
						// Reading stops after 100 frames; at about 0.02 s per frame that is about
						// 2 s of audio.
						apkt.maxPacketsToRead = 100; // 100 x ~0.02 sec = max 2 sec
						apkt.repositionToTheEndOfPacket = false;
						// Math.Min(bs.Length, 0) is 0 for any non-empty stream, so the limit
						// passed is zero.
						result = apkt.ReadPacketData(bs, (ushort)Math.Min(bs.Length, 0));
						if (result)
						{
							streamList.Add(apkt, false);
							streamList.BytesParsed = (ulong)bs.Position;
							streamList.IsFullScan = bs.Position == bs.Length;
						}
					}
					else // AC3 or DTS
					{
						System.Collections.ArrayList frames = new System.Collections.ArrayList();
						// AC3 audio
						if (isAC3)
						{
							MpegAudio.AC3Frame frame = new MpegAudio.AC3Frame();
							frame.maxPacketsToRead = 20;
							frame.repositionToTheEndOfPacket = false;
							result = frame.ReadFromStream(bs, bs.Length);
							if (result)
							{
								frames.Add(frame);
							}
						}
						// DTS audio
						else
						{
							MpegAudio.DTSFrame frame = new MpegAudio.DTSFrame();
							frame.maxPacketsToRead = 20;
							frame.repositionToTheEndOfPacket = false;
							result = frame.ReadFromStream(bs, bs.Length);
							if (result)
							{
								frames.Add(frame);
							}
						}
						// Success also requires at least one frame.
						if (result &= frames.Count > 0)
						{
							MpegSystemStreams.PrivateStream1PESPacket apkt = new MpegSystemStreams.PrivateStream1PESPacket();
							apkt.dataType = isAC3 ? PrivateStream1StreamTypes.AC3 : PrivateStream1StreamTypes.DTS;
							apkt.audioFrames = frames;
							streamList.Add(apkt, false);
							streamList.BytesParsed = (ulong)bs.Position;
							streamList.IsFullScan = bs.Position == bs.Length;
						}
					}
				}

				// check if the Audio file is properly read
				if (result)
					streamList.DumpToLog();
			}
			catch (Exception exc)
			{
				result = false;
				FilterConfig.Log.error(exc);
			}
			finally
			{
				if (!result)
					Clear();
			}
			return result;
		}

		/// <summary>
		/// Standard sync pattern for CDXA images.
		/// </summary>
		public static readonly byte[] CDXA_Sync = { 0x00, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0x00 };
	}
}
