using System;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
    #region ID3v1.1 Version Class. Represents tag body:

    /*
    http://www.id3.org/

    ID3v1.1 Tag body format:
    -----------------------

    All the tags are found in the last 128 bytes of an MP3 file.
    First three bytes of 128 bytes contain TAG (step 0 in table bellow).

    Track number is inside of 28-rd byte of comment tag (28 - is a step index into 128 bytes).
    If this byte is nonzero then we have ID3 v1.1 mp3 tag file, which has track number.

    Step   Size      Name                   Description
    ------------------------------------------------------------------
    #0     3         Header                 Should contain "TAG"  
    #3     30        Song title             title 
    #33    30        Song artist            Artist 
    #63    30        Album song is on       album 
    #93    4         Year                   Year 
    #97    30 or 28  Comment                Comment
    #125   2         0 & track number       ID3v1.1, where track number is nonzero value
    #127   1         Genre                  Style of music 

    */

    [Serializable]
    internal partial class ID3Version1Tag : System.Runtime.Serialization.ISerializable
    {
        #region Global objects

        public const double ClassVersion = 1.0;
        public const string TAG_ID = "TAG";
        public const int TAG_SIZE = 128;

        private string lastError = String.Empty;

        private byte[] tagBody = new byte[TAG_SIZE];

        #endregion

        #region Construction routines

        public ID3Version1Tag() : base() { }

        /// <summary>
        /// Rebuilds the tag by reading the last 128 bytes of the stored block through
        /// ReadFromStream, so the same header and length checks apply on deserialisation.
        /// </summary>
        protected ID3Version1Tag(System.Runtime.Serialization.SerializationInfo info,
                    System.Runtime.Serialization.StreamingContext context)
        {
            // class version
            double classVersion = info.GetDouble("ClassVersion");

            // restore tag body data
            byte[] readTagBody = (byte[])info.GetValue("tagsBody", typeof(byte[]));
            // A missing "tagsBody" value leaves the default all-zero body.
            if (readTagBody != null)
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(readTagBody, 0, readTagBody.Length))
                    ReadFromStream(stream);
        }

        /// <summary>
        /// The key names "ClassVersion" and "tagsBody" must match the ones the deserialising
        /// constructor reads.
        /// </summary>
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                System.Runtime.Serialization.StreamingContext context)
        {
            // class version
            info.AddValue("ClassVersion", ClassVersion);

            // save tag body data
            if (tagBody != null)
                info.AddValue("tagsBody", tagBody, typeof(byte[]));
        }

        #endregion
    }

    #endregion

    #region ID3Version1Tag Property & method implementation

    internal partial class ID3Version1Tag
    {
        #region Public properties

        public byte[] TagBody
        { get { return tagBody; } }

        public string LastError
        { get { return lastError; } }

        public string SongTitle
        {
            get { return System.Text.Encoding.Default.GetString(tagBody, 3, 30).Trim(); }
            set
            {
                // The text is cut to 30 characters. The bytes are written from offset 3 for as
                // many bytes as the default encoding produces.
                string valueStr = (value.Length > 30) ? value.Substring(0, 30) : value;
                Array.Clear(tagBody, 3, 30);
                System.Text.Encoding.Default.GetBytes(valueStr, 0, valueStr.Length, tagBody, 3);
            }
        }

        public string Artist
        {
            get { return System.Text.Encoding.Default.GetString(tagBody, 33, 30).Trim(); }
            set
            {
                string valueStr = (value.Length > 30) ? value.Substring(0, 30) : value;
                Array.Clear(tagBody, 33, 30);
                System.Text.Encoding.Default.GetBytes(valueStr, 0, valueStr.Length, tagBody, 33);
            }
        }

        public string AlbumTitle
        {
            get { return System.Text.Encoding.Default.GetString(tagBody, 63, 30).Trim(); }
            set
            {
                string valueStr = (value.Length > 30) ? value.Substring(0, 30) : value;
                Array.Clear(tagBody, 63, 30);
                System.Text.Encoding.Default.GetBytes(valueStr, 0, valueStr.Length, tagBody, 63);
            }
        }

        public string Year
        {
            get { return System.Text.Encoding.Default.GetString(tagBody, 93, 4).Trim(); }
            set
            {
                // Year has only four bytes at offset 93.
                string valueStr = (value.Length > 4) ? value.Substring(0, 4) : value;
                Array.Clear(tagBody, 93, 4);
                System.Text.Encoding.Default.GetBytes(valueStr, 0, valueStr.Length, tagBody, 93);
            }
        }

        public string Comment
        {
            get
            {
                // The comment area is 28 bytes when a track number is present and 30 otherwise, so
                // it never overlaps the track byte.
                return System.Text.Encoding.Default.GetString(tagBody, 97, (ContainsTrackNumber) ? 28 : 30).Trim();
            }
            set
            {
                // The length limit is decided from the current track bytes, so setting TrackNumber
                // before Comment changes how much of the text is kept.
                int areaLength = (ContainsTrackNumber) ? 28 : 30;
                string valueStr = (value.Length > areaLength) ? value.Substring(0, areaLength) : value;
                Array.Clear(tagBody, 97, areaLength);
                System.Text.Encoding.Default.GetBytes(valueStr, 0, valueStr.Length, tagBody, 97);
            }
        }

        public byte TrackNumber
        {
            // Without the 1.1 mark, byte 126 belongs to the comment, so 0 is returned rather than
            // a comment character.
            get { return (ContainsTrackNumber) ? tagBody[126] : (byte)0; }
            set
            {
                // Zeroing byte 125 marks the tag as 1.1. Storing a track number of 0 clears that
                // mark, and the getter then returns 0.
                tagBody[125] = 0;
                tagBody[126] = value;
            }
        }

        public byte Genre
        {
            get { return tagBody[127]; }
            set { tagBody[127] = value; }
        }
        #endregion

        #region Private properties

        private bool ContainsTrackNumber
        {
            // Version 1.1 stores the track number in byte 126 and requires byte 125 to be zero.
            // When byte 126 is zero, both bytes count as part of a 30-byte comment.
            get { return ((tagBody[125] == 0) && (tagBody[126] > 0)); }

        }

        #endregion

        #region Public methods

        public void Clear()
        {
            Array.Clear(tagBody, 0, tagBody.Length);
            // A cleared body still starts with "TAG", so it passes the header check in
            // SetFromRawFormat.
            System.Text.Encoding.ASCII.GetBytes(TAG_ID, 0, TAG_ID.Length, TagBody, 0);

            lastError = String.Empty;
        }

        public bool SetFromRawFormat(byte[] rawBody)
        {
            // Only a block of exactly TAG_SIZE bytes is accepted. A null block fails with the
            // length error.
            bool result = ((rawBody != null) && (rawBody.Length == ID3Version1Tag.TAG_SIZE));

            if (result)
            {
                string tagMark = System.Text.Encoding.Default.GetString(rawBody, 0, TAG_ID.Length);
                // The block is copied only when it starts with "TAG". Otherwise tagBody keeps its
                // earlier content and only lastError changes.
                result = (tagMark == TAG_ID);

                if (result)
                    Array.Copy(rawBody, 0, tagBody, 0, TAG_SIZE);
                else
                    lastError = Loc.GetString("ID3Version1Tag.ErrNoTag");

            }
            else
                lastError = Loc.GetString("ID3Version1Tag.ErrInvalidTagLen");

            return result;
        }

        public bool ReadFromStream(System.IO.Stream stream)
        {
            // Clear also resets lastError, so an error left by an earlier read does not carry
            // over.
            Clear();

            // check that file is long enought
            bool result = stream.Length >= TAG_SIZE;
            if (result)
            {
                // read tag body
                stream.Seek(-TAG_SIZE, System.IO.SeekOrigin.End);
                // A fresh array is read into, and SetFromRawFormat then copies it onto itself.
                tagBody = new byte[TAG_SIZE];
                result = stream.Read(tagBody, 0, TAG_SIZE) == TAG_SIZE;
                if (result)
                {
                    result = SetFromRawFormat(tagBody);
                }
                else
                    lastError = Loc.GetString("ID3Version1Tag.ErrUnableToRead");
            }
            else
                lastError = Loc.GetString("ID3Version1Tag.ErrStreamTooShort");

            // on error clear content
            if (!result)
                Clear();

            return result;
        }

        public bool ReadFromFile(string fileName)
        {
            Clear();

            // A missing file gives false with an error message instead of an exception.
            bool result = System.IO.File.Exists(fileName);
            if (result)
                using (System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open,
                    System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    result = ReadFromStream(stream);
            else
                lastError = Loc.GetString("messages.ErrFileNotExist");

            return result;
        }
        #endregion
    }

    #endregion

    #region ID3Version2Tag Class. Represents tag frame.
    // This class is different from ID3Version1Tag in that we need to initialize it with stream.
    // Since ID3Version 2.3 description suggests that tag size is more then 2Kb then it will be
    // too heavy for memory. So, when we read a tag we create instance of proper decendant
    // class initialized with frame data.

    /*
    ID3v2 Frame Format:

    Frame ID       $xx xx xx xx  (four characters)
    Size           $xx xx xx xx  (excluding header, no compression and encryption)
    Flags          $xx xx

    see specs...
    */

    internal partial class ID3Version2Tag
    {
        /// <summary>
        /// Frames made this way assume no unsynchronisation.
        /// </summary>
        public ID3Version2Tag() : this(false) { }

        #region Global objects

        protected string lastError = String.Empty;

        protected string frameID = String.Empty;
        protected UInt32 size = 0;
        protected byte[] flags = new byte[2];
        protected byte[] frameBody = null;

        protected bool isUnsynchronisationUsed = false;
        protected byte versionMajor = 3;

        public const int TAG_HEADER_LEN = 10;
        public const int FRAME_ID_LEN = 4;

        #endregion

        #region Construction routines

        public ID3Version2Tag(bool isUnsynchronisationUsed) : base()
        {
            this.isUnsynchronisationUsed = isUnsynchronisationUsed;
        }

        #endregion

        #region Base properties

        public string LastError
        { get { return lastError; } }

        #endregion

        #region Base methods

        public void Clear()
        {
            lastError = String.Empty;
            frameID = String.Empty;
            size = 0;
            flags[0] = flags[1] = 0;
            frameBody = null;
        }

        /// <summary>
        /// Clear runs first, but every field is then overwritten from source. lastError is the only
        /// field left reset.
        /// </summary>
        public void AssignFrom(ID3Version2Tag source)
        {
            Clear();
            frameID = source.frameID;
            size = source.size;
            flags = source.flags;
            frameBody = source.frameBody;
            isUnsynchronisationUsed = source.isUnsynchronisationUsed;
            versionMajor = source.versionMajor;
        }

        #endregion
    }

    #endregion

    #region ID3Version2Tag Property & method implementation

    internal partial class ID3Version2Tag
    {
        #region Properties

        /// <summary>
        /// The flag bits are read from the stored header bytes only. Nothing in these classes acts
        /// on them.
        /// </summary>
        public bool IsTAGAlterPreservation // true - if frame should be discarded with AUDIO_TAG alteration
        { get { return ((flags[0] & 0x80) != 0); } }

        public bool IsFileAlterPreservation // true - if frame should be discarded with file alteration
        { get { return ((flags[0] & 0x40) != 0); } }

        public bool IsReadOnly
        { get { return ((flags[0] & 0x20) != 0); } }

        public bool IsCompressed
        { get { return ((flags[1] & 0x80) != 0); } }

        public bool IsEncrypted
        { get { return ((flags[1] & 0x40) != 0); } }

        public bool IsGroupingIdentity
        { get { return ((flags[1] & 0x20) != 0); } }

        /// <summary>
        /// Any ID starting with T counts, including TXXX.
        /// </summary>
        public bool IsTextFrame
        { get { return frameID.StartsWith("T"); } }

        public bool IsUserDefinedTextFrame
        { get { return frameID == "TXXX"; } }

        public bool IsURLFrame
        { get { return frameID.StartsWith("W"); } }

        public bool IsUserDefinedURLFrame
        { get { return frameID == "WXXX"; } }

        public string TagID
        { get { return frameID; } }

        public string TagDescription
        {
            get
            {
                string result = TagID;
                // A linear search of the ID table. An unknown ID is returned unchanged as its own
                // description.
                for (int i = MP3Const.ID3Version2FrameIDs.GetLowerBound(0); i <= MP3Const.ID3Version2FrameIDs.GetUpperBound(0); ++i)
                    if (MP3Const.ID3Version2FrameIDs[i, 0] == frameID)
                    {
                        result = MP3Const.ID3Version2FrameIDs[i, 1];
                        break;
                    }
                return result;
            }
        }

        public byte[] TagBody
        { get { return frameBody; } }

        /// <summary>
        /// The whole body is decoded, including any leading encoding byte.
        /// </summary>
        public string BodyAsString
        { get { return System.Text.Encoding.Default.GetString(frameBody, 0, frameBody.Length); } }

        #endregion

        #region Utility routines

        /// <summary>
        /// Removes each zero byte that follows 0xFF when the next byte is zero or has its top three
        /// bits set, so FF 00 E0 becomes FF E0.
        /// </summary>
        private void DeUnsynchronizeFrame()
        {
            int validCount = frameBody.Length;
            // The scan runs backwards, so shifting the tail left never moves a byte the loop has
            // yet to visit. It stops at index 2 because each match needs two earlier bytes.
            for (int i = validCount - 1; i > 1; --i)
            {
                if (((frameBody[i] == 0) || ((frameBody[i] & 0xe0) == 0xe0))
                    &&
                    ((frameBody[i - 1] == 0) && (frameBody[i - 2] == 0xff)))
                {
                    Array.Copy(frameBody, i, frameBody, i - 1, validCount - i);
                    --validCount;
                    // Skips past the 0xFF just matched so the same pair cannot be matched again.
                    i = i - 2;
                }
            }

            // The body is reallocated only when bytes were removed, and the copy holds just the
            // validCount bytes.
            if (validCount != frameBody.Length)
            {
                byte[] validData = new byte[validCount];
                Array.Copy(frameBody, validData, validCount);
                frameBody = validData;
            }
        }
        #endregion

        #region Base methods

        /// <summary>
        /// Returns a subclass chosen by frame ID, or the same object when no subclass matches.
        /// </summary>
        public static ID3Version2Tag GetTagImpl(ID3Version2Tag source)
        {
            ID3Version2Tag result = source;

            if (source.IsTextFrame)
            {
                // TXXX and WXXX also start with T or W, so they must be tested before the general
                // text and URL cases.
                if (source.IsUserDefinedTextFrame)
                    result = new ID3Version2Tag_UserDefinedTextInformation();
                else
                    result = new ID3Version2Tag_TextInformation();
            }
            else if (source.IsURLFrame)
            {
                if (source.IsUserDefinedURLFrame)
                    result = new ID3Version2Tag_UserDefinedURLLink();
                else
                    result = new ID3Version2Tag_URLLink();
            }
            else if (source.TagID == "UFID")
                result = new ID3Version2Tag_UniqueFileIdentifier();

            else if (source.TagID == "IPLS")
                result = new ID3Version2Tag_InvolvedPeopleList();

            else if (source.TagID == "MCDI")
                result = new ID3Version2Tag_MusicCDIdentifier();

            else if (source.TagID == "ETCO")
                result = new ID3Version2Tag_EventTimingCodes();

            else if (source.TagID == "MLLT")
                result = new ID3Version2Tag_MPEGLocationLookupTable();

            else if (source.TagID == "SYTC")
                result = new ID3Version2Tag_SynchronisedTempoCodes();

            else if (source.TagID == "USLT")
                result = new ID3Version2Tag_LyricsText();

            else if (source.TagID == "SYLT")
                result = new ID3Version2Tag_SyncLyricsText();

            else if (source.TagID == "COMM")
                result = new ID3Version2Tag_Comment();

            else if (source.TagID == "APIC")
                result = new ID3Version2Tag_AttachedPicture();

            // AssignFrom copies the array references, so the new object shares its flags and body
            // arrays with source.
            if (result != source)
                result.AssignFrom(source);

            return result;
        }

        /// <summary>
        /// Returns null on any read failure, with the reason in errorMessage. Otherwise it returns
        /// the most specific frame type.
        /// </summary>
        public static ID3Version2Tag ReadFromStream(System.IO.Stream stream, bool isUnsynchronizationUsed, byte versionMajor, out string errorMessage)
        {
            errorMessage = String.Empty;

            // create instance of general ID3v2 type
            ID3Version2Tag result = new ID3Version2Tag(isUnsynchronizationUsed);
            result.versionMajor = versionMajor;

            // read it
            if (result.ReadFromStream(stream))
            {
                // and replace with most propriate decendant type
                result = GetTagImpl(result);
            }
            else
            {
                errorMessage = result.LastError;
                result = null;
            }

            // return most propriate result
            return result;
        }

        /// <summary>
        /// Reads one frame starting at the current stream position and leaves the stream after its
        /// body, so repeated calls walk through the frames in order.
        /// </summary>
        protected bool ReadFromStream(System.IO.Stream stream)
        {
            Clear();

            // check that stream is long enought
            bool result = ((stream.Length - stream.Position) > TAG_HEADER_LEN);
            if (result)
            {
                byte[] tagHeaderBody = new byte[TAG_HEADER_LEN];
                // A frame ID of four zero bytes marks the padding after the last frame, so it is
                // reported as a failed header read and frame reading stops there.
                result = ((stream.Read(tagHeaderBody, 0, tagHeaderBody.Length) == tagHeaderBody.Length)
                    && ((tagHeaderBody[0] != 0) || (tagHeaderBody[1] != 0) || (tagHeaderBody[2] != 0) || (tagHeaderBody[3] != 0)));

                if (result)
                {
                    frameID = System.Text.Encoding.Default.GetString(tagHeaderBody, 0, 4);
                    // Up to ID3v2.3 the size is a plain 32-bit big-endian value, so 00 00 01 00 gives
                    // 256 body bytes. ID3v2.4 keeps only the low seven bits of each byte, so there
                    // the bytes 00 00 02 01 give (2 << 7) | 1 = 257 body bytes.
                    if (versionMajor < 4)
                        size = DiskCatalogue.Common.MiscFunc.MakeUIntLo(tagHeaderBody, 4);
                    else
                        size = ((uint)(tagHeaderBody[4] & 0x7F) << 21) | ((uint)(tagHeaderBody[5] & 0x7F) << 14) | ((uint)(tagHeaderBody[6] & 0x7F) << 7) | (uint)(tagHeaderBody[7] & 0x7F);
                    // The last two header bytes are the flags.
                    Array.Copy(tagHeaderBody, tagHeaderBody.Length - flags.Length, flags, 0, flags.Length);

                    // The stream must hold strictly more than size bytes after the header, so a
                    // frame ending exactly at the end of the stream is rejected as too short.
                    result = ((stream.Length - stream.Position) > size);
                    if (result)
                    {
                        frameBody = new byte[size];
                        result = (stream.Read(frameBody, 0, (int)size) == size);

                        if (result)
                        {
                            // Unsynchronisation is undone only after the whole body is read, so
                            // size counts the stored bytes and the body may end up shorter.
                            if (isUnsynchronisationUsed)
                                DeUnsynchronizeFrame();
                        }
                        else
                            lastError = Loc.GetString("ID3Version2Tag.ErrUnableToRead");
                    }
                    else
                        lastError = Loc.GetString("ID3Version2Tag.ErrStreamTooShort");
                }
                else
                    lastError = Loc.GetString("ID3Version2Tag.ErrUnableToReadHead");
            }
            else
                lastError = Loc.GetString("ID3Version2Tag.ErrStreamTooShort");

            return result;
        }

        #endregion
    }

    #endregion

    #region Unique file identifier frame
    /*
    Unique file identifier 
    <Header for 'Unique file identifier', ID: "UFID">
    Owner identifier        <text string> $00
    Identifier              <up to 64 bytes binary data>
    The 'Owner identifier' is a null-terminated string with a URL
    [URL] containing an email address, or a link to a location where an
    email address can be found, that belongs to the organisation
    responsible for this specific database implementation. Questions
    regarding the database should be sent to the indicated email
    address. The URL should not be used for the actual database
    queries. The string "http://www.id3.org/dummy/ufid.html" should
    be used for tests. The 'Identifier' is then
     binary data with a length that is typically lower than 64 bytes.
    The 'Contents field' is the identifier.

    */
    internal class ID3Version2Tag_UniqueFileIdentifier : ID3Version2Tag
    {
        public string OwnerIdentifier
        {
            get
            {
                string result = String.Empty;
                // The owner string ends at the first zero byte. Without a zero byte, both parts
                // come back empty.
                int i = Array.IndexOf(frameBody, (byte)0);
                if (i > -1)
                    result = System.Text.Encoding.Default.GetString(frameBody, 0, i);
                return result;
            }
        }

        public string Identifier
        {
            get
            {
                string result = String.Empty;
                int i = Array.IndexOf(frameBody, (byte)0);
                if (i > -1)
                    result = System.Text.Encoding.Default.GetString(frameBody, i + 1, frameBody.Length - i - 1);
                return result;
            }
        }
    }

    #endregion

    #region Text information frame
    /*
    Text information frames 
    All the frames consists of a frame header followed by encoding byte and a text string:

    <Header for 'Text information frame', ID: "T000" - "TZZZ", excluding "TXXX">
    Text encoding                $xx (as defined in "Unique file identifier section") <text string according to encoding> $00 (00)

    */
    internal class ID3Version2Tag_TextInformation : ID3Version2Tag
    {
        public byte TextEncoding
        {
            // An empty body reports encoding 0.
            get { return (frameBody.Length > 0) ? (byte)frameBody[0] : (byte)0; }
        }

        public string Information
        {
            // Byte 0 is the encoding byte. The rest is decoded with the system default code page
            // whatever that byte says.
            get { return (frameBody.Length > 1) ? System.Text.Encoding.Default.GetString(frameBody, 1, frameBody.Length - 1) : String.Empty; }
        }
    }

    #endregion

    #region Text information frame
    /*
    User defined text information frame 
    <Header for 'User defined text information frame', ID: "TXXX"> Text encoding                $xx <text string according to encoding> $00 (00)
    Value                        <text string according to encoding>

    A text frame supporting unicode while being in 7 bit mode. The 'Value' field is always terminated with a popular characters
    like quote sign or similar. e.g.
    TXXX=n$0 (correct)
    TXXX=n (incorrect: Decoding problems when coding programs and
    programs doesn't notice the end of the string. String may also have
    trailing spaces but they haven't been included in this example
    due to bad coding guides)
    */
    internal class ID3Version2Tag_UserDefinedTextInformation : ID3Version2Tag_TextInformation
    {
        public string Description
        {
            get
            {
                string result = String.Empty;
                // The search starts at index 1, so a zero encoding byte is not mistaken for the
                // terminator.
                int i = (frameBody.Length > 0) ? Array.IndexOf(frameBody, (byte)0, 1, frameBody.Length - 1) : -1;
                if (i > -1)
                    result = System.Text.Encoding.Default.GetString(frameBody, 1, i - 1);
                return result;
            }
        }

        public string Value
        {
            get
            {
                string result = String.Empty;
                int i = (frameBody.Length > 0) ? Array.IndexOf(frameBody, (byte)0, 1, frameBody.Length - 1) : -1;
                if (i > -1)
                    result = System.Text.Encoding.Default.GetString(frameBody, i + 1, frameBody.Length - i - 1);
                return result;
            }
        }
    }

    #endregion

    #region URL link frame
    /*
    URL link frames 
    URL frames are intended to serve as an native frame for webpages. It contains a simple URL direct to the webpage.
    The first frame, "W000" to "WZZZ", is reserved for information about the file, audio source or what ever the tag describes. Not other restrictions.
     */
    internal class ID3Version2Tag_URLLink : ID3Version2Tag
    {
        public virtual string URL
        {
            get
            {
                string result = String.Empty;
                // Without a zero byte the whole body is returned.
                int i = Array.IndexOf(frameBody, (byte)0);
                if (i > -1)
                    result = System.Text.Encoding.Default.GetString(frameBody, 0, i);
                else // just in case encoding is not valid
                    result = System.Text.Encoding.Default.GetString(frameBody);
                return result;
            }
        }
    }

    /*
    User defined URL link frame 
    <Header for 'User defined URL link frame', ID: "WXXX">
    Text encoding        $xx
    Description          <text string according to encoding> $00 (00)
    URL                  <text string>
    */
    internal class ID3Version2Tag_UserDefinedURLLink : ID3Version2Tag_URLLink
    {
        public byte TextEncoding
        {
            get { return (frameBody.Length > 0) ? (byte)frameBody[0] : (byte)0; }
        }

        public string Description
        {
            get
            {
                string result = String.Empty;
                int i = (frameBody.Length > 0) ? Array.IndexOf(frameBody, (byte)0, 1, frameBody.Length - 1) : -1;
                if (i > -1)
                    result = System.Text.Encoding.Default.GetString(frameBody, 1, i - 1);
                return result;
            }
        }

        /// <summary>
        /// For WXXX the URL is everything after the description terminator, and the encoding byte
        /// is skipped as in TXXX.
        /// </summary>
        public override string URL
        {
            get
            {
                string result = String.Empty;
                int i = (frameBody.Length > 0) ? Array.IndexOf(frameBody, (byte)0, 1, frameBody.Length - 1) : -1;
                if (i > -1)
                    result = System.Text.Encoding.Default.GetString(frameBody, i + 1, frameBody.Length - i - 1);
                return result;
            }
        }
    }

    #endregion

    #region Involved people list
    /*
    Involved people list    <Header for 'Involved people list', ID: "IPLS">

    Text encoding        $xx
    People list strings  <text strings>
    The 'Involved people list' is a frame containing the names of those
    involved, and how they were involved, in the process of creating the
    recording.
    */
    internal class ID3Version2Tag_InvolvedPeopleList : ID3Version2Tag_TextInformation
    {
        public string PeopleList
        {
            // Returns the same text as Information, so the separate names are not split apart.
            get { return Information; }
        }
    }

    #endregion

    #region Music CD identifier
    /*
    Music CD identifier     <Header for 'Music CD identifier', ID: "MCDI">
    CD TOC                  <binary data>
    The 'MCDI' frame is intended for music that comes from a CD, so
        that the CD can be identified in databases such as the CDDB
    [CDDB].

    */

    internal class ID3Version2Tag_MusicCDIdentifier : ID3Version2Tag
    {
        // Don't know what it looks like. Just return raw data.
        public byte[] CDTOC
        {
            get { return frameBody; }
        }
    }

    #endregion

    #region Event timing codes
    /*
    Event timing codes      <Header for 'Event timing codes', ID: "ETCO">
    Time stamp format       $xx

    Where time stamp format is:

    $01  Absolute time, 32 bit sized, using MPEG frames as unit
    $02  Absolute time, 32 bit sized, using milliseconds as unit

    and Type of event is as follows:

    $00  padding (has no size)
    $01  end of initial silence
    $02  intro start
    $03  mainpart start
    $04  outro start
    $05  outro end
    $06  verse start
    $07  refrain start
    $08  interlude start
    $09  theme start
    $0A  variation start
    $0B  key change
    $0C  time change
    $0D  momentary unwanted noise (Snap, Crackle & Pop)
    $0E  sustained noise
    $0F  sustained noise end
    $10  intro end
    $11  mainpart end
    $12  verse end
    $13  refrain end
    $14  theme end
    $15  profanity
    $16  profanity end
    $17-$DF reserved for future use
    $E0-$EF not predefined sync 0-F
    $F0-$FC reserved for future use
    $FD  audio end (start of silence)
    $FE  audio file ends
    $FF  one more byte of events follows (all the following bytes with
        the value $FF have the same function)
    */
    internal class ID3Version2Tag_EventTimingCodes : ID3Version2Tag
    {
        /// <summary>
        /// Each stamp is one event byte followed by a four-byte big-endian time.
        /// </summary>
        public const int STAMP_SIZE = 5;

        public enum TimeStampEvent : byte
        {
            Padding = 0x00,
            EndOfInitialSilence = 0x01,
            IntroStart = 0x02,
            MainpartStart = 0x03,
            OutroStart = 0x04,
            OutroEnd = 0x05,
            VerseStart = 0x06,
            RefrainStart = 0x07,
            InterludeStart = 0x08,
            ThemeStart = 0x09,
            VariationStart = 0x0A,
            KeyChange = 0x0B,
            TimeChange = 0x0C,
            MomentaryUnwantedNoise = 0x0D,
            SustainedNoise = 0x0E,
            SustainedNoiseEnd = 0x0F,
            IntroEnd = 0x10,
            MainpartEnd = 0x11,
            VerseEnd = 0x12,
            RefrainEnd = 0x13,
            ThemeEnd = 0x14,
            NotPredefinedSync0 = 0xE0,
            NotPredefinedSync1 = 0xE1,
            NotPredefinedSync2 = 0xE2,
            NotPredefinedSync3 = 0xE3,
            NotPredefinedSync4 = 0xE4,
            NotPredefinedSync5 = 0xE5,
            NotPredefinedSync6 = 0xE6,
            NotPredefinedSync7 = 0xE7,
            NotPredefinedSync8 = 0xE8,
            NotPredefinedSync9 = 0xE9,
            NotPredefinedSyncA = 0xEA,
            NotPredefinedSyncB = 0xEB,
            NotPredefinedSyncC = 0xEC,
            NotPredefinedSyncD = 0xED,
            NotPredefinedSyncE = 0xEE,
            NotPredefinedSyncF = 0xEF,
            AudioEnd = 0xFD,
            AudioFileEnd = 0xFE,
            OneMoreByteOfEventsFollows = 0xFF,
        }

        public TimeStampFormatType TimeStampFormat
        {
            // Only the value 1 means MPEG frames. Any other value, or an empty body, is treated as
            // milliseconds.
            get { return ((frameBody.Length > 0) && ((byte)frameBody[0] == 0x01)) ? TimeStampFormatType.Frames : TimeStampFormatType.Milliseconds; }
        }

        public int StampCount
        {
            // Byte 0 is the format byte, and trailing bytes that do not fill a whole stamp are
            // ignored. An 11-byte body gives (11 - 1) / 5 = 2 stamps.
            get { return (frameBody.Length - 1) / STAMP_SIZE; }
        }

        // index - index of stamp - 0, 1, 2...StampCount - 1
        public TimeStampEvent GetTimeStampEvent(int index)
        {
            if ((index >= 0) && (index < StampCount))
            {
                // Stamp n starts at 1 + 5n, so stamp 2 starts at 11.
                int stampOffset = 1 + STAMP_SIZE * index;
                // Event codes missing from the enum, and indices out of range, both come back as
                // Padding.
                if (Enum.IsDefined(typeof(TimeStampEvent), (byte)frameBody[stampOffset]))
                    return (TimeStampEvent)(byte)frameBody[stampOffset];
            }
            return TimeStampEvent.Padding;
        }

        // index - index of stamp - 0, 1, 2...StampCount - 1
        public UInt32 GetTimeStampValue(int index)
        {
            if ((index >= 0) && (index < StampCount))
            {
                // The time starts one byte after the event byte. For stamp 0 this is bytes 2 to 5,
                // most significant first.
                int stampOffset = 1 + STAMP_SIZE * index + 1;
                return ((uint)frameBody[stampOffset] << 24) | ((uint)frameBody[stampOffset + 1] << 16)
                        | (uint)frameBody[stampOffset + 2] << 8 | (byte)frameBody[stampOffset + 3];
            }
            // An index out of range gives 0, which is also a valid time.
            return 0;
        }

    }
    #endregion

    #region MPEG location lookup table
    /*
    MPEG location lookup table      <Header for 'MPEG location lookup table', ID: "MLLT">

    MPEG frames between reference  $xx xx
    Bytes between reference        $xx xx xx
    Milliseconds between reference $xx xx xx
    Bits for bytes deviation       $xx
    Bits for milliseconds dev.     $xx

    [Octe dev pairs with appended corrections bits...]
    */
    internal class ID3Version2Tag_MPEGLocationLookupTable : ID3Version2Tag
    {
        public byte[] FrameBody
        { get { return frameBody; } }
    }

    #endregion

    #region Synchronised tempo codes
    /*
    Synchronised tempo codes        <Header for 'Synchronised tempo codes', ID: "SYTC">
    Time stamp format   $xx
     Tempo data          <binary data>

    Time stamp format:

    $00  Absolute time, 32 bit sized, using milliseconds as unit
    $01  Absolute time, 32 bit sized, using MPEG frames as unit

    Tempo data:
    1) * <tempo descriptor>

    Where tempo descriptor is as follows:
    Tempo code:
    $00  beat-free
    $01  single-beat
    $02  double-beat
    $03  triple-beat
    $04  quadruple-beat

    As long as no new value occurs, the last value will be used. If no 
    descriptor is given, then we assume the first value to be original
    (beat-free) tempo.
    Time stamp:
    In case the timestamp for some reason is zero, and there's more
    than one tempo descriptor, the tempo descriptors should be added
    in the chronological order. This to eliminate tempo discripancies.

    */

    internal class ID3Version2Tag_SynchronisedTempoCodes : ID3Version2Tag
    {
        public TimeStampFormatType TimeStampFormat
        {
            // Only the value 1 selects frames. Other values fall back to milliseconds.
            get { return ((frameBody.Length > 0) && ((byte)frameBody[0] == 0x01)) ? TimeStampFormatType.Frames : TimeStampFormatType.Milliseconds; }
        }

        // Don't know how to represent in readable way...
        // Just return new array without first byte...
        public byte[] TempoData
        {
            get
            {
                // Always returns a new array, which is empty when the body has no bytes after the
                // format byte.
                byte[] result = new byte[(frameBody.Length > 0) ? frameBody.Length - 1 : 0];
                if (result.Length > 0)
                    Array.Copy(frameBody, 1, result, 0, result.Length);
                return result;
            }
        }
    }

    #endregion

    #region Unsynchronised lyrics/text transcription

    /*
    Unsynchronised lyrics/text transcription (USLT)
    --------------------------------------------------------------
    Unsynchronised lyrics/text transcription      <Header for 'Unsynchronised lyrics/text
    transcription', ID: "USLT">
    Text encoding      $xx
    Language           $xx xx xx
    Content descriptor <text string according to encoding> $00 (00)
    Lyrics/text        <full text string according to encoding>

    This frame contains the lyrics of the song or a text transcription of
    other vocal activities. The head includes an encoding descriptor
    and a content descriptor. The body consist of the actual text. The
    'Language' is encoded according to ISO-639-2 [ISO-639-2]. The
    term, 'Text encoding' is used as explained in the "Declared ID3v2
    text frames" chapter.
    [ISO-639-2] ISO/FDIS 639-2: Codes for the representation of names of languages. See also
    http://www.nlc-bnc.ca/iso/tc46sc4/standard/edi39_2f.htm
    */
    internal class ID3Version2Tag_LyricsText : ID3Version2Tag
    {
        public TextEncodingEnum TextEncoding
        {
            // The byte is cast without a range check, so values outside the enum pass through as
            // they are.
            get { return (frameBody.Length > 0) ? (TextEncodingEnum)(byte)frameBody[0] : (TextEncodingEnum)0; }
        }

        public string Language
        {
            // Bytes 1 to 3 hold the language code. It is read only when all three bytes are
            // present.
            get { return (frameBody.Length >= 4) ? System.Text.Encoding.Default.GetString(frameBody, 1, 3) : String.Empty; }
        }

        public virtual string ContentDescriptor
        {
            get
            {
                string result = String.Empty;
                // The search starts at index 4, past the encoding byte and the three language
                // bytes.
                int i = (frameBody.Length > 4) ? Array.IndexOf(frameBody, (byte)0, 4, frameBody.Length - 4) : -1;
                if (i > -1)
                    result = System.Text.Encoding.Default.GetString(frameBody, 4, i - 4);
                return result;
            }
        }

        public virtual string LyricsText
        {
            get
            {
                string result = String.Empty;
                // The lyrics are everything after the first zero from index 4 onward. With no
                // terminator the result is empty.
                int i = (frameBody.Length > 4) ? Array.IndexOf(frameBody, (byte)0, 4, frameBody.Length - 4) : -1;
                if (i > -1)
                    result = System.Text.Encoding.Default.GetString(frameBody, i + 1, frameBody.Length - i - 1);
                return result;
            }
        }
    }

    #endregion

    #region Synchronised lyrics/text
    /*
    Synchronised lyrics/text        <Header for 'Synchronised lyrics/text', ID: "SYLT">
    Text encoding        $xx
    Language             $xx xx xx
    Time stamp format    $xx
    Content type         $xx
    Content descriptor   <text string according to encoding> $00 (00)
    Terminated text to be synced (typically a syllable)
    Sync identifier (terminator to above string)   $00 (00)
    Time stamp                                     $xx (xx ...)

    Time stamp format:

    $01 (32-bit value) MPEG frames from beginning of file
    $02 (32-bit value) milliseconds from beginning of file

    Content type:

    $00 is other
    $01 is lyrics
    $02 is text transcription
    $03 is movement/part name (e.g. "Adagio")
    $04 is events (e.g. "Don Quijote enters the stage")
    $05 is chord (e.g. "Bb F Fsus")
    $06 is trivia/'pop up' information
    $07 is URLs to webpages
    $08 is URLs to images
    */
    internal class ID3Version2Tag_SyncLyricsText : ID3Version2Tag_LyricsText
    {
        public enum ContentTypeEnum : byte
        {
            Other = 0x00,
            Lyrics = 0x01,
            TextTranscription = 0x02,
            PartName = 0x03,
            Event = 0x04,
            Chord = 0x05,
            TriviaInformation = 0x06,
        }

        public TimeStampFormatType TimeStampFormat
        {
            // SYLT has a format byte at index 4 and a content type at index 5, so its descriptor
            // starts at 6, not at 4 as in USLT.
            get { return ((frameBody.Length > 4) && ((byte)frameBody[4] == 0x01)) ? TimeStampFormatType.Frames : TimeStampFormatType.Milliseconds; }
        }

        public ContentTypeEnum ContentType
        {
            // The byte is cast without a range check. Values 7 and 8 have no named member but are
            // still returned.
            get { return (frameBody.Length > 5) ? (ContentTypeEnum)(byte)frameBody[5] : ContentTypeEnum.Other; }
        }

        public override string ContentDescriptor
        {
            get
            {
                string result = String.Empty;
                int i = (frameBody.Length > 6) ? Array.IndexOf(frameBody, (byte)0, 6, frameBody.Length - 6) : -1;
                if (i > -1)
                    result = System.Text.Encoding.Default.GetString(frameBody, 6, i - 6);
                return result;
            }
        }

        public override string LyricsText
        {
            get
            {
                string result = String.Empty;
                int i = (frameBody.Length > 6) ? Array.IndexOf(frameBody, (byte)0, 6, frameBody.Length - 6) : -1;
                if (i > -1)
                {
                    // The text ends at the next zero byte, or at the end of the body when no
                    // second zero follows.
                    int j = Array.IndexOf(frameBody, (byte)0, i + 1, frameBody.Length - i - 1);
                    if (j > i)
                    {
                        result = System.Text.Encoding.Default.GetString(frameBody, i + 1, j - i - 1);
                    }
                    else
                        result = System.Text.Encoding.Default.GetString(frameBody, i + 1, frameBody.Length - i - 1);
                }
                return result;
            }
        }

        public UInt32 TimeStamp
        {
            get
            {
                // Only one time stamp is read: the last four bytes of the body, most significant
                // first. Bodies shorter than four bytes give 0.
                if (frameBody.Length < 4)
                    return 0;
                int j = frameBody.Length - 1;
                return ((uint)frameBody[j - 3] << 24) | ((uint)frameBody[j - 2] << 16) | ((uint)frameBody[j - 1] << 8) | (byte)frameBody[j];
            }
        }

    }

    #endregion

    #region Comments frame
    /*
    Comments        <Header for 'Comment', ID: "COMM">
    Text encoding          $xx
    Language               $xx xx xx
    Short content descrip. <text string according to encoding> $00 (00)
    The actual text        <full text string according to encoding>

    Language uses the ISO-639-2 [ISO-639-2] encoding.
    */

    internal class ID3Version2Tag_Comment : ID3Version2Tag
    {
        public byte TextEncoding
        {
            get { return (frameBody.Length > 0) ? (byte)frameBody[0] : (byte)0; }
        }

        public string Language
        {
            get { return (frameBody.Length >= 4) ? System.Text.Encoding.Default.GetString(frameBody, 1, 3) : String.Empty; }
        }

        public string ShortDescription
        {
            get
            {
                string result = String.Empty;
                // The search skips the encoding byte and the three language bytes.
                int i = (frameBody.Length > 4) ? Array.IndexOf(frameBody, (byte)0, 4, frameBody.Length - 4) : -1;
                if (i > -1)
                    result = System.Text.Encoding.Default.GetString(frameBody, 4, i - 4);
                return result;
            }
        }

        public string ActualText
        {
            get
            {
                string result = String.Empty;
                int i = (frameBody.Length > 4) ? Array.IndexOf(frameBody, (byte)0, 4, frameBody.Length - 4) : -1;
                if (i > -1)
                    result = System.Text.Encoding.Default.GetString(frameBody, i + 1, frameBody.Length - i - 1);
                return result;
            }
        }
    }

    #endregion

    #region Attached picture
    /*
    Attached picture        <Header for 'Attached picture', ID: "APIC">
    Text encoding   $xx
    MIME type       <text string> $00
    Picture type    $xx
    Description     <text string according to encoding> $00 (00)
    Picture data    <binary data>

    In the event that the format is "-->" the <picture data> field should
    contain aritten URL [URL] of the picture to be linked, encoded as
    ISO-8859-1. Files containing image data should be, whenever
    possible, in either the JPEG [JFIF] or PNG [PNG] format.

    Picture type:
    $00     Other
    $01     32x32 pixels 'file icon' (PNG only)
    $02     Other file icon
    $03     Cover (front)
    $04     Cover (back)
    $05     Leaflet page
    $06     Media (e.g. lable side of CD)
    $07     Lead artist/lead performer/soloist
    $08     Artist/performer
    $09     Conductor
    $0A     Band/Orchestra
    $0B     Composer
    $0C     Lyricist/text writer
    $0D     Recording Location
    $0E     During recording
    $0F     During performance
    $10     Movie/video screen capture
    $11     A bright coloured fish
    $12     Illustration
    $13     Band/artist logotype
    $14     Publisher/Studio logotype    
    */
    internal class ID3Version2Tag_AttachedPicture : ID3Version2Tag
    {
        public enum PictureTypeEnum : byte
        {
            Other = 0x00,
            FileIcon = 0x01,
            OtherFileIcon = 0x02,
            CoverFront = 0x03,
            CoverBack = 0x04,
            LeafletPage = 0x05,
            Media = 0x06,
            LeadArtist = 0x07,
            Artist = 0x08,
            Conductor = 0x09,
            Band = 0x0A,
            Composer = 0x0B,
            Lyricist = 0x0C,
            RecordingLocation = 0x0D,
            DuringRecording = 0x0E,
            DuringPerformance = 0x0F,
            MovieVideoScreenCapture = 0x10,
            BrightColouredFish = 0x11,
            Illustration = 0x12,
            BandArtistLogotype = 0x13,
            PublisherLogotype = 0x14,
        }

        public byte TextEncoding
        {
            get { return (frameBody.Length > 0) ? (byte)frameBody[0] : (byte)0; }
        }

        public string MIMEType
        {
            get
            {
                string result = String.Empty;
                // The MIME string starts after the encoding byte and ends at the first zero.
                int i = (frameBody.Length > 0) ? Array.IndexOf(frameBody, (byte)0, 1, frameBody.Length - 1) : -1;
                if (i > -1)
                    result = System.Text.Encoding.Default.GetString(frameBody, 1, i - 1);
                return result;
            }
        }

        public PictureTypeEnum PictureType
        {
            get
            {
                // The offset covers the encoding byte, the MIME text and its terminator. For
                // "image/png" this is 9 + 2 = 11.
                int offset = MIMEType.Length + 2;
                // The picture type is read only when that offset lies inside the body. Otherwise
                // it is Other.
                return (offset < frameBody.Length) ? (PictureTypeEnum)frameBody[offset] : PictureTypeEnum.Other;
            }
        }

        public string Description
        {
            get
            {
                int offset = MIMEType.Length + 3;
                string result = String.Empty;
                // The search for the first zero starts one byte past the picture type. The text is
                // then taken from that start up to the zero, and it is empty when no zero exists.
                int i = (offset <= frameBody.Length) ? Array.IndexOf(frameBody, (byte)0, offset, frameBody.Length - offset) : -1;
                if (i > -1)
                {
                    result = System.Text.Encoding.Default.GetString(frameBody, offset, i - offset);
                }
                return result;
            }
        }

        public byte[] PictureData
        {
            get
            {
                // The offset is derived from the decoded string lengths, so it matches the byte
                // offset only when each character takes one byte in the default code page.
                int pictWithOffset = MIMEType.Length + Description.Length + 4;
                int pictureLength = frameBody.Length - pictWithOffset;
                // A negative remaining length gives an empty array instead of an exception.
                byte[] pictureData = new byte[(pictureLength > 0) ? pictureLength : 0];
                if (pictureData.Length > 0)
                    Array.Copy(frameBody, pictWithOffset, pictureData, 0, pictureData.Length);
                return pictureData;
            }
        }

    }
    #endregion
}
