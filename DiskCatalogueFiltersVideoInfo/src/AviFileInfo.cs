/*
 * Parses the header information of a RIFF AVI stream. It checks the RIFF and 'AVI ' tags, reads
 * the main header from the hdrl list, and reads one strl list per declared stream into a
 * StreamInfo. It then scans the LIST chunks that follow for an ODML extended header and INFO
 * metadata items. ReadFromFile opens the file and passes it to ReadFromStream, which clears all
 * state first and again on any failure, so the object holds either a complete parse or nothing,
 * with lastError holding a localized message. The parsed parts round-trip through ISerializable as
 * byte arrays keyed by stream or item index, and the count properties and getters read the
 * collected lists.
 */
using System;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Holds the parsed AVI headers, the per-stream StreamInfo entries in the lists field, and the
	/// INFO items; instances are filled by ReadFromStream or rebuilt by the serialization
	/// constructor.
	/// </summary>
	[Serializable]
	internal class AviFileInfo : ISerializable
	{
		// Standard RIFF tags
		public static readonly FourCC	RIFF_SIGNATURE			= new FourCC("RIFF");
		public static readonly FourCC	LIST_SIGNATURE			= new FourCC("LIST");
		public static readonly FourCC	formtypeAVI				= new FourCC("AVI ");
		public static readonly FourCC	listtypeAVIHEADER		= new FourCC("hdrl");
		public static readonly FourCC	ckidAVIMAINHDR			= new FourCC("avih");
		public static readonly FourCC	listtypeSTREAMHEADER	= new FourCC("strl");
		public static readonly FourCC	ckidSTREAMHEADER		= new FourCC("strh");
		public static readonly FourCC	ckidSTREAMFORMAT		= new FourCC("strf");
		public static readonly FourCC	ckidSTREAMHANDLERDATA	= new FourCC("strd");
		public static readonly FourCC	ckidSTREAMNAME			= new FourCC("strn");
		public static readonly FourCC	ckidINDEX				= new FourCC("indx");
		public static readonly FourCC	ckidIDX1				= new FourCC("idx1");
		public static readonly FourCC	ckidVideoProps			= new FourCC("vprp");
		public static readonly FourCC	ckidODML				= new FourCC("odml");
		/// <summary>
		/// JUNK chunks are padding, and every reader skips them by their declared length.
		/// </summary>
		public static readonly FourCC	ckidAVIPADDING			= new FourCC("JUNK");
		public static readonly FourCC	ckidDMLHeader			= new FourCC("dmlh");
		/// <summary>
		/// Used as a list type, compared against the tag read after a trailing LIST chunk's length
		/// in ReadFromStream.
		/// </summary>
		public static readonly FourCC	ckidINFO				= new FourCC("INFO");

		// current class version
		public const double ClassVersion = 1.0;

		// the last error message
		private string	lastError	= string.Empty;

		// file size declared in RIFF header
		private uint	videoSize	= 0;

		// array of lists in file
		private ArrayList	lists	= new ArrayList( );

		// main AVI file header
		private MainAVIHeader mainAviHeader = new MainAVIHeader( );

		// ODML extended AVI header
		private ODMLExtendedAVIHeader oDMLExtendedAVIHeader = null;

		// array of INFO list items
		private ArrayList	infos	= new ArrayList( );

		// Construction
		public AviFileInfo( ) 
		{
		}

		// Serialization constructor
		protected AviFileInfo(SerializationInfo info, StreamingContext context)
		{
			// ignoring the version
			Double version = info.GetDouble( "ClassVersion" );

			// main AVI header
			var mainHdr = (byte[]) info.GetValue( "mainAviHeader", typeof( byte[] ) );
			// The main header must be restored first, because its dwStreams value sets how many
			// stream entries are read back below.
			mainAviHeader.FromByteArray( mainHdr );

			var extHeader = (byte[]) info.GetValue( "extAviHeader", typeof( byte[] ) );
			// A null or empty array means no ODML header was saved, so the field stays null.
			if ( ( extHeader != null ) && ( extHeader.Length > 0 ) )
			{
				oDMLExtendedAVIHeader = new ODMLExtendedAVIHeader( );
				oDMLExtendedAVIHeader.FromByteArray( extHeader );
			}

			// streams
			for ( int i = 0; i < mainAviHeader.dwStreams; i++ )
			{
				StreamInfo stream;

				stream = new StreamInfo( );
				// The per-stream keys use the same index suffix that GetObjectData writes, so
				// stream order is preserved.
				var strHdr = (byte[]) info.GetValue( string.Format( "sHead_{0}", i ), typeof( byte[] ) );

				if ( strHdr != null )
				{
					stream.header = new StreamHeader( );
					stream.header.FromByteArray( strHdr );
				}

				var strFmt = (byte[]) info.GetValue( string.Format( "sFmt_{0}", i ), typeof( byte[] ) );
				// The format object comes from the header's GetStreamFormatObject, so its type
				// follows the header; a saved format with no saved header is dropped.
				if ( ( strFmt != null ) && ( stream.header != null ) )
				{
					stream.format = stream.header.GetStreamFormatObject( );
					stream.format.FromByteArray( strFmt );
				}

				var strCod = (byte[]) info.GetValue( string.Format( "sCod_{0}", i ), typeof( byte[] ) );
				if ( strCod != null )
				{
					stream.codecData = new StreamCodecData( );
					stream.codecData.FromByteArray( strCod );
				}

				stream.streamName = info.GetString( string.Format( "sName_{0}", i ) );

				lists.Add( stream );
			}

			// info items
			var infosCount = info.GetInt32( "infosCount" );

			// Info items are restored in saved order, with the tag text turned back into a FourCC
			// for each item.
			for ( int i = 0; i < infosCount; i++ )
			{
				var infoFourCC = info.GetString( string.Format( "inam_{0}", i ) );
				var item = new INFOListItem( new FourCC( infoFourCC ) );

				var infoData = (byte[]) info.GetValue( string.Format( "ival_{0}", i ), typeof( byte[] ) );
				item.FromByteArray( infoData );

				infos.Add( item );
			}
		}

		// Implementation of ISerializable
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The version is written first; the serialization constructor reads it back but does
			// not act on it.
			info.AddValue( "ClassVersion", ClassVersion );

			// main AVI header
			info.AddValue( "mainAviHeader", mainAviHeader.ToByteArray );

			// Null is stored when no ODML header was parsed, which the constructor treats as
			// absent.
			byte[] aviHeader = (ExtendedAVIHeader != null) ? ExtendedAVIHeader.ToByteArray : null;
			info.AddValue( "extAviHeader", aviHeader );

			// streams
			int i = 0;
			// One key set is written per entry in lists, while reloading reads dwStreams entries;
			// after a successful read these agree because ReadLists requires it.
			foreach ( StreamInfo stream in lists )
			{
				var strHdr = (stream.header != null) ? stream.header.ToByteArray : null;
				info.AddValue( string.Format( "sHead_{0}", i ), strHdr );

				var strFmt = (stream.format != null) ? stream.format.ToByteArray : null;
				info.AddValue( string.Format( "sFmt_{0}", i ), strFmt );

				var strCod = (stream.codecData != null) ? stream.codecData.ToByteArray : null;
				info.AddValue( string.Format( "sCod_{0}", i ), strCod );

				info.AddValue( string.Format( "sName_{0}", i ), stream.streamName );

				i++;
			}

			// info items
			info.AddValue( "infosCount", infos.Count );
			i = 0;
			foreach ( INFOListItem item in infos )
			{
				// The tag is stored in its string form, and the constructor rebuilds it with new
				// FourCC(string).
				info.AddValue( string.Format( "inam_{0}", i ), item.tagID.ToString( ) );
				info.AddValue( string.Format( "ival_{0}", i ), item.ToByteArray );

				i++;
			}
		}

		// Clear the structure
		public void Clear( )
		{
			// The main header is reset in place, so an object already returned by MainAviHeader
			// sees the cleared values.
			videoSize = 0;
			mainAviHeader.Clear( );
			lists.Clear( );
			oDMLExtendedAVIHeader = null;
			infos.Clear( );
		}

		// Read info from AVI file
		public bool ReadFromFile( string fileName )
		{
			// Clearing before the existence check means a failed call never leaves data from an
			// earlier file behind.
			Clear( );
			lastError = string.Empty;

			bool ret = File.Exists( fileName );
			if ( ret )
			{
				// FileShare.ReadWrite allows opening a file that another process still has open
				// for writing; the finally block closes the stream even if parsing throws.
				FileStream fs = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite );

				try
				{
					ret = ReadFromStream( fs );
				}
				finally
				{
					fs.Close( );
				}
			}
			else
			{
				lastError = Loc.GetString("messages.FileNotExist");
			}
			return ret;
		}
		
		// Read four CC with following 4 byte len
		private bool ReadFourCCAndLen( Stream stream, out FourCC fourCC, out uint len )
		{
			// The outputs start as 0 and null, so on failure the caller gets no partial tag or
			// length.
			len = 0;
			fourCC = null;

			FourCC tmpFourCC = new FourCC( );

			bool ret = tmpFourCC.ReadFromStream( stream );

			if ( ret == true )
			{
				fourCC = tmpFourCC;

				// read size of the list
				byte[] buffer = new byte[4];

				// A short read here means the stream ended inside the chunk header.
				ret = ( stream.Read( buffer, 0, buffer.Length ) == buffer.Length );

				if ( ret == true )
				{
					len = DiskCatalogue.Common.MiscFunc.MakeUInt(buffer, 0);
					// A chunk is accepted only if its data ends before the stream end; for
					// example, at position 12 with length 100 the stream must be longer than 112
					// bytes, so a chunk ending exactly at the end of the stream fails.
					ret = ( stream.Position + len < stream.Length );
				}
			}

			if ( ret == false )
			{
				lastError = Loc.GetString("messages.ErrStreamBroken");
			}

			return ret;
		}

		// Read length of the NEXT LIST chunk from stream
		private bool ReadListLen( Stream stream, out uint listLen )
		{
			FourCC fourCC = null;
			listLen = 0;

			// try to read signature
			bool ret = ReadFourCCAndLen( stream, out fourCC, out listLen );

			// is it LIST signature?
			ret = ( fourCC == LIST_SIGNATURE );

			if (ret == false)
				lastError = Loc.GetString("messages.ErrUnableReadSig");

			return ret;
		}

		// Read length of the NEXT RIFF chunk from stream
		private bool ReadRIFFLen( Stream stream, out uint len )
		{
			FourCC fourCC = null;
			len = 0;

			// try to read signature
			bool ret = ReadFourCCAndLen( stream, out fourCC, out len );

			// is it RIFF signature?
			ret = ( fourCC == RIFF_SIGNATURE );

			// No message is set here; ReadFromStream reports ErrNotRIFF when this returns false.
			return ret;
		}

		// Read main AVI header from stream
		private bool ReadMainHeader( Stream stream )
		{
			// Expects the sequence LIST length, 'hdrl', then an 'avih' chunk, and leaves the
			// stream inside the hdrl list right after the header, where the strl lists follow.
			bool	ret;
			uint	tmpUInt	= 0;

			// get header list length
			ret = ReadListLen( stream, out tmpUInt );

			if (ret == true)
			{
				FourCC fourCC = new FourCC( );
				
				// get list type
				ret = fourCC.ReadFromStream( stream );
				
				if (ret == true)
					ret = (fourCC == listtypeAVIHEADER);

				if (ret == true)
				{
					// get the header chunk
					ret = ReadFourCCAndLen( stream, out fourCC, out tmpUInt );

					ret = (fourCC == ckidAVIMAINHDR);

					if (ret == true)
					{
						// Reads a fixed 56 bytes into the main header regardless of the avih
						// chunk's declared length.
						byte[] buffer = new byte[56];
						stream.Read( buffer, 0, buffer.Length );
						mainAviHeader.FromByteArray( buffer );
					}
					else
					{
						lastError = Loc.GetString("messages.ErrAVIHMissing");
					}
				}
				else
				{
					lastError = Loc.GetString("messages.ErrHeadersMissing");
				}
			}

			return( ret );
		}

		// Read stream info part of LIST chunk
		private bool ReadStreamInfo( Stream stream, uint listLen, out StreamInfo streamInfo )
		{
			bool		ret = false;
			// Created up front so the chunks can fill it in any order; it is replaced by null if
			// any chunk fails.
			streamInfo = new StreamInfo( );

			// ending position of LIST info
			long endPos = stream.Position + listLen;
			
			// Using endPos - 1 keeps a single trailing pad byte from starting another chunk read.
			while ( stream.Position < endPos - 1 )
			{
				FourCC	fourCC	= null;
				uint	tmpLen	= 0;

				// skipping padding byte
				if ( ( (stream.Position & 1) == 1 ) && ( stream.Position < stream.Length - 1 ) )
				{
					stream.Position += 1;
				}

				// read chunk
				ret = ReadFourCCAndLen( stream, out fourCC, out tmpLen );
				// A chunk running past the end of a truncated file ends the list.
				if (ret == false)
					break;
				if (ret == true)
				{
					if (fourCC == ckidSTREAMHEADER)
					{
						// The buffer size comes straight from the declared chunk length.
						byte[] buffer = new byte[tmpLen];

						stream.Read( buffer, 0, buffer.Length );
						streamInfo.header = new StreamHeader( );
						streamInfo.header.FromByteArray( buffer );
					}
					else if (fourCC == ckidSTREAMFORMAT)
					{
						byte[] buffer = new byte[tmpLen];

						stream.Read( buffer, 0, buffer.Length );

						// The format class is chosen from the stream header, so a strf chunk that
						// arrives before strh fails the whole stream.
						if (streamInfo.header != null)
						{
							streamInfo.format = streamInfo.header.GetStreamFormatObject( );

							ret = (streamInfo.format != null);
							if (ret == true)
								streamInfo.format.FromByteArray( buffer );
						}
						else
						{
							ret = false;

							lastError = Loc.GetString("messages.ErrStreamBroken");
						}
					}
					else if (fourCC == ckidSTREAMHANDLERDATA)
					{
						streamInfo.codecData = new StreamCodecData();

						byte[] buffer = new byte[tmpLen];
						stream.Read( buffer, 0, buffer.Length );
						streamInfo.codecData.FromByteArray( buffer );
					}
					else if (fourCC == ckidSTREAMNAME)
					{
						// reading stream name
						if (tmpLen > 0)
						{
							// The declared length includes a terminating zero; for example, tmpLen
							// 6 yields 5 characters, decoded with Encoding.Default.
							byte[] buffer = new byte[(int)tmpLen];

							stream.Read( buffer, 0, buffer.Length );
							
							// remove last character, which is \0
							streamInfo.streamName = System.Text.Encoding.Default.GetString(buffer, 0, (int)(tmpLen - 1));

							// skipping padding byte
							if (stream.ReadByte() != 0)
							{
								// A zero byte is treated as padding and consumed; any other byte
								// is stepped back over so the next chunk read starts on it.
								stream.Seek(-1, SeekOrigin.Current);
							}
						}
					}
					else if ( ( fourCC == ckidAVIPADDING ) ||
						( fourCC == ckidINDEX ) || 
							( fourCC == ckidODML ) ||
							( fourCC == ckidVideoProps ) )
					{
						// ignoring the chunk
						stream.Position		+= tmpLen;
					}
					else
					{
						// unknown chunk type
						ret = false;

						// Any chunk id not handled above fails this stream's list and, through
						// ReadLists, the whole read.
						lastError = Loc.GetString("messages.ErrInvalidChunkType");
					}
				}
			}

			// On failure the caller receives null instead of a partly filled StreamInfo.
			if (ret == false)
				streamInfo = null;

			return( ret );
		}

		// Read all LIST chunks
		private bool ReadLists( Stream stream )
		{
			bool ret;

			// The stream must be positioned right after the 'AVI ' form type, because the hdrl
			// list is read first.
			ret = ReadMainHeader( stream );

			// read all streams
			if (ret == true)
			{
				// One strl list is read per stream declared in dwStreams, and the loop stops at
				// the first failure.
				for (uint i = 0; i < mainAviHeader.dwStreams && ret != false; i++)
				{
					uint tmp = 0;

					// get header list length
					ret = ReadListLen( stream, out tmp );

					// get ending position of LIST chunk
					long endPos = stream.Position + tmp;

					// endPos is taken right after the length field, so it covers the list type and
					// the contents, and the reposition below lands on the next list whatever the
					// stream reader consumed.
					if (ret == true)
					{
						FourCC fourCC = new FourCC( );
						ret = fourCC.ReadFromStream( stream );
						
						if (ret == true)
							ret = (fourCC == listtypeSTREAMHEADER);

						if (ret == true)
						{
							StreamInfo streamInfo = null;

							// Four bytes are subtracted because the 'strl' list-type tag has
							// already been read from the list's length.
							ret = ReadStreamInfo( stream, tmp - 4, out streamInfo );
							if ((ret == false) || (streamInfo == null))
								break;

							lists.Add( streamInfo );
						}
						else
						{
							// ret is already false here, so the loop ends after repositioning.
							lastError = Loc.GetString("messages.ErrUnableToReadSTRL");
						}

						// go to end of LIST chunk
						stream.Position = endPos;
					}
				}

				// Requires every declared stream to have parsed; for example, a header declaring 2
				// streams with only one readable strl list fails.
				if (ret == true)
					ret = (mainAviHeader.dwStreams == lists.Count);
			}

			return ret;
		}

		// Read ODML LIST chunk from stream
		private bool ReadODMLList( Stream stream )
		{
			// Returns true only when a dmlh chunk was read completely; the loop stops at a LIST
			// tag or a chunk that fails ReadFourCCAndLen, and the caller repositions afterwards.
			bool	ret		= false;
			FourCC	fourCC	= null;
			uint	tmpUInt = 0;

			while ( ( ReadFourCCAndLen(stream, out fourCC, out tmpUInt) == true ) &&
				( fourCC != LIST_SIGNATURE ) )
			{
				if (fourCC == ckidDMLHeader)
				{
					byte[] buffer = new byte[ tmpUInt ];

					oDMLExtendedAVIHeader = new ODMLExtendedAVIHeader( );

					ret = ( stream.Read( buffer, 0, buffer.Length ) == buffer.Length );

					if (ret == false)
						break;

					oDMLExtendedAVIHeader.FromByteArray( buffer );
				}
				else if (fourCC == ckidAVIPADDING)
				{
					// Padding is skipped by its declared length.
					stream.Position += tmpUInt;
				}				
			}

			return( ret );
		}

		// Read INFO LIST chunk from stream
		private bool ReadINFOList( Stream stream )
		{
			bool	ret		= false;
			FourCC	fourCC	= null;
			uint	tmpUInt	= 0;

			// Every non-JUNK chunk becomes an INFOListItem whose id is the chunk tag; ret reflects
			// only the last item read.
			while ( ( ReadFourCCAndLen(stream, out fourCC, out tmpUInt) == true ) &&
				( fourCC != LIST_SIGNATURE ) )
			{
				if (fourCC == ckidAVIPADDING)
				{
					stream.Position += tmpUInt;
				}
				else
				{
					byte[]		buffer	= new byte[ tmpUInt ];

					ret = ( stream.Read( buffer, 0, buffer.Length ) == buffer.Length );

					if (ret == false)
						break;

					// allocate and reset contents of the item
					INFOListItem item = new INFOListItem( fourCC );
					item.FromByteArray( buffer );

					infos.Add( item );

					// skip padding
					if ( stream.ReadByte( ) != 0 )
					{
						// A nonzero byte is not padding, so the stream steps back over it.
						stream.Seek( -1, SeekOrigin.Current );
					}
				}
			}

			return( ret );
		}

		// Read file with AVI info from existing stream
		public bool ReadFromStream( Stream stream )
		{
			Clear( );
			lastError = string.Empty;
			// Parsing always restarts at the beginning of the stream, whatever the caller's
			// position was.
			stream.Seek( 0, SeekOrigin.Begin );

			// videoSize receives the size declared in the RIFF header.
			bool ret = ReadRIFFLen( stream, out videoSize );

			if (ret == true)
			{
				FourCC fourCC = new FourCC( );
				ret = fourCC.ReadFromStream( stream );
				
				if (ret == true)
					ret = (fourCC == formtypeAVI);

				if (ret == true)
				{
					ret = ReadLists( stream );

					// read all other chunks - INFO, ODML
					if ( ret == true )
					{
						// The loop processes consecutive LIST chunks until one is not a LIST, runs
						// past the stream end, or declares zero length; other list types are
						// skipped by jumping to their end.
						uint tmpUInt;

						// read till the end of the stream
						while ( ( ReadListLen( stream, out tmpUInt ) == true ) && ( tmpUInt > 0 ) )
						{
							// ending position of LIST
							long endPos = stream.Position + tmpUInt;

							FourCC listType = new FourCC( );
							if (listType.ReadFromStream( stream ) == false)
								break;

							if (listType == ckidODML)
							{
								// The results of ODML and INFO parsing are not checked; the
								// reposition below keeps the scan aligned either way.
								ReadODMLList( stream );
							}
							else if (listType == ckidINFO)
							{
								ReadINFOList( stream );
							}

							// go to end of LIST chunk
							stream.Position = endPos;
						}
					}
				}
				else
				{
					// The RIFF tag matched, but the form type was not 'AVI '.
					lastError = Loc.GetString("messages.ErrNotAVI");
				}
			}
			else
			{
				lastError = Loc.GetString("messages.ErrNotRIFF");
			}

			if (ret == false)
			{
				// Any failure leaves the object empty instead of partly filled, and the message in
				// lastError is kept.
				Clear( );
			}

			return ret;
		}

		// Property - returns number of streams in file
		[CategoryAttribute("General"), DescriptionAttribute("Number of audio/video streams in the file")]
		public int	StreamCount
		{
			get { return lists.Count; }
		}

		// stream header objects
		internal StreamInfo GetStreamInfo( int index )
		{
			StreamInfo headerInfo = null;

			// An out-of-range index returns null instead of throwing.
			if ((index >= 0) && (index < StreamCount))
				headerInfo = (StreamInfo) lists[index];

			return( headerInfo );
		}

		// main AVI header
		[CategoryAttribute("General"), DescriptionAttribute("Main AVI file header")]
		public MainAVIHeader MainAviHeader
		{
			get { return mainAviHeader; }
		}

		// ODML extended AVI header
		public ODMLExtendedAVIHeader ExtendedAVIHeader
		{
			get { return oDMLExtendedAVIHeader; }
		}

		// number of audio streams in file
		public int AudioStreamCount
		{
			get 
			{
				int audioStreams = 0;

				foreach ( StreamInfo streamInfo in lists )
				{
					// Streams without a header are counted as neither audio nor video.
					if ((streamInfo.header != null) && streamInfo.header.IsAudioStream)
						audioStreams ++;
				}

				return audioStreams;
			}
		}

		// number of video streams in file
		public int VideoStreamCount
		{
			get 
			{
				int videoStreams = 0;

				foreach ( StreamInfo streamInfo in lists )
				{
					if ((streamInfo.header != null) && streamInfo.header.IsVideoStream)
						videoStreams ++;
				}

				return videoStreams;
			}
		}

		// INFO items
		public int InfoItemCount
		{
			get { return infos.Count; }
		}
		
		/// <summary>
		/// Returns null for an index outside the range 0 to InfoItemCount - 1.
		/// </summary>
		public INFOListItem GetInfoItem( int index )
		{
			INFOListItem	item = null;

			if ((index >= 0) && (index < infos.Count))
				item = (INFOListItem) infos[index];

			return( item );
		}
	}
}
