/*
 * Extracts technical properties of an MPEG audio stream: version, layer, bitrate, sampling rate,
 * channel mode, frame count and duration. ReadFromStream first reads any ID3v2 tags and then scans
 * past them for the first valid frame header, caching its position in firstSyncPos. It decodes
 * that four-byte header into the instance fields and then looks for a Xing/Info block; only when
 * none was kept does it look for a VBRI block. Either block replaces frame count, duration and
 * bitrate with values derived from its frame count and the audio byte length, while
 * constant-bitrate streams divide the audio byte length by the frame length. Every load first
 * resets results through Clear and ClearError, and a failure returns false, usually with a message
 * in LastError.
 */
using System;
using System.IO;
using System.Text;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
    /// <summary>
    /// One instance keeps only the results of its most recent LoadFromFile or ReadFromStream call,
    /// because each call resets them first; read the properties before loading the next stream.
    /// </summary>
    internal class MP3FileParser
    {
        #region XingHeader Class Definition

        /// <summary>
        /// Filled by IsXingVBR from the Xing or Info block. Multi-byte values are read big-endian,
        /// and each optional value is read only when its flag bit is set, so absent ones stay zero.
        /// </summary>
        public class XingHeader
        {
            /// <summary>
            /// Copy of bit 3 of the second header byte: 1 for MPEG-1, 0 for MPEG-2 and 2.5. It
            /// selects the side-info offset and the VbrBitRates row.
            /// </summary>
            public int h_id = 0;
            public int samprate = 0;
            public uint flags = 0;
            public uint frames = 0;
            public uint bytes = 0;
            public uint vbr_scale = 0;
            /// <summary>
            /// Fixed at 100 bytes and filled only when flag bit 4 is set; the read must return all
            /// 100 bytes or the block is dropped.
            /// </summary>
            public byte[] toc = new byte[100];
        }

        #endregion

        #region FraunhoferHeader Class Definition

        /// <summary>
        /// Filled by IsFraunhoferVBR. The fields after the signature occur in the stream in the
        /// order declared here, each read big-endian.
        /// </summary>
        public class FraunhoferHeader
        {
            /// <summary>
            /// Derived from the frame header's version and sampling bits, not from the VBRI block;
            /// it stays 0 for unlisted combinations, which fails the VBRI check.
            /// </summary>
            public int     SampleRate          = 0;
            public byte[]  VbriSignature       = new byte[4];
            public uint    VbriVersion         = 0;
            public float   VbriDelay           = 0;
            public uint    VbriQuality         = 0;
            public uint    VbriStreamBytes     = 0;
            public uint    VbriStreamFrames    = 0;
            public uint    VbriTableSize       = 0;
            public int     VbriTableScale      = 0;
            public int     VbriEntryBytes      = 0;
            public uint    VbriEntryFrames     = 0;
            /// <summary>
            /// Holds VbriTableSize + 1 entries, each already multiplied by VbriTableScale.
            /// </summary>
            public int[]   VbriTable           = null;
        }
        #endregion

        // Member variables
        private MP3Version version;
        private MP3Layer layer;
        private MP3Mode mode;
        private MP3Emphasis emphasis;
        private MP3SubFormat subFormat;
        private string lastError = String.Empty;

        /// <summary>
        /// -1 means no frame header has been located yet. GotoFirstSyncPos scans only while this is
        /// negative; otherwise it just seeks back to it.
        /// </summary>
        private long firstSyncPos = -1;
        /// <summary>
        /// Whole stream length including tags; the frame-count calculations subtract the leading
        /// bytes and any ID3v1 tag from it.
        /// </summary>
        private long streamSize = 0;

        private MP3VBRType vbrType = MP3VBRType.CBR;
        private int bitRate = 0;
        private int samplingFreq = 0;
        private int extension = 0;
        private int modeExtension = 0;

        /// <summary>
        /// Bytes per frame from the first header. DecodeMp3Header fails when it is zero, so the CBR
        /// division in ReadFromStream never sees zero.
        /// </summary>
        private int frameLength = 0;
        private uint totalFrames = 0;

        private bool isErrorProtected = false;
        private bool isFramePadded = false;
        private bool isCopyrighted = false;
        private bool isOriginal = false;
        private bool isVBR = false;

        private double frameDuration = 0;       // in ms
        private double totalDuration = 0;       // in ms

        /// <summary>
        /// Left non-null after an Info block as well as a Xing one, and a non-null value stops the
        /// VBRI check.
        /// </summary>
        private XingHeader xingHeader = null;
        private FraunhoferHeader fraunhoferHeader = null;
        /// <summary>
        /// Loaded lazily by IsID3v1Available and then reused for the rest of the load.
        /// </summary>
        private ID3Version1Tag tag1 = null;
        private ID3Version2Tags tags2 = null;

        public MP3FileParser()
        {
        }

        public string LastError
        {
            get { return lastError; }
        }

        public void ClearError()
        {
            lastError = String.Empty;
        }

        public long FirstHeaderPos
        {
            get { return firstSyncPos; }
        }

        public long StreamSize
        {
            get { return streamSize; }
        }

        public MP3Version Version
        {
            get { return version; }
        }

        public MP3Layer Layer
        {
            get { return layer; }
        }

        public MP3Mode Mode
        {
            get { return mode; }
        }

        public MP3Emphasis Emphasis
        {
            get { return emphasis; }
        }

        public MP3SubFormat SubFormat
        {
            get { return subFormat; }
        }

        public int BitRate
        {
            get { return bitRate; }
        }

        public int SamplingFreq
        {
            get { return samplingFreq; }
        }

        public int Extension
        {
            get { return extension; }
        }

        public int ModeExtension
        {
            get { return modeExtension; }
        }

        public int FrameLength
        {
            get { return frameLength; }
        }

        public uint TotalFrames
        {
            get { return totalFrames; }
        }

        public bool IsErrorProtected
        {
            get { return isErrorProtected; }
        }

        public bool IsFramePadded
        {
            get { return isFramePadded; }
        }

        public bool IsCopyrighted
        {
            get { return isCopyrighted; }
        }

        public bool IsOriginal
        {
            get { return isOriginal; }
        }

        public bool IsVBR
        {
            get { return isVBR; }
        }

        public MP3VBRType VBRType
        {
            get { return vbrType; }
        }

        public double FrameDuration
        {
            get { return frameDuration; }
        }

        public double TotalDuration
        {
            get { return totalDuration; }
        }

        public XingHeader XingVBRHeader
        {
            get { return xingHeader; }
        }

        public FraunhoferHeader FraunhoferVBRIHeader
        {
            get { return fraunhoferHeader; }
        }

        public ID3Version1Tag ID3V1Tag
        {
            get { return tag1; }
        }

        public ID3Version2Tags ID3V2Tags
        {
            get { return tags2; }
        }

        /// <summary>
        /// Resets sizes, counts, flags and parsed headers before each load. Version, layer, mode,
        /// emphasis, subFormat and lastError are not reset here and keep the values from the
        /// previous decode.
        /// </summary>
        private void Clear()
        {
            firstSyncPos = -1;
            streamSize = 0;
            bitRate = samplingFreq = extension =
                modeExtension = frameLength = 0;
            totalFrames = 0;
            isErrorProtected = isFramePadded = isCopyrighted =
                isOriginal = isVBR = false;
            frameDuration = totalDuration = 0;
            vbrType = MP3VBRType.CBR;

            xingHeader = null;
            fraunhoferHeader = null;
            tag1 = null;
            tags2 = null;
        }

		/// <summary>
		/// Opens the file read-only while letting other processes read and write it, parses it
		/// through ReadFromStream, and closes it in the finally block. A missing file returns false
		/// with the localized not-exist message.
		/// </summary>
		public bool LoadFromFile( string fileName )
		{
			Clear();
			ClearError();

			bool result = System.IO.File.Exists( fileName );
			if( result )
			{
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                try
                {
				    result = ReadFromStream( fs );
                }
                finally
                {
                    fs.Close();
                }
			}
            else
            {
                lastError = Loc.GetString("messages.ErrFileNotExist");
            }
			return result;
		}

        /// <summary>
        /// Bit 1 of the third header byte.
        /// </summary>
        private bool IsTheFramePadded( byte[] data )
        {
            return ( ( data[2] >> 1 ) & 1 ) == 1;
        }

		/// <summary>
		/// Accepts four header bytes only when the first byte is 0xFF and the top three bits of the
		/// second byte are set, giving 11 sync bits. It also requires that the second byte is not
		/// 0xFF, the bitrate index (high nibble of the third byte) is not 15, and the sampling
		/// index (bits 3-2 of the third byte) is not 3. Example: FF FB 90 64 passes, while FF FB F0
		/// 64 fails on bitrate index 15.
		/// </summary>
		private bool IsValidSync( byte[] data )
		{
            return ( data[0] == 255 &&
                     ( data[1] >> 5 & 7 ) == 7 &&
                     data[1] != 255 &&
                     data[2] >> 4 != 15 &&
                     ( ( ( data[2] >> 2) & 3 ) != 3 ) ) ;
		}

        /// <summary>
        /// Looks for a RIFF signature at the first byte after any ID3v2 tags. This moves the stream
        /// position, but the header bytes are already read before the call and both VBR checks
        /// reseek through GotoFirstSyncPos.
        /// </summary>
        private bool IsWav( Stream stream )
        {
            byte[] data = new byte[4];
            if( ID3V2Tags != null )
                stream.Seek( ID3V2Tags.TagsSize, SeekOrigin.Begin );
            else
                stream.Seek( 0, SeekOrigin.Begin );
            stream.Read( data, 0, 4 );
            return Encoding.ASCII.GetString( data, 0, 4 ) == "RIFF";
        }

        /// <summary>
        /// Leaves the stream at the first frame header and returns whether one was found. The first
        /// call scans from the end of the ID3v2 tags, or from offset 0: it reads four bytes and,
        /// when they fail IsValidSync, steps back three so the window advances one byte at a time.
        /// Example: 2048 bytes of tags and a header at offset 2050 give firstSyncPos 2050 after
        /// three windows.
        /// </summary>
        private bool GotoFirstSyncPos( Stream stream )
        {
            bool result = false;
            if( firstSyncPos < 0 )
            {
                byte[] data = new byte[4];
                stream.Seek( tags2 != null ? tags2.TagsSize : 0, SeekOrigin.Begin );
                // The loop also stops when fewer than four bytes remain, leaving firstSyncPos at
                // -1 so the method returns false.
                while( stream.Position < streamSize )
                {
                    if( stream.Read(data, 0, 4) != 4 )
                        break;

                    if( IsValidSync( data ) )
                    {
                        firstSyncPos = stream.Position - 4;
                        break;
                    }
                    else
                    {
                        stream.Seek( -3, SeekOrigin.Current );
                    }
                }
            }

            // Later calls skip the scan and only seek, so the cached position holds until Clear
            // resets it.
            if( firstSyncPos >= 0 )
                result = ( stream.Seek( firstSyncPos, SeekOrigin.Begin ) == firstSyncPos );
            return result;
        }

		private bool DecodeMp3Header(byte[] data)
		{
            bool result = false;

			// verify whether the frame header is initialized properly
			if( IsValidSync( data ) )
            {
                byte val = 0;
				// Version code in bits 4-3 of the second byte; code 1 maps to Reserved.
				val = (byte) ((data[1] >> 3) & 3);
				switch( val )
                {
				case 0:
					version = MP3Version.Version25;
					break;
				case 2:
					version = MP3Version.Version20;
					break;
				case 3:
					version = MP3Version.Version10;
                    break;
				default:
					version = MP3Version.Reserved;
					break;
				}

                // Layer code in bits 2-1 runs opposite to the layer number: 1 is Layer III, 3 is
                // Layer I, and 0 is reserved.
                val = (byte) ( data[1] >> 1);
				switch( val & 3 )
                {
				case 1:
					layer = MP3Layer.Layer_III;
					break;
				case 2:
					layer = MP3Layer.Layer_II;
					break;
				case 3:
					layer = MP3Layer.Layer_I;
					break;
				default:
					layer = MP3Layer.Reserved;
					break;
				}

                // A cleared protection bit means the header is error-protected.
                isErrorProtected = ( data[1] & 1 ) == 0;

                val = (byte) ( ( data[2] >> 4) );
				// The 4-bit index is passed minus one, so index 9 is looked up as 8.
				bitRate = MP3Const.GetBitrateValue( version, layer, val - 1 );

                val = (byte) ( data[2] >> 2);
                samplingFreq = MP3Const.GetSamplingFrequencyValue( version, val & 3 );

                isFramePadded = IsTheFramePadded( data );
                // Private bit of the third byte.
                extension = data[2] & 1;

                val = (byte) ( ( data[3] >> 6) );
				switch( val )
                {
				case 0:
					mode = MP3Mode.Stereo;
					break;
				case 1:
					mode = MP3Mode.JointStereo;
					break;
				case 2:
					mode = MP3Mode.DualChannel;
					break;
				default:
					mode = MP3Mode.SingleChannel;
					break;
				}
				// Mode-extension bits are decoded only for joint stereo; every other mode stores
				// 0.
				if( mode == MP3Mode.JointStereo )
                {
					modeExtension = MP3Const.GetModeExtension( layer, ( data[3] >> 4 ) & 3 );
				} 
                else 
                {
					modeExtension = 0;
				}

                isCopyrighted = ( ( data[3] >> 3) & 1 ) == 1;
                isOriginal = ( ( data[3] >> 2) & 1 ) == 1;


                // Emphasis code in the low two bits: 2 maps to Reserved and 3 to CCITT J.17.
                val = (byte) ( data[3] & 3 );
				switch( val )
                {
				case 0:
					emphasis = MP3Emphasis.None;
					break;
				case 1:
					emphasis = MP3Emphasis._50_15th;
					break;
				case 2:
					emphasis = MP3Emphasis.Reserved;
					break;
				default:
					emphasis = MP3Emphasis.CCITT_J_17;
					break;
				}

				// Frame length and duration come from MP3Const lookups using the fields decoded
				// above, so those fields must be set first.
				frameLength = MP3Const.GetFrameLength( version, layer, samplingFreq, isFramePadded, bitRate );
                frameDuration = MP3Const.GetFrameDuration( version, layer, samplingFreq );
				result = ( frameLength > 0 );
			} 
            else 
            {
                lastError = Loc.GetString("messages.ErrInvlidMPEGHeader");
            }

			return result;
		}

        /// <summary>
        /// Looks for a Xing or Info block after the first frame's side information. When every
        /// flagged field reads completely, it replaces totalFrames, totalDuration and bitRate with
        /// stream-wide values. It returns true only for a Xing signature; an Info block is parsed
        /// the same way but returns false, so the caller keeps CBR while xingHeader stays set. A
        /// short read or an unknown signature resets xingHeader to null.
        /// </summary>
        private bool IsXingVBR( Stream stream )
        {
            bool result = GotoFirstSyncPos( stream );
            bool isXingTag = false;
            if( result )
            {
                int xing_offset = 0;

                int fhgIndex;
                int mode;
                int bitRateIndex;

                byte[] data = new byte[4];
                xingHeader = new XingHeader();

                result = ( stream.Read( data, 0, 4 ) == 4 );
                
                
                if( result )
                {
                    // fhgIndex is the sampling index, mode is the channel mode, and bitRateIndex
                    // is the high nibble of the third byte.
                    xingHeader.h_id = ( ( data[1] >> 3 ) & 1 );
                    fhgIndex = ( ( data[2] >> 2 ) & 3 );
                    mode = ( ( data[3] >> 6 ) & 3 );
                    bitRateIndex = ( ( data[2] >> 4 ) & 0xF );

                    // Offset from the end of the header to the block: 32 bytes for MPEG-1 stereo
                    // modes, 17 for MPEG-1 mono or MPEG-2/2.5 stereo modes, and 9 for MPEG-2/2.5
                    // mono (mode 3).
                    if( xingHeader.h_id != 0 )
                    {
                        xing_offset = ( mode != 3 ? 32 : 17 );
                    } 
                    else 
                    {
                        xing_offset = ( mode != 3 ? 17 : 9 );
                    }

                    // Seek returns the new position, so this checks that the block start still
                    // lies inside the stream.
                    result = stream.Seek( xing_offset, SeekOrigin.Current ) < streamSize;
                    byte[] test_string = new byte[ "Xing".Length ];
                    if( result )
                    {
                        result = stream.Read( test_string, 0, test_string.Length ) == test_string.Length;
                    }
                    
                    if( result )
                    {
                        if ( Encoding.ASCII.GetString( test_string, 0, "Xing".Length ) 
                            == "Xing" ) 
                        {
                            result = true;
                            isXingTag = true;
                        } 
                        else if ( Encoding.ASCII.GetString( test_string, 0, "Info".Length ) 
                            == "Info" ) 
                        {
                            result = true;
                            isXingTag = false;
                        } 
                        else 
                        {
                            result = false;
                        }
                    }
                    
                    if( result )
                    {
                        // Provisional bitrate from the header index; it is replaced below by the
                        // average computed from the audio byte length once all flagged fields have
                        // been read.
                        this.bitRate = MP3Const.VbrBitRates[ xingHeader.h_id + 1, bitRateIndex ];
                        result = true;

                        xingHeader.samprate = MP3Const.GetSamplingFrequencyValue( version, fhgIndex );

                        result = ( stream.Read( data, 0, 4 ) == 4 );
                        if( result )
                        {
                            // Flags are a big-endian 32-bit value. Bits 1, 2, 4 and 8 announce the
                            // frame count, byte count, 100-byte TOC and quality value, which
                            // follow in that order and are read only when present.
                            xingHeader.flags = ( uint )( data[0] << 24 | data[1] << 16 | data[2] << 8 | data[3] );
                            if( ( xingHeader.flags & 1 ) != 0 )
                            {
                                result = ( stream.Read( data, 0, 4 ) == 4 );
                                if( result )
                                {
                                    xingHeader.frames = ( uint )( data[0] << 24 | data[1] << 16 | data[2] << 8 | data[3] );
                                }
                            }

                            if( result && ( xingHeader.flags & 2 ) != 0 )
                            {
                                result = ( stream.Read( data, 0, 4 ) == 4 );
                                if( result )
                                {
                                    xingHeader.bytes = ( uint )( data[0] << 24 | data[1] << 16 | data[2] << 8 | data[3] );
                                }
                            }

                            if( result && ( xingHeader.flags & 4 ) != 0 )
                            {
                                result = ( stream.Read( xingHeader.toc, 0, xingHeader.toc.Length ) == xingHeader.toc.Length );
                            }
                            
                            if( result )
                            {
                                xingHeader.vbr_scale = 0;

                                if( ( xingHeader.flags & 8 ) != 0 )
                                {
                                    result = ( stream.Read( data, 0, 4 ) == 4 );
                                    if( result )
                                    {
                                        xingHeader.vbr_scale = ( uint )( data[0] << 24 | data[1] << 16 | data[2] << 8 | data[3] );
                                    }
                                }
                                if( result )
                                {
                                    int samp_per_frames;
                                    samp_per_frames = ( xingHeader.h_id + 1 ) * 72000 * bitRate / xingHeader.samprate;
                                    
                                    this.totalFrames = xingHeader.frames;
                                    int samprate;
                                    // Samples per frame: 384 for Layer I, 576 for Layer III
                                    // outside MPEG-1, and 1152 otherwise.
                                    samprate = ( layer == MP3Layer.Layer_I ? 384 :
                                        ( layer == MP3Layer.Layer_III && version != MP3Version.Version10 ? 576 : 1152 ) );
                                    // Duration in ms = samples per frame / sample rate * frames *
                                    // 1000; for example 1152 / 44100 * 10000 frames * 1000 ≈
                                    // 261224 ms.
                                    this.totalDuration = ( 1.0 * samprate / xingHeader.samprate ) * ( xingHeader.frames ) * 1000.0;
                                    // Audio bytes exclude everything before the first header and,
                                    // when one is found, the 128-byte ID3v1 tag at the end.
                                    long fsize = 
                                        ( IsID3v1Available( stream ) ? streamSize - 128 : streamSize ) - FirstHeaderPos;
                                    // Bytes per ms times 8 gives kilobits per second: 4,179,584
                                    // bytes over 261224 ms is 16 bytes/ms, which gives 128.
                                    bitRate = Convert.ToInt32( ( 1.0 * fsize ) / ( this.totalDuration ) * 8.0 );
                                }
                            }
                        }
                    }
                }
            }
            
            if( !result )
            {
                xingHeader = null;
            }

            return isXingTag;
        }

        /// <summary>
        /// Reads a VBRI block starting 32 bytes after the first frame header and, on success,
        /// derives totalFrames, totalDuration and bitRate the same way as the Xing path. A short
        /// read, an unlisted sampling combination or a missing signature returns false and resets
        /// fraunhoferHeader to null.
        /// </summary>
        private bool IsFraunhoferVBR( Stream stream )
        {
            bool result = GotoFirstSyncPos( stream );
            
            if( result )
            {
                fraunhoferHeader = new FraunhoferHeader();

                byte[] data = new byte[4];
                result = ( stream.Read( data, 0, data.Length ) == data.Length );
                if( result )
                {
                    // Combines the version bits (4-3 of the second byte) as the high two bits with
                    // the sampling index (bits 3-2 of the third byte) as the low two; adding 256
                    // does not affect the masked bits. Example: bytes FB and 90 give version 3 and
                    // index 0, which makes 12 and therefore 44100 Hz.
                    int b1 = (256 + data[1]) << 3;
                    int b2 = (256 + data[2]) << 4;
                    byte fhgIndex = (byte) ( (b1 & 192) >> 4 | ( ( b2 & 192 )  >> 6 ) );
                    switch( fhgIndex )
                    {
                        case 0:  fraunhoferHeader.SampleRate =  11025; break;
                        case 1:  fraunhoferHeader.SampleRate =  12000; break;
                        case 2:  fraunhoferHeader.SampleRate =   8000; break;
                        case 8:  fraunhoferHeader.SampleRate =  22050; break;
                        case 9:  fraunhoferHeader.SampleRate =  24000; break;
                        case 10: fraunhoferHeader.SampleRate =  16000; break;
                        case 12: fraunhoferHeader.SampleRate =  44100; break;
                        case 13: fraunhoferHeader.SampleRate =  48000; break;
                        case 14: fraunhoferHeader.SampleRate =  32000; break;
                    }
                    // Unlisted combinations, including any with the reserved version code 1 or
                    // sampling index 3, leave SampleRate at 0 and fail.
                    result = ( fraunhoferHeader.SampleRate > 0 );
                }
            
                if( result )
                {
                    // Requires the 32-byte gap plus the 26 bytes of signature and fixed fields to
                    // lie before the end of the stream.
                    result = ( stream.Position + 32 + 26 ) < stream.Length;
                    if( result )
                    {
                        stream.Seek( 32, SeekOrigin.Current );
                        result = stream.Read( fraunhoferHeader.VbriSignature, 0, "VBRI".Length ) == "VBRI".Length &&
                            Encoding.ASCII.GetString( fraunhoferHeader.VbriSignature, 0, "VBRI".Length ) == "VBRI";
                    }
                }
            
                if( result )
                {
                    // Fixed fields follow the signature, big-endian: version, delay and quality (2
                    // bytes each), stream bytes and frames (4 each), then table size, scale, entry
                    // size and frames per entry (2 each).
                    result = ( stream.Read( data, 0, 2 ) == 2 );
                }
                
                if( result )
                {
                    fraunhoferHeader.VbriVersion = ( uint ) ( data[0] << 8 | data[1] );
                    result = ( stream.Read( data, 0, 2 ) == 2 );
                }
                
                if( result )
                {
                    fraunhoferHeader.VbriDelay = ( uint ) ( data[0] << 8 | data[1] );
                    result = ( stream.Read( data, 0, 2 ) == 2 );
                }
                
                if( result )
                {
                    fraunhoferHeader.VbriQuality = ( uint ) ( data[0] << 8 | data[1] );
                    result = ( stream.Read( data, 0, 4 ) == 4 );
                }
                
                if( result )
                {
                    fraunhoferHeader.VbriStreamBytes = ( uint ) ( data[0] << 24 | data[1] << 16 | data[2] << 8 | data[3] );
                    result = ( stream.Read( data, 0, 4 ) == 4 );
                }
                
                if( result )
                {
                    fraunhoferHeader.VbriStreamFrames = ( uint ) ( data[0] << 24 | data[1] << 16 | data[2] << 8 | data[3] );
                    result = ( stream.Read( data, 0, 2 ) == 2 );
                }
                
                if( result )
                {
                    fraunhoferHeader.VbriTableSize = ( uint ) ( data[0] << 8 | data[1] );
                    result = ( stream.Read( data, 0, 2 ) == 2 );
                }
                
                if( result )
                {
                    fraunhoferHeader.VbriTableScale = ( data[0] << 8 | data[1] );
                    result = ( stream.Read( data, 0, 2 ) == 2 );
                }
                
                if( result )
                {
                    fraunhoferHeader.VbriEntryBytes = ( data[0] << 8 | data[1] );
                    result = ( stream.Read( data, 0, 2 ) == 2 );
                }
                
                if( result )
                {
                    fraunhoferHeader.VbriEntryFrames = ( uint ) ( data[0] << 8 | data[1] );
                    // The table has one more entry than VbriTableSize states. Each entry is
                    // VbriEntryBytes long, decoded big-endian when that is 2 or 4, stored as 0 for
                    // any other size, and multiplied by VbriTableScale.
                    fraunhoferHeader.VbriTable = new int[ fraunhoferHeader.VbriTableSize + 1 ];
                    
                    for( int i = 0; i < fraunhoferHeader.VbriTable.Length; i++ ) 
                    {
                        result = ( stream.Read( data, 0, fraunhoferHeader.VbriEntryBytes ) == fraunhoferHeader.VbriEntryBytes );
                        if( !result )
                            break;
                        
                        int zz = 0;
                        if( fraunhoferHeader.VbriEntryBytes == 2 )
                        {
                            zz = data[0] << 8 | data[1];
                        }
                        else if( fraunhoferHeader.VbriEntryBytes == 4 )
                        {
                            zz = data[0] << 24 | data[1] << 16 | data[2] << 8 | data[3];
                        }
                        fraunhoferHeader.VbriTable[i] = zz * fraunhoferHeader.VbriTableScale;
                    }
                }
            }

            if( !result )
            {
                fraunhoferHeader = null;
            }
            else
            {
                // Same derivation as the Xing path, except that the sample rate comes from the
                // header-derived SampleRate.
                totalFrames = fraunhoferHeader.VbriStreamFrames;
                int samprate = ( layer == MP3Layer.Layer_I ? 384 :
                    ( layer == MP3Layer.Layer_III && version != MP3Version.Version10 ? 576 : 1152 ) );
                totalDuration = ( 1.0 * samprate / fraunhoferHeader.SampleRate ) * TotalFrames * 1000.0;
                long fsize = 
                    ( IsID3v1Available( stream ) ? streamSize - 128 : streamSize ) - FirstHeaderPos;
                bitRate = Convert.ToInt32( ( 1.0 * fsize ) / ( totalDuration ) * 8.0 );
            }

            return result;
        }

        /// <summary>
        /// Reports whether an ID3v1 tag was found, reading it only when tag1 is still null. A
        /// failed read leaves tag1 null, so the next call reads again.
        /// </summary>
        private bool IsID3v1Available( Stream stream )
        {
            bool result = ( tag1 != null );
            if( !result )
            {
                tag1 = new ID3Version1Tag();
                result = tag1.ReadFromStream( stream );
                if( !result )
                {
                    tag1 = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Order matters: ID3v2 tags, then the first header scan, the RIFF check, header decoding,
        /// the Xing check, the VBRI check, and finally the CBR frame count. Any exception is caught
        /// and turned into a false return with its message in LastError. A short read of the first
        /// header returns false without a message.
        /// </summary>
        public bool ReadFromStream( Stream stream )
        {
            Clear();
			
			ClearError();

            bool result = false;

            try
            {
                streamSize = stream.Length;
                byte[] data = new byte[4];

                // ID3v2 tags are read first because their size decides where the header scan and
                // the RIFF check start.
                tags2 = new ID3Version2Tags();
                if( !tags2.ReadFromStream( stream ) )
                    tags2 = null;

                if( GotoFirstSyncPos( stream ) )
                {
                    if( stream.Read( data, 0, data.Length ) == data.Length )
                    {
                        bool isWav = IsWav( stream );
                        subFormat = ( isWav ? MP3SubFormat.WAV : MP3SubFormat.MPEG );
                        if( DecodeMp3Header( data ) )
                        {
                            result = true;
                            
                            // The VBRI check runs only when IsXingVBR kept no Xing or Info header.
                            if( IsXingVBR( stream ) )
                                vbrType = MP3VBRType.VBR;

                            if( xingHeader == null && IsFraunhoferVBR( stream ) )
                                vbrType = MP3VBRType.VBRI;

                            isVBR = ( vbrType != MP3VBRType.CBR );

                            // CBR frames = audio bytes / frame length, rounded to nearest by
                            // Convert.ToUInt32. For example, 4,180,000 bytes after a header at 0
                            // with 418-byte frames give 10000 frames, and the duration is
                            // frameDuration times that. After an Info block this branch recomputes
                            // frames and duration, while bitRate keeps the average set by
                            // IsXingVBR.
                            if( !isVBR )
                            {
                                if( !IsID3v1Available( stream ) )
                                {
                                    totalFrames = Convert.ToUInt32( 1.0 * ( streamSize - firstSyncPos ) / frameLength );
                                }
                                else
                                {
                                    totalFrames = Convert.ToUInt32( 1.0 * ( streamSize - FirstHeaderPos - 128 ) / frameLength );
                                }
                                totalDuration = frameDuration * totalFrames;
                            }
                        }
                        else
                        {
                            lastError = Loc.GetString("messages.ErrInvlidMP3Header");
                        }
                    }
                }
                else
                {
                    lastError = Loc.GetString("messages.ErrNotMp3Stream");
                }
            }
            catch( Exception ex )
            {
                result = false;
                lastError = ex.Message;
            }

            return result;
        }
    }
}
