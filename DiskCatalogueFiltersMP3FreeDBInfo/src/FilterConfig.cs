/*
 * Holds the filter's settings in one lazily created shared instance and converts them to and from
 * a text block of name=value lines. Defaults appear in three places: the field initializers,
 * ResetDefaults, and the fallback arguments in the ConfigString setter. A changed default must be
 * edited in all three. It also turns CD frame counts into seconds text.
 */
using System;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.MP3FreeDBInfo {
    public class FilterConfig {
        public const string AppName = "DiskCatalogue";
        /// <summary>
        /// Both are compile-time constants, so using MP3FileExt before its declaration is allowed
        /// and yields "*.mp3".
        /// </summary>
        public const string MP3FileMask = "*" + MP3FileExt;
        public const string MP3FileExt = ".mp3";

        #region Constructors

        /// <summary>
        /// Private, so Cfg is the only way to get an instance.
        /// </summary>
        private FilterConfig() {
            //Ensure we have default config (Just in case ...)
            ResetDefaults();
        }

        #endregion

        #region Singleton

        static private FilterConfig sFilterConfig = null;

        /// <summary>
        /// Created on first access and shared from then on.
        /// </summary>
        static public FilterConfig Cfg {
            get {
                if (sFilterConfig == null) {
                    sFilterConfig = new FilterConfig();
                }
                return sFilterConfig;
            }
        }

        #endregion

        #region Functions - Statics

        /// <summary>
        /// Divides by 75 frames per second of CD audio, so 150 frames gives "2.000" and 4,500 gives
        /// "60.000". The separators follow the current culture.
        /// </summary>
        static public string FormatSeconds(int frames) {
            return ((1.0 * frames / 75.0).ToString("#,##0.000"));
        }

        #endregion

        #region Configuration

        internal string ConfigString {
            get {
                // Each line uses the same key names the setter looks for, so this text is what the
                // setter expects to read back.
                string result = string.Format(
                    "freeDBSite={0}\r\n" +
                    "freeDBTimeout={1}\r\n" +
                    "freeDBUserEmail={2}\r\n" +
                    "proxyRequiresAuth={3}\r\n" +
                    "proxyUserName={4}\r\n" +
                    "proxyPassword={5}\r\n" +
                    "firstTrackOffsetFrames={6}\r\n" +
                    "framesBetweenTracks={7}\r\n" +
                    "framesTrackCorrection={8}\r\n" +
                    "localFreeDbFolder={9}\r\n" +
                    "localFreeDBEnabled={10}\r\n",
                    freeDBSite,
                    freeDBTimeout,
                    freeDBUserEmail,
                    proxyRequiresAuth,
                    proxyUserName,
                    proxyPassword,
                    firstTrackOffsetFrames,
                    framesBetweenTracks,
                    framesTrackCorrection,
                    localFreeDbFolder,
                    localFreeDBEnabled);

                return (result);
            }
            set {
                // Blank or whitespace-only input restores all defaults. Other input overwrites
                // only the keys it names and leaves the rest at their current values.
                if (value.Trim().Length == 0) {
                    ResetDefaults();
                } else {
                    // Splitting on each newline character leaves empty pieces between \r and \n.
                    // Those pieces have no '=' and are skipped below, and Trim removes any stray
                    // \r.
                    string[] entries = value.Split(Environment.NewLine.ToCharArray());
                    foreach (string entry in entries) {
                        // The limit of 2 keeps any further '=' inside the value, so
                        // "proxyUserName=a=b" yields "a=b".
                        string[] parts = entry.Trim().Split("=".ToCharArray(), 2);
                        // Lines without '=' are ignored, as are unknown keys; key names match
                        // ignoring case.
                        if ((parts.Length > 1)) {
                            //Detect targeted config
                            if (string.Compare(parts[0], "freeDBSite", true) == 0) {
                                freeDBSite = FreeDBComms.SiteEntry.FromString(parts[1], 6);
                            } else if (string.Compare(parts[0], "freeDBTimeout", true) == 0) {
                                // The second argument is passed as the default and equals this
                                // field's initializer value.
                                freeDBTimeout = MiscFunc.Str2IntDef(parts[1], 30);
                            } else if (string.Compare(parts[0], "freeDBUserEmail", true) == 0) {
                                freeDBUserEmail = parts[1];
                            } else if (string.Compare(parts[0], "proxyRequiresAuth", true) == 0) {
                                proxyRequiresAuth = MiscFunc.Str2BoolDef(parts[1], false);
                            } else if (string.Compare(parts[0], "proxyUserName", true) == 0) {
                                proxyUserName = parts[1];
                            } else if (string.Compare(parts[0], "proxyPassword", true) == 0) {
                                proxyPassword = parts[1];
                            } else if (string.Compare(parts[0], "firstTrackOffsetFrames", true) == 0) {
                                firstTrackOffsetFrames = MiscFunc.Str2IntDef(parts[1], 150);
                            } else if (string.Compare(parts[0], "framesBetweenTracks", true) == 0) {
                                framesBetweenTracks = MiscFunc.Str2IntDef(parts[1], 0);
                            } else if (string.Compare(parts[0], "framesTrackCorrection", true) == 0) {
                                framesTrackCorrection = MiscFunc.Str2IntDef(parts[1], -4);
                            } else if (string.Compare(parts[0], "localFreeDbFolder", true) == 0) {
                                localFreeDbFolder = parts[1];
                            } else if (string.Compare(parts[0], "localFreeDBEnabled", true) == 0) {
                                localFreeDBEnabled = MiscFunc.Str2BoolDef(parts[1], true);
                            }
                        }
                    }

                    // If parsing left the site null, the default site is used, so this path never
                    // leaves it null.
                    if (freeDBSite == null) {
                        freeDBSite = FreeDBComms.DefCDDBPSite;
                    }
                }
            }
        }

        //Default values
        internal FreeDBComms.SiteEntry freeDBSite = FreeDBComms.DefCDDBPSite;
        internal int freeDBTimeout = 30;                //30 seconds
        internal string freeDBUserEmail = string.Empty; //Empty by default

        internal bool proxyRequiresAuth = false;        //By default no auth in proxy
        internal string proxyUserName = string.Empty;   //No user to be used in proxy
        internal string proxyPassword = string.Empty;   //No password to be used in proxy

        internal bool localFreeDBEnabled = true;        //Default setting: enable local search
        internal string localFreeDbFolder = string.Empty; //Default is empty

        /// <summary>
        /// 150 frames at 75 per second is the 2-second offset before a CD's first track.
        /// </summary>
        internal int firstTrackOffsetFrames = 150;      //2 seconds      
        internal int framesBetweenTracks = 0;           //No delay
        internal int framesTrackCorrection = -4;

        /// <summary>
        /// Must set every field to the same value as its initializer. The constructor calls it on
        /// creation, and the setter calls it for blank input.
        /// </summary>
        public void ResetDefaults() {
            freeDBSite = FreeDBComms.DefCDDBPSite;
            freeDBTimeout = 30;                             //30 seconds
            freeDBUserEmail = string.Empty;


            proxyRequiresAuth = false;                      //By default no auth in proxy
            proxyUserName = string.Empty;                   //No user to be used in proxy
            proxyPassword = string.Empty;                   //No password to be used in proxy

            firstTrackOffsetFrames = 150;                   //2 seconds
            framesBetweenTracks = 0;                        //No delay
            framesTrackCorrection = -4;

            localFreeDBEnabled = true;                      //Default setting: enable local search
            localFreeDbFolder = string.Empty;               //Default setting: leave it empty.

        }

        #endregion
    }
}
