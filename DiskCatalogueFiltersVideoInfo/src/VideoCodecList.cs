/*
 * Maps four-character video codec codes to readable codec names so a caller can label a video
 * stream by its code. The constructor fills a Hashtable with FourCC keys and string names, and the
 * typed indexer reads it back. A lookup tries the exact code first, then the code in upper case,
 * and gives "Unknown" when neither is present. Because matching goes through Hashtable, it depends
 * on FourCC's Equals and GetHashCode. Entries whose codes differ only in letter case, such as DMB1
 * and dmb1, stay apart only while those methods compare case-sensitively.
 */
#region using

using System.Collections;

#endregion

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Subclasses Hashtable, so the inherited object-keyed indexer, Add and Remove stay public.
	/// Callers holding a FourCC reach the string indexer below; callers passing a plain object
	/// reach the base indexer, which returns the raw value or null and does no fallback to upper
	/// case.
	/// </summary>
	public class VideoCodecList : Hashtable
	{
		/// <summary>
		/// Each instance builds its own full table here. Hashtable.Add throws ArgumentException
		/// when a key equal to an existing one is added, so a new code must be distinct under
		/// FourCC equality from every entry below or construction fails.
		/// </summary>
		public VideoCodecList()
		{
			// The parameterless FourCC is the key for the "Uncompressed" entry, so no other entry
			// may produce a FourCC equal to it.
			this.Add(new FourCC(), "Uncompressed");
			this.Add(new FourCC("3IV1"), "3ivx Delta 1/2/3");
			this.Add(new FourCC("3IV2"), "3ivx Delta 4");
			this.Add(new FourCC("AASC"), "Autodesk Animator");
			this.Add(new FourCC("ADV1"), "WaveCodec");
			this.Add(new FourCC("ADVJ"), "Avid M-JPEG");
			this.Add(new FourCC("AEMI"), "Array VideoONE MPEG1-I Capture");
			this.Add(new FourCC("AFLC"), "Autodesk Animator");
			this.Add(new FourCC("AFLI"), "Autodesk Animator");
			this.Add(new FourCC("AMPG"), "Array VideoONE MPEG");
			this.Add(new FourCC("ANIM"), "RDX");
			this.Add(new FourCC("AP41"), "AngelPotion Definitive");
			this.Add(new FourCC("ASV1"), "Asus Video");
			this.Add(new FourCC("ASV2"), "Asus Video (2)");
			this.Add(new FourCC("ASVX"), "Asus Video 2.0");
			this.Add(new FourCC("AUR2"), "Aura 2 Codec - YUV 422");
			this.Add(new FourCC("AURA"), "Aura 1 Codec - YUV 411");
			// Mixed-case key: the fallback to upper case produces "AVRN", which is not in the
			// table, so only an exact "AVRn" finds this entry. The same holds for DXTn, Ljpg and
			// ZyGo.
			this.Add(new FourCC("AVRn"), "Avid M-JPEG");
			this.Add(new FourCC("BINK"), "Bink Video");
			this.Add(new FourCC("BT20"), "Prosumer Video");
			this.Add(new FourCC("BTCV"), "Composite Video Codec");
			this.Add(new FourCC("BW10"), "Broadway I-Frame MPEG");
			this.Add(new FourCC("CC12"), "YUV12 Codec");
			this.Add(new FourCC("CDVC"), "Canopus DV Codec");
			this.Add(new FourCC("CFCC"), "DPS Perception");
			this.Add(new FourCC("CGDI"), "Camcorder Video");
			this.Add(new FourCC("CHAM"), "Caviara Champagne");
			this.Add(new FourCC("CJPG"), "WebCam JPEG");
			this.Add(new FourCC("CMYK"), "Uncompressed CMYK");
			this.Add(new FourCC("CPLA"), "YUV 4:2:0");
			this.Add(new FourCC("CRAM"), "Microsoft Video 1");
			// The name contains a non-breaking space (U+00A0), so it will not equal "CamStudio
			// Codec" written with an ordinary space.
			this.Add(new FourCC("CSCD"), "CamStudio\u00A0Codec");
			this.Add(new FourCC("CVID"), "Cinepak");
			this.Add(new FourCC("CWLT"), "Color WLT DIB");
			this.Add(new FourCC("CYUV"), "Creative YUV");
			this.Add(new FourCC("D261"), "H.261");
			this.Add(new FourCC("D263"), "H.263");
			this.Add(new FourCC("DCL1"), "Data Connection Conferencing Codec");
			// Codes shorter than four characters are padded with trailing spaces to four, as in
			// "DIB ", "RLE " and "Y8  ". A lookup must carry the same padding to match.
			this.Add(new FourCC("DIB "), "Uncompressed (DIB)");
			this.Add(new FourCC("DIV3"), "DivX 3.11 Low Motion");
			this.Add(new FourCC("DIV4"), "DivX 3.11 Fast Motion");
			this.Add(new FourCC("DIV5"), "DivX 3.11 VKI Low Motion");
			this.Add(new FourCC("DIV6"), "DivX 3.11 VKI Fast Motion");
			this.Add(new FourCC("DIVX"), "DivX 4.x");
			this.Add(new FourCC("DMB1"), "Matrox Rainbow Runner");
			// The lower-case form is its own key with its own name. Because the indexer tries the
			// exact code before upper-casing, "dmb1" returns this name and not the DMB1 one.
			this.Add(new FourCC("dmb1"), "Rainbow Runner hardware compression");
			this.Add(new FourCC("DSVD"), "DV Codec");
			this.Add(new FourCC("DUCK"), "TrueMotion S");
			this.Add(new FourCC("dv25"), "DVCPRO");
			this.Add(new FourCC("dv50"), "DVCPRO50");
			this.Add(new FourCC("DVE2"), "DVE-2 Videoconferencing Codec");
			this.Add(new FourCC("DVSD"), "miroVideo DV300");
			this.Add(new FourCC("DVX1"), "DVX1000SP Video Decoder");
			this.Add(new FourCC("DVX2"), "DVX2000S Video Decoder");
			this.Add(new FourCC("DVX3"), "DVX3000S Video Decoder");
			this.Add(new FourCC("DX50"), "DivX 5.x");
			this.Add(new FourCC("DXTC"), "DirectX Texture Compression");
			this.Add(new FourCC("DXTn"), "DirectX Compressed Texture");
			this.Add(new FourCC("EKQ0"), "Elsa Quick Codec");
			this.Add(new FourCC("EM2V"), "Etymonix MPEG-2 Video");
			this.Add(new FourCC("ESCP"), "Escape");
			this.Add(new FourCC("ETV1"), "eTreppid Video Codec");
			this.Add(new FourCC("ETV2"), "eTreppid Video Codec");
			this.Add(new FourCC("ETVC"), "eTreppid Video Codec");
			this.Add(new FourCC("FLJP"), "Field Encoded Motion JPEG");
			this.Add(new FourCC("FRWA"), "Forward Motion JPEG with alpha channel");
			this.Add(new FourCC("FRWD"), "Forward Motion JPEG");
			this.Add(new FourCC("FVF1"), "Fractal Video Frame");
			this.Add(new FourCC("GLZW"), "Motion LZW");
			this.Add(new FourCC("GPEG"), "Motion JPEG");
			this.Add(new FourCC("GWLT"), "Greyscale WLT DIB");
			// Names may repeat across keys; only keys must be unique. H260 through H269 all give
			// the same text.
			this.Add(new FourCC("H260"), "ITU H.26n");
			this.Add(new FourCC("H261"), "ITU H.26n");
			this.Add(new FourCC("H262"), "ITU H.26n");
			this.Add(new FourCC("H263"), "ITU H.26n");
			this.Add(new FourCC("H264"), "ITU H.26n");
			this.Add(new FourCC("H265"), "ITU H.26n");
			this.Add(new FourCC("H266"), "ITU H.26n");
			this.Add(new FourCC("H267"), "ITU H.26n");
			this.Add(new FourCC("H268"), "ITU H.26n");
			this.Add(new FourCC("H269"), "ITU H.26n");
			this.Add(new FourCC("HFYU"), "Huffman Lossless Codec");
			this.Add(new FourCC("HMCR"), "Rendition Motion Compensation Format");
			this.Add(new FourCC("HMRR"), "Rendition Motion Compensation Format");
			this.Add(new FourCC("I263"), "Intel H.263");
			// Exact match wins, so "i263" gives "ITU H.263". A code such as "i263" written another
			// way, for example "I263", goes to the entry above and gives "Intel H.263".
			this.Add(new FourCC("i263"), "ITU H.263");
			this.Add(new FourCC("I420"), "Intel H.263");
			this.Add(new FourCC("IAN "), "Indeo 4 Codec");
			this.Add(new FourCC("ICLB"), "CellB Videoconferencing Codec");
			this.Add(new FourCC("IGOR"), "Power DVD");
			this.Add(new FourCC("IJPG"), "Intergraph JPEG");
			this.Add(new FourCC("ILVC"), "Layered Video");
			this.Add(new FourCC("ILVR"), "ITU H.263+ Codec");
			this.Add(new FourCC("IPDV"), "Giga AVI DV Codec");
			this.Add(new FourCC("IR21"), "Indeo 2.1");
			this.Add(new FourCC("IRAW"), "Intel Uncompressed UYUV");
			this.Add(new FourCC("IV30"), "Indeo 3");
			this.Add(new FourCC("IV31"), "Intel");
			this.Add(new FourCC("IV32"), "Intel");
			this.Add(new FourCC("IV33"), "Indeo 3");
			this.Add(new FourCC("IV34"), "Indeo 3");
			this.Add(new FourCC("IV35"), "Indeo 3");
			this.Add(new FourCC("IV36"), "Indeo 3");
			this.Add(new FourCC("IV37"), "Indeo 3");
			this.Add(new FourCC("IV38"), "Indeo 3");
			this.Add(new FourCC("IV39"), "Indeo 3");
			this.Add(new FourCC("IV40"), "Indeo Interactive");
			this.Add(new FourCC("IV41"), "Indeo Interactive 4.1");
			this.Add(new FourCC("IV42"), "Indeo Interactive 4.2");
			this.Add(new FourCC("IV43"), "Indeo Interactive 4.3");
			this.Add(new FourCC("IV44"), "Indeo Interactive 4.4");
			this.Add(new FourCC("IV45"), "Indeo Interactive 4.5");
			this.Add(new FourCC("IV46"), "Indeo Interactive 4.6");
			this.Add(new FourCC("IV47"), "Indeo Interactive 4.7");
			this.Add(new FourCC("IV48"), "Indeo Interactive 4.8");
			this.Add(new FourCC("IV49"), "Indeo Interactive 4.9");
			this.Add(new FourCC("IV50"), "Indeo Interactive 5.x");
			this.Add(new FourCC("JPEG"), "JPEG Still Image");
			this.Add(new FourCC("JPGL"), "JPEG Light (Lossless JPEG)");
			this.Add(new FourCC("KMVC"), "Karl Morton's Video Codec");
			this.Add(new FourCC("L261"), "Lead H.26");
			this.Add(new FourCC("L263"), "Lead H.263");
			this.Add(new FourCC("LCMW"), "Motion CMW Codec");
			this.Add(new FourCC("LEAD"), "LEAD Video Codec");
			this.Add(new FourCC("LGRY"), "Grayscale Image");
			this.Add(new FourCC("LJ2K"), "Lead JPEG 2000");
			this.Add(new FourCC("Ljpg"), "LEAD MJPEG Codec");
			this.Add(new FourCC("LZO1"), "Lempel-Ziv-Oberhumer Codec");
			this.Add(new FourCC("M261"), "H.261");
			this.Add(new FourCC("M263"), "H.263");
			this.Add(new FourCC("M4CC"), "MPEG-4");
			// Both cases are listed with the same name, so this entry only makes the exact match
			// succeed without relying on the fallback to upper case.
			this.Add(new FourCC("m4cc"), "MPEG-4");
			this.Add(new FourCC("M4S2"), "MPEG-4");
			this.Add(new FourCC("MC12"), "Motion Compensation Format");
			this.Add(new FourCC("MCAM"), "Motion Compensation Format");
			this.Add(new FourCC("MJ2C"), "Motion JPEG 2000");
			// "mJPG" matches exactly and returns the Huffman-table name. A lookup of "mjpg"
			// misses, is upper-cased to "MJPG" and returns "Motion JPEG".
			this.Add(new FourCC("mJPG"), "Motion JPEG including Huffman Tables");
			this.Add(new FourCC("MJPG"), "Motion JPEG");
			this.Add(new FourCC("MMES"), "MPEG-2 ES");
			this.Add(new FourCC("MP41"), "MPEG-4 Version 1");
			this.Add(new FourCC("MP42"), "MPEG-4 Version 2");
			this.Add(new FourCC("MP43"), "MPEG-4 Version 3");
			this.Add(new FourCC("MP4S"), "MPEG-4");
			this.Add(new FourCC("MPEG"), "MPEG");
			this.Add(new FourCC("MPG4"), "MPEG-4 High Speed Compressor");
			this.Add(new FourCC("MPGI"), "Sigma Designs Editable MPEG");
			this.Add(new FourCC("MRCA"), "Mrcodec");
			this.Add(new FourCC("MRLE"), "Microsoft RLE");
			this.Add(new FourCC("MSVC"), "Microsoft Video 1");
			this.Add(new FourCC("MSZH"), "AVImszh");
			this.Add(new FourCC("MVI1"), "Motion Pixels MVI1");
			this.Add(new FourCC("MVI2"), "Motion Pixels MVI2");
			this.Add(new FourCC("MWV1"), "Aware Motion Wavelets");
			this.Add(new FourCC("NHVU"), "NVidia Texture Format");
			this.Add(new FourCC("NTN1"), "Video Compression 1");
			this.Add(new FourCC("NTN2"), "Video Compression 2");
			this.Add(new FourCC("NVDS"), "NVidia Texture Format");
			this.Add(new FourCC("NVHS"), "NVidia Texture Format");
			this.Add(new FourCC("PDVC"), "DVC codec");
			this.Add(new FourCC("PGVV"), "Radius Video Vision");
			this.Add(new FourCC("PHMO"), "Photomotion");
			this.Add(new FourCC("PIMJ"), "Lossless JPEG");
			this.Add(new FourCC("PIXL"), "Video XL");
			this.Add(new FourCC("PVEZ"), "PowerEZ");
			this.Add(new FourCC("PVMM"), "PacketVideo Corporation MPEG-4");
			this.Add(new FourCC("PVW2"), "Pegasus Wavelet Compression");
			this.Add(new FourCC("QPEG"), "Q-Team Dr.Knabe 's QPEG");
			this.Add(new FourCC("qpeq"), "QPEG 1.1");
			// Worked case: "raw " matches here and returns "Raw RGB"; "Raw " misses, becomes "RAW
			// " and returns "Uncompressed (RAW)"; "RAW " matches the next entry directly.
			this.Add(new FourCC("raw "), "Raw RGB");
			this.Add(new FourCC("RAW "), "Uncompressed (RAW)");
			this.Add(new FourCC("RGB "), "Uncompressed (RGB)");
			this.Add(new FourCC("RGBT"), "32 bit support");
			this.Add(new FourCC("RLE "), "Microsoft Run Length Encoding");
			this.Add(new FourCC("RLE4"), "4bpp Run Length Encoder");
			this.Add(new FourCC("RLE8"), "8bpp Run Length Encoder");
			this.Add(new FourCC("RMP4"), "MPEG-4 AS Profile Codec");
			this.Add(new FourCC("RT21"), "Intel Real Time Video 2.1");
			this.Add(new FourCC("rv20"), "RealVideo G2");
			this.Add(new FourCC("rv30"), "RealVideo 8");
			this.Add(new FourCC("RVX "), "RDX");
			this.Add(new FourCC("s422"), "VideoCap C210 YUV Codec");
			this.Add(new FourCC("SAN3"), "DivX 3");
			this.Add(new FourCC("SDCC"), "Digital Camera Codec");
			this.Add(new FourCC("SEDG"), "Samsung MPEG-4");
			this.Add(new FourCC("SFMC"), "Surface Fitting Method (CrystalNet)");
			this.Add(new FourCC("SMSC"), "Proprietary codec");
			this.Add(new FourCC("SMSD"), "Proprietary codec");
			this.Add(new FourCC("smsv"), "Wavelet Video");
			this.Add(new FourCC("SPIG"), "Radius Spigot");
			this.Add(new FourCC("SQZ2"), "VXTreme Video Codec V2");
			this.Add(new FourCC("STVA"), "ST CMOS Imager Data (Bayer)");
			this.Add(new FourCC("STVB"), "ST CMOS Imager Data (Nudged Bayer)");
			this.Add(new FourCC("STVC"), "ST CMOS Imager Data (Bunched)");
			this.Add(new FourCC("STVX"), "ST CMOS Imager Data (Extended CODEC Data Format)");
			this.Add(new FourCC("STVY"), "ST CMOS Imager Data (Extended CODEC Data Format with Correction Data)");
			this.Add(new FourCC("SV10"), "Video R1");
			this.Add(new FourCC("SVQ1"), "Sorenson Video");
			this.Add(new FourCC("TLMS"), "Motion Intraframe Codec");
			this.Add(new FourCC("TLST"), "Motion Intraframe Codec");
			this.Add(new FourCC("TM20"), "TrueMotion 2.0");
			this.Add(new FourCC("TM2X"), "TrueMotion 2X");
			this.Add(new FourCC("TMIC"), "Motion Intraframe Codec");
			this.Add(new FourCC("TMOT"), "Duck TrueMotion S");
			this.Add(new FourCC("TR20"), "TrueMotion RT 2.0");
			this.Add(new FourCC("TSCC"), "TechSmith Screen Capture");
			this.Add(new FourCC("TV10"), "Tecomac Low-Bit Rate");
			this.Add(new FourCC("TY2C"), "Trident Decompression Driver");
			this.Add(new FourCC("UCOD"), "ClearVideo (RealVideo)");
			this.Add(new FourCC("ULTI"), "Ultimotion (IBM)");
			this.Add(new FourCC("V261"), "Lucent VX2000S");
			this.Add(new FourCC("V655"), "YUV 4:2:2");
			this.Add(new FourCC("VCR1"), "ATI 1");
			this.Add(new FourCC("VCR2"), "ATI 2");
			this.Add(new FourCC("VCR3"), "ATI");
			this.Add(new FourCC("VCR4"), "ATI");
			this.Add(new FourCC("VCR5"), "ATI");
			this.Add(new FourCC("VCR6"), "ATI");
			this.Add(new FourCC("VCR7"), "ATI");
			this.Add(new FourCC("VCR8"), "ATI");
			this.Add(new FourCC("VCR9"), "ATI");
			this.Add(new FourCC("VDCT"), "VideoMaker Pro DIB");
			this.Add(new FourCC("VDOM"), "VDOWave");
			this.Add(new FourCC("VDOW"), "VDOLive");
			this.Add(new FourCC("VDTZ"), "VideoTizer YUV Codec");
			this.Add(new FourCC("VGPX"), "VideoGramPix");
			this.Add(new FourCC("VIFP"), "VFAPI Codec");
			this.Add(new FourCC("VIVO"), "Vivo H.263");
			this.Add(new FourCC("VIXL"), "miro Video XL");
			this.Add(new FourCC("VP30"), "VP3");
			this.Add(new FourCC("VP31"), "VP3");
			this.Add(new FourCC("VQC1"), "VideoQuest Codec 1");
			this.Add(new FourCC("VQC2"), "VideoQuest Codec 2");
			this.Add(new FourCC("vssv"), "VSS Video");
			this.Add(new FourCC("VX1K"), "VX1000S Video Codec");
			this.Add(new FourCC("VX2K"), "VX2000S Video Codec");
			this.Add(new FourCC("VXSP"), "VX1000SP Video Codec");
			this.Add(new FourCC("VYU9"), "ATI YUV");
			this.Add(new FourCC("VYUY"), "ATI YUV");
			this.Add(new FourCC("WBVC"), "W9960");
			this.Add(new FourCC("WHAM"), "Microsoft Video 1");
			this.Add(new FourCC("WINX"), "Winnov Software Compression");
			this.Add(new FourCC("WJPG"), "Winbond JPEG");
			this.Add(new FourCC("WMV1"), "Windows Media Video 7");
			this.Add(new FourCC("WMV2"), "Windows Media Video 8");
			this.Add(new FourCC("WMV3"), "Windows Media Video 9");
			this.Add(new FourCC("WNV1"), "Winnov Hardware Compression");
			this.Add(new FourCC("X263"), "Xirlink H.263");
			this.Add(new FourCC("X264"), "XiWave H.264");
			this.Add(new FourCC("XLV0"), "XL Video Decoder");
			this.Add(new FourCC("XMPG"), "Xing Editable MPEG");
			this.Add(new FourCC("XVID"), "XviD MPEG-4");
			this.Add(new FourCC("XWV0"), "XiWave Video Codec");
			this.Add(new FourCC("Y411"), "YUV 4:1:1");
			this.Add(new FourCC("Y41P"), "Brooktree YUV 4:1:1");
			// Two trailing spaces pad this two-character code to four.
			this.Add(new FourCC("Y8  "), "Grayscale video");
			this.Add(new FourCC("YC12"), "YUV 12 codec");
			this.Add(new FourCC("YUV8"), "Caviar YUV8");
			this.Add(new FourCC("YUY2"), "Raw, uncompressed YUV 4:2:2");
			this.Add(new FourCC("YV16"), "YUV 4:2:2 Planar");
			this.Add(new FourCC("YVU9"), "Intel Indeo Raw YUV9");
			this.Add(new FourCC("ZPEG"), "Video Zipper");
			this.Add(new FourCC("ZyGo"), "ZyGoVideo");
			// "dvsd" returns "DV" by exact match, while "DvSd" is upper-cased to "DVSD" and
			// returns the "miroVideo DV300" entry. Lower-case codes placed here therefore never
			// hide their upper-case counterparts.
			this.Add(new FourCC("dvsd"), "DV");
			this.Add(new FourCC("dvhd"), "DV (HD)");
			this.Add(new FourCC("dvsl"), "DV Compressed (SDL)");
		}

		/// <summary>
		/// Typed lookup that never returns null. A code that is absent in both its given and
		/// upper-cased forms yields "Unknown". Values are converted with ToString, so a non-string
		/// value added through the inherited Add still comes back as text.
		/// </summary>
		public string this[FourCC fourCC]
		{
			// Read-only; writes must go through the inherited object-keyed members.
			get
			{
				// ContainsKey is checked first because the base indexer returns null for a missing
				// key, and calling ToString on that null would throw.
				if (this.ContainsKey(fourCC))
					return base[fourCC].ToString();

				// Rebuilds the key from its text in upper case. This relies on FourCC's string
				// constructor accepting what its ToString produces. String.ToUpper uses the
				// current culture's casing rules. An input that is already upper case simply
				// repeats the first miss.
				FourCC upper = new FourCC(fourCC.ToString().ToUpper());
				if (this.ContainsKey(upper))
					return base[upper].ToString();

				// "Unknown" is also what a caller sees for a key mapped to the text "Unknown";
				// none of the entries above use that name.
				return "Unknown";
			}
		}
	}
}
