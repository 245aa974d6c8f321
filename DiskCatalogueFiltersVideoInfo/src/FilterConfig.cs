/*
 * Holds the video-info filter's settings in one shared instance that is created on first use. The
 * settings are the file-extension lists for each container and audio type, the MPEG whole-file
 * parsing switches, and the DVD display options. ConfigString turns the settings into "Key=value"
 * lines and reads them back, with each extension list joined by backslashes. The private
 * constructor calls ResetDefaults, so the shared instance starts from the default arrays and
 * constants. The class also exposes a static logger and helpers that log entry to and exit from
 * MPEG Dump and ReadFromDump calls, with stream positions.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.VideoInfo {
	public class FilterConfig {
		/// <summary>
		/// Cached instance, filled in by the Cfg getter the first time it is read.
		/// </summary>
		private static FilterConfig sFilterConfig = null;

		public const string VIDEO_TS_IFO = "VIDEO_TS.IFO";

		private static readonly string[] defAviExt = new string[] { ".avi" };
		/// <summary>
		/// The MPEG defaults also include .mpa, .ac3 and .dts, so files with those extensions
		/// appear both here and in their own audio lists.
		/// </summary>
		private static readonly string[] defMpegExt = new string[] { ".mpeg", ".mpg", ".vob", ".m1v", ".m2v", ".dat", ".mpa", ".ac3", ".dts" };
		private static readonly string[] defMpaExt = new string[] { ".mpa" };
		private static readonly string[] defAc3Ext = new string[] { ".ac3" };
		private static readonly string[] defDtsExt = new string[] { ".dts" };
		/// <summary>
		/// Setters and ConfigString replace these lists wholesale, while ResetDefaults clears and
		/// refills whichever list object is current at that moment.
		/// </summary>
		private System.Collections.ArrayList aviList = new System.Collections.ArrayList();
		private System.Collections.ArrayList mpegList = new System.Collections.ArrayList();
		private System.Collections.ArrayList mpaExt = new System.Collections.ArrayList();
		private System.Collections.ArrayList ac3Ext = new System.Collections.ArrayList();
		private System.Collections.ArrayList dtsExt = new System.Collections.ArrayList();
		private bool parseWholeMpegFile = false;
		private const bool defParseWholeMpegFile = false;
		private long parseWholeMpegMinSize = 30;
		private const long defParseWholeMpegMinSize = 30;

		private bool displayIfoMenuInfo = false;
		private const bool defDisplayIfoMenuInfo = false;
		private bool displayAllDVDSegments = false;
		private const bool defDisplayAllDVDSegments = false;
		private int displayDVDSegmentMinSize = 200;
		private const int defDisplayDVDSegmentMinSize = 200;

		/// <summary>
		/// Static and shared by all callers; it writes to VideoInfo.log in the application's base
		/// directory.
		/// </summary>
		private static Common.Logger log = new Common.Logger(System.AppDomain.CurrentDomain.BaseDirectory + "VideoInfo.log", "VideoInfo");
		internal static bool paranoidalLogging = false;



		private FilterConfig() {
			ResetDefaults();
		}



		/// <summary>
		/// Creates the single instance on first access and returns that same object on every later
		/// call.
		/// </summary>
		public static FilterConfig Cfg {
			get {
				if (sFilterConfig == null)
					sFilterConfig = new FilterConfig();
				return sFilterConfig;
			}
		}

		internal static Common.Logger Log {
			get { return log; }
		}
		#region Logging
		/// <summary>
		/// Each helper logs the sender's runtime type name and the stream's current position. The
		/// ReadFromDump pair also logs the stream length on entry and the boolean result on exit.
		/// </summary>
		internal static void MpegEnterDump(object sender, Stream stream) {
			log.enter("{0}.Dump(pos: {1})", sender.GetType().Name, stream.Position);
		}
		internal static void MpegLeaveDump(object sender, Stream stream) {
			log.leave("{0}.Dump(pos: {1})", sender.GetType().Name, stream.Position);
		}
		internal static void MpegEnterReadFromDump(object sender, Stream stream) {
			log.enter("{0}.ReadFromDump(pos: {1}, len: {2})", sender.GetType().Name, stream.Position, stream.Length);
		}
		internal static void MpegLeaveReadFromDump(object sender, Stream stream, bool result) {
			log.leave("{0}.ReadFromDump(pos: {1}) = {2}", sender.GetType().Name, stream.Position, result);
		}
		#endregion


		/// <summary>
		/// The setter stores the given list reference itself, so later changes the caller makes to
		/// that list affect this configuration.
		/// </summary>
		public System.Collections.ArrayList AviExtList {
			get { return aviList; }
			set { aviList = value; }
		}

		public System.Collections.ArrayList MpegExtList {
			get { return mpegList; }
			set { mpegList = value; }
		}

		public System.Collections.ArrayList MpaExtList {
			get { return mpaExt; }
			set { mpaExt = value; }
		}

		public System.Collections.ArrayList Ac3ExtList {
			get { return ac3Ext; }
			set { ac3Ext = value; }
		}

		public System.Collections.ArrayList DtsExtList {
			get { return dtsExt; }
			set { dtsExt = value; }
		}

		public bool ParseWholeMpegFile {
			get { return parseWholeMpegFile; }
			set { parseWholeMpegFile = value; }
		}

		public bool DisplayIfoMenuInfo {
			get { return displayIfoMenuInfo; }
			set { displayIfoMenuInfo = value; }
		}

		public bool DisplayAllDVDSegments {
			get { return displayAllDVDSegments; }
			set { displayAllDVDSegments = value; }
		}

		public int DisplayDVDSegmentMinSize {
			get { return displayDVDSegmentMinSize; }
			set { displayDVDSegmentMinSize = value; }
		}

		public long ParseWholeMpegMinSize {
			get { return parseWholeMpegMinSize; }
			set { parseWholeMpegMinSize = value; }
		}




		internal string ConfigString {
			get {
				const string fmt =
					"AviExtensions={0}{1}" +
					"MpegExtensions={2}{1}" +
					"parseWholeMpegFile={3}{1}" +
					"parseWholeMpegMinSize={4}{1}" +
					"MpaExtensions={5}{1}" +
					"Ac3Extensions={6}{1}" +
					"DtsExtensions={7}{1}" +
					"DisplayIfoMenuInfo={8}{1}" +
					"DisplayAllDVDSegments={9}{1}" +
					"DisplayDVDSegmentMinSize={10}";
				// With the defaults, the first two lines are "AviExtensions=.avi" and
				// "MpegExtensions=.mpeg\.mpg\.vob\...", with each list joined by a backslash.
				// Boolean values are written in their default string form, True or False.
				string s = string.Format(fmt,
					string.Join(@"\", (string[])AviExtList.ToArray(typeof(string))), Environment.NewLine,
					string.Join(@"\", (string[])MpegExtList.ToArray(typeof(string))), parseWholeMpegFile, parseWholeMpegMinSize,
					string.Join(@"\", (string[])MpaExtList.ToArray(typeof(string))),
					string.Join(@"\", (string[])Ac3ExtList.ToArray(typeof(string))),
					string.Join(@"\", (string[])DtsExtList.ToArray(typeof(string))),
					DisplayIfoMenuInfo, DisplayAllDVDSegments, DisplayDVDSegmentMinSize);
				return s;
			}
			set {
				// A blank or whitespace-only string restores every default instead of leaving the
				// current values.
				if (value.Trim().Length == 0) {
					ResetDefaults();
					return;
				}
				// The string is split on each newline character separately. With "\r\n" this
				// yields empty entries between lines, and the length check below skips them
				// because they contain no "=".
				string[] lines = value.Split(Environment.NewLine.ToCharArray());
				foreach (string line in lines) {
					// The whole line is lowercased, so stored extensions end up lowercase. Only
					// the text between the first and second "=" is kept: "a=b=c" gives the value
					// "b".
					string[] e_v = line.Trim().ToLower().Split("=".ToCharArray());
					// Lines without "=" and unknown keys are ignored. Keys that are absent from
					// the string keep their current values rather than being reset.
					if (e_v.Length > 1) {
						// Each numeric and boolean parse passes its matching default constant to
						// the MiscFunc helper as the fallback argument.
						if (string.Compare(e_v[0], "AviExtensions", true) == 0) { AviExtList = new ArrayList(e_v[1].Split("\\".ToCharArray())); }
						else if (string.Compare(e_v[0], "MpegExtensions", true) == 0) { MpegExtList = new ArrayList(e_v[1].Split("\\".ToCharArray())); }
						else if (string.Compare(e_v[0], "parseWholeMpegFile", true) == 0) { parseWholeMpegFile = MiscFunc.Str2BoolDef(e_v[1], defParseWholeMpegFile); }
						else if (string.Compare(e_v[0], "parseWholeMpegMinSize", true) == 0) { parseWholeMpegMinSize = MiscFunc.Str2LongDef(e_v[1], defParseWholeMpegMinSize); }
						else if (string.Compare(e_v[0], "MpaExtensions", true) == 0) { MpaExtList = new ArrayList(e_v[1].Split("\\".ToCharArray())); }
						else if (string.Compare(e_v[0], "Ac3Extensions", true) == 0) { Ac3ExtList = new ArrayList(e_v[1].Split("\\".ToCharArray())); }
						else if (string.Compare(e_v[0], "DtsExtensions", true) == 0) { DtsExtList = new ArrayList(e_v[1].Split("\\".ToCharArray())); }
						else if (string.Compare(e_v[0], "DisplayIfoMenuInfo", true) == 0) { DisplayIfoMenuInfo = MiscFunc.Str2BoolDef(e_v[1], defDisplayIfoMenuInfo); }
						else if (string.Compare(e_v[0], "DisplayAllDVDSegments", true) == 0) { DisplayAllDVDSegments = MiscFunc.Str2BoolDef(e_v[1], defDisplayAllDVDSegments); }
						else if (string.Compare(e_v[0], "DisplayDVDSegmentMinSize", true) == 0) { DisplayDVDSegmentMinSize = MiscFunc.Str2IntDef(e_v[1], defDisplayDVDSegmentMinSize); }
					}
				}
			}
		}
                


		/// <summary>
		/// The lists are cleared and refilled in place, so code that already holds a reference to a
		/// list object sees the restored contents.
		/// </summary>
		public void ResetDefaults() {
			AviExtList.Clear();
			foreach (string e in defAviExt)
				AviExtList.Add(e);
			MpegExtList.Clear();
			foreach (string e in defMpegExt)
				MpegExtList.Add(e);
			MpaExtList.Clear();
			foreach (string e in defMpaExt)
				MpaExtList.Add(e);
			Ac3ExtList.Clear();
			foreach (string e in defAc3Ext)
				Ac3ExtList.Add(e);
			DtsExtList.Clear();
			foreach (string e in defDtsExt)
				DtsExtList.Add(e);
			parseWholeMpegFile = defParseWholeMpegFile;
			parseWholeMpegMinSize = defParseWholeMpegMinSize;
			DisplayIfoMenuInfo = defDisplayIfoMenuInfo;
			DisplayAllDVDSegments = defDisplayAllDVDSegments;
			DisplayDVDSegmentMinSize = defDisplayDVDSegmentMinSize;
		}
	} // class FilterConfig
} // namespace DiskCatalogue.Filters.VideoInfo
