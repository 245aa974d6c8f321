/*
 * Reads a Microsoft Cabinet (CAB) archive's header, folder records and file records from a file or
 * stream, and turns them into an ArchiveFileListing tree. ReadFromFile opens the file and passes
 * it to ReadFromStream. ReadFromStream reads one CFHEADER, then FolderCount CFFOLDER records, then
 * seeks to the first file record and reads FileCount CFFILE records, adding up totals as it goes.
 * GetArchiveListing later builds the tree once from the stored file records and caches it.
 * Serialization stores only the listing's string form, so a restored instance has the listing but
 * no headers, records or totals.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Collections;
using System.Data;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.ArchiveInfo
{
    /// <summary>
    /// Holds the parsed records and totals of one cabinet. Every read starts with Clear, so an
    /// instance can be reused for several archives, but a listing already built by
    /// GetArchiveListing is kept because Clear does not reset it.
    /// </summary>
    [Serializable()]
	internal class CabFileInfo : ISerializable, IArchiveListingProvider
	{
        /// <summary>
        /// Empty after a successful read; set to a localized message when ReadFromFile or
        /// ReadFromStream returns false.
        /// </summary>
        private string lastError = string.Empty;
        private uint totalFiles = 0;
        /// <summary>
        /// Kept as ulong so the sum of many 32-bit file sizes cannot wrap. totalCompressedSize
        /// holds the cabinet's own size from the header, not a sum over files.
        /// </summary>
        private ulong totalSize = 0, totalCompressedSize = 0;
        /// <summary>
        /// Set only by ReadFromFile, from the file's last write time. ReadFromStream and Clear
        /// leave it unchanged, so a stream read keeps whatever value was there before.
        /// </summary>
        private DateTime archiveDateTime = DateTime.MinValue;
        /// <summary>
        /// Built lazily by GetArchiveListing or restored by the deserialization constructor; null
        /// until then.
        /// </summary>
        private ArchiveFileListing listing = null;
        /// <summary>
        /// Each instance writes trace output to CabFileInfo.log in the application's base
        /// directory.
        /// </summary>
        private  DiskCatalogue.Common.Logger log = new DiskCatalogue.Common.Logger( AppDomain.CurrentDomain.BaseDirectory + @"CabFileInfo.log", "CabFileInfo" );

        /// <summary>
        /// Written into serialized data under the name ClassVersion.
        /// </summary>
        public const double ClassVersion = 1.0d;

        public CabFileInfo()
        {
        }
        
        #region Serialization
        
        /// <summary>
        /// Restores only the listing. An empty ArchiveItems string leaves listing null, so a later
        /// GetArchiveListing builds a root with no children and zero totals. Field initializers
        /// still run, so the header and record lists exist but are empty.
        /// </summary>
        protected CabFileInfo(SerializationInfo info, StreamingContext context)
        {
            double ver = info.GetDouble( "ClassVersion" );
            string rootItem = info.GetString( "ArchiveItems" );
            
            if ( rootItem.Length > 0 )
            {
                listing = new ArchiveFileListing();
                listing.rootItem.FromString( rootItem );
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ClassVersion", CabFileInfo.ClassVersion );
            // Calls GetArchiveListing rather than reading the field, so an instance that has been
            // read but never listed is still serialized with its entries.
            string fl = GetArchiveListing().rootItem.AsString();
            info.AddValue("ArchiveItems", fl );
        }
        #endregion


        /// <summary>
        /// Builds the tree on the first call from the file records of the last successful read and
        /// returns the same object afterwards. Calling it before any read yields a root with no
        /// children, and once built the tree does not follow later reads.
        /// </summary>
        public ArchiveFileListing GetArchiveListing()
        {
            if ( listing == null )
            {
                listing = new ArchiveFileListing();
                listing.rootItem.CompressedSize = TotalCompressedSize;
                listing.rootItem.UncompressedSize = TotalUncompressedSize;
                listing.rootItem.LastModified = archiveDateTime;

                // Each CFFILE becomes a leaf under the folder named by its path; EnsureFolder
                // supplies that folder.
                foreach( DiskCatalogue.Filters.ArchiveInfo.CabFileInfo.CFFILE file in files )
                {
                    string filename = file.FileName.Replace( '\\', '/' );	// stored with '\', which Path only splits on Windows
                    // Example: stored "docs\a.txt" becomes "docs/a.txt", giving folder "docs" and
                    // file name "a.txt". A name with no folder part, such as "readme.txt", gives
                    // an empty folder string.
                    string name = Path.GetDirectoryName( filename );
                    
                    ArchiveItem folderItem = listing.rootItem.EnsureFolder( name );
                    string fileNameOnly = Path.GetFileName( filename );

                    // The entry takes the uncompressed size and the decoded DOS timestamp from the
                    // file record; a timestamp that fails to decode arrives as DateTime.MinValue.
                    folderItem.AddChild( new ArchiveItem( fileNameOnly, false, 0, file.UncompressedSize, file.FileDateTime ) );
                }
                // Called once, after all leaves are in place.
                listing.UpdateSizes();
                
            }
            return listing;
        }
        
        /// <summary>
        /// Resets the totals and the header and empties both record lists. archiveDateTime,
        /// lastError and listing are left as they are.
        /// </summary>
        public void Clear()
        {
            totalFiles = 0;
            totalSize = 0;
            totalCompressedSize = 0;
            mainHeader.Clear();
            folders.Clear();
            files.Clear();
            totalCompressedSize = 0;

        }
        
        public string LastError
        {
            get { return lastError; }
        }

        #region MainFileHeaders
                

        /// <summary>
        /// Refilled in place by each read. folders and files hold CFFOLDER and CFFILE objects in
        /// the order they appear in the cabinet.
        /// </summary>
        private CFHEADER mainHeader = new CFHEADER();
        private ArrayList folders = new ArrayList();
        private ArrayList files = new ArrayList();

             
        public CFHEADER MainHeader { get { return mainHeader; } }
        
        /// <summary>
        /// Returns false with lastError set when the file is missing. Otherwise the result and the
        /// error come from ReadFromStream, and the stream is closed even when reading throws.
        /// </summary>
        public bool ReadFromFile( string fileName )
        {
            Clear();
            lastError = string.Empty;
            bool ok = File.Exists( fileName );
            if ( ok )
            {
                // Becomes the LastModified of the listing root; it is set even if the read then
                // fails.
                archiveDateTime = File.GetLastWriteTime( fileName );
                // FileShare.ReadWrite lets the file be opened while another process has it open
                // for writing.
                FileStream fs = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite );
                try
                {
                    ok = ReadFromStream( fs );
                }
                finally
                {
                    fs.Close();
                }
            }
            else
            {
                lastError = Loc.GetString( "messages.FileNotExist" );
            }
            return ok;
        }


        /// <summary>
        /// Expects the stream to start at the cabinet's first byte, because the file-record offset
        /// from the header is used as an absolute seek position. Each stage runs only if the
        /// previous one succeeded, and the first failure picks the lastError message. On any
        /// failure or exception, the finally block clears partial results so the totals do not
        /// describe a half-read archive.
        /// </summary>
        public bool ReadFromStream( Stream stream )
        {
            Clear();
            lastError = string.Empty;
            bool ok = false;

            try
            {

                // Reads the fixed header, its optional reserved area and any chained-cabinet
                // names, leaving the stream at the first folder record.
                ok = mainHeader.ReadFromStream( stream );
                if ( ok )
                {
                    // The size the header records for the whole cabinet, in bytes.
                    totalCompressedSize = MainHeader.CabinetSize;

                    for( int i=0; i < MainHeader.FolderCount; i++ )
                    {
                        // Each folder record carries the per-folder reserved bytes announced in
                        // the header, so the header must be read first. Example: a header
                        // announcing 8 gives records of STRUCT_SIZE plus 8 bytes.
                        CFFOLDER folder = new CFFOLDER( MainHeader.PerFolderReservedSize );
                        ok = folder.ReadFromStream( stream );
                        if ( !ok )
                            break;
                        folders.Add( folder );
                    }

                    if ( ok )
                    {
                        // Seek returns the new position, so a mismatch means the offset could not
                        // be reached. File records are not assumed to follow the folder records
                        // directly.
                        ok = stream.Seek( MainHeader.FirstFileHeaderOffset, SeekOrigin.Begin ) == MainHeader.FirstFileHeaderOffset;
                        if ( ok )
                        {
                            for( int i=0; i < MainHeader.FileCount; i++ )
                            {
                                CFFILE file = new CFFILE();
                                ok = file.ReadFromStream( stream );
                                if ( !ok )
                                    break;
                                // Totals grow only for records read in full; if a later record
                                // fails, the finally block clears them anyway.
                                totalFiles++;
                                // Example: three files of 100, 200 and 300 bytes give totalSize
                                // 600 and TotalFiles 3.
                                totalSize += file.UncompressedSize;
                                files.Add( file );
                            }

                            if ( ok )
                            {
                                log.trace( "Files: {0}, size: {1:#,0}, compressed: {2:#,0}", totalFiles, totalSize, totalCompressedSize );
                            }
                            else
                            {
                                lastError = Loc.GetString( "cabInfo.ErrReadingHeaders" );
                            }
                        }
                        else
                        {
                            lastError = Loc.GetString( "cabInfo.ErrLocateFirstHeader" );
                        }
                    }
                    else
                    {
                        lastError = Loc.GetString( "cabInfo.ErrReadingFolderHeaders" );
                    }
                }
                else
                {
                    lastError = Loc.GetString( "cabInfo.ErrNotACab" );
                }
            }
            finally
            {
                // Exceptions still propagate to the caller after this block runs.
                if ( !ok )
                {
                    Clear();
                }
            }
            return ok;
        }

        #endregion

        public uint TotalFiles { get { return totalFiles; } }
        public ulong TotalUncompressedSize { get { return totalSize; } }
        public ulong TotalCompressedSize { get { return totalCompressedSize; } }
        
        #region CabStructures

        /// <summary>
        /// Fixed part of the cabinet header plus the optional reserved block and chain names. The
        /// numeric properties read straight from rawHeader at fixed offsets, so they are meaningful
        /// only after a successful ReadFromStream.
        /// </summary>
        public class CFHEADER : System.Object
        {
            /// <summary>
            /// Cabinet file header signature
            /// </summary>
            public static readonly byte[] SIGNATURE = new byte[]{ 
                (byte) 'M', (byte) 'S', (byte) 'C', (byte) 'F' };

            /// <summary>
            /// Size of the fixed part; when flag 4 is set, four more bytes follow at offsets 36 to
            /// 39.
            /// </summary>
            public const int MIN_BLOCK_SIZE = 36;
            
            private byte[] rawHeader = new byte[MIN_BLOCK_SIZE];
            /// <summary>
            /// Null unless the header announces a reserved block. The four name arrays stay null
            /// when their flag is clear or no terminator is found.
            /// </summary>
            private byte[] reservedData = null;
            private byte[] previousCabName = null;
            private byte[] previousDiskName = null;
            private byte[] nextCabName = null;
            private byte[] nextDiskName = null;


            public void Clear()
            {
                Array.Clear( rawHeader, 0, rawHeader.Length );
                reservedData = null;
                previousCabName = null;
                previousDiskName = null;
                nextCabName = null;
                nextDiskName = null;
            }
            
            /// <summary>
            /// Order matters: the fixed block and signature check come first, then the four extra
            /// bytes, then the reserved block whose length comes from those bytes, then the
            /// null-terminated names. On failure the header is cleared and false is returned, with
            /// the stream left wherever reading stopped.
            /// </summary>
            public bool ReadFromStream( Stream stream )
            {
                Clear();
                byte[] raw = new byte[ MIN_BLOCK_SIZE ];
                bool ok = stream.Read( raw, 0, raw.Length ) == raw.Length;
                if ( ok )
                {
                    // A stream that does not begin with these four bytes is rejected before any
                    // flag is trusted.
                    ok = raw[0] == SIGNATURE[0] &&
                        raw[1] == SIGNATURE[1] &&
                        raw[2] == SIGNATURE[2] &&
                        raw[3] == SIGNATURE[3];
                }
                
                if ( ok )
                {
                    rawHeader = raw;

                    if ( HasAdditionalFields )
                    {
                        // The extended copy keeps the fixed bytes at the same offsets, so every
                        // property still reads the right place, and lets ReservedDataSize and the
                        // per-record sizes read offsets 36 to 39.
                        byte[] add = new byte[ raw.Length + 4 ];
                        Array.Copy( raw, add, raw.Length );
                        ok = stream.Read( add, raw.Length, 4 ) == 4;

                        if ( ok )
                            rawHeader = add;
                    }
                }

                // ReservedDataSize reads the extended rawHeader, so this must run after rawHeader
                // was replaced above.
                if ( ok && ReservedDataSize > 0 )
                {
                    reservedData = new byte[ ReservedDataSize ];
                    ok = stream.Read( reservedData, 0, reservedData.Length ) == reservedData.Length;
                }

                if ( ok )
                {
                    if ( HasPrevCabinet || HasNextCabinet )
                    {
                        // Reads at most 1024 bytes, or what remains of the stream, then scans the
                        // buffer for null terminators instead of reading byte by byte. The stream
                        // is repositioned afterwards to just past the names.
                        long size = stream.Length - stream.Position;
                        byte[] tmp = new byte[ Math.Min( 0x400, size ) ];
                        long tryPos = stream.Position;
                        try
                        {
                            ok = stream.Read( tmp, 0, tmp.Length ) == tmp.Length;

                            // iStart ends as the count of bytes the names consumed. Example:
                            // "a.cab\0disk1\0" for a previous cabinet gives previousCabName of 5
                            // bytes and iStart 6, then previousDiskName from bytes 6 to 10 and
                            // iStart 12, so the stream moves to 12 bytes past tryPos.
                            int iPos = 0;
                            int iStart = 0;
                            if ( HasPrevCabinet )
                            {
                                iPos = MiscFunc.GetPos( tmp, (byte)0, iStart );
                                if ( iPos >= 0 )
                                {
                                    previousCabName = new byte[ iPos ];
                                    Array.Copy( tmp, 0, this.previousCabName, 0, this.previousCabName.Length );

                                    iStart = iPos + 1;
                                    iPos = MiscFunc.GetPos( tmp, (byte)0, iStart );
                                    if ( iPos >= 0 )
                                    {
                                        previousDiskName = new byte[ iPos - iStart ];
                                        Array.Copy( tmp, iStart, this.previousDiskName, 0, this.previousDiskName.Length );
                                        iStart = iPos + 1;
                                    }
                                }
                            }

                            // Starts scanning where the previous-cabinet names ended, or at 0 when
                            // there are none, since both pairs share one buffer.
                            if ( HasNextCabinet )
                            {
                                iPos = MiscFunc.GetPos( tmp, (byte)0, iStart );
                                if ( iPos >= 0 )
                                {
                                    nextCabName = new byte[ iPos - iStart ];
                                    Array.Copy( tmp, iStart, this.nextCabName, 0, this.nextCabName.Length );

                                    iStart = iPos + 1;
                                    iPos = MiscFunc.GetPos( tmp, (byte)0, iStart );
                                    if ( iPos >= 0 )
                                    {
                                        nextDiskName = new byte[ iPos - iStart ];
                                        Array.Copy( tmp, iStart, this.nextDiskName, 0, this.nextDiskName.Length );
                                        iStart = iPos + 1;
                                    }
                                }
                            }

                            // skip until the end of name fields
                            stream.Seek( tryPos + iStart, SeekOrigin.Begin );
                        }
                        catch ( Exception e )
                        {
                            // Puts the stream back at the start of the name area before the
                            // exception leaves the method.
                            stream.Seek( tryPos, SeekOrigin.Begin );
                            throw e;
                        }
                    }
                }
                
                if ( !ok )
                {
                    Clear();
                }
                
                return ok;
            }

            /// <summary>
            /// Offsets are relative to the start of the header; they match cabinet offsets when the
            /// header sits at the start of the stream.
            /// </summary>
            public uint CabinetSize { get { return MiscFunc.MakeUInt( rawHeader, 8 ); } }
            public uint FirstFileHeaderOffset { get { return MiscFunc.MakeUInt( rawHeader, 16 ); } }
            public byte VesionMinor { get { return rawHeader[24]; } }
            public byte VesionMajor { get { return rawHeader[25]; } }
            public ushort FolderCount { get { return MiscFunc.MakeUShort( rawHeader, 26 ); } }
            public ushort FileCount { get { return MiscFunc.MakeUShort( rawHeader, 28 ); } }
            public ushort Flags { get { return MiscFunc.MakeUShort( rawHeader, 30 ); } }
            public ushort SetID { get { return MiscFunc.MakeUShort( rawHeader, 32 ); } }
            public ushort CabinetOrd { get { return MiscFunc.MakeUShort( rawHeader, 34 ); } }

            /// <summary>
            /// Flag bits: 1 for a previous cabinet, 2 for a next cabinet, 4 for the extra reserve
            /// fields. They decide which optional parts ReadFromStream reads.
            /// </summary>
            public bool HasPrevCabinet { get { return (Flags & 1) != 0; } }
            public bool HasNextCabinet { get { return (Flags & 2) != 0; } }
            public bool HasAdditionalFields { get { return (Flags & 4) != 0; } }

            /// <summary>
            /// Zero without flag 4, which also keeps the property from touching bytes past the
            /// 36-byte block.
            /// </summary>
            public ushort ReservedDataSize
            {
                get
                {
                    if ( !HasAdditionalFields )
                        return 0;
                    return MiscFunc.MakeUShort( rawHeader, MIN_BLOCK_SIZE );
                } 
            }

            /// <summary>
            /// Read from a single byte, so the value ranges from 0 to 255.
            /// </summary>
            public ushort PerFolderReservedSize
            {
                get
                {
                    if ( !HasAdditionalFields )
                        return 0;
                    return rawHeader[38];
                } 
            }

            public ushort PerDataBlockReservedSize
            {
                get
                {
                    if ( !HasAdditionalFields )
                        return 0;
                    return rawHeader[39];
                } 
            }

            public byte[] ReservedData
            {
                get { return reservedData; }
            }

            /// <summary>
            /// Each of the four name properties returns an empty string when its name was not
            /// present, and otherwise decodes the bytes with the platform's default encoding.
            /// </summary>
            public string PreviousCabName
            {
                get 
                {
                    if ( previousCabName == null )
                        return string.Empty;
                    return System.Text.Encoding.Default.GetString( previousCabName );
                }
            }
            
            
            public string PreviousDiskName
            {
                get 
                {
                    if ( previousDiskName == null )
                        return string.Empty;
                    return System.Text.Encoding.Default.GetString( previousDiskName );
                }
            }

            public string NextCabName
            {
                get 
                {
                    if ( nextCabName == null )
                        return string.Empty;
                    return System.Text.Encoding.Default.GetString( nextCabName );
                }
            }
            
            
            public string NextDiskName
            {
                get 
                {
                    if ( nextDiskName == null )
                        return string.Empty;
                    return System.Text.Encoding.Default.GetString( nextDiskName );
                }
            }

        };

        /// <summary>
        /// One folder record. The constructor allocates the reserved array once and each read
        /// refills it, so its length stays fixed for the object's life.
        /// </summary>
        public class CFFOLDER
        {
            public const int STRUCT_SIZE = 9;

            private byte[] rawHeader = new byte[STRUCT_SIZE];
            private byte[] reserved = null;


            /// <summary>
            /// A size of zero or less means no reserved block is read.
            /// </summary>
            public CFFOLDER( int reservedSize )
            {
                if ( reservedSize > 0 )
                    reserved = new byte[reservedSize];
            }

            public int ReservedSize
            {
                get
                {
                    if ( reserved != null )
                        return reserved.Length;
                    return 0;
                }
            }

            /// <summary>
            /// Zeroes the reserved array rather than dropping it, so the size given to the
            /// constructor survives.
            /// </summary>
            public void Clear()
            {
                Array.Clear( rawHeader, 0, rawHeader.Length );

                if ( reserved != null )
                    Array.Clear( reserved, 0, reserved.Length );
            }

            /// <summary>
            /// Reads the fixed fields and then exactly ReservedSize bytes; a short read clears the
            /// record and returns false.
            /// </summary>
            public bool ReadFromStream( Stream stream )
            {
                Clear();

                bool ok = stream.Read( rawHeader, 0, rawHeader.Length ) == rawHeader.Length;
                if ( ok && (reserved != null) )
                    ok = stream.Read( reserved, 0, reserved.Length ) == reserved.Length;

                if ( !ok )
                    Clear();

                return ok;
            }

            /// <summary>
            /// Offsets within the fixed part of the record.
            /// </summary>
            public uint DataOffset { get { return MiscFunc.MakeUInt( rawHeader, 0 ); } }
            public ushort DataBlockCount { get { return MiscFunc.MakeUShort( rawHeader, 4 ); } }
            public ushort CompressionType { get { return MiscFunc.MakeUShort( rawHeader, 6 ); } }
        }

        /// <summary>
        /// One file record: a 16-byte fixed part followed by a null-terminated name whose encoding
        /// depends on an attribute bit.
        /// </summary>
        public class CFFILE
        {
            public const int MIN_STRUCT_SIZE = 16;

            public const ushort _A_RDONLY    = 0x0001;   /* Read only file */
            public const ushort _A_HIDDEN    = 0x0002;   /* Hidden file */
            public const ushort _A_SYSTEM    = 0x0004;   /* System file */
            public const ushort _A_ARCH      = 0x0020;   /* Archive file */
            public const ushort _A_EXEC      = 0x0040;
            /// <summary>
            /// When this bit is set, FileName decodes as UTF-8 instead of the default encoding.
            /// </summary>
            public const ushort _A_NAME_IS_UTF      = 0x0080;

            private byte[] rawHeader = new byte[MIN_STRUCT_SIZE];
            private byte[] fileName = null;
            
            public void Clear()
            {
                Array.Clear( rawHeader, 0, rawHeader.Length );

                if ( fileName != null )
                    Array.Clear( fileName, 0, fileName.Length );
            }

            /// <summary>
            /// Reads the fixed part, then up to 2048 bytes ahead, finds the name's terminator and
            /// seeks back to just past it, so the next record can be read straight after. Example:
            /// a 10-byte name read at position P leaves the stream at P plus 11. If the buffer
            /// holds no terminator, the stream is put back at P and false is returned.
            /// </summary>
            public bool ReadFromStream( Stream stream )
            {
                Clear();


                bool ok = stream.Read( rawHeader, 0, rawHeader.Length ) == rawHeader.Length;

                if ( ok )
                {
                    long pos = stream.Position;
                    try
                    {
                        byte[] tmp = new byte[ 0x0800  ];
                        // Limited to what remains in the stream so the read does not ask for bytes
                        // past the end; bytes not read stay zero.
                        stream.Read( tmp, 0, Math.Min( tmp.Length, (int)(stream.Length - stream.Position) ) );
                        
                        int iPos = 0;

                        iPos = MiscFunc.GetPos( tmp, (byte)0, 0 );
                        if ( iPos >= 0 )
                        {
                            fileName = new byte[ iPos ];
                            Array.Copy( tmp, 0, this.fileName, 0, this.fileName.Length );
                            stream.Seek( pos + iPos + 1, SeekOrigin.Begin );
                        }
                        else
                        {
                            ok = false;
                            stream.Seek( pos, SeekOrigin.Begin );
                        }
                    }
                    catch ( Exception e )
                    {
                        // Restores the position after the fixed part before rethrowing.
                        stream.Seek( pos, SeekOrigin.Begin );
                        throw e;
                    }
                }

                if ( !ok )
                    Clear();

                return ok;
            }

            public uint UncompressedSize { get { return MiscFunc.MakeUInt( rawHeader, 0 ); } }
            public uint FileOffset { get { return MiscFunc.MakeUInt( rawHeader, 4 ); } }
            public ushort FolderIndex { get { return MiscFunc.MakeUShort( rawHeader, 8 ); } }
            public ushort FileDateRaw { get { return MiscFunc.MakeUShort( rawHeader, 10 ); } }
            public ushort FileTimeRaw { get { return MiscFunc.MakeUShort( rawHeader, 12 ); } }

            /// <summary>
            /// Decodes the packed DOS date and time. Any exception from an out-of-range value gives
            /// DateTime.MinValue, so one bad record does not stop a listing.
            /// </summary>
            public DateTime FileDateTime 
            {
                get 
                {
                    try
                    {
                        return MiscFunc.DosDateTimeToFileTime( FileDateRaw, FileTimeRaw );
                    }
                    catch ( Exception )
                    {
                        return DateTime.MinValue;
                    }
                }
            }

            public ushort Attributes { get { return MiscFunc.MakeUShort( rawHeader, 14 ); } }

            public bool IsFileNameInUTF 
            {
                get
                {
                    return ( ( Attributes & _A_NAME_IS_UTF ) != 0 );
                }
            }

            /// <summary>
            /// Decodes with UTF-8 or the platform's default encoding depending on the attribute
            /// bit; no separator conversion happens here.
            /// </summary>
            public string FileName 
            {
                get
                {
                    if ( IsFileNameInUTF )
                        return System.Text.Encoding.UTF8.GetString( fileName, 0, fileName.Length );
                    else
                        return System.Text.Encoding.Default.GetString( fileName, 0, fileName.Length );
                }
            }
        }
        #endregion
	}
}
