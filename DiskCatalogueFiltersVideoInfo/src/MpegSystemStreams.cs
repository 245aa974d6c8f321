/*
 * Reads the parts of an MPEG program stream from a BitStream: PES packets, pack headers, system
 * headers, stream maps, directories and private stream 1 packets. It can also save each parsed
 * object to a binary dump and load it back. The nested classes share one pattern. ReadFromStream
 * clears the fields, reads bits field by field while checking marker bits and remaining length,
 * and on failure stores a message in lastError and clears again. Dump writes a version byte and
 * then the fields, which ReadFromDump reads back in the same order. PESPacket picks MPEG-1 or
 * MPEG-2 header parsing from its flag bits, then passes the payload to the virtual ReadPacketData,
 * which PrivateStream1PESPacket overrides.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using DiskCatalogue.Common;

using MpegAudio = DiskCatalogue.Filters.VideoInfo.MpegAudio;

namespace DiskCatalogue.Filters.VideoInfo
{
    /// <summary>
    /// Holds only the stream-ID helpers, the clock constants and the nested parser types. The
    /// private constructor below keeps callers from creating instances of the outer class itself.
    /// </summary>
    internal class MpegSystemStreams
    {
        #region Public constants

        /// <summary>
        /// Ticks per second of the clock that PTS and DTS values count in. A PTS of 180000, for
        /// example, is 2 seconds.
        /// </summary>
        public const int PTS_Unit = 90000;                              // Hz
        public const int SCR_PCR_ESCR_Unit = 27000;                     // Hz
        /// <summary>
        /// PTS ticks per second over milliseconds per second: dividing ticks by their ratio (90)
        /// gives milliseconds.
        /// </summary>
        public const double ClockConversionFactor = PTS_Unit;
        public const double PTSConversionFactor = 1000;

        #endregion

        #region Constructors

        /// <summary>
        /// No instances are needed: every member of the outer class is static, a constant or a
        /// nested type.
        /// </summary>
        private MpegSystemStreams()
        {
        }
        #endregion

        #region Public static methods

        /// <summary>
        /// Is <c>streamId</c> an MPEG audio stream's ID?
        /// </summary>
        public static bool IsAudioStream(byte streamId)
        {
            // Masking with 0xE0 keeps the top three bits, so any ID from 0xC0 to 0xDF matches.
            // Example: 0xC5 & 0xE0 = 0xC0, which is audio; 0xE3 & 0xE0 = 0xE0, which is not.
            return (streamId & 0xE0) == 0xC0;
        }
        /// <summary>
        /// Is <c>streamId</c> an MPEG video stream's ID?
        /// </summary>
        public static bool IsVideoStream(byte streamId)
        {
            // Masking with 0xF0 keeps the top four bits, so IDs 0xE0 to 0xEF match. Example: 0xE1
            // & 0xF0 = 0xE0, which is video; 0xC1 & 0xF0 = 0xC0, which is not.
            return (streamId & 0xF0) == 0xE0;
        }

        #endregion

        #region Public PESPacket class - used to manage PES packets in the stream

        /// <summary>
        /// Holds one PES packet's header fields. The stream ID given at construction decides how
        /// ReadFromStream treats the packet: some types are stepped over by their length, others
        /// have an MPEG-1 or MPEG-2 header parsed. Most fields are internal, so other parsers in
        /// the assembly read them directly.
        /// </summary>
        internal class PESPacket : ILoadable
        {
            /// <summary>
            /// Written as the first byte of every dump of this class. ReadFromDump reads past it
            /// without comparing it, so a layout change must be made in Dump and ReadFromDump
            /// together.
            /// </summary>
            private const byte ClassVersion = 1;

            /// <summary>
            /// streamId is fixed here. ReadFromStream starts by reading the 16-bit length field, so
            /// the BitStream must already be positioned after the start code and stream ID when it
            /// is called.
            /// </summary>
            internal PESPacket(byte streamId)
            {
                this.streamId = streamId;
            }

            #region Properties

            /// <summary>
            /// Returns <c>true</c> if the stream ID is for an audio stream.
            /// </summary>
            public virtual bool IsAudioStream
            {
                // Virtual so that PrivateStream1PESPacket can decide audio from its payload type
                // instead of from the stream ID bits.
                get { return MpegSystemStreams.IsAudioStream(streamId); }
            }
            /// <summary>
            /// Returns <c>true</c> if the stream ID is for a video stream.
            /// </summary>
            public virtual bool IsVideoStream
            {
                get { return MpegSystemStreams.IsVideoStream(streamId); }
            }

            /// <summary>
            /// Returns an explanation for the last failed operation. Returns <c>String.Empty</c> if the last call succedeed.
            /// </summary>
            public string LastError
            {
                get { return lastError; }
            }
            #endregion

            #region Protected methods

            /// <summary>
            /// Resets every parsed field to its default so that a failed or repeated parse leaves
            /// no stale values. streamId and lastError are not touched. Subclasses override it and
            /// call this base first, and the virtual dispatch means the override also runs when
            /// base methods call Clear.
            /// </summary>
            protected virtual void Clear()
            {
                PES_packet_length = 0;
                conformance = MpegVersion.MPEG1;
                packetFlags1 = packetFlags2 = 0;
                PES_header_data_length = 0;
                PTS = DTS = ESCR_base = 0;
                ESCR_extension = 0;
                ES_rate = 0;
                trick_mode_control = 0;
                trick_field_id = trick_intra_slice_refresh = trick_frequency_truncation = trick_field_rep_cntrl = 0;
                additional_copy_info = 0;
                previous_PES_packet_CRC = 0;
                PES_private_data_flag = pack_header_field_flag = program_packet_sequence_counter_flag = P_STD_buffer_flag = PES_extension_field_flag = 0;
                pack_field_length = 0;
                program_packet_sequence_counter = original_stuff_length = 0;
                P_STD_buffer_scale = 0;
                P_STD_buffer_size = 0;
                PES_extension_field_length = 0;
                STD_buffer_scale = 0;
                STD_buffer_size = 0;
                ver1PtsPresent = ver1DtsPresent = false;
                isMacrovisionOn = false;
            }

            #endregion
            #region Public methods

            /// <summary>
            /// Writes a fixed 64-byte block: version, stream ID, length (2 bytes), conformance, the
            /// two flag bytes, header data length, PTS, DTS and ESCR base (8 bytes each), ESCR
            /// extension (2), ES rate (4), five trick-mode bytes, copy info, CRC (2), the extension
            /// flags and lengths, the buffer fields and three boolean bytes. Subclasses write their
            /// own block after this one.
            /// </summary>
            public virtual void Dump(Stream stream)
            {
                // The Enter and Leave calls bracket the dump. The Leave call sits in finally, so
                // it runs even when a write throws.
                FilterConfig.MpegEnterDump(this, stream);
                try
                {
                    stream.WriteByte(ClassVersion);

                    stream.WriteByte(streamId);

                    // One 8-byte scratch buffer is reused for every multi-byte field. Each Write
                    // sends only the first 2, 4 or 8 bytes that MiscFunc filled for that field's
                    // width.
                    byte[] buf = new byte[8];

                    MiscFunc.UShortToBytes(PES_packet_length, buf, 0);
                    stream.Write(buf, 0, 2);
                    stream.WriteByte((byte) conformance);
                    stream.WriteByte(packetFlags1);
                    stream.WriteByte(packetFlags2);
                    stream.WriteByte(PES_header_data_length);
                    {
                        MiscFunc.ULongToBytes(PTS, buf, 0);
                        stream.Write(buf, 0, 8);
                    }
                    {
                        MiscFunc.ULongToBytes(DTS, buf, 0);
                        stream.Write(buf, 0, 8);
                    }
                    {
                        MiscFunc.ULongToBytes(ESCR_base, buf, 0);
                        stream.Write(buf, 0, 8);
                    }
                    {
                        MiscFunc.UShortToBytes(ESCR_extension, buf, 0);
                        stream.Write(buf, 0, 2);
                    }
                    {
                        MiscFunc.UIntToBytes(ES_rate, buf, 0);
                        stream.Write(buf, 0, 4);
                    }
                    stream.WriteByte((byte) trick_mode_control);
                    stream.WriteByte(trick_field_id);
                    stream.WriteByte(trick_intra_slice_refresh);
                    stream.WriteByte(trick_frequency_truncation);
                    stream.WriteByte(trick_field_rep_cntrl);
                    stream.WriteByte(additional_copy_info);
                    {
                        MiscFunc.UShortToBytes(previous_PES_packet_CRC, buf, 0);
                        stream.Write(buf, 0, 2);
                    }

                    stream.WriteByte(PES_private_data_flag);
                    stream.WriteByte(pack_header_field_flag);
                    stream.WriteByte(program_packet_sequence_counter_flag);
                    stream.WriteByte(P_STD_buffer_flag);
                    stream.WriteByte(PES_extension_field_flag);
                    stream.WriteByte(pack_field_length);
                    stream.WriteByte(program_packet_sequence_counter);
                    stream.WriteByte(original_stuff_length);
                    stream.WriteByte(P_STD_buffer_scale);
                    {
                        MiscFunc.UShortToBytes(P_STD_buffer_size, buf, 0);
                        stream.Write(buf, 0, 2);
                    }
                    stream.WriteByte(PES_extension_field_length);
                    stream.WriteByte(STD_buffer_scale);
                    {
                        MiscFunc.UShortToBytes(STD_buffer_size, buf, 0);
                        stream.Write(buf, 0, 2);
                    }
                    // Booleans are stored as 0x01 or 0x00, which ReadFromDump turns back into true
                    // only for 0x01.
                    stream.WriteByte(ver1PtsPresent ? (byte)0x01 : (byte)0x00);
                    stream.WriteByte(ver1DtsPresent ? (byte)0x01 : (byte)0x00);
                    stream.WriteByte(isMacrovisionOn ? (byte)0x01 : (byte)0x00);
                }
                finally
                {
                    FilterConfig.MpegLeaveDump(this, stream);
                }
            }

            /// <summary>
            /// Loads the object from a stream created by <c>Dump(Stream stream)</c>.
            /// </summary>
            /// <param name="stream">A stream</param>
            /// <returns>Returns <c>true</c>if the object was successfully loaded from the stream.
            /// Returns <c>false</c> if the object does not support the InitFromStream mehtod OR an error occured while reading the stream.</returns>
            public virtual bool ReadFromDump(Stream stream)
            {
                // Loads the fields in the order Dump wrote them. Subclass overrides call this
                // first and then read their own block from where it leaves the stream.
                bool retValue = false;

                // The matching Leave call in finally also receives the result, whether loading
                // succeeded or failed.
                FilterConfig.MpegEnterReadFromDump(this, stream);

                try
                {
                    // Clear is virtual, so when a subclass's ReadFromDump calls this base method,
                    // the subclass's own fields are reset here as well, before anything is loaded.
                    Clear();

                    // Loading starts only if at least 60 bytes remain after the current position.
                    // Clear has already run, so a refusal leaves the object at its defaults.
                    retValue = stream.Length - stream.Position >= 60;
                    if( retValue )
                    {
                        stream.ReadByte();  // Skip ClassVersion

                        streamId = (byte) stream.ReadByte();

                        byte[] buf = new byte[8];

                        retValue = stream.Read(buf, 0, 2) == 2;
                        PES_packet_length = MiscFunc.MakeUShort(buf, 0);
                        // The conformance byte is cast straight back to MpegVersion, the same enum
                        // Dump took it from.
                        conformance = (MpegVersion) stream.ReadByte();
                        packetFlags1 = (byte) stream.ReadByte();
                        packetFlags2 = (byte) stream.ReadByte();
                        PES_header_data_length = (byte) stream.ReadByte();
                        {
                            retValue = stream.Read(buf, 0, 8) == 8;
                            PTS = MiscFunc.MakeULong(buf, 0);
                        }
                        {
                            retValue = stream.Read(buf, 0, 8) == 8;
                            DTS = MiscFunc.MakeULong(buf, 0);
                        }
                        {
                            retValue = stream.Read(buf, 0, 8) == 8;
                            ESCR_base = MiscFunc.MakeULong(buf, 0);
                        }
                        {
                            retValue = stream.Read(buf, 0, 2) == 2;
                            ESCR_extension = MiscFunc.MakeUShort(buf, 0);
                        }
                        {
                            retValue = stream.Read(buf, 0, 4) == 4;
                            ES_rate = MiscFunc.MakeUInt(buf, 0);
                        }
                        // The trick-mode control is stored as one byte and cast back to the
                        // TrickMode enum.
                        trick_mode_control = (TrickMode) stream.ReadByte();
                        trick_field_id = (byte) stream.ReadByte();
                        trick_intra_slice_refresh = (byte) stream.ReadByte();
                        trick_frequency_truncation = (byte) stream.ReadByte();
                        trick_field_rep_cntrl = (byte) stream.ReadByte();
                        additional_copy_info = (byte) stream.ReadByte();
                        {
                            retValue = stream.Read(buf, 0, 2) == 2;
                            previous_PES_packet_CRC = MiscFunc.MakeUShort(buf, 0);
                        }
                        PES_private_data_flag = (byte) stream.ReadByte();
                        pack_header_field_flag = (byte) stream.ReadByte();
                        program_packet_sequence_counter_flag = (byte) stream.ReadByte();
                        P_STD_buffer_flag = (byte) stream.ReadByte();
                        PES_extension_field_flag = (byte) stream.ReadByte();
                        pack_field_length = (byte) stream.ReadByte();
                        program_packet_sequence_counter = (byte) stream.ReadByte();
                        original_stuff_length = (byte) stream.ReadByte();
                        {
                            P_STD_buffer_scale = (byte) stream.ReadByte();

                            retValue = stream.Read(buf, 0, 2) == 2;
                            P_STD_buffer_size = MiscFunc.MakeUShort(buf, 0);
                        }
                        PES_extension_field_length = (byte) stream.ReadByte();
                        {
                            STD_buffer_scale = (byte) stream.ReadByte();

                            retValue = stream.Read(buf, 0, 2) == 2;
                            STD_buffer_size = MiscFunc.MakeUShort(buf, 0);
                        }
                        // Any byte other than 0x01 loads as false, including the -1 that
                        // Stream.ReadByte returns at the end of the stream.
                        ver1PtsPresent = stream.ReadByte() == 0x01 ? true : false;
                        ver1DtsPresent = stream.ReadByte() == 0x01 ? true : false;
                        isMacrovisionOn = stream.ReadByte() == 0x01 ? true : false;
                    }
                }
                finally
                {
                    FilterConfig.MpegLeaveReadFromDump(this, stream, retValue);
                }

                return retValue;
            }

            /// <summary>
            /// Base handling of the payload: if dataLength bytes fit in the stream, it steps over
            /// them; if they do not fit, it returns false and leaves the position unchanged.
            /// PrivateStream1PESPacket overrides this to parse the payload instead.
            /// </summary>
            internal virtual bool ReadPacketData(BitStream bs, ushort dataLength)
            {
                bool retValue = bs.Position + dataLength <= bs.Length;
                if( retValue )
                {
                    // skip data
                    bs.Position += dataLength;
                }

                return retValue;
            }

            /// <summary>
            /// Builds a 33-bit timestamp from bit groups of 3, 15 and 15 bits, each followed by a
            /// marker bit that must be 1. A zero marker sets isValid to false and the remaining
            /// groups are not read, so the result is partial and the stream stops just past the bad
            /// marker. Example: 001 then 1, fifteen zeros then 1, then 000000000000001 then 1 give
            /// (1 &lt;&lt; 30) | 1 = 1073741825 ticks, about 11930 seconds at PTS_Unit.
            /// </summary>
            protected UInt64 ReadPTS_DTS_ESCR(BitStream bs, ref bool isValid)
            {
                UInt64 retValue = 0;

                // The first 3 bits become bits 32 to 30 of the result, the next 15 bits become
                // bits 29 to 15, and the last 15 bits become bits 14 to 0.
                retValue = bs.GetNextBits(3) << 30;
                // isValid is overwritten here from the first marker, so the value the caller
                // passes in does not matter.
                isValid = bs.GetNextBits(1) == 0x01;
                if(isValid)
                    retValue |= bs.GetNextBits(15) << 15;
                if(isValid)
                    isValid = bs.GetNextBits(1) == 0x01;
                if(isValid)
                    retValue |= bs.GetNextBits(15);
                if(isValid)
                    isValid = bs.GetNextBits(1) == 0x01;

                return retValue;
            }

            /// <summary>
            /// Reads the two bytes that follow the length field. If fewer than 16 bits remain, it
            /// returns false and leaves both flag bytes unchanged, which after Clear means zero.
            /// </summary>
            protected bool ReadPacketFlags(BitStream bs)
            {
                bool retValue = bs.HasMoreBits(16);
                if( retValue )
                {
                    packetFlags1 = bs.GetByte();
                    packetFlags2 = bs.GetByte();
                }

                return retValue;
            }

            /// <summary>
            /// Try to read from stream and returns <c>true</c> if succeed.
            /// </summary>
            public virtual bool ReadFromStream(BitStream bs)
            {
                // Clear runs first, so any earlier parse result is gone even if this parse fails
                // at once.
                Clear();

                // At least the 16-bit length must remain. Otherwise a warning is logged and the
                // shared failure path at the end records the error and clears.
                bool retValue = bs.HasMoreBits(16);
                if(retValue)
                {
                    PES_packet_length = bs.GetUShort(16);

                    // End of the packet as this code counts it: the length field's value past the
                    // current position, minus one. The private stream 2 and padding branches use
                    // the same minus-one rule, so a change to how ends are computed must be made
                    // in all of them.
                    long endOfPacket = bs.Position + PES_packet_length - 1;

                    // The stream ID chosen at construction decides the layout. Private stream 2
                    // and the padding, ECM, EMM, DSM-CC and H.222.1 types have no optional header;
                    // every other ID goes to the MPEG-1 or MPEG-2 header parsers.
                    switch(streamId)
                    {
                    case (byte) MpegStartCodes.PRIVATE_STREAM_2:
                        // Private stream 2: the whole packet must fit in the stream. Only its
                        // first bytes are examined, and the rest is stepped over.
                        retValue = bs.Position + PES_packet_length <= bs.Length;
                        if( retValue )
                        {
                            long endOfPrivateData = bs.Position + PES_packet_length - 1;
                            // A substream byte of zero is followed by four skipped bytes and then
                            // a byte whose top bit is taken as the Macrovision flag. Any other
                            // substream byte leaves the flag false.
                            byte substreamId = bs.GetByte();
                            if( substreamId == 0 )
                            {
                                bs.SkipBits(32);
                                substreamId = bs.GetByte();
                                // Example: a byte of 0x81 gives 0x81 & 0x80 = 0x80, so
                                // isMacrovisionOn is true; a byte of 0x01 gives false.
                                isMacrovisionOn = (substreamId & 0x80) != 0;
                            }
                            // Jumps to the end position computed before the substream bytes were
                            // read, so how many of them were consumed does not change where the
                            // next packet starts.
                            bs.Position = endOfPrivateData;
                        }
                        break;
                    case (byte) MpegStartCodes.PADDING_STREAM:
                    case (byte) MpegStartCodes.ECM_STREAM:
                    case (byte) MpegStartCodes.EMM_STREAM:
                    case (byte) MpegStartCodes.DSM_CC_STREAM:
                    case (byte) MpegStartCodes.ITU_T_H_222_1_E:
                        // These types are checked for fit and then stepped over by length minus
                        // one, the same rule as endOfPacket. Their header fields keep the values
                        // Clear set.
                        retValue = bs.Position + PES_packet_length <= bs.Length;
                        if( retValue )
                            // The data of these streams cannot be accessed (for now)
                            bs.Position += PES_packet_length - 1;
                        break;
                    default:
                        // Kept so that the number of header bytes consumed can later be subtracted
                        // from the packet length to size the payload.
                        long posBeforeFlags = bs.Position;
                        if (retValue)
                            retValue = ReadPacketFlags(bs);
                        // A first flag byte whose top two bits are binary 10 marks an MPEG-2
                        // header. Example: 0x84 & 0xC0 = 0x80, so MPEG-2; 0x41 & 0xC0 = 0x40, an
                        // MPEG-1 STD-buffer byte, so MPEG-1. If ReadPacketFlags failed, the flags
                        // are still zero and the MPEG-1 branch runs.
                        if ((packetFlags1 & 0xC0) == 0x80)
                        {
                            // (MPEG2)
                            conformance = MpegVersion.MPEG2;
                            // conformance is set before ReadMPEG2 runs because the presence
                            // properties it calls, such as IsPTSPresent, depend on it.
                            retValue = ReadMPEG2(bs);
                        }
                        else
                        {
                            // (MPEG1)
                            conformance = MpegVersion.MPEG1;
                            // MPEG-1 headers have no fixed flag bytes, so the two bytes just read
                            // are given back and ReadMPEG1 starts at the first byte after the
                            // length field.
                            bs.Position -= 2;
                            retValue = ReadMPEG1(bs);
                        }
                        if (retValue)
                        {
                            // read the data bytes
                            ushort dataLength = (ushort)(PES_packet_length - (bs.Position - posBeforeFlags) - 1);
                            retValue = bs.Position + dataLength <= bs.Length;
                            if (retValue)
                                retValue = ReadPacketData(bs, dataLength);

                            // A message already set deeper down, for example by a subclass, is
                            // kept. This generic text is used only when no message exists yet.
                            if (!retValue && lastError.Length == 0)
                                lastError = "Error reading PES packet data.";
                        }

                        // A length of zero, used for packets whose length is unbounded, leaves the
                        // stream where payload reading stopped instead of seeking to a computed
                        // end.
                        if( PES_packet_length > 0 )
                            bs.Position = endOfPacket;
                        break;
                    }
                }
                else
                {
                    FilterConfig.Log.warn("PESPacket.ReadPacketData() - unexpected end of stream, pos: {0}",
                        bs.Position);
                }

                // On any failure the first recorded message is kept and Clear resets the fields,
                // so callers get defaults rather than a half-filled packet. A later failure does
                // not replace an earlier message, because messages are only set while lastError is
                // empty.
                if (!retValue)
                {
                    if( lastError.Length == 0 )
                        lastError = "Error reading PES packet.";
                    Clear();
                }

                return retValue;
            }

            // read optional PES header fields
            protected bool ReadMPEG2(BitStream bs)
            {
                // Check for MPEG-2-ness
                bool retValue = (packetFlags1 & 0xC0) == 0x80;

                // Parses the MPEG-2 optional header that follows the two flag bytes. It rechecks
                // the binary 10 marker, rejects a PTS_DTS_flags value of 01, and reads the header
                // data length. It then reads each flagged field in turn: PTS/DTS, ESCR, ES rate,
                // trick mode, copy info, CRC and the extension block. Each step runs only while
                // retValue is still true, and the method ends by seeking to the end of the header
                // data.
                if(retValue)
                    retValue = (packetFlags2 >> 6) != 1;

                // Stays zero when the MPEG-2 check fails, and a zero value turns off the final
                // seek.
                Int64 endPosOfOptionalFields = 0;
                if(retValue)
                {
                    PES_header_data_length = bs.GetByte();
                    // The header data length counts the optional fields and stuffing bytes that
                    // follow it, so this position is where the payload begins.
                    endPosOfOptionalFields = bs.Position + PES_header_data_length;

                    // Each timestamp starts with a 4-bit prefix: 0011 before a PTS that is
                    // followed by a DTS, 0010 before a PTS on its own, and 0001 before the DTS.
                    // Example: with packetFlags2 = 0xC0, the code expects 0x3 here and 0x1 before
                    // the DTS.
                    if (IsPTSPresent)
                    {
                        // pts has to be present if dts is
                        retValue = bs.GetByte(4) == (IsDTSPresent ? 0x03 : 0x02);
                        if (retValue)
                            PTS = ReadPTS_DTS_ESCR(bs, ref retValue);
                        if (retValue)
                        {
                            if (IsDTSPresent)
                            {
                                retValue = bs.GetNextBits(4) == 0x01;
                                if (retValue)
                                    DTS = ReadPTS_DTS_ESCR(bs, ref retValue);
                            }
                        }
                    }
                }
                if(retValue)
                {
                    if(IsESCRPresent)
                    {
                        // Two reserved bits come before the ESCR base, which uses the same 3/15/15
                        // layout with marker bits as a timestamp. A 9-bit extension and a final
                        // marker bit follow it.
                        bs.SkipBits(2);
                        ESCR_base = ReadPTS_DTS_ESCR(bs, ref retValue);
                        if(retValue)
                        {
                            ESCR_extension = bs.GetUShort(9);
                            retValue = bs.GetNextBits(1) == 0x01;
                        }
                    }
                }
                if (retValue)
                {
                    if (IsESRatePresent)
                    {
                        // The 22-bit ES rate sits between two marker bits, and both must be 1.
                        retValue = bs.GetNextBits(1) == 0x01;
                        if (retValue)
                        {
                            ES_rate = bs.GetUInt(22);
                            retValue = bs.GetNextBits(1) == 0x01;
                        }
                    }
                }
                if (retValue)
                {
                    if (IsDSMTrickModePresent)
                    {
                        // The 3-bit control decides how the other 5 bits of the byte are split.
                        // Fast forward and fast reverse have a 2-bit field ID, a 1-bit intra-slice
                        // refresh and a 2-bit frequency truncation. Slow motion has a 5-bit repeat
                        // control, and freeze frame has a 2-bit field ID. Other values read
                        // nothing more here, and the closing seek to endPosOfOptionalFields keeps
                        // the stream aligned.
                        trick_mode_control = (TrickMode) bs.GetByte(3);
                        switch(trick_mode_control)
                        {
                        case TrickMode.FastForward :
                        case TrickMode.FastReverse :
                            trick_field_id = bs.GetByte(2);
                            trick_intra_slice_refresh = bs.GetByte(1);
                            trick_frequency_truncation = bs.GetByte(2);
                            break;
                        case TrickMode.SlowMotion :
                            trick_field_rep_cntrl = bs.GetByte(5);
                            break;
                        case TrickMode.FreezeFrame :
                            trick_field_id = bs.GetByte(2);
                            break;
                        }
                    }
                }
                if (retValue)
                {
                    if(IsAdditionalCopyInfoPresent)
                    {
                        // A marker bit comes before the 7-bit additional copy info.
                        retValue = bs.GetNextBits(1) == 0x01;
                        if (retValue)
                            additional_copy_info = bs.GetByte(7);
                    }
                }
                if(retValue)
                {
                    if (IsCrcPresent)
                        previous_PES_packet_CRC = bs.GetUShort(16);
                }

                if (retValue)
                {
                    if(IsPESExtensionPresent)
                    {
                        // The extension starts with four 1-bit flags, 3 reserved bits and the
                        // extension field flag. Each flag enables one of the blocks read below, in
                        // the same order.
                        PES_private_data_flag = bs.GetByte(1);
                        pack_header_field_flag = bs.GetByte(1);
                        program_packet_sequence_counter_flag = bs.GetByte(1);
                        P_STD_buffer_flag = bs.GetByte(1);
                        bs.SkipBits(3);
                        PES_extension_field_flag = bs.GetByte(1);

                        if (retValue)
                        {
                            if (PES_private_data_flag == 0x01)
                            {
                                // Private data is 128 bits long and is stepped over by moving
                                // Position forward 16 bytes.
                                retValue = bs.HasMoreBits(6*8);
                                if (retValue)
                                    bs.Position += 128 / 8; // skip 128 bits
                            }
                        }
                        if (retValue)
                        {
                            if (pack_header_field_flag == 0x01)
                            {
                                // Pack header field: an 8-bit length, then that many bytes, which
                                // are skipped after a check that they fit. A length of zero skips
                                // nothing.
                                pack_field_length = bs.GetByte();
                                if(pack_field_length > 0)
                                {
                                    retValue = bs.Position + pack_field_length <= bs.Length;
                                    if( retValue )
                                        bs.Position += pack_field_length;
                                }
                            }
                        }
                        if (retValue)
                        {
                            if (program_packet_sequence_counter_flag == 0x01)
                            {
                                // Sequence counter block: a marker, a 7-bit counter, a marker,
                                // then 7 bits stored as original_stuff_length, which is used after
                                // the extension block to skip stuffing.
                                retValue = bs.GetNextBits(1) == 0x01;
                                if (retValue)
                                {
                                    program_packet_sequence_counter = bs.GetByte(7);
                                    retValue = bs.GetNextBits(1) == 0x01;
                                    if (retValue)
                                        original_stuff_length = bs.GetByte(7);
                                }
                            }
                        }
                        if (retValue)
                        {
                            if (P_STD_buffer_flag == 0x01)
                            {
                                // The P-STD buffer block starts with binary 01, followed by a
                                // 1-bit scale and a 13-bit size.
                                retValue = bs.GetNextBits(2) == 0x01;
                                if (retValue)
                                {
                                    P_STD_buffer_scale = bs.GetByte(1);
                                    P_STD_buffer_size = bs.GetUShort(13);
                                }
                            }
                        }
                        if (retValue)
                        {
                            if (PES_extension_field_flag == 0x01)
                            {
                                // stream id extension is NOT supported
                                retValue = bs.GetNextBits(1) == 0x01;
                                if (retValue)
                                {
                                    // A 7-bit extension field length follows the marker, and that
                                    // many bytes are skipped after a check that they fit in the
                                    // stream.
                                    PES_extension_field_length = bs.GetByte(7);
                                    if (PES_extension_field_length > 0)
                                    {
                                        retValue = bs.Position + PES_extension_field_length <= bs.Length;
                                        if( retValue )
                                            bs.Position += PES_extension_field_length;
                                    }
                                }
                            }
                        }
                    }
                }

                if (retValue)
                {
                    // Skips original_stuff_length bytes when it is nonzero, after a check that
                    // they fit in the stream.
                    if(original_stuff_length > 0)
                    {
                        retValue = bs.Position + original_stuff_length <= bs.Length;
                        if( retValue )
                            bs.Position += original_stuff_length;
                    }
                }

                // just for sure move position to end of optional fields
                if(retValue)
                {
                    // Final move to the byte after the declared header data: whatever the branches
                    // above read or left unread, the payload starts here. It is skipped when the
                    // header length was never read.
                    if (endPosOfOptionalFields > 0)
                        bs.Position = endPosOfOptionalFields;
                }

                return retValue;
            }

            // read optional PES header fields
            protected bool ReadMPEG1(BitStream bs)
            {
                // Parses an MPEG-1 header from the byte after the length field. It reads stuffing
                // bytes with the top bit set, then an optional STD buffer block introduced by
                // binary 01, then a 4-bit code: 0010 for a PTS, 0011 for a PTS and DTS, or the
                // single byte 0x0F for neither. What it finds is stored in ver1PtsPresent and
                // ver1DtsPresent, which IsPTSPresent and IsDTSPresent read for MPEG-1.
                bool retValue;

                // goto the last skipped (but nonzero) bit
                byte firstByte = 0;
                retValue = bs.HasMoreBits(8);
                if (retValue)
                {
                    firstByte = bs.GetByte();
                    // Steps over bytes whose top bit is set, such as 0xFF stuffing, and stops at
                    // the first byte with the top bit clear or at the end of the stream. firstByte
                    // then holds that byte.
                    while (retValue && (firstByte & 0x80) == 0x80 && bs.Position < bs.Length)
                        firstByte = bs.GetByte();
                }

                // get pts and dts fields if available
                if (retValue && firstByte != 0x0F)
                {
                    // A byte of 0x0F means there are no timestamps, and the header ends there.
                    // Otherwise the byte is read again bit by bit, so the position moves back one
                    // byte.
                    bs.Position -= 1;
                    firstByte = bs.GetByte(2);
                    // Two leading bits of 01 introduce the STD buffer fields: a 1-bit scale and a
                    // 13-bit size fill the rest of this byte and the next, and the 4 bits after
                    // them give the timestamp code. Example: the bytes 0x60 0xE8 give 01, scale 1
                    // and size 0x00E8 = 232.
                    if(firstByte == 0x01)
                    {
                        // STD buffer size available
                        STD_buffer_scale = bs.GetByte(1);
                        STD_buffer_size = bs.GetUShort(13);
                        firstByte = bs.GetByte(4);
                    }
                    else
                    {
                        // Without the STD block, the two bits already read are the upper half of
                        // the 4-bit code, and two more bits complete it. Example: the byte 0x21
                        // gives 00 and then 10, so the code is 0x2 and a PTS follows.
                        firstByte <<= 2;
                        firstByte |= bs.GetByte(2);
                    }

                    if(firstByte == 0x2)
                    {
                        // Code 0010: the PTS starts in the low 4 bits of the same byte, which
                        // ReadPTS_DTS_ESCR reads as 3 bits and a marker.
                        PTS = ReadPTS_DTS_ESCR(bs, ref retValue);
                        ver1PtsPresent = retValue;
                    }
                    if(firstByte == 0x3)
                    {
                        // Code 0011: a PTS, then a 0001 prefix, then a DTS. ver1DtsPresent ends up
                        // equal to the overall result, so it is false if the PTS, the prefix or
                        // the DTS failed.
                        PTS = ReadPTS_DTS_ESCR(bs, ref retValue);
                        ver1PtsPresent = retValue;
                        if (retValue)
                            retValue = (bs.GetByte(4) == 0x01);

                        if (retValue)
                            DTS = ReadPTS_DTS_ESCR(bs, ref retValue);
                        ver1DtsPresent = retValue;
                    }
                }

                // When neither code matches, for example a code of 0001 on its own, retValue stays
                // true and no timestamp is recorded.
                return retValue;
            }

            #endregion Protected methods

            #region Protected fields

            /// <summary>
            /// Holds the last error description.
            /// </summary>
            protected  string lastError = string.Empty;
            #endregion

            #region Public properties

            #region Mandatory fields

            /// <summary>
            /// Returns 0 if the PES Packet length is unspecified (video stream only), or a value in the range [0, 65535].
            /// </summary>
            public ushort PacketLength
            {
                get { return PES_packet_length; }
            }

            #endregion Mandatory fields

            #region MPEG-2 fields (parsable if conformance == MPEG2)

            /// <summary>
            /// Returns <c>true</c> if the PES Packet data is scrambled. Please see <i>ISO/IEC 13818-1</i> Table 2-22.
            /// </summary>
            public bool IsScrambled
            {
                get { return ((int)conformance > 0) && ((packetFlags1 & 0x30) != 0); }
            }
            /// <summary>
            /// Returns <c>true</c> if the PES Packet data is of high priority
            /// </summary>
            public bool IsHighPriority
            {
                get { return ((int)conformance > 0) && ((packetFlags1 & 0x08) != 0); }
            }
            /// <summary>
            /// Returns <c>true</c> if the data stream payload is in the consecutive PES packet
            /// </summary>
            public bool IsDataAligned
            {
                get { return ((int)conformance > 0) && ((packetFlags1 & 0x04) != 0); }
            }
            /// <summary>
            /// Returns <c>true</c> if the associated PES Packet payload is bytestream protected ( by copy ) by copyright law.
            /// </summary>
            public bool IsCopyrighted
            {
                get { return ((int)conformance > 0) && ((packetFlags1 & 0x02) != 0); }
            }
            /// <summary>
            /// Returns <c>true</c> if the associated PES Packet payload is original data.
            /// </summary>
            public bool IsOriginal
            {
                get { return ((int)conformance > 0) && ((packetFlags1 & 0x01) != 0); }
            }

            /// <summary>
            /// Returns a value that indicates whether the presentation time (PTS) is present in the PES packet header.
            /// </summary>
            public bool IsPTSPresent
            {
                // For MPEG-1 the answer comes from what ReadMPEG1 found. For any other conformance
                // it comes from the PTS_DTS_flags bits of packetFlags2: 0x80 for PTS and 0x40 for
                // DTS. ReadMPEG2 relies on these while it parses.
                get { return (conformance == MpegVersion.MPEG1 && ver1PtsPresent) || (conformance != MpegVersion.MPEG1 && (packetFlags2 & 0x80) != 0); }
            }
            /// <summary>
            /// Returns a value that indicates whether the decoding time (DTS) is present in the PES packet header.
            /// </summary>
            public bool IsDTSPresent
            {
                get { return (conformance == MpegVersion.MPEG1 && ver1DtsPresent) || (conformance != MpegVersion.MPEG1 && (packetFlags2 & 0x40) != 0); }
            }

            /// <summary>
            /// Returns <c>true</c> if the ESCR field is present in the PES packet header.
            /// </summary>
            public bool IsESCRPresent
            {
                // These presence tests read packetFlags2: 0x20 ESCR, 0x10 ES rate, 0x08 trick
                // mode, 0x04 copy info, 0x02 CRC and 0x01 extension. Each is false when the
                // numeric value of conformance is not above zero.
                get { return ((int)conformance > 0) && ((packetFlags2 & 0x20) != 0); }
            }
            /// <summary>
            /// Returns <c>true</c> if the ES_rate field is present in the PES packet header.
            /// </summary>
            public bool IsESRatePresent
            {
                get { return ((int)conformance > 0) && ((packetFlags2 & 0x10) != 0); }
            }
            /// <summary>
            /// Returns <c>true</c> if the DSM_trick_mode field is present in the PES packet header.
            /// </summary>
            public bool IsDSMTrickModePresent
            {
                get { return ((int)conformance > 0) && ((packetFlags2 & 0x08) != 0); }
            }
            /// <summary>
            /// Returns <c>true</c> if the additional_copy_info field is present in the PES packet header.
            /// </summary>
            public bool IsAdditionalCopyInfoPresent
            {
                get { return ((int)conformance > 0) && ((packetFlags2 & 0x04) != 0); }
            }
            /// <summary>
            /// Returns <c>true</c> if the CRC field is present in the PES packet header.
            /// </summary>
            public bool IsCrcPresent
            {
                get { return ((int)conformance > 0) && ((packetFlags2 & 0x02) != 0); }
            }
            /// <summary>
            /// Returns <c>true</c> if the PES extension field (consists of more optional fields) is present in the PES packet header.
            /// </summary>
            public bool IsPESExtensionPresent
            {
                get { return ((int)conformance > 0) && ((packetFlags2 & 0x01) != 0); }
            }
            #endregion

            #endregion Public properties

            #region Internal fields

            /// <summary>
            /// Set by the constructor and by ReadFromDump. Clear leaves it alone, so the packet
            /// type survives a failed parse.
            /// </summary>
            internal byte streamId = 0;

            #region Mandatory fields

            /// <summary>
            /// Value of the 16-bit length field, counting the bytes after it up to the end of the
            /// packet. It is zero for unbounded packets.
            /// </summary>
            internal ushort PES_packet_length = 0;

            #endregion

            internal MpegVersion conformance = MpegVersion.MPEG1;

            #region MPEG-2 fields

            /// <summary>
            /// The two raw bytes that follow the length field. They are decoded by the flag
            /// properties when the header is MPEG-2, and given back to the stream for MPEG-1.
            /// </summary>
            internal byte packetFlags1 = 0;
            internal byte packetFlags2 = 0;
            internal byte PES_header_data_length = 0;

            /// <summary>
            /// PTS and DTS hold 33-bit values in PTS_Unit ticks. They stay zero when absent, so
            /// presence must be checked with IsPTSPresent and IsDTSPresent rather than by testing
            /// the value.
            /// </summary>
            internal UInt64 PTS = 0;
            internal UInt64 DTS = 0;
            internal UInt64 ESCR_base = 0;
            internal ushort ESCR_extension = 0;
            internal uint ES_rate = 0;

            // DSM trick mode fields
            internal TrickMode trick_mode_control = 0;

            internal byte trick_field_id = 0;
            internal byte trick_intra_slice_refresh = 0;
            internal byte trick_frequency_truncation = 0;

            internal byte trick_field_rep_cntrl = 0;

            internal byte additional_copy_info = 0;

            internal ushort previous_PES_packet_CRC = 0;

            internal byte PES_private_data_flag = 0;
            internal byte pack_header_field_flag = 0;
            internal byte program_packet_sequence_counter_flag = 0;
            internal byte P_STD_buffer_flag = 0;
            internal byte PES_extension_field_flag = 0;

            internal byte pack_field_length = 0;

            internal byte program_packet_sequence_counter = 0;

            internal byte original_stuff_length = 0;

            internal byte P_STD_buffer_scale = 0;
            internal ushort P_STD_buffer_size = 0;

            internal byte PES_extension_field_length = 0;

            #endregion
            /// <summary>
            /// Set only in the private stream 2 branch of ReadFromStream.
            /// </summary>
            internal bool isMacrovisionOn = false;

            #region MPEG-1 fields

            internal byte STD_buffer_scale = 0;
            internal ushort STD_buffer_size = 0;

            /// <summary>
            /// Set by ReadMPEG1 and read by IsPTSPresent and IsDTSPresent when conformance is
            /// MPEG-1.
            /// </summary>
            internal bool ver1PtsPresent = false;
            internal bool ver1DtsPresent = false;

            #endregion
            #endregion Internal fields
        }
        #endregion

        #region Public ProgramStreamPackHeader class

        /// <summary>
        /// Parses the pack header that follows a pack start code: a system clock reference, the mux
        /// rate and, for MPEG-2, the stuffing length. The MPEG version comes from the header's
        /// leading bits, not from the caller.
        /// </summary>
        internal class ProgramStreamPackHeader : ILoadable
        {
            private const byte ClassVersion = 1;

            #region Public properties

            /// <summary>
            /// Returns an explanation for the last failed operation. Returns <c>String.Empty</c> if the last call succedeed.
            /// </summary>
            public string LastError
            {
                get { return lastError; }
            }
            #endregion

            #region Private methods

            /// <summary>
            /// Resets the parsed values. conformance and lastError are not reset.
            /// </summary>
            private void Clear()
            {
                packetLength = 0;

                system_clock_reference_base = 0;
                system_clock_reference_extension = 0;
                program_mux_rate = 0;
                pack_stuffing_length = 0;
            }


            #endregion

            #region Public methods

            /// <summary>
            /// Writes 19 bytes: version, length (2), conformance, SCR base (8), SCR extension (2),
            /// mux rate (4) and stuffing length. ReadFromDump asks for exactly that many remaining
            /// bytes.
            /// </summary>
            public virtual void Dump(Stream stream)
            {
                FilterConfig.MpegEnterDump(this, stream);
                try
                {
                    stream.WriteByte(ClassVersion);

                    byte[] buf = new byte[8];

                    MiscFunc.UShortToBytes(packetLength, buf, 0);
                    stream.Write(buf, 0, 2);
                    stream.WriteByte((byte) conformance);
                    MiscFunc.ULongToBytes(system_clock_reference_base, buf, 0);
                    stream.Write(buf, 0, 8);
                    MiscFunc.UShortToBytes(system_clock_reference_extension, buf, 0);
                    stream.Write(buf, 0, 2);
                    MiscFunc.UIntToBytes(program_mux_rate, buf, 0);
                    stream.Write(buf, 0, 4);
                    stream.WriteByte(pack_stuffing_length);
                }
                finally
                {
                    FilterConfig.MpegLeaveDump(this, stream);
                }
            }

            /// <summary>
            /// Loads the object from a stream created by <c>Dump(Stream stream)</c>.
            /// </summary>
            /// <param name="stream">A stream</param>
            /// <returns>Returns <c>true</c>if the object was successfully loaded from the stream.
            /// Returns <c>false</c> if the object does not support the InitFromStream mehtod OR an error occured while reading the stream.</returns>
            public virtual bool ReadFromDump(Stream stream)
            {
                bool retValue = false;

                FilterConfig.MpegEnterReadFromDump(this, stream);

                try
                {
                    Clear();

                    retValue = stream.Length - stream.Position >= 19;
                    if( retValue )
                    {
                        stream.ReadByte();  // Skip ClassVersion

                        byte[] buf = new byte[8];

                        retValue = stream.Read(buf, 0, 2) == 2;
                        packetLength = MiscFunc.MakeUShort(buf, 0);
                        conformance = (MpegVersion) stream.ReadByte();
                        {
                            retValue = stream.Read(buf, 0, 8) == 8;
                            system_clock_reference_base = MiscFunc.MakeULong(buf, 0);
                        }
                        {
                            retValue = stream.Read(buf, 0, 2) == 2;
                            system_clock_reference_extension = MiscFunc.MakeUShort(buf, 0);
                        }
                        {
                            retValue = stream.Read(buf, 0, 4) == 4;
                            program_mux_rate = MiscFunc.MakeUInt(buf, 0);
                        }
                        pack_stuffing_length = (byte) stream.ReadByte();
                    }
                }
                finally
                {
                    FilterConfig.MpegLeaveReadFromDump(this, stream, retValue);
                }

                return retValue;
            }

            /// <summary>
            /// Tries to read structure from a bitstream.
            /// </summary>
            public bool ReadFromStream(BitStream bs)
            {
                Clear();

                // Start position kept for computing packetLength at the end.
                Int64 startPos = bs.Position;

                // The check asks for 80 bits, the size of an MPEG-2 pack header after its start
                // code, for either version.
                bool retValue = bs.HasMoreBits(80);
                if(retValue)
                {
                    // get first byte of SCR
                    byte firstByte = bs.GetByte(2);
                    // Leading bits of 01 mark MPEG-2. Otherwise the two bits are ORed with the
                    // next two and must give 0x2, which the MPEG-1 prefix 0010 produces: 00 | 10 =
                    // 0x2.
                    retValue = firstByte == 0x01;
                    if(retValue)
                    {
                        conformance = MpegVersion.MPEG2;
                    }
                    else
                    {
                        firstByte |= bs.GetByte(2);
                        retValue = firstByte == 0x02;
                        if(retValue)
                            conformance = MpegVersion.MPEG1;
                    }
                    // SCR base: 3, 15 and 15 bits, each followed by a marker bit, built into a
                    // 33-bit value in the same way as PES timestamps.
                    if(retValue)
                        system_clock_reference_base = bs.GetNextBits(3) << 30;
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    if(retValue)
                        system_clock_reference_base |= bs.GetNextBits(15) << 15;
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    if(retValue)
                        system_clock_reference_base |= bs.GetNextBits(15);
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    // read system_clock_reference_extension only for MPEG-2
                    if(retValue && conformance != MpegVersion.MPEG1)
                        system_clock_reference_extension = bs.GetUShort(9);
                    // MPEG-2 has a 9-bit extension before this marker bit. MPEG-1 goes straight
                    // from the base's last marker to this one.
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;

                    // The 22-bit mux rate is followed by one marker bit in MPEG-1, or by two bits
                    // that must be binary 11 in MPEG-2.
                    if(retValue)
                        program_mux_rate = bs.GetUInt(22);
                    if(retValue)
                    {
                        if(conformance == MpegVersion.MPEG1)
                            retValue = bs.GetNextBits(1) == 0x01;
                        else
                            retValue = bs.GetNextBits(2) == 0x03;
                    }
                    // read pack_stuffing_length fields only for MPEG-2
                    if(retValue && conformance != MpegVersion.MPEG1)
                    {
                        // Five reserved bits come before the 3-bit stuffing length, so at most 7
                        // stuffing bytes can follow.
                        bs.GetNextBits(5);     // reserved
                        pack_stuffing_length = bs.GetByte(3);
                        // check if the stream has enought data
                        retValue = bs.HasMoreBits(pack_stuffing_length << 3);
                        // The stuffing must fit: HasMoreBits is asked for the length times 8 bits.
                        if(retValue)
                        {
                            if(pack_stuffing_length > 0)
                                // last stuffing_byte is already skipped
                                bs.Position += pack_stuffing_length - 1;
                            //<pack_length>=<sizeof(pack_start_code)>+14+<pack_stuffing_length>-1                  
                            packetLength = System.Convert.ToUInt16(bs.Position - startPos - 1);
                        }
                    }
                }

                // The first message is kept and all parsed values return to zero on failure.
                if (!retValue)
                {
                    if( lastError.Length == 0 )
                        lastError = "Error reading program stream pack header.";
                    Clear();
                }

                return retValue;
            }

            #endregion

            #region Protected fields

            /// <summary>
            /// Holds the last error description.
            /// </summary>
            protected  string lastError = string.Empty;
            #endregion

            #region Pulic properties

            /// <summary>
            /// Returns the pack length.
            /// </summary>
            public ushort PacketLength
            {
                get { return packetLength; }
            }
            #endregion

            #region Internal fields

            internal MpegVersion conformance = MpegVersion.MPEG1;

            /// <summary>
            /// Holds the length of the frame.
            /// </summary>
            private ushort packetLength = 0;

            internal UInt64 system_clock_reference_base = 0;
            internal ushort system_clock_reference_extension = 0;
            internal uint program_mux_rate = 0;

            internal byte pack_stuffing_length = 0;
            #endregion Internal fields
        }

        #endregion

        #region Public ProgramStreamSystemHeader class

        /// <summary>
        /// Parses the system header: bounds for rate, audio and video, the lock flags, and up to 48
        /// per-stream buffer entries. The entries are kept in three parallel fixed-size arrays
        /// indexed from 0 to numOfStreamInfo - 1.
        /// </summary>
        internal class ProgramStreamSystemHeader : ILoadable
        {
            private const byte ClassVersion = 1;

            #region Public properties

            /// <summary>
            /// Returns an explanation for the last failed operation. Returns <c>String.Empty</c> if the last call succedeed.
            /// </summary>
            public string LastError
            {
                get { return lastError; }
            }
            #endregion

            #region Private methods

            /// <summary>
            /// The arrays are cleared in place, not reallocated, so they stay 48 long and Dump
            /// keeps writing a block of fixed size.
            /// </summary>
            private void Clear()
            {
                header_length = 0;
                rate_bound = 0;
                audio_bound = 0;
                fixed_flag = 0;
                CSPS_flag = 0;
                system_audio_lock_flag = 0;
                system_video_lock_flag = 0;
                video_bound = 0;
                numOfStreamInfo = 0;
                Array.Clear(stream_id, 0, stream_id.Length);
                Array.Clear(P_STD_buffer_bound_scale, 0, P_STD_buffer_bound_scale.Length);
                Array.Clear(P_STD_buffer_size_bound, 0, P_STD_buffer_size_bound.Length);
                areVideoParamsCommon = false;
                areAudioParamsCommon = false;
            }

            #endregion

            #region Public methods

            /// <summary>
            /// Writes all 48 slots of each array, whatever numOfStreamInfo says: 15 bytes of
            /// scalars, 48 stream IDs, 48 scale bytes, 96 size bytes and two flag bytes.
            /// </summary>
            public virtual void Dump(Stream stream)
            {
                FilterConfig.MpegEnterDump(this, stream);
                try
                {
                    stream.WriteByte(ClassVersion);

                    // A 4-byte buffer is enough because no field here is wider than 32 bits.
                    byte[] buf = new byte[4];

                    MiscFunc.UShortToBytes(header_length, buf, 0);
                    stream.Write(buf, 0, 2);
                    MiscFunc.UIntToBytes(rate_bound, buf, 0);
                    stream.Write(buf, 0, 4);
                    stream.WriteByte(audio_bound);
                    stream.WriteByte(fixed_flag);
                    stream.WriteByte(CSPS_flag);
                    stream.WriteByte(system_audio_lock_flag);
                    stream.WriteByte(system_video_lock_flag);
                    stream.WriteByte(video_bound);
                    stream.WriteByte(numOfStreamInfo);

                    stream.Write(stream_id, 0, stream_id.Length);
                    for(int i = 0; i < P_STD_buffer_bound_scale.Length; i++)
                    {
                        stream.WriteByte(P_STD_buffer_bound_scale[i] ? (byte) 0x01 : (byte) 0x00);
                    }
                    for(int i = 0; i < P_STD_buffer_size_bound.Length; i++)
                    {
                        MiscFunc.UShortToBytes(P_STD_buffer_size_bound[i], buf, 0);
                        stream.Write(buf, 0, 2);
                    }

                    stream.WriteByte(areVideoParamsCommon ? (byte)0x01 : (byte)0x00);
                    stream.WriteByte(areAudioParamsCommon ? (byte)0x01 : (byte)0x00);
                }
                finally
                {
                    FilterConfig.MpegLeaveDump(this, stream);
                }
            }

            /// <summary>
            /// Loads the object from a stream created by <c>Dump(Stream stream)</c>.
            /// </summary>
            /// <param name="stream">A stream</param>
            /// <returns>Returns <c>true</c>if the object was successfully loaded from the stream.
            /// Returns <c>false</c> if the object does not support the InitFromStream mehtod OR an error occured while reading the stream.</returns>
            public virtual bool ReadFromDump(Stream stream)
            {
                bool retValue = false;

                FilterConfig.MpegEnterReadFromDump(this, stream);

                try
                {
                    Clear();

                    retValue = stream.Length - stream.Position >= 207;
                    if( retValue )
                    {
                        stream.ReadByte();  // Skip ClassVersion

                        byte[] buf = new byte[4];

                        retValue = stream.Read(buf, 0, 2) == 2;
                        header_length = MiscFunc.MakeUShort(buf, 0);
                        retValue = stream.Read(buf, 0, 4) == 4;
                        rate_bound = MiscFunc.MakeUInt(buf, 0);
                        audio_bound = (byte) stream.ReadByte();
                        fixed_flag = (byte) stream.ReadByte();
                        CSPS_flag = (byte) stream.ReadByte();
                        system_audio_lock_flag = (byte) stream.ReadByte();
                        system_video_lock_flag = (byte) stream.ReadByte();
                        video_bound = (byte) stream.ReadByte();
                        // The count is capped at the array length, so indexing by numOfStreamInfo
                        // stays inside the arrays.
                        numOfStreamInfo = (byte) Math.Min(stream.ReadByte(), stream_id.Length);

                        retValue = stream.Read(stream_id, 0, stream_id.Length) == stream_id.Length;
                        for(int i = 0; i < P_STD_buffer_bound_scale.Length; i++)
                        {
                            P_STD_buffer_bound_scale[i] = stream.ReadByte() == 0x01 ? true : false;
                        }
                        // The size loop stops at the first short read.
                        for(int i = 0; i < P_STD_buffer_size_bound.Length && retValue != false; i++)
                        {
                            retValue = stream.Read(buf, 0, 2) == 2;
                            P_STD_buffer_size_bound[i] = MiscFunc.MakeUShort(buf, 0);
                        }

                        areVideoParamsCommon = stream.ReadByte() == 0x01 ? true : false;
                        areAudioParamsCommon = stream.ReadByte() == 0x01 ? true : false;
                    }
                }
                finally
                {
                    FilterConfig.MpegLeaveReadFromDump(this, stream, retValue);
                }

                return retValue;
            }

            /// <summary>
            /// Tries to read structure from a bitstream.
            /// </summary>
            public bool ReadFromStream(BitStream bs)
            {
                Clear();

                bool retValue = bs.HasMoreBits(16);
                if(retValue)
                {
                    // header_length counts the bytes after this field, and at least 6 are needed
                    // for the fixed fields read next.
                    header_length = bs.GetUShort(16);
                    // check if the stream has enought data
                    retValue = header_length >= 6;
                }
                if(retValue)
                {
                    // End of the header, using the same minus-one rule as PESPacket.
                    long endOfHeader = bs.Position + header_length - 1;

                    // Fixed part: marker, 22-bit rate bound, marker, 6-bit audio bound, four 1-bit
                    // flags, marker, 5-bit video bound, then 8 skipped bits, 48 bits or 6 bytes in
                    // all.
                    retValue = bs.GetNextBits(1) == 0x01;

                    if(retValue)
                        rate_bound = bs.GetUInt(22);

                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    if(retValue)
                        audio_bound = bs.GetByte(6);
                    if(retValue)
                        fixed_flag = bs.GetByte(1);
                    if(retValue)
                        CSPS_flag = bs.GetByte(1);
                    if(retValue)
                        system_audio_lock_flag = bs.GetByte(1);
                    if(retValue)
                        system_video_lock_flag = bs.GetByte(1);

                    // Skip the MarkerBit.
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;

                    if(retValue)
                        video_bound = bs.GetByte(5);

                    // Skip reserved_byte.
                    if(retValue)
                        bs.SkipBits(8);

                    // Each stream entry is 3 bytes, so the loop stops once fewer than 3 bytes
                    // remain before endOfHeader, when bits run out, or when all 48 slots are
                    // filled.
                    while(retValue && (bs.Position < endOfHeader - 3) && bs.HasMoreBits(1) && numOfStreamInfo < stream_id.Length)
                    {
                        // An entry starts with a set bit. A clear bit consumes only that bit, and
                        // the loop tries again at the next bit.
                        bool copy2 = bs.GetNextBits(1) == 0x01;
                        if(copy2)
                        {
                            // Seven bits ORed with 0x80 give the stream ID. Example: the entry
                            // bytes 0xE0 0xE0 0xE8 give the set bit, then 1100000 | 0x80 = 0xE0,
                            // then 11, scale 1 and size 0x00E8 = 232.
                            byte streamId = (byte)(bs.GetByte(7) | 0x80);
                            stream_id[numOfStreamInfo] = streamId;
                            switch(streamId)
                            {
                            // 0xB9 and 0xB8 stand for all video and all audio streams. They are
                            // stored like any other entry and also set these flags.
                            case 0xB9: // all video streams
                                areVideoParamsCommon = true;
                                break;
                            case 0xB8: // all audio streams
                                areAudioParamsCommon = true;
                                break;
                            }

                            // Binary 11 must follow the ID. numOfStreamInfo advances only after
                            // the scale and size are stored.
                            retValue = bs.GetNextBits(2) == 0x03;
                            if(retValue)
                            {
                                P_STD_buffer_bound_scale[numOfStreamInfo] = bs.GetNextBits(1) == 0x01;
                                P_STD_buffer_size_bound[numOfStreamInfo] = bs.GetUShort(13);
                                numOfStreamInfo++;
                            }
                        }
                    }

                    // seek to the next pack
                    if(retValue)
                        bs.Position = endOfHeader;
                }

                if (!retValue)
                {
                    if( lastError.Length == 0 )
                        lastError = "Error reading program stream system header.";
                    Clear();
                }

                return retValue;
            }

            #endregion

            #region Protected fields

            /// <summary>
            /// Holds the last error description.
            /// </summary>
            protected  string lastError = string.Empty;
            #endregion

            #region Public properties

            /// <summary>
            /// Returns the length of the packet's header.
            /// </summary>
            public ushort PacketLength
            {
                get { return header_length; }
            }
            #endregion

            #region Internal fields

            /// <summary>
            /// Holds the length of the frame.
            /// </summary>
            private ushort header_length = 0;

            internal uint rate_bound = 0;
            internal byte audio_bound = 0;
            internal byte fixed_flag = 0;
            internal byte CSPS_flag = 0;
            internal byte system_audio_lock_flag = 0;
            internal byte system_video_lock_flag = 0;
            internal byte video_bound = 0;
            internal byte numOfStreamInfo = 0;

            /// <summary>
            /// The three arrays share one index: slot i holds the ID, scale flag and size bound of
            /// the i-th entry read.
            /// </summary>
            internal byte[] stream_id = new byte[48];
            internal bool[] P_STD_buffer_bound_scale = new bool[48];
            internal ushort[] P_STD_buffer_size_bound = new ushort[48];

            internal bool areVideoParamsCommon = false;
            internal bool areAudioParamsCommon = false;
            #endregion Internal fields
        }

        #endregion

        #region Public ElementaryStreamInfo class - used to manage stream_maps in the headers

        /// <summary>
        /// One entry of a program stream map's elementary stream list: stream type, elementary
        /// stream ID and the descriptors that follow them, which MpegDescriptors parses.
        /// </summary>
        internal class ElementaryStreamInfo : ILoadable
        {
            private const byte ClassVersion = 1;

            #region Public properties

            /// <summary>
            /// Returns an explanation for the last failed operation. Returns <c>String.Empty</c> if the last call succedeed.
            /// </summary>
            public string LastError
            {
                get { return lastError; }
            }
            #endregion

            #region Protected methods

            /// <summary>
            /// descriptors is set back to null, so Dump writes a zero presence byte until new
            /// descriptors are parsed.
            /// </summary>
            protected virtual void Clear()
            {
                packetLength = 0;

                stream_type = (MpegStreamTypes)0;
                elementary_stream_id = 0;
                elementary_stream_info_length = 0;
                descriptors = null;
            }
            #endregion
            #region Public methods

            /// <summary>
            /// Writes version, length, type, ID, info length and a descriptor presence byte (8
            /// bytes in all), followed by the descriptors' own dump only when that byte is 1.
            /// </summary>
            public virtual void Dump(Stream stream)
            {
                FilterConfig.MpegEnterDump(this, stream);
                try
                {
                    stream.WriteByte(ClassVersion);

                    byte[] buf = new byte[2];

                    MiscFunc.UShortToBytes(packetLength, buf, 0);
                    stream.Write(buf, 0, 2);
                    stream.WriteByte((byte) stream_type);
                    stream.WriteByte(elementary_stream_id);
                    MiscFunc.UShortToBytes(elementary_stream_info_length, buf, 0);
                    stream.Write(buf, 0, 2);

                    stream.WriteByte(descriptors != null ? (byte)0x01 : (byte)0x00);
                    if( descriptors != null )
                        descriptors.Dump(stream);
                }
                finally
                {
                    FilterConfig.MpegLeaveDump(this, stream);
                }
            }

            /// <summary>
            /// Loads the object from a stream created by <c>Dump(Stream stream)</c>.
            /// </summary>
            /// <param name="stream">A stream</param>
            /// <returns>Returns <c>true</c>if the object was successfully loaded from the stream.
            /// Returns <c>false</c> if the object does not support the InitFromStream mehtod OR an error occured while reading the stream.</returns>
            public virtual bool ReadFromDump(Stream stream)
            {
                bool retValue = false;

                FilterConfig.MpegEnterReadFromDump(this, stream);

                try
                {
                    Clear();

                    retValue = stream.Length - stream.Position >= 7;
                    if( retValue )
                    {
                        stream.ReadByte();  // Skip ClassVersion

                        byte[] buf = new byte[2];

                        retValue = stream.Read(buf, 0, 2) == 2;
                        if(retValue)
                        {
                            packetLength = MiscFunc.MakeUShort(buf, 0);
                            stream_type = (MpegStreamTypes) stream.ReadByte();
                            elementary_stream_id = (byte) stream.ReadByte();
                            retValue = stream.Read(buf, 0, 2) == 2;
                        }
                        if( retValue )
                        {
                            elementary_stream_info_length = MiscFunc.MakeUShort(buf, 0);

                            // MpegDescriptors is created only when the dump's presence byte is 1,
                            // so a dump without descriptors loads with descriptors still null.
                            if(stream.ReadByte() == 0x01)
                            {
                                descriptors = new MpegDescriptors();
                                retValue = descriptors.ReadFromDump(stream);
                            }
                        }
                    }
                }
                finally
                {
                    FilterConfig.MpegLeaveReadFromDump(this, stream, retValue);
                }

                return retValue;
            }

            public virtual bool ReadFromStream(BitStream bs)
            {
                Clear();

                // Start position kept so that PacketLength can be the number of bytes this entry
                // consumed.
                long posBeforeElem_stream_type = bs.Position;

                bool retValue = bs.HasMoreBits(32);
                if (retValue)
                {
                    stream_type = (MpegStreamTypes) bs.GetByte();
                    elementary_stream_id = bs.GetByte();
                    // elementary_stream_info_length is the byte count of the descriptors that
                    // follow.
                    elementary_stream_info_length = bs.GetUShort(16);
                    if(elementary_stream_info_length > 0)
                    {
                        // The descriptors are parsed up to this bound, and the stream is then set
                        // to it, so where the descriptor parser stopped does not shift the next
                        // entry.
                        long endOfDescriptors = bs.Position + elementary_stream_info_length;
                        retValue = endOfDescriptors <= bs.Length;
                        if(retValue)
                        {
                            descriptors = new MpegDescriptors();
                            retValue = descriptors.LoadFromStream(bs, endOfDescriptors);
                            if (retValue)
                                bs.Position = endOfDescriptors;
                        }
                    }
                    // Example: an info length of 6 gives 4 fixed bytes + 6 = a PacketLength of 10.
                    if(retValue)
                        packetLength = System.Convert.ToUInt16(bs.Position - posBeforeElem_stream_type);
                }
                else
                {
                    Clear();
                }

                if (!retValue)
                {
                    if( lastError.Length == 0 )
                        lastError = "Error reading an elementary stream info data.";
                    Clear();
                }

                return retValue;
            }

            #endregion

            #region Protected fields

            /// <summary>
            /// Holds the last error description.
            /// </summary>
            protected  string lastError = string.Empty;
            #endregion

            #region Public properties

            /// <summary>
            /// Returns the length of this stream_info packet.
            /// </summary>
            public ushort PacketLength
            {
                get { return packetLength; }
            }

            #endregion

            #region Internal fields

            /// <summary>
            /// Holds the length of the frame.
            /// </summary>
            private ushort packetLength = 0;

            internal MpegStreamTypes stream_type = 0;
            internal byte elementary_stream_id = 0;
            internal ushort elementary_stream_info_length = 0;

            // most of the data about the streams are in the descriptors
            // eq. AC3 language
            internal MpegDescriptors descriptors = null;

            #endregion Internal fields
        }
        #endregion

        #region Public ProgramStreamMapPacket class

        /// <summary>
        /// Program stream map: a PES packet whose two flag bytes hold the current/next bit and the
        /// version. They are followed by program descriptors, a list of ElementaryStreamInfo
        /// entries and a CRC. It reuses PESPacket's fields and dump but parses with its own
        /// ReadFromStream.
        /// </summary>
        internal class ProgramStreamMapPacket : PESPacket
        {
            private const byte ClassVersion = 1;

            /// <summary>
            /// The stream ID is fixed to the program stream map code, so callers create it without
            /// passing one.
            /// </summary>
            internal ProgramStreamMapPacket()
                : base((byte) MpegStartCodes.PROGRAM_STREAM_MAP)
            {
            }

            #region Private methods

            /// <summary>
            /// Calls the base Clear first, then empties the entry list. The list is created with
            /// the object and only emptied, never set to null.
            /// </summary>
            protected override void Clear()
            {
                base.Clear();

                elementary_stream_map_length = 0;
                elementaryStreamInfos.Clear();
                crc32 = 0;
                descriptors = null;
            }

            #endregion

            #region Public methods

            /// <summary>
            /// The base PESPacket block comes first, then this class's version byte, map length
            /// (2), entry count (4), each entry's dump, CRC (4) and an optional descriptors dump.
            /// ReadFromDump must read them in exactly this order.
            /// </summary>
            public override void Dump(Stream stream)
            {
                FilterConfig.MpegEnterDump(this, stream);
                try
                {
                    base.Dump(stream);

                    stream.WriteByte(ClassVersion);

                    byte[] buf = new byte[4];

                    MiscFunc.UShortToBytes(elementary_stream_map_length, buf, 0);
                    stream.Write(buf, 0, 2);
                    MiscFunc.UIntToBytes((uint) elementaryStreamInfos.Count, buf, 0);
                    stream.Write(buf, 0, 4);
                    for(int i = 0; i < elementaryStreamInfos.Count; i++)
                    {
                        ((ElementaryStreamInfo) elementaryStreamInfos[i]).Dump(stream);
                    }
                    MiscFunc.UIntToBytes(crc32, buf, 0);
                    stream.Write(buf, 0, 4);

                    stream.WriteByte(descriptors != null ? (byte)0x01 : (byte)0x00);
                    if( descriptors != null )
                        descriptors.Dump(stream);
                }
                finally
                {
                    FilterConfig.MpegLeaveDump(this, stream);
                }
            }

            /// <summary>
            /// Loads the object from a stream created by <c>Dump(Stream stream)</c>.
            /// </summary>
            /// <param name="stream">A stream</param>
            /// <returns>Returns <c>true</c>if the object was successfully loaded from the stream.
            /// Returns <c>false</c> if the object does not support the InitFromStream mehtod OR an error occured while reading the stream.</returns>
            public override bool ReadFromDump(Stream stream)
            {
                bool retValue = false;

                FilterConfig.MpegEnterReadFromDump(this, stream);

                try
                {
                    // The base block is loaded first, and at least 10 more bytes must remain for
                    // this class's part.
                    retValue = base.ReadFromDump(stream) && (stream.Length - stream.Position >= 10);
                    if( retValue )
                    {
                        stream.ReadByte();  // Skip ClassVersion

                        byte[] buf = new byte[4];

                        retValue = stream.Read(buf, 0, 2) == 2;
                        if(retValue)
                        {
                            elementary_stream_map_length = MiscFunc.MakeUShort(buf, 0);
                            retValue = stream.Read(buf, 0, 4) == 4;
                        }
                        // Entry count from the dump. It is zero when the earlier reads failed, so
                        // the loop is skipped.
                        uint numOfElemStreams = (uint) (retValue ? MiscFunc.MakeUInt(buf, 0) : 0);
                        // Stops at the first entry that fails to load. Entries loaded before it
                        // stay in the list.
                        for(int i = 0; i < numOfElemStreams && retValue != false; i++)
                        {
                            ElementaryStreamInfo item = new ElementaryStreamInfo();
                            retValue = item.ReadFromDump(stream);
                            if(retValue)
                                elementaryStreamInfos.Add(item);
                        }
                        if(retValue)
                            retValue = stream.Read(buf, 0, 4) == 4;
                        if(retValue)
                        {
                            crc32 = MiscFunc.MakeUInt(buf, 0);

                            if(stream.ReadByte() == 0x01)
                            {
                                descriptors = new MpegDescriptors();
                                retValue = descriptors.ReadFromDump(stream);
                            }
                        }
                    }
                }
                finally
                {
                    FilterConfig.MpegLeaveReadFromDump(this, stream, retValue);
                }

                return retValue;
            }

            public override bool ReadFromStream(BitStream bs)
            {
                Clear();

                // 12 bytes cover the fixed fields: length (2), the two flag bytes, info length
                // (2), map length (2) and CRC (4).
                bool retValue = bs.HasMoreBits(12*8);
                if(retValue)
                {
                    PES_packet_length = bs.GetUShort(16);

                    // ReadPacketFlags is reused to fetch the current/next and version byte and the
                    // byte after it, whose lowest bit is a marker.
                    retValue = ReadPacketFlags(bs);
                    if(retValue)
                    {
                        // the marker bit has to be set
                        retValue = (packetFlags2 & 0x01) != 0;
                    }

                    // infoLength is the byte count of the program descriptors that follow.
                    ushort infoLength = 0;
                    if(retValue)
                        infoLength = bs.GetUShort(16);
                    // read MPEG-2 descriptors (MPEG-1 doesn't have PSI descriptos there?!)
                    if(retValue)
                    {
                        // The descriptors are parsed up to their bound, and the stream is then
                        // placed exactly on it.
                        if (infoLength > 0)
                        {
                            long endOfDescriptors = bs.Position + infoLength;
                            retValue = endOfDescriptors <= bs.Length;
                            if (retValue)
                            {
                                descriptors = new MpegDescriptors();
                                retValue = descriptors.LoadFromStream(bs, endOfDescriptors);
                                if (retValue)
                                    bs.Position = endOfDescriptors;
                            }
                        }
                    }

                    if(retValue)
                        elementary_stream_map_length = bs.GetUShort(16);
                    // The whole map must fit in the stream before any entry is parsed.
                    if (retValue)
                        retValue = bs.Position + elementary_stream_map_length <= bs.Length;
                    if(retValue)
                    {
                        long endOfElStreamMap = bs.Position + elementary_stream_map_length;

                        // Entries are read until the position reaches the end of the map. The
                        // first failing entry's LastError becomes this packet's error.
                        while(retValue && (bs.Position < endOfElStreamMap))
                        {
                            ElementaryStreamInfo item = new ElementaryStreamInfo();
                            retValue = item.ReadFromStream(bs);
                            if(retValue)
                                elementaryStreamInfos.Add(item);
                            else
                                lastError = item.LastError;
                        }

                        // Places the stream at the map end so that the CRC is read from there.
                        if(retValue)
                            bs.Position = endOfElStreamMap;
                    }

                    if(retValue)
                        crc32 = bs.GetUInt(32);
                }

                if (!retValue)
                {
                    if( lastError.Length == 0 )
                        lastError = "Error reading program stream map packet.";
                    Clear();
                }

                return retValue;
            }

            #endregion

            #region Public properties

            public ushort program_stream_info_length
            {
                get { return PES_packet_length; }
            }

            /// <summary>
            /// Returns <c>true</c> if this program_stream_map is currently applicable. Returns <c>false</c> if the program_stream_map will become valid in the future.
            /// </summary>
            public bool IsCurrent
            {
                // Bit 0x80 of the first flag byte. Version is its low 5 bits; for example, 0x83
                // means current, version 3.
                get { return (packetFlags1 & 0x80) != 0; }
            }
            /// <summary>
            /// Returns 0 for first such definition.
            /// </summary>
            public byte Version
            {
                get { return (byte) (packetFlags1 & 0x1F); }
            }

            #endregion

            #region Protected fields

            protected ushort elementary_stream_map_length = 0;
            protected ArrayList elementaryStreamInfos = new ArrayList();

            protected uint crc32 = 0;

            internal MpegDescriptors descriptors = null;
            #endregion
        }
        #endregion

        #region Public ProgramStreamDirectoryEntry class

        /// <summary>
        /// One access-unit entry of a program stream directory: a stream ID, a 44-bit PES header
        /// offset with its sign kept separately, a reference offset, a PTS, a byte count and coding
        /// indicators. Marker bits split every multi-bit field.
        /// </summary>
        internal class ProgramStreamDirectoryEntry
        {
            private const byte ClassVersion = 1;

            #region Public properties

            /// <summary>
            /// Returns an explanation for the last failed operation. Returns <c>String.Empty</c> if the last call succedeed.
            /// </summary>
            public string LastError
            {
                get { return lastError; }
            }
            #endregion

            #region Protected fields

            /// <summary>
            /// Holds the last error description.
            /// </summary>
            protected  string lastError = string.Empty;
            #endregion

            #region Protected methods

            protected void Clear()
            {
                packet_stream_id = 0;
                PES_header_position_offset_sign = 0;
                PES_header_position_offset = 0;
                reference_offset = 0;
                PTS = 0;
                bytes_to_read = 0;
                intra_coded_indicator = false;
                coding_parameters_indicator = 0;
            }


            #endregion

            #region Public methods

            /// <summary>
            /// Writes 27 bytes: version, stream ID, sign, offset (8), reference offset (2), PTS
            /// (8), byte count (4), intra flag and coding parameters indicator. ReadFromDump asks
            /// for exactly that many remaining bytes.
            /// </summary>
            public virtual void Dump(Stream stream)
            {
                FilterConfig.MpegEnterDump(this, stream);
                try
                {
                    stream.WriteByte(ClassVersion);

                    byte[] buf = new byte[8];

                    stream.WriteByte(packet_stream_id);
                    stream.WriteByte(PES_header_position_offset_sign);
                    MiscFunc.ULongToBytes(PES_header_position_offset, buf, 0);
                    stream.Write(buf, 0, 8);
                    MiscFunc.UShortToBytes(reference_offset, buf, 0);
                    stream.Write(buf, 0, 2);
                    MiscFunc.ULongToBytes(PTS, buf, 0);
                    stream.Write(buf, 0, 8);
                    MiscFunc.UIntToBytes(bytes_to_read, buf, 0);
                    stream.Write(buf, 0, 4);
                    stream.WriteByte(intra_coded_indicator ? (byte)0x01 : (byte)0x00);
                    stream.WriteByte(coding_parameters_indicator);
                }
                finally
                {
                    FilterConfig.MpegLeaveDump(this, stream);
                }
            }

            /// <summary>
            /// Loads the object from a stream created by <c>Dump(Stream stream)</c>.
            /// </summary>
            /// <param name="stream">A stream</param>
            /// <returns>Returns <c>true</c> if the object was successfully loaded from the stream.
            /// Returns <c>false</c> if the object does not support the InitFromStream mehtod OR an error occured while reading the stream.</returns>
            public virtual bool ReadFromDump(Stream stream)
            {
                bool retValue = false;

                FilterConfig.MpegEnterReadFromDump(this, stream);

                try
                {
                    Clear();

                    retValue = stream.Length - stream.Position >= 27;
                    if( retValue )
                    {
                        stream.ReadByte();  // Skip ClassVersion

                        byte[] buf = new byte[8];

                        packet_stream_id = (byte) stream.ReadByte();
                        PES_header_position_offset_sign = (byte) stream.ReadByte();
                        retValue = stream.Read(buf, 0, 8) == 8;
                        if(retValue)
                        {
                            PES_header_position_offset = MiscFunc.MakeULong(buf, 0);
                            retValue = stream.Read(buf, 0, 2) == 2;
                        }
                        if(retValue)
                        {
                            reference_offset = MiscFunc.MakeUShort(buf, 0);
                            retValue = stream.Read(buf, 0, 8) == 8;
                        }
                        if(retValue)
                        {
                            PTS = MiscFunc.MakeULong(buf, 0);
                            retValue = stream.Read(buf, 0, 4) == 4;
                        }

                        if(retValue)
                        {
                            bytes_to_read = MiscFunc.MakeUInt(buf, 0);
                            intra_coded_indicator = ((byte) stream.ReadByte() == 0x01);
                            coding_parameters_indicator = (byte) stream.ReadByte();
                        }
                    }
                }
                finally
                {
                    FilterConfig.MpegLeaveReadFromDump(this, stream, retValue);
                }

                return retValue;
            }

            /// <summary>
            /// Tries to read structure from a bitstream.
            /// </summary>
            public bool ReadFromStream(BitStream bs)
            {
                Clear();

                // At least 18 bytes must remain before parsing starts.
                bool retValue = bs.HasMoreBits(18*8);
                if(retValue)
                {
                    packet_stream_id = bs.GetByte();
                    // The sign bit is kept apart from the magnitude, and the offset itself is
                    // stored unsigned.
                    PES_header_position_offset_sign = bs.GetByte(1);
                    retValue = bs.GetNextBits(1) == 0x01;
                    // The offset's magnitude is 14, 15 and 15 bits, placed at bits 43 to 30, 29 to
                    // 15 and 14 to 0, with a marker after each group.
                    if(retValue)
                        PES_header_position_offset = bs.GetULong(14) << 30;
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    if(retValue)
                        PES_header_position_offset |= bs.GetULong(15) << 15;
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    if(retValue)
                        PES_header_position_offset |= bs.GetULong(15);
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    if(retValue)
                        reference_offset = bs.GetUShort(16);
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    // After the reference offset's marker, 3 bits are skipped before a 33-bit PTS
                    // in the usual 3/15/15 layout with marker bits.
                    if(retValue)
                        bs.SkipBits(3);
                    if(retValue)
                        PTS = bs.GetULong(3) << 30;
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    if(retValue)
                        PTS |= bs.GetULong(15) << 15;
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    if(retValue)
                        PTS |= bs.GetULong(15);
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    // bytes_to_read is 15 high bits and 8 low bits with a marker between them, a
                    // 23-bit count. Example: high part 1 and low part 0x10 give 256 + 16 = 272.
                    if(retValue)
                        bytes_to_read = bs.GetUInt(15) << 8;
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    if(retValue)
                        bytes_to_read |= bs.GetUInt(8);
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    if(retValue)
                    {
                        // Final byte after the last marker: a 1-bit intra flag, a 2-bit coding
                        // parameters indicator and 4 skipped bits.
                        intra_coded_indicator = bs.GetNextBits(1) == 0x01;
                        coding_parameters_indicator = bs.GetByte(2);
                        bs.SkipBits(4);
                    }
                }

                if (!retValue)
                {
                    if( lastError.Length == 0 )
                        lastError = "Error reading program stream directory entry.";
                    Clear();
                }

                return retValue;
            }

            #endregion Public methods

            #region Internal fields

            internal byte packet_stream_id = 0;
            internal byte PES_header_position_offset_sign = 0;
            internal UInt64 PES_header_position_offset = 0;
            internal ushort reference_offset = 0;
            internal UInt64 PTS = 0;
            internal uint bytes_to_read = 0;
            internal bool intra_coded_indicator = false;
            internal byte coding_parameters_indicator = 0;

            #endregion
        }
        #endregion

        #region Public ProgramStreamDirectory class

        /// <summary>
        /// Program stream directory packet: a count of access units, 45-bit offsets to the previous
        /// and next directories, and one ProgramStreamDirectoryEntry per access unit. The entries
        /// are kept in entries, which is null when there are none.
        /// </summary>
        internal class ProgramStreamDirectory : ILoadable
        {
            private const byte ClassVersion = 1;

            #region Public properties

            /// <summary>
            /// Returns an explanation for the last failed operation. Returns <c>String.Empty</c> if the last call succedeed.
            /// </summary>
            public string LastError
            {
                get { return lastError; }
            }
            #endregion
            #region Protected fields

            /// <summary>
            /// Holds the last error description.
            /// </summary>
            protected  string lastError = string.Empty;
            #endregion

            #region Protected methods

            protected void Clear()
            {
                PES_packet_length = 0;
                number_of_access_units = 0;
                prev_directory_offset = next_directory_offset = 0;
                entries = null;
            }


            #endregion

            #region Public methods

            /// <summary>
            /// Writes a 25-byte header (version, length, unit count, two 8-byte offsets, a 4-byte
            /// entry count) and then each entry. A null entries list is written as a count of zero.
            /// </summary>
            public virtual void Dump(Stream stream)
            {
                FilterConfig.MpegEnterDump(this, stream);
                try
                {
                    stream.WriteByte(ClassVersion);

                    byte[] buf = new byte[8];

                    MiscFunc.UShortToBytes(PES_packet_length, buf, 0);
                    stream.Write(buf, 0, 2);
                    MiscFunc.UShortToBytes(number_of_access_units, buf, 0);
                    stream.Write(buf, 0, 2);
                    MiscFunc.ULongToBytes(prev_directory_offset, buf, 0);
                    stream.Write(buf, 0, 8);
                    MiscFunc.ULongToBytes(next_directory_offset, buf, 0);
                    stream.Write(buf, 0, 8);
                    int count = entries == null ? 0 : entries.Count;
                    MiscFunc.UIntToBytes((uint) count, buf, 0);
                    stream.Write(buf, 0, 4);

                    if( entries != null )
                    {
                        for(int i = 0; i < entries.Count; i++)
                        {
                            ((ProgramStreamDirectoryEntry) entries[i]).Dump(stream);
                        }
                    }
                }
                finally
                {
                    FilterConfig.MpegLeaveDump(this, stream);
                }
            }

            /// <summary>
            /// Loads the object from a stream created by <c>Dump(Stream stream)</c>.
            /// </summary>
            /// <param name="stream">A stream</param>
            /// <returns>Returns <c>true</c>if the object was successfully loaded from the stream.
            /// Returns <c>false</c> if the object does not support the InitFromStream mehtod OR an error occured while reading the stream.</returns>
            public virtual bool ReadFromDump(Stream stream)
            {
                bool retValue = false;

                FilterConfig.MpegEnterReadFromDump(this, stream);

                try
                {
                    Clear();

                    retValue = stream.Length - stream.Position >= 25;
                    if( retValue )
                    {
                        stream.ReadByte();  // Skip ClassVersion

                        byte[] buf = new byte[8];

                        retValue = stream.Read(buf, 0, 2) == 2;
                        if(retValue)
                        {
                            PES_packet_length = MiscFunc.MakeUShort(buf, 0);
                            retValue = stream.Read(buf, 0, 2) == 2;
                        }
                        if(retValue)
                        {
                            number_of_access_units = MiscFunc.MakeUShort(buf, 0);
                            retValue = stream.Read(buf, 0, 8) == 8;
                        }
                        if(retValue)
                        {
                            prev_directory_offset = MiscFunc.MakeULong(buf, 0);
                            retValue = stream.Read(buf, 0, 8) == 8;
                        }
                        if(retValue)
                        {
                            next_directory_offset = MiscFunc.MakeULong(buf, 0);
                            retValue = stream.Read(buf, 0, 4) == 4;
                        }
                        if(retValue)
                        {
                            uint count = MiscFunc.MakeUInt(buf, 0);
                            // entries stays null when the dump holds no entries, just as
                            // ReadFromStream leaves it for zero access units.
                            if(count > 0)
                            {
                                entries = new ArrayList();
                                for(int i = 0; i < count && retValue != false; i++)
                                {
                                    ProgramStreamDirectoryEntry item = new ProgramStreamDirectoryEntry();
                                    retValue = item.ReadFromDump(stream);
                                    if(retValue)
                                        entries.Add(item);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    FilterConfig.MpegLeaveReadFromDump(this, stream, retValue);
                }

                return retValue;
            }

            /// <summary>
            /// Tries to read structure from a bitstream.
            /// </summary>
            public bool ReadFromStream(BitStream bs)
            {
                Clear();

                // 128 bits are the 16-bit length plus the 112-bit fixed part: a 15-bit count, two
                // 45-bit offsets and seven marker bits.
                bool retValue = bs.HasMoreBits(128);
                if(retValue)
                {
                    PES_packet_length = bs.GetUShort(16);
                }
                if(retValue)
                {
                    // The end here is position plus length, with no minus one, and is used for the
                    // final seek.
                    long endOfPacket = bs.Position + PES_packet_length;

                    // A 15-bit access unit count followed by a marker bit.
                    number_of_access_units = bs.GetUShort(15);
                    retValue = bs.GetNextBits(1) == 0x01;
                    // prev_directory_offset is three 15-bit groups placed at bits 44 to 30, 29 to
                    // 15 and 14 to 0, each followed by a marker. next_directory_offset has the
                    // same layout.
                    if(retValue)
                        prev_directory_offset = bs.GetULong(15) << 30;
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    if(retValue)
                        prev_directory_offset |= bs.GetULong(15) << 15;
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    if(retValue)
                        prev_directory_offset |= bs.GetULong(15);
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    if(retValue)
                        next_directory_offset = bs.GetULong(15) << 30;
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    if(retValue)
                        next_directory_offset |= bs.GetULong(15) << 15;
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;
                    if(retValue)
                        next_directory_offset |= bs.GetULong(15);
                    if(retValue)
                        retValue = bs.GetNextBits(1) == 0x01;

                    if(retValue)
                    {
                        if(number_of_access_units > 0)
                        {
                            entries = new ArrayList();
                            // Stops at the first entry that fails and takes that entry's LastError
                            // as this directory's error.
                            for(int i = 0; i < number_of_access_units && retValue != false; i++)
                            {
                                ProgramStreamDirectoryEntry item = new ProgramStreamDirectoryEntry();
                                retValue = item.ReadFromStream(bs);
                                if(retValue)
                                    entries.Add(item);
                                else
                                    lastError = item.LastError;
                            }
                        }
                    }
                    // seek to the next pack if it exists
                    if(retValue)
                        bs.Position = endOfPacket;
                }

                if (!retValue)
                {
                    if( lastError.Length == 0 )
                        lastError = "Error reading program stream directory.";
                    Clear();
                }

                return retValue;
            }

            #endregion Public methods

            #region Public properties

            /// <summary>
            /// Returns the length of this packet (including header).
            /// </summary>
            public ushort PacketLength
            {
                get { return PES_packet_length; }
            }
            #endregion

            #region Internal fields

            internal ushort PES_packet_length = 0;
            internal ushort number_of_access_units = 0;
            internal UInt64 prev_directory_offset = 0;
            internal UInt64 next_directory_offset = 0;
            internal ArrayList entries = null;

            #endregion Internal fields
        }
        #endregion

        #region Public PrivateStream1PESPacket class
        // the `private stream 1' keeps the services and additional information such as AC3 audio DVD, closed caption etc.
        internal class PrivateStream1PESPacket : PESPacket
        {
            private const byte ClassVersion = 1;

            /// <summary>
            /// Private stream 1 packet. After the standard PES header it reads a sub-header (data
            /// identifier, substream ID, optional PTS extension and output rate), derives the
            /// payload type from the data identifier, and hands the payload to an AC3, DTS, LPCM,
            /// EBU or subtitle parser. The process flags decide which parsers run.
            /// </summary>
            internal PrivateStream1PESPacket()
                : base((byte) MpegStartCodes.PRIVATE_STREAM_1)
            {
            }

            #region Important methods

            /// <summary>
            /// Dispatches on DataType, which DetermineDataType must already have set. Audio frames
            /// are added to audioFrames, which is created if it is null. EBU results are not kept
            /// and do not change retValue. Subtitles go through the parser only under the condition
            /// below, and their outcome does not fail the packet. Other types return true without
            /// reading.
            /// </summary>
            internal bool ReadPacketBody(BitStream bs, long packetEndPos)
            {
                bool retValue = true;

                switch(DataType)
                {
                case PrivateStream1StreamTypes.AC3:
                    MpegAudio.AC3Frame frame = new MpegAudio.AC3Frame();
                    retValue = frame.ReadFromStream(bs, packetEndPos);
                    if(retValue)
                    {
                        if(audioFrames == null)
                            audioFrames = new ArrayList();
                        audioFrames.Add(frame);
                    }
                    break;
                case PrivateStream1StreamTypes.EBU:
                    if(processEBUPackets)
                    {
                        MpegEBU.EBUPesPacket ebuPacket = new MpegEBU.EBUPesPacket();
                        ebuPacket.ReadFromStream(bs, packetEndPos);
                    }
                    break;
                case PrivateStream1StreamTypes.DTS:
                    MpegAudio.DTSFrame dtsFrame = new MpegAudio.DTSFrame();
                    retValue = dtsFrame.ReadFromStream(bs, packetEndPos);
                    if(retValue)
                    {
                        if(audioFrames == null)
                            audioFrames = new ArrayList();
                        audioFrames.Add(dtsFrame);
                    }
                    break;
                case PrivateStream1StreamTypes.PCM:
                    MpegAudio.LPCMFrame lpcmFrame = new MpegAudio.LPCMFrame();
                    retValue = lpcmFrame.ReadFromStream(bs, packetEndPos);
                    if(retValue)
                    {
                        if(audioFrames == null)
                            audioFrames = new ArrayList();
                        audioFrames.Add(lpcmFrame);
                    }
                    break;
                case PrivateStream1StreamTypes.Subpicture:
                    // Only data identifier 0x20 reaches the subtitle parser, although
                    // DetermineDataType maps 0x00 and 0x20 to 0x3F to Subpicture.
                    if(data_identifier == 0x20 && processSubtitles)
                    {
                        MpegSubtitles subs = new MpegSubtitles();
                        retValue = subs.ReadFromStream(bs, packetEndPos);
                        if(retValue)
                        {
                            if(subtitleFrames == null)
                                subtitleFrames = new ArrayList();
                            subtitleFrames.Add(subs);
                        }

                        // processing subtitles is not implemented or failed
                        retValue = true;
                    }
                    break;
                }

                return retValue;
            }

            /// <summary>
            /// Records the payload size and parses the sub-header. If bytes remain, it derives the
            /// type and, when processTheData is set, parses the body. On success the stream is
            /// placed at endOfPacket, however much the parsers consumed.
            /// </summary>
            internal override bool ReadPacketData(BitStream bs, ushort dataLength)
            {
                bool retValue = bs.Position + dataLength <= bs.Length;
                if(retValue)
                {
                    // packetLength holds the payload size that PESPacket.ReadFromStream passes in:
                    // the bytes after the PES header.
                    packetLength = dataLength;

                    long endOfPacket = bs.Position + packetLength;

                    // parse the packet header
                    retValue = ReadPacketHeader(bs);
                    if (retValue)
                    {
                        // A sub-header that fills the whole payload leaves dataType at Unknown and
                        // skips the body.
                        if (endOfPacket > bs.Position)
                        {
                            // cache the packet type
                            dataType = DetermineDataType();
                            if (processTheData)
                                retValue = ReadPacketBody(bs, endOfPacket);
                        }
                    }
                    if (retValue)
                        bs.Position = endOfPacket;
                }
                else
                {
                    // Only the too-short case is logged here. Failures inside the header or body
                    // parsers return false without a warning.
                    FilterConfig.Log.warn("PrivateStream1PESPacket.ReadPacketData() - unexpected end of stream, pos: {0}",
                        bs.Position);
                }

                return retValue;
            }

            #endregion Important methods

            #region Private methods

            /// <summary>
            /// The frame lists are emptied, not set to null, so they can be reused.
            /// </summary>
            protected override void Clear()
            {
                base.Clear();

                data_identifier = 0;
                dataType = PrivateStream1StreamTypes.Unknown;
                sub_stream_id = 0;
                PTS_extension_flag = 0;
                output_data_rate_flag = 0;
                PES_data_packet_header_length = 0;
                PTS_extension = 0;
                output_data_rate = 0;
                if(audioFrames != null)
                    audioFrames.Clear();
                if(subtitleFrames != null)
                    subtitleFrames.Clear();
            }
            #endregion
            #region Public methods

            /// <summary>
            /// After the base block it writes version, payload length (2), five sub-header bytes,
            /// PTS extension (2), output rate (4), the data type byte and a 4-byte frame count, 19
            /// bytes in all. Each audio frame's own dump follows.
            /// </summary>
            public override void Dump(Stream stream)
            {
                FilterConfig.MpegEnterDump(this, stream);
                try
                {
                    base.Dump(stream);

                    stream.WriteByte(ClassVersion);

                    byte[] buf = new byte[4];
                    MiscFunc.UShortToBytes(packetLength, buf, 0);
                    stream.Write(buf, 0, 2);
                    stream.WriteByte(data_identifier);
                    stream.WriteByte(sub_stream_id);
                    stream.WriteByte(PTS_extension_flag);
                    stream.WriteByte(output_data_rate_flag);
                    stream.WriteByte(PES_data_packet_header_length);
                    MiscFunc.UShortToBytes(PTS_extension, buf, 0);
                    stream.Write(buf, 0, 2);
                    MiscFunc.UIntToBytes(output_data_rate, buf, 0);
                    stream.Write(buf, 0, 4);
                    stream.WriteByte((byte)dataType);

                    int count = audioFrames == null ? 0 : audioFrames.Count;
                    MiscFunc.UIntToBytes((uint) count, buf, 0);
                    stream.Write(buf, 0, 4);

                    if( audioFrames != null )
                    {
                        for(int i = 0; i < count; i++)
                        {
                            ((MpegAudio.IAudioFrame) audioFrames[i]).Dump(stream);
                        }
                    }
                }
                finally
                {
                    FilterConfig.MpegLeaveDump(this, stream);
                }
            }

            /// <summary>
            /// Loads the object from a stream created by <c>Dump(Stream stream)</c>.
            /// </summary>
            /// <param name="stream">A stream</param>
            /// <returns>Returns <c>true</c>if the object was successfully loaded from the stream.
            /// Returns <c>false</c> if the object does not support the InitFromStream mehtod OR an error occured while reading the stream.</returns>
            public override bool ReadFromDump(Stream stream)
            {
                bool retValue = false;

                FilterConfig.MpegEnterReadFromDump(this, stream);

                try
                {
                    // The base block is loaded first, and at least 19 more bytes must remain for
                    // this class's part.
                    retValue = base.ReadFromDump(stream) && (stream.Length - stream.Position >= 19);
                    if( retValue )
                    {
                        stream.ReadByte();  // Skip ClassVersion

                        byte[] buf = new byte[4];
                        retValue = stream.Read(buf, 0, 2) == 2;
                        packetLength = MiscFunc.MakeUShort(buf, 0);
                        data_identifier = (byte) stream.ReadByte();
                        sub_stream_id = (byte) stream.ReadByte();
                        PTS_extension_flag = (byte) stream.ReadByte();
                        output_data_rate_flag = (byte) stream.ReadByte();
                        PES_data_packet_header_length = (byte) stream.ReadByte();
                        {
                            retValue = stream.Read(buf, 0, 2) == 2;
                            PTS_extension = MiscFunc.MakeUShort(buf, 0);
                        }
                        {
                            retValue = stream.Read(buf, 0, 4) == 4;
                            output_data_rate = MiscFunc.MakeUInt(buf, 0);
                        }
                        // The type byte read here decides which frame class each dumped audio
                        // frame is rebuilt as.
                        dataType = (PrivateStream1StreamTypes) stream.ReadByte();
                        {
                            retValue = stream.Read(buf, 0, 4) == 4;
                            uint count = MiscFunc.MakeUInt(buf, 0);
                            if(count > 0)
                            {
                                if(audioFrames == null)
                                    audioFrames = new ArrayList();
                                for(int i = 0; i < count && retValue != false; i++)
                                {
                                    MpegAudio.IAudioFrame item = null;
                                    // AC3, PCM and DTS each rebuild their own frame class. The
                                    // loop stops at the first frame that fails to load.
                                    switch(DataType)
                                    {
                                    case PrivateStream1StreamTypes.AC3:
                                        item = new MpegAudio.AC3Frame();
                                    retValue = item.ReadFromDump(stream);
                                    if(retValue)
                                        audioFrames.Add(item);
                                    break;
                                    case PrivateStream1StreamTypes.PCM:
                                        item = new MpegAudio.LPCMFrame();
                                    retValue = item.ReadFromDump(stream);
                                    if(retValue)
                                        audioFrames.Add(item);
                                    break;
                                    case PrivateStream1StreamTypes.DTS:
                                        item = new MpegAudio.DTSFrame();
                                    retValue = item.ReadFromDump(stream);
                                    if(retValue)
                                        audioFrames.Add(item);
                                    break;
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    FilterConfig.MpegLeaveReadFromDump(this, stream, retValue);
                }

                return retValue;
            }

            #endregion

            #region Protected methods

            /// <summary>
            /// Reads the sub-header: data identifier, substream ID, then one byte holding the PTS
            /// extension flag, the output rate flag, 2 reserved bits and a 4-bit header length.
            /// When flagged, a 2-byte PTS extension (7 reserved bits and 9 bits) and a 4-byte
            /// output rate (4 reserved bits and 28 bits) follow. The rest of the declared header
            /// length is skipped.
            /// </summary>
            protected virtual bool ReadPacketHeader(BitStream bs)
            {
                bool retValue = false;

                // read PES_header related fields
                retValue = bs.HasMoreBits(3*8);
                if(retValue)
                {
                    data_identifier = bs.GetByte();

                    // A zero identifier is only logged. Parsing continues, and DetermineDataType
                    // maps it to Subpicture.
                    if (data_identifier == 0)
                    {
                        FilterConfig.Log.warn("data_identifier == 0");
                    }

                    sub_stream_id = bs.GetByte();
                    PTS_extension_flag = bs.GetByte(1);
                    output_data_rate_flag = bs.GetByte(1);
                    bs.SkipBits(2);	//reserved
                    PES_data_packet_header_length = bs.GetByte(4);
                    if(PTS_extension_flag == 0x01)
                    {
                        retValue = bs.HasMoreBits(2*8);
                        if(retValue)
                        {
                            bs.SkipBits(7);	//reserved
                            PTS_extension = bs.GetUShort(9);
                        }
                    }
                    if(retValue && output_data_rate_flag == 0x01)
                    {
                        retValue = bs.HasMoreBits(4*8);
                        if(retValue)
                        {
                            bs.SkipBits(4);	//reserved
                            output_data_rate = bs.GetUInt(28);
                        }
                    }
                    // Remaining header bytes are the declared length minus 2 for the PTS extension
                    // and minus 4 for the output rate when present, and the loop then consumes one
                    // byte fewer than that. Example: a length of 8 with both flags leaves 2 and
                    // skips 1 byte; a length of 6 with both flags leaves 0 and skips none.
                    if(retValue && PES_data_packet_header_length > 0)
                    {
                        int i = PES_data_packet_header_length;
                        if(PTS_extension_flag == 0x01)
                        {
                            i -= 2;
                        }
                        if(output_data_rate_flag == 0x01)
                        {
                            i -= 4;
                        }
                        if(i > 0)
                        {
                            for(int c = 0; c < i-1; c++)
                            {
                                bs.GetByte();
                            }
                        }
                    }
                }
                else
                {
                    FilterConfig.Log.trace("PrivateStream1PESPacket.ReadPacketHeader(): unexpected end of stream, pos: {0}",
                        bs.Position);
                }

                // The identifier is traced only when paranoidalLogging is on.
                if (FilterConfig.paranoidalLogging)
                    FilterConfig.Log.trace("PRIVATE_STREAM_1 encountered, data_identifier: 0x{0}", data_identifier.ToString("X2"));

                return retValue;
            }

            #endregion

            #region Private methods

            /// <summary>
            /// Maps data_identifier ranges to payload types: 0x00 or 0x20 to 0x3F subpicture, 0x10
            /// to 0x1F or 0x99 to 0x9B EBU, 0x08 or 0x80 to 0x87 AC3, 0x0A or 0xA0 to 0xA9 PCM,
            /// 0x88 to 0x90 DTS, 0xBD raw audio, anything else Unknown. Example: 0x81 gives AC3,
            /// 0x89 gives DTS and 0xA0 gives PCM.
            /// </summary>
            private PrivateStream1StreamTypes DetermineDataType()
            {
                // && binds more tightly than ||, so each test reads as a single value or a range,
                // e.g. zero or 0x20 to 0x3F.
                if(data_identifier == 0x00 || data_identifier >= 0x20 && data_identifier <= 0x3F)
                    return PrivateStream1StreamTypes.Subpicture;
                if(data_identifier >= 0x10 && data_identifier <= 0x1F ||
                    data_identifier >= 0x99 && data_identifier <= 0x9B)
                    return PrivateStream1StreamTypes.EBU;
                if(data_identifier == 0x08 || data_identifier >= 0x80
                    && data_identifier <= 0x87)
                    return PrivateStream1StreamTypes.AC3;
                if(data_identifier == 0x0A || data_identifier >= 0xA0 && data_identifier <= 0xA9)
                    return PrivateStream1StreamTypes.PCM;
                if(data_identifier >= 0x88 && data_identifier <= 0x90)
                    return PrivateStream1StreamTypes.DTS;
                if(data_identifier == 0xBD)
                    return PrivateStream1StreamTypes.RawAudio;

                return PrivateStream1StreamTypes.Unknown;
            }

            #endregion

            #region Public properties

            /// <summary>
            /// Returns the Private Stream 1 datatype.
            /// </summary>
            public PrivateStream1StreamTypes DataType
            {
                get { return dataType; }
            }

            /// <summary>
            /// For these packets audio is decided by DataType rather than by the stream ID bits, so
            /// it is only meaningful after ReadPacketData has set the type.
            /// </summary>
            public override bool IsAudioStream
            {
                get { return DataType == PrivateStream1StreamTypes.AC3 || DataType == PrivateStream1StreamTypes.PCM || DataType == PrivateStream1StreamTypes.DTS || DataType == PrivateStream1StreamTypes.SDDS || DataType == PrivateStream1StreamTypes.RawAudio; }
            }
            #endregion

            #region Internal fields

            /// <summary>
            /// Payload size after the PES header, set by ReadPacketData and written by Dump.
            /// </summary>
            internal ushort packetLength = 0;
            internal byte data_identifier = 0;
            internal byte sub_stream_id = 0;
            internal byte PTS_extension_flag = 0;
            internal byte output_data_rate_flag = 0;
            internal byte PES_data_packet_header_length = 0;
            internal ushort PTS_extension = 0;
            internal uint output_data_rate = 0;

            // should be IAudioFrame[]
            internal ArrayList audioFrames = new ArrayList();
            // should be SubtitleFrame[]
            internal ArrayList subtitleFrames = new ArrayList();

            // indicates the private stream 1 user data type
            internal PrivateStream1StreamTypes dataType = PrivateStream1StreamTypes.Unknown;

            /// <summary>
            /// processTheData turns body parsing on or off as a whole. The two flags after it
            /// enable the EBU and subtitle parsers, which are off by default.
            /// </summary>
            internal bool processTheData = true;
            internal bool processEBUPackets = false;
            internal bool processSubtitles = false;

            #endregion
        }
        #endregion
    }
}
