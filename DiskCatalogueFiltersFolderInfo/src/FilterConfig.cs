/*
 * Holds the filter's settings in one lazily created shared instance: the description file names to
 * look for, an optional byte cap and a display font, plus a log kept beside the application. The
 * settings round-trip through multi-line Key=Value text, in which the font is stored as the Base64
 * of its native LOGFONT bytes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.FolderInfo
{
	/// <summary>
	/// Configuration for this file including log
	/// </summary>
	public class FilterConfig
	{
		/// <summary>
		/// This is the cap that ResetDefaults sets. FolderInfo passes it to FileReader only while
		/// EnableLimit is true, and passes 0 (no limit) otherwise.
		/// </summary>
		public const int DefMaxBytes = 4000;
		private static readonly string[] defNames = new string[]
		{
				"file_id.diz",
				"dirinfo",
				"descript.ion",
				"files.bbs",
				"index.txt",
				"index",
				".index",
				"00_index.txt",
				"00index.txt",
				"0index.txt"
		};

		#region Singleton
		private static FilterConfig sFilterConfig = null;
		private FilterConfig()
		{
			ResetDefaults();
		}

		public static FilterConfig Cfg
		{
			get
			{
				if ( sFilterConfig == null)
				{
					sFilterConfig = new FilterConfig();
				}
				return sFilterConfig;
			}
		}

		public static Logger Log
		{
			get
			{
				return Cfg.log;
			}
		}

		#endregion

		/// <summary>
		/// Managed mirror of the native LOGFONT layout, filled by Font.ToLogFont and read back by
		/// Font.FromLogFont. Marshalling is sequential, so the field order must not change.
		/// </summary>
		[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private class LOGFONT
		{
			public int lfHeight = 0;
			public int lfWidth = 0;
			public int lfEscapement = 0;
			public int lfOrientation = 0;
			public int lfWeight = 0;
			public byte lfItalic = 0;
			public byte lfUnderline = 0;
			public byte lfStrikeOut = 0;
			public byte lfCharSet = 0;
			public byte lfOutPrecision = 0;
			public byte lfClipPrecision = 0;
			public byte lfQuality = 0;
			public byte lfPitchAndFamily = 0;
			[MarshalAs( UnmanagedType.ByValTStr, SizeConst = 32)]
			public string lfFaceName = string.Empty;
		}

		/// <summary>
		/// Raw byte view of the same unmanaged memory, so that a marshalled LOGFONT can be copied
		/// out as plain bytes for Base64 and copied back in.
		/// </summary>
		[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private class LOGFONTArray
		{
			[MarshalAs( UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 92)]
			internal byte[] buffer = new byte[92];
		}

		#region Filter configuration

		private ArrayList namesList = new ArrayList();

		public ArrayList NamesList
		{
			get
			{
				return namesList;
			}
			set
			{
				namesList = value;
			}
		}

		private bool enableLimit = false;

		public int MaxBytes
		{
			get
			{
				return maxBytes;
			}
			set
			{
				// Negative values are stored as 0.
				maxBytes = ( value > 0) ? value : 0;
			}
		}

		public bool EnableLimit
		{
			get
			{
				return enableLimit;
			}
			set
			{
				enableLimit = value;
			}
		}

		private int maxBytes = 0;


		private Font font = Control.DefaultFont;

		public event EventHandler FontChanged;
		public Font Font
		{
			get
			{
				return font;
			}
			set
			{
				if ( value != null)
				{
					font = value;
					// Handlers run only when a non-null font is set. Any exception they throw is
					// swallowed, and the new font stays assigned.
					if ( FontChanged != null)
					{
						try
						{
							FontChanged( this, EventArgs.Empty);
						}
						catch ( Exception)
						{
						}
					}
				}
			}
		}

		internal string ConfigString
		{
			get
			{
				string font = string.Empty;
				try
				{
					LOGFONT logFont = new LOGFONT();
					LOGFONTArray logFontArray = new LOGFONTArray();
					this.Font.ToLogFont( logFont);
					IntPtr sourceBuf = Marshal.AllocHGlobal( Marshal.SizeOf( typeof( LOGFONT)));
					try
					{
						Marshal.StructureToPtr( logFont, sourceBuf, true);
						Marshal.PtrToStructure( sourceBuf, logFontArray);
						// Base64 '=' padding becomes char 1 because the setter splits each line on
						// '='. If marshalling throws, Font is written empty, and reading it back
						// leaves the current font unchanged.
						font = System.Convert.ToBase64String( logFontArray.buffer).Replace( '=', (char)1);
					}
					finally
					{
						Marshal.FreeHGlobal( sourceBuf);
					}
				}
				catch ( Exception )
				{
				}
				// Names are joined with a backslash. For example, names a and b with the limit off
				// give the lines Names=a\b, MaxBytes=4000, EnableLimit=False, and then the Font
				// line.
				return string.Format( "Names={0}{1}MaxBytes={2}{1}EnableLimit={3}{1}Font={4}", 
					string.Join( "\\", (string[])this.NamesList.ToArray( typeof( string))),
					System.Environment.NewLine,
					this.MaxBytes,
					this.EnableLimit,
					font
					);
			}
			set
			{
				// Blank or whitespace-only text restores the defaults instead of being parsed.
				if ( value.Trim().Length == 0)
				{
					ResetDefaults();
					return;
				}

				// Splitting on each newline character leaves empty pieces between \r and \n; these
				// have no '=' and are skipped. Keys match without regard to case, unknown keys are
				// ignored, and absent keys keep their current values.
				string[] parameters = value.Split( Environment.NewLine.ToCharArray());
				foreach ( string paramLine in parameters)
				{
					string[] fields = paramLine.Trim().Split( "=".ToCharArray());
					if ( fields.Length > 1)
					{
						if ( string.Compare( fields[0], "Names", true) == 0)
						{
							NamesList = new ArrayList( fields[1].Split( "\\".ToCharArray()));
						}
						else if ( string.Compare( fields[0], "MaxBytes", true) == 0)
						{
							MaxBytes = MiscFunc.Str2IntDef( fields[1], 0);
						}
						else if ( string.Compare( fields[0], "EnableLimit", true) == 0)
						{
							EnableLimit = MiscFunc.Str2BoolDef( fields[1], false);
						}
						else if ( string.Compare( fields[0], "Font", true) == 0)
						{	
							string strFont = fields[1];
							if ( strFont.Trim().Length > 0)
							{ 
								/*
								 * Font is stored as the Base64 form of the LOGFONT structure,
								 * with '=' replaced by char 1.
								 * Restore the change
								 */
								try
								{
									LOGFONTArray logFontArray = new LOGFONTArray();
									byte[] arr = Convert.FromBase64String( strFont.Replace( (char)1, '='));
									// Only as many bytes as the buffer holds are copied, and a
									// shorter input leaves the rest of the buffer zero.
									Array.Copy( arr, 0, logFontArray.buffer, 0, Math.Min( arr.Length, logFontArray.buffer.Length));

									IntPtr sourceBuf = Marshal.AllocHGlobal( Marshal.SizeOf( typeof( LOGFONTArray)));
									try
									{
										LOGFONT logFont = new LOGFONT();
										Marshal.StructureToPtr( logFontArray, sourceBuf, true);
										Marshal.PtrToStructure( sourceBuf, logFont);
										// A blank face name leaves the current font unchanged.
										if ( logFont.lfFaceName.Trim().Length > 0)
										{
											this.Font = Font.FromLogFont( logFont);
										}
									}
									finally
									{
										Marshal.FreeHGlobal( sourceBuf);
									}
								}
								catch ( Exception)
								{
								}
							}
						}
					}
				}
			}
		}

		public void ResetDefaults()
		{
			MaxBytes = DefMaxBytes;
			EnableLimit = false;
			Font = Control.DefaultFont;
			// The current list is cleared in place, so a list assigned through NamesList is
			// emptied and refilled as well.
			this.NamesList.Clear();
			foreach ( string str in defNames)
			{
				this.NamesList.Add( str);
			}
		}

		#endregion

		private Logger log = new Logger( AppDomain.CurrentDomain.BaseDirectory + @"FolderInfo.log", "FolderInfo");
	}
}
