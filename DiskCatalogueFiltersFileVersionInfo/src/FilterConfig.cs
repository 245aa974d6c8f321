/*
 * Holds the filter's settings in one lazily created shared instance, and supplies localized
 * strings and help for its user interface. FilterConfig keeps a flag and a list of file
 * extensions. ConfigString turns these to and from key=value text lines, and empty text or a new
 * instance restores the built-in extension list. Loc reads strings from the assembly's embedded
 * resources. It also builds one HelpProvider pointing at a help file named after the assembly,
 * which EnableHelpFor attaches to controls and ShowHelp opens.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Xml.Serialization;

using DiskCatalogue.Common;
using System.Resources;

namespace DiskCatalogue.Filters.FileVersionInfo
{
    //--------------------------------------------------------------------------------------------
    public class FilterConfig
    {
        private static FilterConfig sFilterConfig = null;

        private FilterConfig()
        {
            // Field initializers have already run, so extList exists here and gets filled with the
            // defaults.
            ResetDefaults();
        }

        public static FilterConfig Cfg
        {
            get
            {
                if (sFilterConfig == null)
                {
                    sFilterConfig = new FilterConfig();
                }
                return sFilterConfig;
            }
        }

        private bool processAllFiles = true;

        public  bool ProcessAllFiles
        {
            get { return processAllFiles; }
            set { processAllFiles = value; }
        }

        private ArrayList extList = new ArrayList();
        public ArrayList ExtList
        {
            get { return extList; }
            set { extList = value; }
        }

        internal string ConfigString
        {
            get
            {
                // Extensions are joined with backslashes, e.g. .dll and .exe give
                // "Extensions=.dll\.exe", and the flag prints as True or False.
                string s = String.Format("processAllFiles={0}{1}" + "Extensions={2}",
                    ProcessAllFiles, Environment.NewLine,
                    String.Join("\\", (string[])ExtList.ToArray(typeof(string))));
                return s;
            }
            set
            {
                // Blank or whitespace-only text restores the defaults instead of leaving the
                // current values.
                if (value.Trim().Length == 0)
                {
                    ResetDefaults();
                    return;
                }

                // Splitting on each newline character separately yields empty entries between CR
                // and LF, which have no '=' and are skipped.
                string[] items = value.Split(Environment.NewLine.ToCharArray());
                string[] strs;
                foreach (string s in items)
                {
                    // Lowercasing also lowers the values, so stored extensions come back in lower
                    // case; only the text between the first and second '=' is used as the value.
                    strs = s.Trim().ToLower().Split("=".ToCharArray());
                    if (strs.Length > 1)
                    {
                        // Unknown keys are ignored, and a key absent from the text keeps its
                        // current value.
                        if (String.Compare(strs[0], "processAllFiles", true) == 0)
                            processAllFiles = MiscFunc.Str2BoolDef(strs[1], true);
                        else if (String.Compare(strs[0], "Extensions", true) == 0)
                            ExtList = new ArrayList(strs[1].Split("\\".ToCharArray()));
                    }
                }
            }
        }

        readonly static string[] defExt =
            { ".acm", ".apl", ".ax", ".bpl", ".cpl", ".dll", ".drv", ".exe",
              ".fon", ".oca", ".ocx", ".olb", ".rll", ".scr", ".sys", ".tlb",
              ".vbx", ".vxd"};

        public void ResetDefaults()
        {
            ProcessAllFiles = true;
            ExtList.Clear();
            foreach (string s in defExt)
                ExtList.Add(s);
        }
    }

    //--------------------------------------------------------------------------------------------
    public class Loc
    {
        private Loc() {}

        private static ResourceManager res =
            new ResourceManager("DiskCatalogue.Filters.FileVersionInfo.strings",
            typeof(Loc).Assembly);

        public static string GetString(string name)
        {
            return res.GetString(name);
        }


        private static HelpProvider helpProvider = null;
        public static HelpProvider HelpProvider
        {
            get
            {
                if (helpProvider == null)
                {
                    helpProvider = new HelpProvider();
                    // For an assembly at C:\x\Filter.dll the help file name becomes Filter.chm,
                    // which MiscFunc then maps to a localized file name.
                    string hfn = System.IO.Path.GetFileName(System.IO.Path.ChangeExtension(
                        typeof(Loc).Assembly.Location, ".chm"));
                    helpProvider.HelpNamespace = MiscFunc.GetLocalizedFileName(hfn);
                }
                return helpProvider;
            }
        }

        public static void EnableHelpFor(Control ctrl, HelpNavigator navigator, string keyword)
        {
            HelpProvider.SetShowHelp(ctrl, true);
            HelpProvider.SetHelpNavigator(ctrl, navigator);
            HelpProvider.SetHelpKeyword(ctrl, keyword);
        }

        public static bool ShowHelp(Control ctrl)
        {
            try
            {
                Help.ShowHelp(ctrl, HelpProvider.HelpNamespace,
                    HelpProvider.GetHelpNavigator(ctrl), HelpProvider.GetHelpKeyword(ctrl));
                return true;
            }
            catch (Exception ex)
            { // not really much to do here...
                // Failure is reported to the user and signalled by returning false rather than
                // rethrowing.
                MiscFunc.ShowError(Form.ActiveForm, ex.Message, false);
                return false;
            }
        }
    }
}
