/*
 * Holds the audio CD info filter's settings in one shared object that is created on first access
 * through Cfg, with every field set by ResetDefaults. ConfigString turns the settings into
 * "name=value" lines joined by CR LF and parses such text back into the fields. The parser works
 * line by line and updates only the keys it finds, so missing or unknown keys leave fields as they
 * were. Blank input restores all defaults instead. The two rename format strings are neither
 * written nor read by ConfigString, so only ResetDefaults or direct field access changes them.
 */
using DiskCatalogue.Filters.MP3FreeDBInfo;

namespace DiskCatalogue.Filters.AudioCDInfo {
    public class FilterConfig {
        public const string AppName = "DiskCatalogue";

        public const string DEF_RENAME_DISK_FORMAT = "%a / %y / %t";
        public const string DEF_RENAME_FILE_FORMAT = "%N. %t";

        /// <summary>
        /// The constructor is private, so Cfg is the only way to get an instance. ResetDefaults
        /// sets the same values that the field initializers already give.
        /// </summary>
        private FilterConfig() {
            ResetDefaults();
        }

        internal bool cdinfoAspiEnabled = true;
        internal bool cdinfoSptiEnabled = true;
        internal bool cdinfoIoctlEnabled = true;
        internal bool cdinfoMciEnabled = true;
        internal bool cdtextAspiEnabled = true;
        internal bool cdtextSptiEnabled = true;
        internal bool cdtextIoctlEnabled = true;


        internal bool renameDiskLabel = true;
        internal bool renameFileNames = true;
        internal string renameDiskFormat = DEF_RENAME_DISK_FORMAT;
        internal string renameFileFormat = DEF_RENAME_FILE_FORMAT;
       
         /// <summary>
         /// ConfigString's setter puts this default back whenever parsing leaves the site null, so
         /// other code can expect a non-null site after a load.
         /// </summary>
         internal FreeDBComms.SiteEntry freeDBSite = FreeDBComms.DefCDDBPSite;
        internal int freeDBTimeout = 30;
        internal string freeDBUserEmail = string.Empty;

        internal bool proxyRequiresAuth = false;
        internal string proxyUserName = string.Empty;
        internal string proxyPassword = string.Empty;

        internal bool localFreeDBEnabled = true;
        internal string localFreeDbFolder = string.Empty;

        private static FilterConfig sFilterConfig = null;
        /// <summary>
        /// The instance is created lazily on the first read and the same object is returned on
        /// every later read.
        /// </summary>
        public static FilterConfig Cfg {
            get {
                if (sFilterConfig == null) {
                    sFilterConfig = new FilterConfig();
                }
                return sFilterConfig;
            }
        }

        internal string ConfigString {
            get {
                // Placeholders {0} to {16} must match the order of the string.Format arguments
                // below, so a new setting needs a new index in both places. Bools print as "True"
                // or "False", and freeDBSite prints through its ToString.
                string s = "cdinfoAspiEnabled={0}" + "\r\n" + "cdinfoSptiEnabled={1}" + "\r\n" + "cdinfoIoctlEnabled={2}" + "\r\n" +
                    "cdinfoMciEnabled={3}" + "\r\n" + "cdtextAspiEnabled={4}" + "\r\n" + "cdtextSptiEnabled={5}" + "\r\n" + "cdtextIoctlEnabled={6}" + "\r\n" +
                    "renameDiskLabel={7}" + "\r\n" + "renameFileNames={8}" + "\r\n" +
                    "freeDBSite={9}" + "\r\n" + "freeDBTimeout={10}" + "\r\n" + "freeDBUserEmail={11}" + "\r\n" +
                    "proxyRequiresAuth={12}" + "\r\n" + "proxyUserName={13}" + "\r\n" + "proxyPassword={14}" + "\r\n" +
                    "localFreeDbFolder={15}" + "\r\n" + "localFreeDBEnabled={16}" + "\r\n" 
                    ;
                string res = string.Format(s, 
                    this.cdinfoAspiEnabled, this.cdinfoSptiEnabled, this.cdinfoIoctlEnabled, 
                    this.cdinfoMciEnabled, this.cdtextAspiEnabled, this.cdtextSptiEnabled, this.cdtextIoctlEnabled,
                    this.renameDiskLabel, this.renameFileNames, 
                    this.freeDBSite, this.freeDBTimeout, this.freeDBUserEmail, 
                    this.proxyRequiresAuth, this.proxyUserName, this.proxyPassword,
                    this.localFreeDbFolder, this.localFreeDBEnabled);
                return res;
            }
            set {
                // An input of only whitespace restores every field, including the rename formats,
                // instead of being parsed.
                if (value.Trim().Length == 0) {
                    this.ResetDefaults();
                    return;
                }
                // This splits on each single character of Environment.NewLine. On Windows
                // "a=1\r\nb=2" gives "a=1", "" and "b=2", and the empty entry is skipped by the
                // length check below. Where NewLine is "\n", the '\r' left at each line end is
                // removed by Trim.
                string[] settings = value.Split(System.Environment.NewLine.ToCharArray());
                foreach (string s in settings) {
                    // The limit of 2 keeps any further '=' in the value, so "proxyPassword=a=b"
                    // yields the value "a=b". Trim acts on the whole line only, so "name = x"
                    // gives the key "name ", which matches no setting.
                    string[] lineData = s.Trim().Split("=".ToCharArray(), 2);
                    if (lineData.Length > 1) {
                        // Keys are compared without regard to case. For the cdinfo, cdtext and
                        // rename flags, the second argument passed is the field's current value.
                        if (string.Compare(lineData[0], "cdinfoAspiEnabled", true) == 0) {
                            this.cdinfoAspiEnabled = DiskCatalogue.Common.MiscFunc.Str2BoolDef(lineData[1], this.cdinfoAspiEnabled);
                        } else if (string.Compare(lineData[0], "cdinfoSptiEnabled", true) == 0) {
                            this.cdinfoSptiEnabled = DiskCatalogue.Common.MiscFunc.Str2BoolDef(lineData[1], this.cdinfoSptiEnabled);
                        } else if (string.Compare(lineData[0], "cdinfoIoctlEnabled", true) == 0) {
                            this.cdinfoIoctlEnabled = DiskCatalogue.Common.MiscFunc.Str2BoolDef(lineData[1], this.cdinfoIoctlEnabled);
                        } else if (string.Compare(lineData[0], "cdinfoMciEnabled", true) == 0) {
                            this.cdinfoMciEnabled = DiskCatalogue.Common.MiscFunc.Str2BoolDef(lineData[1], this.cdinfoMciEnabled);
                        } else if (string.Compare(lineData[0], "cdtextAspiEnabled", true) == 0) {
                            this.cdtextAspiEnabled = DiskCatalogue.Common.MiscFunc.Str2BoolDef(lineData[1], this.cdtextAspiEnabled);
                        } else if (string.Compare(lineData[0], "cdtextSptiEnabled", true) == 0) {
                            this.cdtextSptiEnabled = DiskCatalogue.Common.MiscFunc.Str2BoolDef(lineData[1], this.cdtextSptiEnabled);
                        } else if (string.Compare(lineData[0], "cdtextIoctlEnabled", true) == 0) {
                            this.cdtextIoctlEnabled = DiskCatalogue.Common.MiscFunc.Str2BoolDef(lineData[1], this.cdtextIoctlEnabled);
                        } else if (string.Compare(lineData[0], "renameDiskLabel", true) == 0) {
                            this.renameDiskLabel = DiskCatalogue.Common.MiscFunc.Str2BoolDef(lineData[1], this.renameDiskLabel);
                        } else if (string.Compare(lineData[0], "renameFileNames", true) == 0) {
                            this.renameFileNames = DiskCatalogue.Common.MiscFunc.Str2BoolDef(lineData[1], this.renameFileNames);
                        } else if (string.Compare(lineData[0], "freeDBSite", true) == 0) {
                            // The site text goes to FromString together with the fixed argument 6.
                            // A null result is handled after the loop.
                            this.freeDBSite = FreeDBComms.SiteEntry.FromString(lineData[1], 6);
                        } else if (string.Compare(lineData[0], "freeDBTimeout", true) == 0) {
                            // The second argument here is the fixed 30, not the current timeout.
                            this.freeDBTimeout = DiskCatalogue.Common.MiscFunc.Str2IntDef(lineData[1], 30);
                        } else if (string.Compare(lineData[0], "freeDBUserEmail", true) == 0) {
                            // The text values, email, proxy user name, proxy password and folder,
                            // are stored exactly as given after the first '=', with no conversion.
                            this.freeDBUserEmail = lineData[1];
                        } else if (string.Compare(lineData[0], "proxyRequiresAuth", true) == 0) {
                            // This fixed second argument (false) differs from the pattern used for
                            // the cdinfo and cdtext flags.
                            this.proxyRequiresAuth = DiskCatalogue.Common.MiscFunc.Str2BoolDef(lineData[1], false);
                        } else if (string.Compare(lineData[0], "proxyUserName", true) == 0) {
                            this.proxyUserName = lineData[1];
                        } else if (string.Compare(lineData[0], "proxyPassword", true) == 0) {
                            this.proxyPassword = lineData[1];
                        } else if (string.Compare(lineData[0], "localFreeDbFolder", true) == 0) {
                            this.localFreeDbFolder = lineData[1];
                        } else if (string.Compare(lineData[0], "localFreeDBEnabled", true) == 0) {
                            this.localFreeDBEnabled = DiskCatalogue.Common.MiscFunc.Str2BoolDef(lineData[1], true);
                        }
                    }
                }
                // This restores the default site if the loop left freeDBSite null.
                if (this.freeDBSite == null) {
                    this.freeDBSite = FreeDBComms.DefCDDBPSite;
                }
            }
        }
        /// <summary>
        /// This is public, so callers can revert to defaults at any time. It also resets
        /// renameDiskFormat and renameFileFormat, which ConfigString does not cover.
        /// </summary>
        public void ResetDefaults() {
            this.cdinfoAspiEnabled = true;
            this.cdinfoSptiEnabled = true;
            this.cdinfoIoctlEnabled = true;
            this.cdinfoMciEnabled = true;

            this.cdtextAspiEnabled = true;
            this.cdtextSptiEnabled = true;
            this.cdtextIoctlEnabled = true;

            this.renameDiskLabel = true;
            this.renameFileNames = true;

            this.freeDBSite = FreeDBComms.DefCDDBPSite;
            this.freeDBTimeout = 30;
            this.freeDBUserEmail = string.Empty;

            this.proxyRequiresAuth = false;
            this.proxyUserName = string.Empty;
            this.proxyPassword = string.Empty;

            this.localFreeDBEnabled = true;
            this.localFreeDbFolder = string.Empty;

            this.renameDiskFormat = DEF_RENAME_DISK_FORMAT;
            this.renameFileFormat = DEF_RENAME_FILE_FORMAT;


        }
    }
}
