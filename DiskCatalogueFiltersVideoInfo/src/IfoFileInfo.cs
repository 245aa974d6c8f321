/*
 * Reads the header of a DVD .IFO file into fields and nested attribute and table objects, and
 * exposes them through properties. The file is told apart as a video manager (VMG) or a title set
 * (VTS) by which of two 12-byte signatures it starts with. ReadFromFile opens the file and passes
 * the stream to ReadFromStream, which checks the signature, sets isVMG and calls
 * ReadIfoInformation. ReadIfoInformation seeks fixed byte offsets in the header and then follows
 * sector numbers to the larger tables. Dump and ReadFromDump write and read a compact binary copy
 * of the parsed state, and the ISerializable members wrap these two so the result can be stored
 * without the file. Each reader starts with Clear, and ReadFromStream clears the object again when
 * a parse fails.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.VideoInfo
{
    /// <summary>
    /// Serialization does not store fields one by one: GetObjectData stores the whole state as a
    /// single byte array made by Dump, and the protected constructor rebuilds it with ReadFromDump.
    /// </summary>
    [Serializable]
    internal class IfoFileInfo : ISerializable
    {
        #region Public nested types

        /// <summary>Format of the audio coding in this audio stream.</summary>
        public enum AudioCodingMode
        {
            /// <summary>AC3 audio format.</summary>
            AC3 = 0,
            /// <summary>
            /// Placeholder so that every value from 0 to 7 has a member; no format is named for it.
            /// </summary>
            Unknown1 = 1,
            /// <summary>MPEG-1 or MPEG-2.</summary>
            MPEG1 = 2,
            /// <summary>MPEG-2 extension to MPEG-1.</summary>
            MPEG2 = 3,
            /// <summary>Linear PCM.</summary>
            LPCM = 4,
            /// <summary>
            /// Placeholder for value 5; no format is named for it.
            /// </summary>
            Unknown2 = 5,
            /// <summary>DTS sound.</summary>
            DTS = 6,
            /// <summary>
            /// Placeholder for value 7; no format is named for it.
            /// </summary>
            Unknown3 = 7
        }

        /// <summary>Audio type.</summary>
        public enum AudioApplicationMode
        {
            /// <summary>Unspecified.</summary>
            Unspecified = 0,
            /// <summary>Karaoke.</summary>
            Karaoke = 1,
            /// <summary>Surround sound.</summary>
            Surround = 2,
            /// <summary>Reserved.</summary>
            Reserved = 3
        }

        /// <summary>Type of content of the audio stream.</summary>
        public enum AudioCodeExtension
        {
            /// <summary>Unspecified.</summary>
            Unspecified = 0,
            /// <summary>Normal Captions (The mode is not specified).</summary>
            Normal = 1,
            /// <summary>Audio for visually-impaired.</summary>
            ForVisuallyImpaired = 2,
            /// <summary>Director's comments feature 1.</summary>
            DirectorComments = 3,
            /// <summary>Director's comments feature 2.</summary>
            AlternativeDirectorComments = 4
        }

        /// <summary>Multi-channel configuration. Each digit represents the number of actual full-bandwidth main channels.</summary>
        public enum KaraokeChannelAssignments
        {
            /// <summary>1/1</summary>
            _1_1 = 0,
            /// <summary>1/0</summary>
            _1_0 = 1,
            /// <summary>2/0</summary>
            _2_0 = 2,
            /// <summary>3/0</summary>
            _3_0 = 3,
            /// <summary>2/1</summary>
            _2_1 = 4,
            /// <summary>3/1</summary>
            _3_1 = 5,
            /// <summary>2/2</summary>
            _2_2 = 6,
            /// <summary>3/2</summary>
            _3_2 = 7
        }

        /// <summary>The karaoke mode showing the number of vocal members.</summary>
        public enum KaraokeMode
        {
            /// <summary>Solo.</summary>
            Solo = 0,
            /// <summary>Duet.</summary>
            Duet = 1
        }

        /// <summary>The coding mode for the subpicture streams.</summary>
        public enum SubpictureCodingMode
        {
            /// <summary>2bit/pixel run-length compression.</summary>
            RLE2Bit = 0
        }

        /// <summary>The code extension for the subpicture streams. In each of these modes, a button (highlighted display) can be set by the sub-picture display.</summary>
        public enum SubpictureCodeExtension
        {
            /// <summary>Not specified.</summary>
            NotSpecified = 0,
            /// <summary>Normal.</summary>
            Normal = 1,
            /// <summary>Large.</summary>
            Large = 2,
            /// <summary>Children.</summary>
            Children = 3,
            /// <summary>Normal Captions.</summary>
            NormalCaptions = 5,
            /// <summary>Large Captions.</summary>
            LargeCaptions = 6,
            /// <summary>Children's Captions.</summary>
            ChildrensCaptions = 7,
            /// <summary>Forced.</summary>
            Forced = 9,
            /// <summary>Director's comments.</summary>
            DirectorComments = 13,
            /// <summary>Large Director's comments.</summary>
            LargeDirectorComments = 14,
            /// <summary>Director's comments for children.</summary>
            DirectorCommentsForChildren = 15
        }

        #endregion

        #region Public Attributes

        /// <summary>
        /// Video+Chapters DVD .IFO File Content Signature (VMG).
        /// </summary>
        private static readonly byte[] IfoVMGSignatureBytes = { 0x44, 0x56, 0x44, 0x56, 0x49, 0x44, 0x45, 0x4F, 0x2D, 0x56, 0x4D, 0x47 };

        /// <summary>
        /// Video Only DVD .IFO File Content Signature (VTS).
        /// </summary>
        private static readonly byte[] IfoVTSSignatureBytes = { 0x44, 0x56, 0x44, 0x56, 0x49, 0x44, 0x45, 0x4F, 0x2D, 0x56, 0x54, 0x53 };

        /// <summary>
        /// Sector numbers read from the header are multiplied by this to get byte offsets in the
        /// stream. For example, sector 3 starts at byte 3 × 2048 = 6144.
        /// </summary>
        public const int SectorLength = 2048;

        #endregion

        #region Data members

        /// <summary>
        /// Message from the last failed read: either a localized text or an exception message.
        /// ReadFromFile resets it to empty. Clear leaves it alone and Dump does not store it.
        /// </summary>
        private string lastError = String.Empty;

        /// <summary>
        /// Set by ReadFromStream from the signature. It decides which header fields
        /// ReadIfoInformation reads and which of each VMG/VTS field pair gets filled. Most getters
        /// return 0, empty or null for the kind that was not read.
        /// </summary>
        private bool isVMG = false;

        /// <summary>
        /// Both fields get the same 4 bytes, read directly after the signature at offset 12.
        /// LastSectorOfSegment picks one of them by isVMG.
        /// </summary>
        private uint lastSectorOfVMG = 0;  // Last sector in VMG segment    0h/00h
        private uint lastSectorOfVTS = 0;  // Last sector in VTS segment    0h/00h
        /// <summary>
        /// Read from the 4 bytes at offset 28.
        /// </summary>
        private uint ifoLastSector = 0;    // Last sector in IFO file       1Ch/0ch

        /// <summary>
        /// Read as two bytes at offset 32. Version formats only its low eight bits, as two 4-bit
        /// numbers.
        /// </summary>
        private ushort versionNumber = 0;  // Version
        /// <summary>
        /// Four bytes at offset 34, read for both kinds. VMGCategory and VTSCategory split it by
        /// isVMG, and VMGRegionMask takes bits 16 to 23 of it.
        /// </summary>
        private uint category = 0;         // Category

        /// <summary>
        /// This field and the four after it are read only for a VMG, from offsets 38, 40, 42, 62
        /// and 64. The last one is a 32-byte ASCII field with trailing NULs trimmed. For a VTS they
        /// stay at their cleared values.
        /// </summary>
        private ushort numberOfVolumes = 0;// Number of volumes
        private ushort volumeNumber = 0;   // Volume number
        private byte sideID = 0;           // Side ID
        private ushort numberOfTitleSets = 0; // Number of title sets
        private string providerID = String.Empty; // ProviderID

        /// <summary>
        /// Eight bytes at offset 96, read only for a VMG.
        /// </summary>
        private ulong vmgPOS = 0;

        /// <summary>
        /// Four bytes at offset 128, read for both kinds.
        /// </summary>
        private uint endAddrOfVMGI_VTS_MAT = 0; // Address  of  ending byte of VMGI_VTS_MAT

        /// <summary>
        /// Four bytes at offset 132, read only for a VMG.
        /// </summary>
        private uint startOfFP_PGC = 0;         // Address of VMGM FP_PGC

        /// <summary>
        /// Sector number at offset 192. HasMenu is true whenever it is nonzero.
        /// </summary>
        private uint menuVOBStartSector = 0;    // Video Manager Menu  0Ch/0Ch  xxxh/x
        /// <summary>
        /// Each VMG/VTS pair below shares one 4-byte header slot: ReadIfoInformation assigns the
        /// same value to both names. This pair is at offset 196; in a VMG it is used as the
        /// table-of-titles sector.
        /// </summary>
        private uint vmgTableOfTitlesSector = 0;// Table of Titles     1Ch/00h  xxxh/x
        private uint vtsTitleVOBStartSector = 0;// Titleset Menu       0Ch/0Ch  xxxh/x

        /// <summary>
        /// Shared slot at offset 200. In a VMG it locates the menu program chain table that
        /// ReadIfoInformation reads.
        /// </summary>
        private uint vmgMenuProgramChainSector = 0;        // Menu Program Chain  1Ch/0Ch  xxxh/x
        private uint vtsTableOfTitlesAndChaptersSector = 0;// Title Program Chain 1Ch/04h  xxxh/x

        /// <summary>
        /// Shared slot at offset 204.
        /// </summary>
        private uint vmgParentalManagementSector = 0;      // Parental Management 2Ch/04h   xxxh/x
        private uint vtsTitleProgramChainSector = 0;       // Titleset Content    2Ch/04h   xxxh/x

        /// <summary>
        /// Shared slot at offset 208. In a VTS the second name locates the menu program chain
        /// table.
        /// </summary>
        private uint vmgAudioSubpictureAttrSector = 0;     // Menu Audio/Subpicture Attributes
        private uint vtsMenuProgramChainSector = 0;        // Titleset Menu Program Chain 

        /// <summary>
        /// Shared slot at offset 212. In a VTS the second name locates the time map table.
        /// </summary>
        private uint vmgTextDataSector = 0;                // Text Data     34/38H   xxxh/x
        private uint vtsTimeMapSector = 0;                 // Time map

        /// <summary>
        /// Sector number at offset 216, read for both kinds.
        /// </summary>
        private uint menuCellAddressTableSector = 0;       // Cell Address Table      1Ch/10h

        /// <summary>
        /// Sector number at offset 220, read for both kinds. The next two, at 224 and 228, are read
        /// only for a VTS.
        /// </summary>
        private uint menuVOBUAddressMapSector = 0;         // Video Manager Menu VOBU Address Map      1Ch/0Ch  xxxh/x
        private uint vtsMenuVOBUAddressMapSector = 0;      // Titleset Menu     VOBU Address Map

        private uint titlesetVOBUAddressMapSector = 0;     // Titleset Content  VOBU Address Map

        // VideoAttributes        
        private VideoAttributes vmgmVideoAttrs = null;
        /// <summary>
        /// ReadIfoInformation fills only one of each vmgm/vtsm pair, chosen by isVMG; the other
        /// stays null. The same holds for the audio and subpicture pairs below.
        /// </summary>
        private VideoAttributes vtsmVideoAttrs = null;

        // AudioAttributes
        private AudioAttributes vmgmAudioAttrs = null;
        private AudioAttributes vtsmAudioAttrs = null;

        // SubpictureAttributes
        private SubpictureAttributes vmgmSubpictureAttrs = null;
        private SubpictureAttributes vtsmSubpictureAttrs = null;

        // Only in VTS
        private VideoAttributes vtsVideoAttrs = null;
        /// <summary>
        /// These three and multiChannelExtension are filled only for a VTS. The multichannel
        /// extension is filled only when some title audio stream reports that it has one.
        /// </summary>
        private AudioAttributes vtsAudioAttrs = null;
        private SubpictureAttributes vtsSubpictureAttrs = null;
        private MultiChannelExtension multiChannelExtension = null;

        // TableOfTitles
        private TableOfTitles tableOfTitles = null;

        // ProgramChainInformation
        private MenuProgramChainTable menuProgramChain = null;

        // Time Map Table
        private TimeMapTable timeMap = null;

        #endregion

        /// <summary>
        /// Leaves every field at its default, which is the same state Clear produces. One of the
        /// read methods must be called to fill it.
        /// </summary>
        public IfoFileInfo()
        {
        }

        #region ISerializable Members

        /// <summary>
        /// Rebuilds the object from the byte array stored by GetObjectData. A missing array, or
        /// ReadFromDump returning false, leaves the object cleared instead of partly filled.
        /// </summary>
        protected IfoFileInfo(SerializationInfo info, StreamingContext context)
        {
            // The stored class version is read, but only Len and Data drive the rebuild.
            int classVersion = info.GetInt32("ClassVersion");
            // Len is the number of meaningful bytes in Data. The MemoryStream is limited to that
            // many, so ReadFromDump sees exactly what Dump wrote.
            int len = info.GetInt32("Len");
            byte[] buffer = (byte[])info.GetValue("Data", typeof(byte[]));

            bool success = (buffer != null);

            if (success)
            {
                MemoryStream stream = new MemoryStream(buffer, 0, len);

                try
                {
                    success = this.ReadFromDump(stream);
                }
                finally
                {
                    // Runs in finally, so the stream is closed even when ReadFromDump throws.
                    stream.Close();
                }
            }

            if (!success)
            {
                this.Clear();
            }
        }

        /// <summary>
        /// Dumps into a growable MemoryStream. After Dump, Position equals the number of bytes
        /// written; that count is stored as Len and is also the length of the Data array.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ClassVersion", IfoFileInfo.ClassVersion);

            MemoryStream stream = new MemoryStream();

            try
            {
                this.Dump(stream);
                stream.Flush();
                info.AddValue("Len", stream.Position);

                byte[] _buffer = new byte[stream.Position];

                // GetBuffer returns the stream's internal buffer, which can be longer than what
                // was written, so only the first Position bytes are copied.
                Array.Copy(stream.GetBuffer(), 0, _buffer, 0, _buffer.Length);

                info.AddValue("Data", _buffer);
            }
            finally
            {
                stream.Close();
            }
        }

        #endregion

        /// <summary>
        /// Written as the first byte of every dump and stored under the ClassVersion key in
        /// serialized data.
        /// </summary>
        internal const byte ClassVersion = 0x1;

        /// <summary>
        /// Resets every parsed value to zero, empty or null, but keeps lastError. Every reader
        /// calls it first so values from an earlier read never mix with a new one.
        /// </summary>
        public void Clear()
        {
            this.isVMG = false;

            this.lastSectorOfVMG = this.lastSectorOfVTS = this.ifoLastSector = 0;

            this.versionNumber = 0;
            this.category = 0;

            this.volumeNumber = this.numberOfVolumes = 0;
            this.sideID = 0;
            this.numberOfTitleSets = 0;
            this.providerID = String.Empty;

            this.vmgPOS = 0;

            // Covers all sector and address fields, including the VTS names that Dump does not
            // write.
            this.endAddrOfVMGI_VTS_MAT = this.startOfFP_PGC = this.menuVOBStartSector = this.vmgTableOfTitlesSector = this.vtsTitleVOBStartSector = this.vmgMenuProgramChainSector = this.vtsTableOfTitlesAndChaptersSector = this.vmgParentalManagementSector = this.vtsTitleProgramChainSector = this.vmgAudioSubpictureAttrSector = this.vtsMenuProgramChainSector = this.vmgTextDataSector = this.vtsTimeMapSector = this.menuCellAddressTableSector = this.menuVOBUAddressMapSector = this.vtsMenuVOBUAddressMapSector = this.titlesetVOBUAddressMapSector = 0;

            this.vmgmVideoAttrs = this.vtsmVideoAttrs = null;
            this.vmgmAudioAttrs = this.vtsmAudioAttrs = null;
            this.vmgmSubpictureAttrs = this.vtsmSubpictureAttrs = null;

            this.vtsVideoAttrs = null;
            this.vtsAudioAttrs = null;
            this.vtsSubpictureAttrs = null;

            this.multiChannelExtension = null;

            this.tableOfTitles = null;
            this.menuProgramChain = null;

            this.timeMap = null;
        }

        /// <summary>
        /// Returns false with a localized lastError when the file does not exist; otherwise returns
        /// the result of ReadFromStream. Exceptions thrown while opening the file are not caught
        /// here; the finally block only logs.
        /// </summary>
        public bool ReadFromFile(string fileName)
        {
            FilterConfig.Log.enter("IfoFileInfo.ReadFromFile(`{0}')", fileName);

            bool success = false;

            try
            {
                this.Clear();

                this.lastError = String.Empty;

                success = File.Exists(fileName);

                if (success)
                {
                    // FileShare.ReadWrite lets the file open even while another handle has it open
                    // for writing.
                    using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read
                      , FileShare.ReadWrite
                        ))
                    {
                        success = this.ReadFromStream(stream);
                    }
                }
                else
                {
                    // Clear has already run, so a missing file leaves an empty object.
                    this.lastError = Loc.GetString("messages.FileNotExist");
                }
            }
            finally
            {
                FilterConfig.Log.leave("IfoFileInfo.ReadFromFile() = {0}", success);
            }

            return success;
        }

        /// <summary>
        /// Writes a record in fixed order: the version byte, the kind flag, the header numbers, and
        /// the provider ID as a 4-byte length followed by its ASCII bytes. Then, for each nested
        /// object, it writes a presence byte (1 or 0) and, when that byte is 1, the object's own
        /// dump. ReadFromDump must read the same fields, in the same order and at the same widths.
        /// </summary>
        internal void Dump(Stream stream)
        {
            FilterConfig.MpegEnterDump(this, stream);

            try
            {
                stream.WriteByte(IfoFileInfo.ClassVersion);

                // One 8-byte scratch buffer is reused for every number; each Write takes only as
                // many bytes as that value's width.
                byte[] buffer = new byte[8];

                stream.WriteByte((byte)(this.isVMG ? 0x1 : 0x0));

                #region VMGI

                // Only lastSectorOfVMG is written. ReadFromDump copies it into both last-sector
                // fields, which ReadIfoInformation had also set to one value.
                MiscFunc.UIntToBytes(this.lastSectorOfVMG, buffer, 0);
                stream.Write(buffer, 0, 4);

                MiscFunc.UIntToBytes(this.ifoLastSector, buffer, 0);
                stream.Write(buffer, 0, 4);

                MiscFunc.UShortToBytes(this.versionNumber, buffer, 0);
                stream.Write(buffer, 0, 2);

                MiscFunc.UIntToBytes(this.category, buffer, 0);
                stream.Write(buffer, 0, 4);

                MiscFunc.UShortToBytes(this.numberOfVolumes, buffer, 0);
                stream.Write(buffer, 0, 2);

                MiscFunc.UShortToBytes(this.volumeNumber, buffer, 0);
                stream.Write(buffer, 0, 2);

                stream.WriteByte(this.sideID);

                MiscFunc.UShortToBytes(this.numberOfTitleSets, buffer, 0);
                stream.Write(buffer, 0, 2);

                // An empty provider ID writes length 0 and no string bytes.
                byte[] stringBytes = ASCIIEncoding.ASCII.GetBytes(this.providerID);
                MiscFunc.UIntToBytes((uint)stringBytes.Length, buffer, 0);
                stream.Write(buffer, 0, 4);
                stream.Write(stringBytes, 0, stringBytes.Length);

                MiscFunc.ULongToBytes(this.vmgPOS, buffer, 0);
                stream.Write(buffer, 0, 8);

                MiscFunc.UIntToBytes(this.endAddrOfVMGI_VTS_MAT, buffer, 0);
                stream.Write(buffer, 0, 4);

                MiscFunc.UIntToBytes(this.startOfFP_PGC, buffer, 0);
                stream.Write(buffer, 0, 4);

                MiscFunc.UIntToBytes(this.menuVOBStartSector, buffer, 0);
                stream.Write(buffer, 0, 4);

                MiscFunc.UIntToBytes(this.vmgTableOfTitlesSector, buffer, 0);
                stream.Write(buffer, 0, 4);

                MiscFunc.UIntToBytes(this.vmgMenuProgramChainSector, buffer, 0);
                stream.Write(buffer, 0, 4);

                MiscFunc.UIntToBytes(this.vmgParentalManagementSector, buffer, 0);
                stream.Write(buffer, 0, 4);

                MiscFunc.UIntToBytes(this.vmgAudioSubpictureAttrSector, buffer, 0);
                stream.Write(buffer, 0, 4);

                MiscFunc.UIntToBytes(this.vmgTextDataSector, buffer, 0);
                stream.Write(buffer, 0, 4);

                MiscFunc.UIntToBytes(this.menuCellAddressTableSector, buffer, 0);
                stream.Write(buffer, 0, 4);

                MiscFunc.UIntToBytes(this.menuVOBUAddressMapSector, buffer, 0);
                stream.Write(buffer, 0, 4);

                MiscFunc.UIntToBytes(this.vtsMenuVOBUAddressMapSector, buffer, 0);
                stream.Write(buffer, 0, 4);

                MiscFunc.UIntToBytes(this.titlesetVOBUAddressMapSector, buffer, 0);
                stream.Write(buffer, 0, 4);
                #endregion

                #region Video Attributes
                // Each flag byte tells ReadFromDump whether to construct the next object and read
                // it, or leave it null.
                stream.WriteByte((this.vmgmVideoAttrs != null) ? (byte)0x1 : (byte)0x0);
                if (this.vmgmVideoAttrs != null) this.vmgmVideoAttrs.Dump(stream);
                stream.WriteByte((this.vtsmVideoAttrs != null) ? (byte)0x1 : (byte)0x0);
                if (this.vtsmVideoAttrs != null) this.vtsmVideoAttrs.Dump(stream);
                #endregion

                #region Audio Attributes
                stream.WriteByte((this.vmgmAudioAttrs != null) ? (byte)0x1 : (byte)0x0);
                if (this.vmgmAudioAttrs != null) this.vmgmAudioAttrs.Dump(stream);
                stream.WriteByte((this.vtsmAudioAttrs != null) ? (byte)0x1 : (byte)0x0);
                if (this.vtsmAudioAttrs != null) this.vtsmAudioAttrs.Dump(stream);
                #endregion

                #region Subpicture Attributes
                stream.WriteByte((this.vmgmSubpictureAttrs != null) ? (byte)0x1 : (byte)0x0);
                if (this.vmgmSubpictureAttrs != null) this.vmgmSubpictureAttrs.Dump(stream);
                stream.WriteByte((this.vtsmSubpictureAttrs != null) ? (byte)0x1 : (byte)0x0);
                if (this.vtsmSubpictureAttrs != null) this.vtsmSubpictureAttrs.Dump(stream);
                #endregion Subpicture Attributes

                #region Only in VTS
                // These four are null for a VMG, so a VMG dump carries 0 flags here.
                stream.WriteByte((this.vtsVideoAttrs != null) ? (byte)0x1 : (byte)0x0);
                if (this.vtsVideoAttrs != null) this.vtsVideoAttrs.Dump(stream);
                stream.WriteByte((this.vtsAudioAttrs != null) ? (byte)0x1 : (byte)0x0);
                if (this.vtsAudioAttrs != null) this.vtsAudioAttrs.Dump(stream);
                stream.WriteByte((this.vtsSubpictureAttrs != null) ? (byte)0x1 : (byte)0x0);
                if (this.vtsSubpictureAttrs != null) this.vtsSubpictureAttrs.Dump(stream);
                stream.WriteByte((this.multiChannelExtension != null) ? (byte)0x1 : (byte)0x0);
                if (this.multiChannelExtension != null) this.multiChannelExtension.Dump(stream);
                #endregion

                #region TableOfTitles
                stream.WriteByte((this.tableOfTitles != null) ? (byte)0x1 : (byte)0x0);
                if (this.tableOfTitles != null) this.tableOfTitles.Dump(stream);
                #endregion

                #region ProgramChainInformation
                stream.WriteByte((this.menuProgramChain != null) ? (byte)0x1 : (byte)0x0);
                if (this.menuProgramChain != null) this.menuProgramChain.Dump(stream);
                #endregion

                #region Time Map Table
                stream.WriteByte((this.timeMap != null) ? (byte)0x1 : (byte)0x0);
                if (this.timeMap != null) this.timeMap.Dump(stream);
                #endregion
            }
            finally
            {
                FilterConfig.MpegLeaveDump(this, stream);
            }
        }

        /// <summary>
        /// Reads the record written by Dump. It returns false as soon as a read yields fewer bytes
        /// than expected or a nested ReadFromDump fails. Fields read before that point are kept,
        /// and the deserializing constructor clears them on false.
        /// </summary>
        internal bool ReadFromDump(Stream stream)
        {
            bool success = false;

            FilterConfig.MpegEnterReadFromDump(this, stream);

            try
            {
                this.Clear();

                // At least 96 unread bytes are required before any field is read; a shorter stream
                // returns false at once.
                success = (stream.Length - stream.Position) >= 96;

                if (success)
                {
                    // Skips the class version byte that Dump writes first.
                    stream.ReadByte();
                    byte[] buffer = new byte[8];

                    this.isVMG = (stream.ReadByte() == 0x1);

                    // Each following step runs only while success is still true, so the first
                    // short read stops the chain and the remaining fields keep their cleared
                    // values.
                    success = (stream.Read(buffer, 0, 4) == 4); if (success) this.lastSectorOfVMG = this.lastSectorOfVTS = MiscFunc.MakeUInt(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 4) == 4); if (success) this.ifoLastSector = MiscFunc.MakeUInt(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 2) == 2); if (success) this.versionNumber = MiscFunc.MakeUShort(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 4) == 4); if (success) this.category = MiscFunc.MakeUInt(buffer, 0);

                    if (success) success = (stream.Read(buffer, 0, 2) == 2); if (success) this.numberOfVolumes = MiscFunc.MakeUShort(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 2) == 2); this.volumeNumber = MiscFunc.MakeUShort(buffer, 0);
                    if (success) this.sideID = (byte)stream.ReadByte();
                    if (success) success = (stream.Read(buffer, 0, 2) == 2); if (success) this.numberOfTitleSets = MiscFunc.MakeUShort(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 4) == 4);
                    if (success)
                    {
                        // A length of 0 leaves providerID as the empty string set by Clear.
                        uint length = MiscFunc.MakeUInt(buffer, 0);

                        if (length > 0)
                        {
                            byte[] stringBytes = new byte[length];

                            // A length larger than the bytes left makes Read return fewer bytes,
                            // and success turns false.
                            success = (stream.Read(stringBytes, 0, stringBytes.Length) == stringBytes.Length);

                            if (success) this.providerID = ASCIIEncoding.ASCII.GetString(stringBytes);
                        }
                    }
                    // The sector fields come next, in the same order Dump wrote them.
                    if (success) success = (stream.Read(buffer, 0, 8) == 8); if (success) this.vmgPOS = MiscFunc.MakeULong(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 4) == 4); if (success) this.endAddrOfVMGI_VTS_MAT = MiscFunc.MakeUInt(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 4) == 4); if (success) this.startOfFP_PGC = MiscFunc.MakeUInt(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 4) == 4); if (success) this.menuVOBStartSector = MiscFunc.MakeUInt(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 4) == 4); if (success) this.vmgTableOfTitlesSector = MiscFunc.MakeUInt(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 4) == 4); if (success) this.vmgMenuProgramChainSector = MiscFunc.MakeUInt(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 4) == 4); if (success) this.vmgParentalManagementSector = MiscFunc.MakeUInt(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 4) == 4); if (success) this.vmgAudioSubpictureAttrSector = MiscFunc.MakeUInt(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 4) == 4); if (success) this.vmgTextDataSector = MiscFunc.MakeUInt(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 4) == 4); if (success) this.menuCellAddressTableSector = MiscFunc.MakeUInt(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 4) == 4); if (success) this.menuVOBUAddressMapSector = MiscFunc.MakeUInt(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 4) == 4); if (success) this.vtsMenuVOBUAddressMapSector = MiscFunc.MakeUInt(buffer, 0);
                    if (success) success = (stream.Read(buffer, 0, 4) == 4); if (success) this.titlesetVOBUAddressMapSector = MiscFunc.MakeUInt(buffer, 0);

                    #region Video attributes
                    // found is reused for every presence flag. Any flag byte other than 1,
                    // including -1 at end of stream, leaves that object null and moves on.
                    bool found;
                    if (success)
                    {
                        found = stream.ReadByte() == 0x1;

                        if (found)
                        {
                            this.vmgmVideoAttrs = new VideoAttributes();
                            success = this.vmgmVideoAttrs.ReadFromDump(stream);
                        }

                        if (success)
                        {
                            found = stream.ReadByte() == 0x1;

                            if (found)
                            {
                                this.vtsmVideoAttrs = new VideoAttributes();
                                success = this.vtsmVideoAttrs.ReadFromDump(stream);
                            }
                        }
                    #endregion
                        #region Audio attributes
                        if (success)
                        {
                            found = stream.ReadByte() == 0x1;

                            if (found)
                            {
                                this.vmgmAudioAttrs = new AudioAttributes();
                                success = this.vmgmAudioAttrs.ReadFromDump(stream);
                            }
                        }

                        if (success)
                        {
                            found = stream.ReadByte() == 0x1;

                            if (found)
                            {
                                this.vtsmAudioAttrs = new AudioAttributes();
                                success = this.vtsmAudioAttrs.ReadFromDump(stream);
                            }
                        }
                        #endregion
                        #region Subpicture attributes
                        if (success)
                        {
                            found = stream.ReadByte() == 0x1;

                            if (found)
                            {
                                this.vmgmSubpictureAttrs = new SubpictureAttributes();
                                success = this.vmgmSubpictureAttrs.ReadFromDump(stream);
                            }
                        }

                        if (success)
                        {
                            found = stream.ReadByte() == 0x1;

                            if (found)
                            {
                                this.vtsmSubpictureAttrs = new SubpictureAttributes();
                                success = this.vtsmSubpictureAttrs.ReadFromDump(stream);
                            }
                        }
                        #endregion
                        #region Only in VTS
                        // The VTS-only objects follow in Dump's order: video, audio, subpicture,
                        // then the multichannel extension.
                        if (success)
                        {
                            found = stream.ReadByte() == 0x1;

                            if (found)
                            {
                                this.vtsVideoAttrs = new VideoAttributes();
                                success = this.vtsVideoAttrs.ReadFromDump(stream);
                            }
                        }

                        if (success)
                        {
                            found = stream.ReadByte() == 0x1;

                            if (found)
                            {
                                this.vtsAudioAttrs = new AudioAttributes();
                                success = this.vtsAudioAttrs.ReadFromDump(stream);
                            }
                        }

                        if (success)
                        {
                            found = stream.ReadByte() == 0x1;

                            if (found)
                            {
                                this.vtsSubpictureAttrs = new SubpictureAttributes();
                                success = this.vtsSubpictureAttrs.ReadFromDump(stream);
                            }
                        }

                        if (success)
                        {
                            found = stream.ReadByte() == 0x1;

                            if (found)
                            {
                                this.multiChannelExtension = new MultiChannelExtension();
                                success = this.multiChannelExtension.ReadFromDump(stream);
                            }
                        }
                        #endregion
                        #region TableOfTitles
                        // The tables follow last: titles, menu program chain, then time map.
                        if (success)
                        {
                            found = stream.ReadByte() == 0x1;

                            if (found)
                            {
                                this.tableOfTitles = new TableOfTitles();
                                success = this.tableOfTitles.ReadFromDump(stream);
                            }
                        }
                        #endregion
                        #region ProgramChainInformation
                        if (success)
                        {
                            found = stream.ReadByte() == 0x1;

                            if (found)
                            {
                                this.menuProgramChain = new MenuProgramChainTable();
                                success = this.menuProgramChain.ReadFromDump(stream);
                            }
                        }
                        #endregion
                        #region Time Map Table
                        if (success)
                        {
                            found = stream.ReadByte() == 0x1;

                            if (found)
                            {
                                this.timeMap = new TimeMapTable();
                                success = this.timeMap.ReadFromDump(stream);
                            }
                        }
                        #endregion
                    }
                }
            }
            finally
            {
                // The leave hook gets the final success value, so it sees failures from any step.
                FilterConfig.MpegLeaveReadFromDump(this, stream, success);
            }

            return success;
        }

        /// <summary>
        /// Expects the stream to be just past the 12-byte signature, at byte 12. Later fields are
        /// reached by setting Position to offsets counted from the stream start, so the stream must
        /// be seekable and begin at the file's first byte. It returns false at the first short read
        /// or failed nested read; ReadFromStream then clears the object.
        /// </summary>
        private bool ReadIfoInformation(Stream stream)
        {
            // 32 bytes is enough for the provider ID, the largest field read into this buffer.
            byte[] buffer = new byte[32];
            bool result;

            result = stream.Read(buffer, 0, 4) == 4;

            if (result)
            {
                // One value serves both kinds; LastSectorOfSegment chooses which name is reported.
                this.lastSectorOfVMG = this.lastSectorOfVTS = MiscFunc.MakeUIntLo(buffer, 0);
            }

            // Last sector in IFO file       1Ch/0ch
            if (result)
            {
                // Jumps from byte 16 to byte 28; bytes 16 to 27 are not read.
                stream.Position = 28;
                result = stream.Read(buffer, 0, 4) == 4;
            }

            if (result)
            {
                this.ifoLastSector = MiscFunc.MakeUIntLo(buffer, 0);
            }

            if (result)
            {
                // The version follows at byte 32, and the category at byte 34.
                result = stream.Read(buffer, 0, 2) == 2;
            }

            if (result)
            {
                this.versionNumber = MiscFunc.MakeUShortLo(buffer, 0);
            }

            if (result)
            {
                result = stream.Read(buffer, 0, 4) == 4;
            }

            if (result)
            {
                this.category = MiscFunc.MakeUIntLo(buffer, 0);
            }

            // Volume, side, title-set count, provider ID and vmgPOS are read only for a VMG; for a
            // VTS they stay zero or empty.
            if (result && isVMG)
            {
                result = stream.Read(buffer, 0, 2) == 2;

                if (result)
                {
                    this.numberOfVolumes = MiscFunc.MakeUShortLo(buffer, 0);
                }

                if (result)
                {
                    result = stream.Read(buffer, 0, 2) == 2;
                }

                if (result)
                {
                    this.volumeNumber = MiscFunc.MakeUShortLo(buffer, 0);
                }

                if (result)
                {
                    this.sideID = (byte)stream.ReadByte();
                }

                if (result)
                {
                    // Jumps from byte 43 to byte 62, skipping the bytes between.
                    stream.Position = 62;
                    result = stream.Read(buffer, 0, 2) == 2;
                }

                if (result)
                {
                    this.numberOfTitleSets = MiscFunc.MakeUShortLo(buffer, 0);
                }

                if (result)
                {
                    result = stream.Read(buffer, 0, 32) == 32;
                }

                if (result)
                {
                    // The 32-byte field is padded with NULs, which are trimmed. For example, three
                    // letters followed by 29 zero bytes give a 3-character string.
                    this.providerID = ASCIIEncoding.ASCII.GetString(buffer, 0, 32).TrimEnd(new char[] { '\0' });
                }

                if (result)
                {
                    result = stream.Read(buffer, 0, 8) == 8;
                }

                if (result)
                {
                    this.vmgPOS = MiscFunc.MakeULongLo(buffer, 0);
                }
            }

            if (result)
            {
                // The end-address field is read at byte 128 for both kinds, regardless of where
                // the VMG-only reads stopped.
                stream.Position = 128;
                result = stream.Read(buffer, 0, 4) == 4;
            }

            if (result)
            {
                this.endAddrOfVMGI_VTS_MAT = MiscFunc.MakeUIntLo(buffer, 0);
            }

            // Only a VMG reads the next 4 bytes, at 132.
            if (result && isVMG)
            {
                result = stream.Read(buffer, 0, 4) == 4;

                if (result)
                {
                    this.startOfFP_PGC = MiscFunc.MakeUIntLo(buffer, 0);
                }
            }

            if (result)
            {
                // From byte 192 the header holds a run of 4-byte sector numbers. Each slot is
                // stored under its VMG name and, where the two kinds share it, under its VTS name
                // as well.
                stream.Position = 192;
                result = stream.Read(buffer, 0, 4) == 4;
            }

            if (result)
            {
                this.menuVOBStartSector = MiscFunc.MakeUIntLo(buffer, 0);
            }

            if (result)
            {
                result = stream.Read(buffer, 0, 4) == 4;
            }

            if (result)
            {
                this.vmgTableOfTitlesSector = this.vtsTitleVOBStartSector = MiscFunc.MakeUIntLo(buffer, 0);
            }

            if (result)
            {
                result = stream.Read(buffer, 0, 4) == 4;
            }

            if (result)
            {
                this.vmgMenuProgramChainSector = this.vtsTableOfTitlesAndChaptersSector = MiscFunc.MakeUIntLo(buffer, 0);
            }

            if (result)
            {
                result = stream.Read(buffer, 0, 4) == 4;
            }

            if (result)
            {
                this.vmgParentalManagementSector = this.vtsTitleProgramChainSector = MiscFunc.MakeUIntLo(buffer, 0);
            }

            if (result)
            {
                result = stream.Read(buffer, 0, 4) == 4;
            }

            if (result)
            {
                this.vmgAudioSubpictureAttrSector = this.vtsMenuProgramChainSector = MiscFunc.MakeUIntLo(buffer, 0);
            }

            if (result)
            {
                result = stream.Read(buffer, 0, 4) == 4;
            }

            if (result)
            {
                this.vmgTextDataSector = this.vtsTimeMapSector = MiscFunc.MakeUIntLo(buffer, 0);
            }

            if (result)
            {
                result = stream.Read(buffer, 0, 4) == 4;
            }

            if (result)
            {
                this.menuCellAddressTableSector = MiscFunc.MakeUIntLo(buffer, 0);
            }

            if (result)
            {
                result = stream.Read(buffer, 0, 4) == 4;
            }

            if (result)
            {
                this.menuVOBUAddressMapSector = MiscFunc.MakeUIntLo(buffer, 0);
            }

            // A VTS has two more sector numbers, at bytes 224 and 228, for its menu and content
            // address maps.
            if (result && !isVMG)
            {
                result = stream.Read(buffer, 0, 4) == 4;

                if (result)
                {
                    this.vtsMenuVOBUAddressMapSector = MiscFunc.MakeUIntLo(buffer, 0);
                }

                result = stream.Read(buffer, 0, 4) == 4;

                if (result)
                {
                    this.titlesetVOBUAddressMapSector = MiscFunc.MakeUIntLo(buffer, 0);
                }
            }

            if (result)
            {
                // Menu video attributes start at byte 256. The audio attributes are read from
                // wherever the video reader leaves the position.
                stream.Position = 256;

                VideoAttributes videoAttrs = new VideoAttributes();

                // Only the field for the current kind receives the parsed object.
                result = videoAttrs.ReadFromStream(stream);

                if (result)
                {
                    if (isVMG)
                    {
                        this.vmgmVideoAttrs = videoAttrs;
                    }
                    else
                    {
                        this.vtsmVideoAttrs = videoAttrs;
                    }
                }
            }

            AudioAttributes audioAttrs = new AudioAttributes();

            // The short-circuit && skips the audio read when any earlier step failed.
            result = result && audioAttrs.ReadFromStream(stream);

            if (result)
            {
                if (isVMG)
                {
                    this.vmgmAudioAttrs = audioAttrs;
                }
                else
                {
                    this.vtsmAudioAttrs = audioAttrs;
                }
            }

            // Subpicture attributes start at byte 340. Position is set explicitly, so it does not
            // depend on how many bytes the audio reader consumed.
            stream.Position = 340;

            SubpictureAttributes subpicAttrs = new SubpictureAttributes();

            result = result && subpicAttrs.ReadFromStream(stream);

            if (result)
            {
                if (isVMG)
                {
                    this.vmgmSubpictureAttrs = subpicAttrs;
                }
                else
                {
                    this.vtsmSubpictureAttrs = subpicAttrs;
                }
            }
            // A VTS has a second attribute block for its title content, starting at byte 512,
            // besides the menu block at 256.
            if (result && !isVMG)
            {
                stream.Position = 512;
                VideoAttributes videoAttrs = new VideoAttributes();

                result = videoAttrs.ReadFromStream(stream);

                if (result)
                {
                    this.vtsVideoAttrs = videoAttrs;
                }

                if (result)
                {
                    audioAttrs = new AudioAttributes();
                    result = audioAttrs.ReadFromStream(stream);
                    if (result)
                    {
                        this.vtsAudioAttrs = audioAttrs;
                    }

                }

                if (result)
                {
                    // Title subpicture attributes start at byte 596.
                    stream.Position = 596;

                    subpicAttrs = new SubpictureAttributes();

                    result = subpicAttrs.ReadFromStream(stream);
                    if (result)
                    {
                        this.vtsSubpictureAttrs = subpicAttrs;
                    }

                    // The multichannel extension at byte 792 is read only when at least one title
                    // audio stream reports having one; the loop stops at the first such stream. If
                    // none does, the field stays null and result is unchanged.
                    if (result && this.vtsAudioAttrs != null)
                    {
                        bool found = false;

                        for (int i = 0; i < this.vtsAudioAttrs.StreamCount; i++)
                        {
                            found = this.vtsAudioAttrs[i].HasMultichannelExtension;
                            if (found) break;
                        }

                        if (found)
                        {
                            stream.Position = 792;
                            this.multiChannelExtension = new MultiChannelExtension();
                            result = this.multiChannelExtension.ReadFromStream(stream);
                        }
                    }
                }
            }

            // Tables are found by sector number. A zero sector, or one whose first byte lies at or
            // past the end of the stream, is skipped without failing, and the table stays null.
            // Example: sector 2 in a 4096-byte stream gives offset 4096, which is not less than
            // 4096, so it is skipped.
            if (result && isVMG)
            {
                if (vmgTableOfTitlesSector > 0 && vmgTableOfTitlesSector * SectorLength < stream.Length)
                {
                    stream.Position = vmgTableOfTitlesSector * SectorLength;

                    this.tableOfTitles = new TableOfTitles();

                    result = this.tableOfTitles.ReadFromStream(stream);
                }

                // The VMG menu program chain table is read from the sector stored at offset 200.
                if (result && vmgMenuProgramChainSector > 0 && vmgMenuProgramChainSector * SectorLength < stream.Length)
                {
                    stream.Position = vmgMenuProgramChainSector * SectorLength;

                    this.menuProgramChain = new MenuProgramChainTable();

                    result = this.menuProgramChain.ReadFromStream(stream);
                }
            }

            // A VTS reads its menu program chain table and its time map. menuProgramChain
            // therefore ends up filled for either kind, from a different sector in each.
            if (result && !isVMG)
            {
                if (result && vtsMenuProgramChainSector > 0 && vtsMenuProgramChainSector * SectorLength < stream.Length)
                {
                    stream.Position = vtsMenuProgramChainSector * SectorLength;

                    this.menuProgramChain = new MenuProgramChainTable();

                    result = this.menuProgramChain.ReadFromStream(stream);
                }

                if (result && vtsTimeMapSector > 0 && vtsTimeMapSector * SectorLength < stream.Length)
                {
                    stream.Position = vtsTimeMapSector * SectorLength;

                    this.timeMap = new TimeMapTable();

                    result = this.timeMap.ReadFromStream(stream);
                }
            }

            return result;
        }

        /// <summary>
        /// Compares the first 12 bytes at the current position with the VMG signature and then the
        /// VTS signature. On a match it sets isVMG and parses the rest; otherwise it sets
        /// lastError. Exceptions are caught, logged and turned into false, and any false inside the
        /// try clears the object.
        /// </summary>
        public bool ReadFromStream(Stream stream)
        {
            FilterConfig.Log.enter("MpegFileInfo.ReadFromStream()");

            // The stream must be longer than the signature. A shorter stream fails with the
            // NotAValidIFO message and nothing is read.
            bool result = stream.Length > IfoVMGSignatureBytes.Length;

            if (result)
            {
                try
                {
                    byte[] buffer = new byte[IfoVMGSignatureBytes.Length];

                    result = stream.Read(buffer, 0, buffer.Length) == buffer.Length;

                    if (result)
                    {
                        // The loop stops at the first mismatching byte.
                        for (int i = 0; i < buffer.Length && result != false; i++)
                        {
                            result = buffer[i] == IfoVMGSignatureBytes[i];
                        }

                        if (result)
                        {
                            this.isVMG = true;
                        }
                        else
                        {
                            // Set back to true so the VTS comparison starts fresh after the failed
                            // VMG comparison.
                            result = true;

                            for (int i = 0; i < buffer.Length && result != false; i++)
                            {
                                result = buffer[i] == IfoVTSSignatureBytes[i];
                            }

                            if (result)
                            {
                                this.isVMG = false;
                            }
                        }
                    }

                    // result is false here only if the read came up short or neither signature
                    // matched.
                    if (result)
                    {
                        result = this.ReadIfoInformation(stream);
                    }
                    else
                    {
                        this.lastError = Loc.GetString("ifoParser.NotAValidIFO");
                    }
                }
                catch (Exception ex)
                {
                    this.lastError = ex.Message;
                    result = false;

                    FilterConfig.Log.error(ex);
                }
                finally
                {
                    FilterConfig.Log.leave("MpegFileInfo.ReadFromStream() = {0}, `{1}'", result, this.lastError);

                    // Clear runs in finally, so a partly parsed header never stays visible after a
                    // failure or an exception.
                    if (!result)
                    {
                        this.Clear();
                    }
                }
            }
            else
            {
                this.lastError = Loc.GetString("ifoParser.NotAValidIFO");
            }

            return result;
        }

        #region Properties

        public bool IsVMG
        {
            get { return this.isVMG; }
        }

        public uint LastSectorOfIfo
        {
            get { return this.ifoLastSector; }
        }

        public uint LastSectorOfSegment
        {
            // Both fields hold the same value after ReadIfoInformation or ReadFromDump.
            get { return this.isVMG ? this.lastSectorOfVMG : this.lastSectorOfVTS; }
        }

        public string Version
        {
            // Splits the low byte into two 4-bit numbers. For example, versionNumber 0x21 gives
            // "2.1"; bits above the low byte are ignored.
            get { return String.Format("{0}.{1}", (this.versionNumber & 0xF0) >> 4, (this.versionNumber & 0x0F)); }
        }

        public uint VMGCategory
        {
            // The same category value is reported here for a VMG and through VTSCategory for a
            // VTS; the other getter returns 0.
            get { return this.isVMG ? this.category : 0; }
        }

        public uint VMGRegionMask
        {
            // Takes bits 16 to 23 of the category. For example, 0x00AB1234 gives 0xAB; a VTS
            // always gives 0.
            get { return this.isVMG ? ((this.category & 0xFF0000) >> 16) : 0; }
        }

        public uint VTSCategory
        {
            get { return this.isVMG ? 0 : this.category; }
        }

        public ushort NumberOfVolumes
        {
            // This getter and the next four report values only for a VMG, since ReadIfoInformation
            // reads those fields only then.
            get { return this.isVMG ? this.numberOfVolumes : (ushort)0; }
        }

        public ushort VolumeNumber
        {
            get { return this.isVMG ? this.volumeNumber : (ushort)0; }
        }

        public byte SideID
        {
            get { return this.isVMG ? this.sideID : (byte)0; }
        }

        public ushort NumberOfTitleSets
        {
            get { return this.isVMG ? this.numberOfTitleSets : (ushort)0; }
        }

        public string ProviderID
        {
            get { return this.isVMG ? this.providerID : String.Empty; }
        }

        public bool HasMenu
        {
            // True whenever the sector number at offset 192 is nonzero, for either kind.
            get { return this.menuVOBStartSector != 0; }
        }

        public VideoAttributes VMGMVideoAttributes
        {
            // The attribute getters return null for the kind that was not read, matching the one
            // field of each pair that ReadIfoInformation fills.
            get { return this.isVMG ? this.vmgmVideoAttrs : null; }
        }

        public VideoAttributes VTSMVideoAttributes
        {
            get { return this.isVMG ? null : this.vtsmVideoAttrs; }
        }

        public AudioAttributes VMGMAudioAttributes
        {
            get { return this.isVMG ? this.vmgmAudioAttrs : null; }
        }

        public AudioAttributes VTSMAudioAttributes
        {
            get { return this.isVMG ? null : this.vtsmAudioAttrs; }
        }

        public SubpictureAttributes VMGMSubpictureAttributes
        {
            get { return this.isVMG ? this.vmgmSubpictureAttrs : null; }
        }

        public SubpictureAttributes VTSMSubpictureAttributes
        {
            get { return this.isVMG ? null : this.vtsmSubpictureAttrs; }
        }

        public VideoAttributes VTSVideoAttributes
        {
            get { return this.isVMG ? null : this.vtsVideoAttrs; }
        }

        public AudioAttributes VTSAudioAttributes
        {
            get { return this.isVMG ? null : this.vtsAudioAttrs; }
        }

        public SubpictureAttributes VTSSubpictureAttributes
        {
            get { return this.isVMG ? null : this.vtsSubpictureAttrs; }
        }

        public TableOfTitles Titles
        {
            // Only a VMG reads the table of titles. Even for a VMG it is null when its sector is
            // zero or out of range.
            get { return this.isVMG ? this.tableOfTitles : null; }
        }

        public MenuProgramChainTable MenuProgramChain
        {
            // Not gated by isVMG: for a VMG it comes from the sector at offset 200 and for a VTS
            // from the sector at offset 208. It is null when that sector was skipped.
            get { return this.menuProgramChain; }
        }

        #endregion
    }
}
