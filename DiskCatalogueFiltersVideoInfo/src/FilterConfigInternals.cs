/*
 * Parses two binary tables from a stream and saves and restores them in a separate versioned dump
 * format. Each table header holds a count, two reserved bytes and an end offset counted from the
 * table's start. MenuProgramChainTable reads its fixed-size entries one after another, while
 * TimeMapTable first collects relative offsets and then seeks to each entry. ReadFromStream calls
 * Clear before parsing and again on failure, and each Dump and ReadFromDump wraps its work in
 * matching FilterConfig enter and leave calls. Loc serves localized strings and one shared, lazily
 * built HelpProvider.
 */
using System;
using System.IO;
using System.Collections;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using DiskCatalogue.Filters.VideoInfo;
using DiskCatalogue.Common;
using DiskCatalogue.Controls;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Holds the language units read from a stream; the position recorded at the start of the read
	/// anchors the relative end address.
	/// </summary>
	public class MenuProgramChainTable
	{
		/// <summary>
		/// Version byte written first in every dump; ReadFromDump skips it without comparing it.
		/// </summary>
		internal const byte ClassVersion = 0x01;

		/// <summary>
		/// Stream position of the table header; EndAddress adds langUnitsEndAddress to it.
		/// </summary>
		private long startPos=0;
		private ushort numberOfLanguageUnits=0;
		private ArrayList langUnits = new ArrayList();
		private uint langUnitsEndAddress=0;

		public MenuProgramChainTable()
		{
		}

		private void Clear()
		{
			startPos = 0;
			numberOfLanguageUnits = 0;
			langUnits.Clear();
			langUnitsEndAddress = 0;
		}

		internal bool ReadFromStream(Stream stream)
		{
			// The header needs 8 bytes: 2-byte count, 2 reserved bytes and a 4-byte end address.
			// With Length 100, position 92 passes; position 93 fails and the object is cleared.
			bool result = (stream.Position <= (stream.Length-8));
			if(result)
			{
				Clear();
				// Recorded before any byte is read, so EndAddress is measured from the header's
				// first byte.
				this.startPos = stream.Position;

				byte[] data = new byte[4];
				result = stream.Read(data,0,2)==2;
				if(result)
				{
					this.numberOfLanguageUnits = MiscFunc.MakeUShortLo(data,0);
					// Skip two RESERVED BYTESs 
					stream.Position += 2;
					// If this read fails the end address stays 0, so EndAddress equals startPos,
					// the loop below stops at once and result stays false.
					result = stream.Read(data,0,4)==4;
					if(result)
						this.langUnitsEndAddress = MiscFunc.MakeUIntLo(data,0);
					#region Read Language Units
					// Stops at the header count or at EndAddress, whichever comes first. A stop at
					// EndAddress keeps result true, so fewer entries than NumberOfLanguageUnits
					// can still be a success.
					for(int ii=0; ii<this.NumberOfLanguageUnits; ii++)
					{
						if(stream.Position>=this.EndAddress)
							break;
						LUEntry t = new LUEntry();
						// One failed entry fails the whole read, and the Clear below drops the
						// entries already added.
						result = t.ReadFromStream(stream);
						if(result)
							this.langUnits.Add(t);
						else
							break;
					}
					#endregion
				}
			}
			if(!result)
				Clear();
			return result;
		}

		/// <summary>
		/// The count from the header, which can differ from the entries actually held; the indexer
		/// and HasMenus use the held list.
		/// </summary>
		public ushort NumberOfLanguageUnits
		{
			get
			{
				return this.numberOfLanguageUnits;
			}
		}

		private long EndAddress
		{
			get
			{
				return this.startPos + langUnitsEndAddress;
			}
		}

		/// <summary>
		/// Returns null for an out-of-range index instead of throwing.
		/// </summary>
		public LUEntry this[int index]
		{
			get
			{
				if(index>=0 && index<this.langUnits.Count)
					return this.langUnits[index] as LUEntry;
				else
					return null;
			}
		}

		/// <summary>
		/// Stops at the first unit with any of the five menu flags set; an empty table gives false.
		/// </summary>
		public bool HasMenus
		{
			get
			{
				bool result = false;
				for(int ii=0; ii<this.langUnits.Count && !result; ii++)
				{
					LUEntry l = this[ii];
					result = (l.IsRootMenuPresent || l.IsSubPictureMenuPresent || l.IsAudioMenuPresent || l.IsAngleMenuPresent || l.IsChapterMenuPresent);
				}
				return result;
			}
		}

		/// <summary>
		/// Dump layout is the version byte, 8-byte startPos, 2-byte count, 4-byte end address,
		/// 4-byte number of held entries, then each entry's own dump. ReadFromDump reads the fields
		/// in this order, so both must change together.
		/// </summary>
		internal void Dump(Stream stream)
		{
			// The leave call sits in finally so it runs even when a write throws.
			FilterConfig.MpegEnterDump(this, stream);
			try
			{
				stream.WriteByte(ClassVersion);
				byte[] data = new byte[8];
				MiscFunc.ULongToBytes((ulong)this.startPos,data,0);
				stream.Write(data,0,8);
				MiscFunc.UShortToBytes(this.numberOfLanguageUnits,data,0);
				stream.Write(data,0,2);
				MiscFunc.UIntToBytes(this.langUnitsEndAddress,data,0);
				stream.Write(data,0,4);
				// The held count, not numberOfLanguageUnits, decides how many entries ReadFromDump
				// restores.
				MiscFunc.UIntToBytes((uint)this.langUnits.Count,data,0);
				stream.Write(data,0,4);
				for(int ii=0; ii<this.langUnits.Count; ii++)
					this[ii].Dump(stream);
			}
			finally
			{
				FilterConfig.MpegLeaveDump(this, stream);
			}
		}

		internal bool ReadFromDump(Stream stream)
		{
			bool result = false;
			FilterConfig.MpegEnterReadFromDump(this, stream);
			try
			{
				Clear();
				result = (stream.Length-stream.Position)>=18;
				if(result)
				{
					// Version byte is consumed but not checked.
					stream.ReadByte(); // skip ClassVersion
					byte[] data = new byte[8];
					result = stream.Read(data,0,8)==8;
					if(result)
						this.startPos = (long)MiscFunc.MakeULong(data,0);

					// read numberOfLanguageUnits: 2 bytes
					if(result)
						result = stream.Read(data,0,2)==2;
					if(result)
						this.numberOfLanguageUnits = MiscFunc.MakeUShort(data,0);

					// read langUnitsEndAddress: 4 bytes
					if(result)
						result = stream.Read(data,0,4)==4;
					if(result)
						this.langUnitsEndAddress = MiscFunc.MakeUInt(data,0);

					// read dimension of langUnits ArrayList: 4 bytes
					if(result)
						result = stream.Read(data,0,4)==4;
					if(result)
					{
						uint length = MiscFunc.MakeUInt(data,0);
						// Ends at the first entry that fails; entries read before it stay in the
						// list and result is false.
						for(uint ii=0; ii<length && result; ii++)
						{
							LUEntry l = new LUEntry();
							result = l.ReadFromDump(stream);
							if(result)
								this.langUnits.Add(l);
						}
					}
				}
			}
			finally
			{
				// Receives the outcome so the leave call is made on both success and failure.
				FilterConfig.MpegLeaveReadFromDump(this, stream, result);
			}
			return result;
		}

		/// <summary>
		/// One 8-byte record: a language code field, a menu flag byte and a 4-byte offset.
		/// </summary>
		public class LUEntry
		{
			internal const byte ClassVersion = 0x01;

			private string languageCode=string.Empty;
			private byte menuExistenceFlag = 0;
			private uint programChainOffset=0; // in Sectors

			public LUEntry()
			{
			}

			private void Clear()
			{
				this.languageCode	= string.Empty;
				this.menuExistenceFlag	= 0;
				this.programChainOffset	= 0;
			}

			internal bool ReadFromStream(Stream stream)
			{
				// Needs 8 bytes: 3 for the code, 1 for the flags and 4 for the offset.
				bool result = (stream.Position <= (stream.Length-8));
				if(result)
				{
					Clear();

					#region Read Language Code (3 bytes)
					byte[] data = new byte[4];
					// Three bytes are consumed but only the first two form the string, with
					// trailing NULs trimmed: 'e','n',0 gives "en" and 0,0,0 gives an empty string.
					result = stream.Read(data,0,3)==3;
					if(result)
						this.languageCode = string.Format("{0}{1}",(char)data[0],(char)data[1]).TrimEnd(new char[]{'\0'});
					#endregion

					#region Read menuExistenceFlag (1 byte)
					if(result)
						this.menuExistenceFlag = (byte)stream.ReadByte();
					#endregion

					#region Read programChainOffset (4 bytes)
					if(result)
					{
						result = stream.Read(data,0,4)==4;
						if(result)
							this.programChainOffset = MiscFunc.MakeUIntLo(data,0);
					}
					#endregion


				}

				if(!result)
					Clear();
				return result;
			}

			public string LanguageCode
			{
				get
				{
					return this.languageCode;
				}
			}

			/// <summary>
			/// The five menu flags use bits 7 down to 3 of menuExistenceFlag; for example, 0xC0
			/// means the root and sub-picture menus are present.
			/// </summary>
			public bool IsRootMenuPresent
			{
				get
				{
					return ((this.menuExistenceFlag & 0x80)!=0);
				}
			}

			public bool IsSubPictureMenuPresent
			{
				get
				{
					return ((this.menuExistenceFlag & 0x40)!=0);
				}
			}

			public bool IsAudioMenuPresent
			{
				get
				{
					return ((this.menuExistenceFlag & 0x20)!=0);
				}
			}

			public bool IsAngleMenuPresent
			{
				get
				{
					return ((this.menuExistenceFlag & 0x10)!=0);
				}
			}

			public bool IsChapterMenuPresent
			{
				get
				{
					return ((this.menuExistenceFlag & 0x08)!=0);
				}
			}


			public uint ProgramChainOffset
			{
				get
				{
					return this.programChainOffset;
				}
			}

			/// <summary>
			/// Layout is the version byte, 4-byte code length, ASCII code bytes, flag byte and
			/// 4-byte offset. An empty code writes a zero length and no bytes, 10 bytes in all.
			/// ASCII gives one byte per character, so the length matches the bytes written.
			/// </summary>
			internal void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					stream.WriteByte(ClassVersion);
					byte[] data = new byte[4];
					MiscFunc.UIntToBytes((uint)this.languageCode.Length,data,0);
					stream.Write(data,0,4);
					if(this.languageCode.Length>0)
					{
						byte[] b = System.Text.Encoding.ASCII.GetBytes(this.languageCode);
						stream.Write(b,0,b.Length);
					}
					stream.WriteByte(this.menuExistenceFlag);
					MiscFunc.UIntToBytes(this.programChainOffset,data,0);
					stream.Write(data,0,4);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			internal bool ReadFromDump(Stream stream)
			{
				bool result = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					Clear();
					// 10 bytes is the size of an entry with an empty language code.
					result = (stream.Length-stream.Position)>=10;
					if(result)
					{
						stream.ReadByte(); // skip ClassVersion

						byte[] data = new byte[4];

						// read languageCode: 4 bytes first -> len + string
						result = stream.Read(data,0,4)==4;
						if(result)
						{
							uint len = MiscFunc.MakeUInt(data,0);
							if(len>0)
							{
								// The stored length is checked against the bytes left before
								// allocating, so a corrupt length fails instead of asking for more
								// than the stream holds.
								result = len <= (stream.Length-stream.Position);
								if(result)
								{
									byte[] b = new byte[len];
									result = stream.Read(b,0,b.Length)==b.Length;
									if(result)
										this.languageCode = System.Text.Encoding.ASCII.GetString(b);
								}
							}
						}

						// read menuExistenceFlag: 1 byte
						if(result)
							this.menuExistenceFlag = (byte)stream.ReadByte();

						// read programChainOffset: 4 bytes
						if(result)
							result = stream.Read(data,0,4)==4;
						if(result)
							this.programChainOffset = MiscFunc.MakeUInt(data,0);


					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, result);
				}
				return result;
			}
		}
	}

	/// <summary>
	/// Unlike the language units, entries here are found through 4-byte offsets relative to
	/// startPos and read by seeking to each one.
	/// </summary>
	public class TimeMapTable
	{
		internal const byte ClassVersion = 0x01;

		private long startPos=0;
		private ushort numberOfChains=0;
		private ArrayList entries = new ArrayList();
		private uint timeMapEndAddress=0;

		public TimeMapTable()
		{
		}

		private void Clear()
		{
			startPos = 0;
			numberOfChains = 0;
			entries.Clear();
			timeMapEndAddress = 0;
		}

		internal bool ReadFromStream(Stream stream)
		{
			bool result = (stream.Position <= (stream.Length-8));
			if(result)
			{
				Clear();
				this.startPos = stream.Position;

				byte[] data = new byte[4];
				result = stream.Read(data,0,2)==2;
				if(result)
				{
					this.numberOfChains = MiscFunc.MakeUShortLo(data,0);
					// Skip two RESERVED BYTESs 
					stream.Position += 2;
					result = stream.Read(data,0,4)==4;
					if(result)
						this.timeMapEndAddress = MiscFunc.MakeUIntLo(data,0);

					#region Calculate addresses of all entries
					if(result)
					{
						ArrayList addresses = new ArrayList();
						// First pass: collects up to NumberOfEntries offsets from just after the
						// header, stopping at EndAddress or at a short read.
						for(int ii=0; ii<this.NumberOfEntries; ii++)
						{
							if(stream.Position>=this.EndAddress)
								break;
							if(result)
								result = stream.Read(data,0,4)==4;
							if(result)
							{
								uint offset = MiscFunc.MakeUIntLo(data,0);
								addresses.Add(offset);
							}
							else
								break;
						}
						#region Read all entries
						// Second pass: the EndAddress check sees where the previous entry ended,
						// so once an entry reaches EndAddress reading stops with result still
						// true.
						for(int ii=0; ii<this.NumberOfEntries && ii<addresses.Count; ii++)
						{
							if(stream.Position>=this.EndAddress)
								break;
							// Offsets are relative to the header: startPos 1000 and offset 0x10
							// seek to 1016.
							stream.Position = this.startPos + (uint)addresses[ii];
							TMEntry t = new TMEntry();
							result = t.ReadFromStream(stream);
							if(result)
								this.entries.Add(t);
							else
								break;
						}
						#endregion
					}
					#endregion
				}
			}
			if(!result)
				Clear();
			return result;
		}

		/// <summary>
		/// Returns the header count numberOfChains, not the number of entries held.
		/// </summary>
		public ushort NumberOfEntries
		{
			get
			{
				return this.numberOfChains;
			}
		}

		private long EndAddress
		{
			get
			{
				return this.startPos + timeMapEndAddress;
			}
		}

		public TMEntry this[int index]
		{
			get
			{
				if(index>=0 && index<this.entries.Count)
					return this.entries[index] as TMEntry;
				else
					return null;
			}
		}


		internal void Dump(Stream stream)
		{
			FilterConfig.MpegEnterDump(this, stream);
			try
			{
				stream.WriteByte(ClassVersion);
				byte[] data = new byte[8];
				MiscFunc.ULongToBytes((ulong)this.startPos,data,0);
				stream.Write(data,0,8);
				MiscFunc.UShortToBytes(this.numberOfChains,data,0);
				stream.Write(data,0,2);
				MiscFunc.UIntToBytes(this.timeMapEndAddress,data,0);
				stream.Write(data,0,4);
				MiscFunc.UIntToBytes((uint)this.entries.Count,data,0);
				stream.Write(data,0,4);
				for(int ii=0; ii<this.entries.Count; ii++)
					this[ii].Dump(stream);
			}
			finally
			{
				FilterConfig.MpegLeaveDump(this, stream);
			}
		}

		internal bool ReadFromDump(Stream stream)
		{
			bool result = false;
			FilterConfig.MpegEnterReadFromDump(this, stream);
			try
			{
				Clear();
				result = (stream.Length-stream.Position)>=18;
				if(result)
				{
					stream.ReadByte(); //skip ClassVersion

					byte[] data = new byte[8];
					
					// read startPos: 8 bytes
					result = stream.Read(data,0,8)==8;
					if(result)
						this.startPos = (long)MiscFunc.MakeULong(data,0);

					// read numberOfChains: 2 bytes
					if(result)
						result = stream.Read(data,0,2)==2;
					if(result)
						this.numberOfChains = MiscFunc.MakeUShort(data,0);

					// read timeMapEndAddress: 4 bytes
					if(result)
						result = stream.Read(data,0,4)==4;
					if(result)
						this.timeMapEndAddress = MiscFunc.MakeUInt(data,0);

					// read dimension of entries ArrayList: 4 bytes
					if(result)
						result = stream.Read(data,0,4)==4;
					if(result)
					{
						uint length = MiscFunc.MakeUInt(data,0);
						for(uint ii=0; ii<length && result; ii++)
						{
							TMEntry e = new TMEntry();
							result = e.ReadFromDump(stream);
							if(result)
								this.entries.Add(e);
						}
					}
				}
			}
			finally
			{
				FilterConfig.MpegLeaveReadFromDump(this, stream, result);
			}
			return result;
		}

		/// <summary>
		/// Holds a time unit byte, a reserved byte, a 2-byte count and that many 4-byte sector
		/// offsets, and also keeps the first and last offsets.
		/// </summary>
		public class TMEntry
		{
			internal const byte ClassVersion = 0x01;

			private byte timeUnit=0;
			private ushort numberOfEntries=0;
			private ArrayList sectorOffsets = new ArrayList();

			private uint firstSectorOffset=0;
			private uint lastSectorOffset=0;

			public TMEntry()
			{
			}

			private void Clear()
			{
				timeUnit = 0;
				numberOfEntries = 0;
				sectorOffsets.Clear();
			}

			internal bool ReadFromStream(Stream stream)
			{
				// Only the 4-byte header is checked here; each offset read checks its own 4 bytes.
				bool result = (stream.Position <= (stream.Length-4));
				if(result)
				{
					Clear();
					this.timeUnit = (byte)stream.ReadByte();
					// Skip one byte RESERVED for future use 
					stream.Position += 1;
					byte[] data = new byte[4];
					result = stream.Read(data,0,2)==2;
					if(result)
					{
						this.numberOfEntries = MiscFunc.MakeUShortLo(data,0);
					}

					for(int ii=0; ii<this.NumberOfEntries && result; ii++)
					{
						result = stream.Read(data,0,4)==4;
						if(result)
							this.sectorOffsets.Add(MiscFunc.MakeUIntLo(data,0));
					}


					// Dump writes only these two offsets and the list count, not the full list.
					if(this.sectorOffsets.Count>0)
					{
						this.firstSectorOffset = (uint)this.sectorOffsets[0];
						this.lastSectorOffset = (uint)this.sectorOffsets[this.sectorOffsets.Count-1];
					}
				}

				if(!result)
					Clear();
				return result;
			}

			public byte TimeUnit
			{
				get
				{
					return this.timeUnit;
				}
			}

			public ushort NumberOfEntries
			{
				get
				{
					return this.numberOfEntries;
				}
			}

			/// <summary>
			/// Returns 0 for an out-of-range index, which looks the same as a stored offset of 0.
			/// </summary>
			public uint this[int index]
			{
				get
				{
					if(index>=0 && index<this.sectorOffsets.Count)
						return (uint)this.sectorOffsets[index];
					else
						return 0;
				}
			}

			/// <summary>
			/// Layout is the version byte, time unit, 2-byte count, 4-byte list count, then the
			/// first and last offsets: 16 bytes.
			/// </summary>
			internal void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					stream.WriteByte(ClassVersion);
					byte[] data = new byte[4];
					stream.WriteByte(this.timeUnit);
					MiscFunc.UShortToBytes(this.numberOfEntries,data,0);
					stream.Write(data,0,2);
					MiscFunc.UIntToBytes((uint)this.sectorOffsets.Count,data,0);
					stream.Write(data,0,4);

					MiscFunc.UIntToBytes(this.firstSectorOffset,data,0);
					stream.Write(data,0,4);
					MiscFunc.UIntToBytes(this.lastSectorOffset,data,0);
					stream.Write(data,0,4);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			internal bool ReadFromDump(Stream stream)
			{
				bool result = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					Clear();
					result = (stream.Length-stream.Position)>=8;
					if(result)
					{
						stream.ReadByte(); // skip ClassVersion

						byte[] data = new byte[4];
						this.timeUnit = (byte)stream.ReadByte();

						// read numberOfEntries: 2 bytes
						result = stream.Read(data,0,2)==2;
						if(result)
							this.numberOfEntries = MiscFunc.MakeUShort(data,0);

						// read dimension of sectorOffsets: 4 bytes
						if(result)
							result = stream.Read(data,0,4)==4;
						if(result)
						{
							// These four bytes are read only to move the stream on; sectorOffsets
							// stays empty after ReadFromDump.
							MiscFunc.MakeUInt(data,0);
						}

						// read firstSectorOffset: 4 bytes
						if(result)
							result = stream.Read(data,0,4)==4;
						if(result)
							this.firstSectorOffset = MiscFunc.MakeUInt(data,0);

						// read lastSectorOffset: 4 bytes
						if(result)
							result = stream.Read(data,0,4)==4;
						if(result)
							this.lastSectorOffset = MiscFunc.MakeUInt(data,0);


					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, result);
				}
				return result;
			}
		}
	}


	/// <summary>
	/// Static helper only; the private constructor stops instances.
	/// </summary>
	public class Loc
	{
		private Loc()
		{
		}

		/// <summary>
		/// Looks up the resource set named after this namespace plus ".strings" in this assembly;
		/// ResourceManager.GetString returns null for an unknown name.
		/// </summary>
		private static ResourceManager res = new ResourceManager(typeof(Loc).Namespace+".strings", typeof(Loc).Assembly);
		private static HelpProvider helpProvider=null;

		public static string GetString(string name)
		{
			return res.GetString( name );
		}

		public static HelpProvider HelpProvider
		{
			get
			{
				// Created on first access and reused for every later call.
				if(helpProvider==null)
				{
					helpProvider = new HelpProvider();
					// The help file name is the assembly file name with a .chm extension, for
					// example "Filter.dll" becomes "Filter.chm", then passed through
					// GetLocalizedFileName.
					string fn = System.IO.Path.GetFileName(System.IO.Path.ChangeExtension(typeof(Loc).Assembly.Location,".chm"));
					helpProvider.HelpNamespace = MiscFunc.GetLocalizedFileName(fn);
				}
				return helpProvider;
			}
		}

		/// <summary>
		/// Registers the navigator and keyword that ShowHelp reads back for this control.
		/// </summary>
		public static void EnableHelpFor(Control ctrl,HelpNavigator navigator,string keyword)
		{
			HelpProvider.SetShowHelp(ctrl,true);
			HelpProvider.SetHelpNavigator(ctrl,navigator);
			HelpProvider.SetHelpKeyword(ctrl,keyword);
		}

		/// <summary>
		/// Any exception from opening help is shown over the active form, and false is returned
		/// instead of the exception being thrown.
		/// </summary>
		public static bool ShowHelp(Control ctrl)
		{
			try
			{
				Help.ShowHelp(ctrl,HelpProvider.HelpNamespace,HelpProvider.GetHelpNavigator(ctrl),HelpProvider.GetHelpKeyword(ctrl));
				return true;
			}
			catch(Exception ex)
			{
				MiscFunc.ShowError(Form.ActiveForm,ex.Message,false);
				return false;
			}
		}
	}
}
