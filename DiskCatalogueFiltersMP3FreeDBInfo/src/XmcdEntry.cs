/*
 * Parses the text of one XMCD disc entry into header lines, keyword lines and parsed fields, and
 * keeps the original text and a category string. ReadFromString does all the parsing, and the
 * constructors and deserialization depend on it. The public properties then search the stored
 * keyword lines each time they are read. Serialization stores only the raw body and the category,
 * so the object is rebuilt by parsing the body again.
 */
#region using

using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Serialization;

#endregion

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
    /// <summary>
    /// Содержит информацию об одном диске в формате XMCD (FreeDB)
    /// </summary>
	[Serializable]
	public class XmcdEntry: ISerializable
	{
		#region ctor

		public XmcdEntry ()
		{
		}

		public XmcdEntry (string body)
		{
			ReadFromString (body);
		}

		/// <summary>
		/// Data written as ClassVersion 1.0 or lower has no category entry. Such an entry gets
		/// "misc" instead of throwing on the missing value.
		/// </summary>
		protected XmcdEntry (SerializationInfo info, StreamingContext context)
		{
			double version = info.GetDouble ("ClassVersion");

			string body = info.GetString ("body");
			ReadFromString (body);

			if (version > 1.0)
			{
				freeDbCategory = info.GetString ("freeDbCategory");
			}
			else
			{
				freeDbCategory = DefCategory;
			}
		}

		public void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			// The version written here is 1.1, so the constructor above reads the category back on
			// deserialization.
			info.AddValue ("ClassVersion", ClassVersion);

			info.AddValue ("body", this.body);
			info.AddValue ("freeDbCategory", this.freeDbCategory);
		}

		#endregion

		#region Common properties and methods

        public const double ClassVersion = 1.1;
		
		private const string CrLf = "\r\n";
		private const string CommentChar = "#";
		private const char KeywordSeparator = '=';

		private const string ArtistTitleSeparator = " / ";
		private const string DefCategory = "misc";

		/// <summary>
		/// These are the whitespace characters that end the number in the "# Disc length:" line.
		/// </summary>
		private static readonly char[] WHITESPACES = " \t".ToCharArray();

		private string body = string.Empty;
		public string Body {
			get { return body; }
		}

		private string freeDbCategory = DefCategory;
		public string FreeDbCategory
		{
			get {
				return freeDbCategory; 
			}
			set {
				freeDbCategory = value; 
			}
		}

		/// <summary>
		/// These lists hold every "#" line, every non-comment line longer than one character, and
		/// the parsed frame offsets as boxed ints.
		/// </summary>
		private ArrayList headers = new ArrayList();
		private ArrayList keywords = new ArrayList();
		private ArrayList trackOffsets = new ArrayList();

		/// <summary>
		/// FreeDbCategory is deliberately left unchanged here, so a failed parse keeps the category
		/// set earlier.
		/// </summary>
		public void Clear ()
		{
			this.body = string.Empty;

			this.headers.Clear();
			this.keywords.Clear();

            this.trackOffsets.Clear();
            this.diskLength = 0;
			this.revision = 0;
			this.submittedVia = string.Empty;
		}

		/// <summary>
		/// Returns true only if the first line starts with "# xmcd", the text has at least two
		/// lines and at least one keyword line. On failure every parsed field is cleared and Body
		/// stays empty.
		/// </summary>
		public bool ReadFromString (string body)
		{
			Clear ();

			// Splitting on both '\r' and '\n' turns each CRLF pair into an extra empty entry. The
			// Length check below skips those entries.
			string[] lines = body.Split (CrLf.ToCharArray ());
			bool res = lines.Length > 1;

            if (res)
            {
                res = lines [0].StartsWith (XMCD_SIGNATURE);
            }

			if (res)
			{
				// The offsets list begins at the "# Track frame offsets:" header. It ends at the
				// first comment line that is not a number. bDiskLengthFound then stops the list
				// from being started again.
				bool bReadTrackOffsets = false;
                bool bDiskLengthFound = false;

                for (int i = 0; i < lines.Length; i ++)
				{
					if (lines[i].Length > 0)
					{
						if (lines[i].StartsWith (CommentChar))
						{
                            string line = lines[i];
                            this.headers.Add (line);

                            if (bReadTrackOffsets)
                            {
                                // Take "#\t150": Substring(1).Trim() gives "150", so 150 is added.
                                // A bare "#" has length 1 and ends the list.
                                bReadTrackOffsets = line.Length > 1;
                                if (bReadTrackOffsets)
                                {
                                    string valNum = line.Substring(1).Trim(); // удаляем знак коментария
                                    int offset = DiskCatalogue.Common.MiscFunc.Str2IntDef (valNum, -1);
                                    bReadTrackOffsets = offset > -1;
                                    if (bReadTrackOffsets)
                                    {
                                        this.trackOffsets.Add(offset);
                                        // continue skips the length, revision and submitter checks
                                        // for an offset line.
                                        continue;
                                    }
                                }

                                // This non-numeric comment line ends the offsets and still falls
                                // through, so it can itself be the "# Disc length:" line.
                                if (!bReadTrackOffsets)
                                {
                                    bDiskLengthFound = true;
                                }
                            }

                            if (!bReadTrackOffsets && !bDiskLengthFound)
                            {
                                bReadTrackOffsets = line.StartsWith(TRACK_OFFSETS_COMMENT);
                            }

                            // Only the first disc-length line counts. For "# Disc length: 2345
                            // seconds" the value is "2345 seconds", the first space is at 4, and
                            // the result is 2345. Text that is not a number gives 0.
                            if (this.diskLength == 0 && line.StartsWith(DISK_LENGTH_COMMENT) && line.Length > DISK_LENGTH_COMMENT.Length)
                            {
                                string val = line.Substring(DISK_LENGTH_COMMENT.Length).Trim();
                                int n = val.IndexOfAny(WHITESPACES);
                                if (n > 0)
                                {
                                    this.diskLength = DiskCatalogue.Common.MiscFunc.Str2IntDef(val.Substring(0, n).Trim(), 0);
                                }
                                else
                                    this.diskLength = DiskCatalogue.Common.MiscFunc.Str2IntDef(val.Trim(), 0);
                            }
                            else
                            if (line.StartsWith (REVISION_COMMENT) && line.Length > REVISION_COMMENT.Length)
                            {
                                // A later revision line overwrites an earlier one.
                                this.revision = DiskCatalogue.Common.MiscFunc.Str2IntDef(line.Substring(REVISION_COMMENT.Length).Trim(), 0);
                            }
                            else
                            if (line.StartsWith(SUBMITTED_VIA) && line.Length > SUBMITTED_VIA.Length)
                            {
                                this.submittedVia = line.Substring(SUBMITTED_VIA.Length).Trim();
                            }
                        }
						else
						{						
							// Non-comment lines are kept whole as "KEY=value" text. Their values
							// are split out only when a property reads them.
							if (lines[i].Length > 1)
							{
								this.keywords.Add (lines[i]);
							}
						}						
					}
				}

				res = (headers.Count > 0 && keywords.Count > 0);
			}
			
			if (!res)
			{
				Clear ();
			}
			else
			{
				this.body = body;
			}

			return res;
		}

		/// <summary>
		/// Количество треков на диске
		/// </summary>
		public int TrackCount {
			get { 
                return trackOffsets.Count; 
			}
		}

        /// <summary>
        /// Возвращает смещение в кадрах до начала трека номер trackIndex (нумерация начинается с 0)
        /// </summary>
        /// <param name="trackIndex"></param>
        /// <returns></returns>
		public int GetTrackOffset (int trackIndex)
		{
			// Indexes outside the offsets list return 0 instead of throwing.
			if (trackIndex >= 0 && trackIndex < TrackCount)
			{
                return (int)trackOffsets [trackIndex];
			}
			return 0;
		}

        private int diskLength = 0;
        /// <summary>
        /// Продолжительность диска в секундах
        /// </summary>
        public int DiskLength
        {
            get { return diskLength; }
        }

		private int revision = 0;
        /// <summary>
        /// Номер ревизии, если диск имеет ревизии. В этом случае лучше предлагать пользователю 
		/// выбор диска из числа записей с более поздними номерами
        /// </summary>
		public int Revision {
			get { return revision; }
		}

		private string submittedVia = string.Empty;
        /// <summary>
        /// Содержит имя программы, при помощи которой была получена информация
        /// </summary>
		public string SubmittedVia {
			get { return submittedVia; }
		}

		#endregion

		#region Utils

    	const string XMCD_SIGNATURE = "# xmcd";

        const string TRACK_OFFSETS_COMMENT = "# Track frame offsets:";
        const string DISK_LENGTH_COMMENT = "# Disc length:";
		const string REVISION_COMMENT = "# Revision:";
		const string SUBMITTED_VIA = "# Submitted via:";

		const string KEY_DISCID = "DISCID";
		const string KEY_DTITLE = "DTITLE";
		const string KEY_DYEAR = "DYEAR";
		const string KEY_DGENRE = "DGENRE";
		const string KEY_TTITLE = "TTITLE";
		const string KEY_EXTD = "EXTD";
		const string KEY_EXTT = "EXTT";
		const string KEY_PLAYORDER = "PLAYORDER";

		private string UnescapeValue (string val)
		{
			// The replacements run in this order: \n, then \t, then \\.
			return val.Replace (@"\n", "\n").Replace (@"\t", "\t").Replace (@"\\", @"\");
		}

        /// <summary>
        /// Keys are matched by prefix. Keys that end in '=' therefore keep "TTITLE1=" from matching
        /// "TTITLE10=". For keys without '=', only the first line that starts with that text is
        /// used.
        /// </summary>
        private string FindKeyword (string keyName)
        {
            foreach (string keyword in keywords)
            {
                if (keyword.StartsWith (keyName))
                {
                    return keyword;
                }
            }
            return string.Empty;
        }

		private string GetKeywordValue (string keyName)
		{
            return GetValue(FindKeyword(keyName));
		}

		/// <summary>
		/// Returns an empty string when '=' is missing, comes first in the line, or comes last in
		/// the line. For example, "DYEAR=" gives "".
		/// </summary>
		private string GetValue (string str)
        {
			int n = str.IndexOf(KeywordSeparator);
			if (n > 0)
			{
				if (n < str.Length - 1)
				{
					return UnescapeValue(str.Substring(n + 1));
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Collects the value of every line with this prefix, in order, as separate array items
		/// without joining them.
		/// </summary>
		private string[] GetKeywordValues (string keyName)
		{
			ArrayList list = new ArrayList ();
			foreach (string keyword in this.keywords)
			{
				if (keyword.StartsWith (keyName))
				{
					list.Add (GetValue (keyword));
				}
			}

			return list.ToArray (typeof (string)) as string[];
		}

		#endregion

		#region Items

		public string DiskID
		{
			get { return GetKeywordValue (KEY_DISCID); }
		}

        public string DTitle
		{
			get { return GetKeywordValue (KEY_DTITLE); }
		}

		/// <summary>
		/// "Artist / Album" gives "Artist". With no " / " the whole DTITLE is returned, and
		/// DiskTitle returns the same text.
		/// </summary>
		public string Artist
		{
			get {
				string dtitle = DTitle;
				int n = dtitle.IndexOf (ArtistTitleSeparator);
				if (n > 0)
				{
					return dtitle.Substring (0, n);
				}
				return dtitle;
			}
		}

		public string DiskTitle
		{
			get {
				string dtitle = DTitle;
				int n = dtitle.IndexOf (ArtistTitleSeparator);
				if (n > 0)
				{
					// For "Artist / " the separator is at 6 and the length is 9. Since 6 < 9 - 3
					// is false, the title is empty.
					if (n < dtitle.Length - ArtistTitleSeparator.Length)
					{
						return dtitle.Substring (n+ArtistTitleSeparator.Length);
					}
					return string.Empty;
				}
				return dtitle;
			}
		}

		public string Year
		{
			get { return GetKeywordValue (KEY_DYEAR); }
		}

		public string Genre
		{
			get { return GetKeywordValue (KEY_DGENRE); }
		}

		public string PlayOrder
		{
			get { return GetKeywordValue (KEY_PLAYORDER); }
		}

		public string[] ExtendedInfo
		{
			// The key becomes "EXTD=", so every EXTD line is returned as its own item.
			get { return GetKeywordValues (string.Format ("{0}{1}", KEY_EXTD, KeywordSeparator)); }
		}

		public string GetTrackTitle (int trackIndex)
		{
			// The track range comes from the number of frame offsets. Titles for tracks beyond the
			// offsets list cannot be reached.
			if (trackIndex >= 0 && trackIndex < TrackCount)
			{
				// For track 3 the key is "TTITLE3=". The trailing '=' keeps the prefix match on
				// exactly this track.
				string key = string.Format ("{0}{1}{2}", KEY_TTITLE, trackIndex, KeywordSeparator);				
				return GetKeywordValue (key);
			}
			return string.Empty;
		}

		public string[] GetTrackExtInfo (int trackIndex)
		{
			if (trackIndex >= 0 && trackIndex < TrackCount)
			{
				// The key becomes "EXTTn=", for example "EXTT3=", so the prefix search matches
				// only that track's lines.
				string key = string.Format ("{0}{1}{2}", KEY_EXTT, trackIndex, KeywordSeparator);
				return GetKeywordValues (key);
			}

			return new string [] {};
		}

		#endregion
	}
}
