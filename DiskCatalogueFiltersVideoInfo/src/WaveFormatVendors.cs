/*
 * Maps each audio format code in WaveFormatEnum to the name of the vendor that registered it, for
 * display beside a stream's audio format. The table is a Hashtable filled once in the constructor
 * and keyed by boxed enum values, with its initial capacity sized to the number of enum names. The
 * typed indexer turns any missing code into the text Unknown, so callers need no lookup-failure
 * handling of their own.
 */
using System;
using System.Collections;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Summary description for WaveFormat.
	/// </summary>
	public class WaveFormatVendors : Hashtable
	{
		/// <summary>
		/// The capacity is only a starting size: listing fewer names than the enum wastes a little
		/// space, and listing more lets the table grow. Add throws ArgumentException for a key
		/// already present, so each enum value can be listed only once; two enum names sharing one
		/// numeric value would also collide here.
		/// </summary>
		public WaveFormatVendors() :
			base(Enum.GetNames(typeof(WaveFormatEnum)).Length)
		{
			// Values need not be unique, and many codes map to the same vendor text; only the keys
			// must differ. The order of these calls has no effect, since a Hashtable does not keep
			// insertion order when enumerated.
			Add(WaveFormatEnum.UNKNOWN, "Microsoft Corporation");
			Add(WaveFormatEnum.PCM, "Microsoft Corporation");
			Add(WaveFormatEnum.ADPCM, "Microsoft Corporation");
			Add(WaveFormatEnum.IEEE_FLOAT, "Microsoft Corporation");
			Add(WaveFormatEnum.VSELP, "Compaq Computer Corp.");
			Add(WaveFormatEnum.IBM_CVSD, "IBM Corporation");
			Add(WaveFormatEnum.ALAW, "Microsoft Corporation");
			Add(WaveFormatEnum.MULAW, "Microsoft Corporation");
			Add(WaveFormatEnum.DTS, "Microsoft Corporation");
			Add(WaveFormatEnum.DRM, "Microsoft Corporation");
			Add(WaveFormatEnum.OKI_ADPCM, "OKI");
			Add(WaveFormatEnum.DVI_ADPCM, "Intel Corporation");
			Add(WaveFormatEnum.MEDIASPACE_ADPCM, "Videologic");
			Add(WaveFormatEnum.SIERRA_ADPCM, "Sierra Semiconductor Corp");
			Add(WaveFormatEnum.G723_ADPCM, "Antex Electronics Corporation");
			Add(WaveFormatEnum.DIGISTD, "DSP Solutions, Inc.");
			Add(WaveFormatEnum.DIGIFIX, "DSP Solutions, Inc.");
			Add(WaveFormatEnum.DIALOGIC_OKI_ADPCM, "Dialogic Corporation");
			Add(WaveFormatEnum.MEDIAVISION_ADPCM, "Media Vision, Inc.");
			Add(WaveFormatEnum.CU_CODEC, "Hewlett-Packard Company");
			Add(WaveFormatEnum.YAMAHA_ADPCM, "Yamaha Corporation of America");
			Add(WaveFormatEnum.SONARC, "Speech Compression");
			Add(WaveFormatEnum.DSPGROUP_TRUESPEECH, "DSP Group, Inc");
			Add(WaveFormatEnum.ECHOSC1, "Echo Speech Corporation");
			Add(WaveFormatEnum.AUDIOFILE_AF36, "Virtual Music, Inc.");
			Add(WaveFormatEnum.APTX, "Audio Processing Technology");
			Add(WaveFormatEnum.AUDIOFILE_AF10, "Virtual Music, Inc.");
			Add(WaveFormatEnum.PROSODY_1612, "Aculab plc");
			Add(WaveFormatEnum.LRC, "Merging Technologies S.A.");
			Add(WaveFormatEnum.DOLBY_AC2, "Dolby Laboratories");
			Add(WaveFormatEnum.GSM610, "Microsoft Corporation");
			Add(WaveFormatEnum.MSNAUDIO, "Microsoft Corporation");
			Add(WaveFormatEnum.ANTEX_ADPCME, "Antex Electronics Corporation");
			Add(WaveFormatEnum.CONTROL_RES_VQLPC, "Control Resources Limited");
			Add(WaveFormatEnum.DIGIREAL, "DSP Solutions, Inc.");
			Add(WaveFormatEnum.DIGIADPCM, "DSP Solutions, Inc.");
			Add(WaveFormatEnum.CONTROL_RES_CR10, "Control Resources Limited");
			Add(WaveFormatEnum.NMS_VBXADPCM, "Natural MicroSystems");
			Add(WaveFormatEnum.CS_IMAADPCM, "Crystal Semiconductor IMA ADPCM");
			Add(WaveFormatEnum.ECHOSC3, "Echo Speech Corporation");
			Add(WaveFormatEnum.ROCKWELL_ADPCM, "Rockwell International");
			Add(WaveFormatEnum.ROCKWELL_DIGITALK, "Rockwell International");
			Add(WaveFormatEnum.XEBEC, "Xebec Multimedia Solutions Limited");
			Add(WaveFormatEnum.G721_ADPCM, "Antex Electronics Corporation");
			Add(WaveFormatEnum.G728_CELP, "Antex Electronics Corporation");
			Add(WaveFormatEnum.MSG723, "Microsoft Corporation");
			Add(WaveFormatEnum.MPEG, "Microsoft Corporation");
			Add(WaveFormatEnum.RT24, "InSoft, Inc.");
			Add(WaveFormatEnum.PAC, "InSoft, Inc.");
			// Not every value names a maker; some, like this one, describe the format itself, and
			// callers display the text as given.
			Add(WaveFormatEnum.MPEGLAYER3, "ISO/MPEG Layer3 Format");
			Add(WaveFormatEnum.LUCENT_G723, "Lucent Technologies");
			Add(WaveFormatEnum.CIRRUS, "Cirrus Logic");
			Add(WaveFormatEnum.ESPCM, "ESS Technology");
			Add(WaveFormatEnum.VOXWARE, "Voxware Inc");
			Add(WaveFormatEnum.CANOPUS_ATRAC, "Canopus, co., Ltd.");
			Add(WaveFormatEnum.G726_ADPCM, "APICOM");
			Add(WaveFormatEnum.G722_ADPCM, "APICOM");
			Add(WaveFormatEnum.DSAT_DISPLAY, "Microsoft Corporation");
			Add(WaveFormatEnum.VOXWARE_BYTE_ALIGNED, "Voxware Inc");
			Add(WaveFormatEnum.VOXWARE_AC8, "Voxware Inc");
			Add(WaveFormatEnum.VOXWARE_AC10, "Voxware Inc");
			Add(WaveFormatEnum.VOXWARE_AC16, "Voxware Inc");
			Add(WaveFormatEnum.VOXWARE_AC20, "Voxware Inc");
			Add(WaveFormatEnum.VOXWARE_RT24, "Voxware Inc");
			Add(WaveFormatEnum.VOXWARE_RT29, "Voxware Inc");
			Add(WaveFormatEnum.VOXWARE_RT29HW, "Voxware Inc");
			Add(WaveFormatEnum.VOXWARE_VR12, "Voxware Inc");
			Add(WaveFormatEnum.VOXWARE_VR18, "Voxware Inc");
			Add(WaveFormatEnum.VOXWARE_TQ40, "Voxware Inc");
			Add(WaveFormatEnum.SOFTSOUND, "Softsound, Ltd.");
			Add(WaveFormatEnum.VOXWARE_TQ60, "Voxware Inc");
			Add(WaveFormatEnum.MSRT24, "Microsoft Corporation");
			Add(WaveFormatEnum.G729A, "AT&T Labs, Inc.");
			Add(WaveFormatEnum.MVI_MVI2, "Motion Pixels");
			Add(WaveFormatEnum.DF_G726, "DataFusion Systems (Pty) (Ltd)");
			Add(WaveFormatEnum.DF_GSM610, "DataFusion Systems (Pty) (Ltd)");
			Add(WaveFormatEnum.ISIAUDIO, "Iterated Systems, Inc.");
			Add(WaveFormatEnum.ONLIVE, "OnLive! Technologies, Inc.");
			Add(WaveFormatEnum.SBC24, "Siemens Business Communications Sys");
			Add(WaveFormatEnum.DOLBY_AC3_SPDIF, "Sonic Foundry");
			Add(WaveFormatEnum.MEDIASONIC_G723, "MediaSonic");
			Add(WaveFormatEnum.PROSODY_8KBPS, "Aculab plc");
			Add(WaveFormatEnum.ZYXEL_ADPCM, "ZyXEL Communications, Inc.");
			Add(WaveFormatEnum.PHILIPS_LPCBB, "Philips Speech Processing");
			Add(WaveFormatEnum.PACKED, "Studer Professional Audio AG");
			Add(WaveFormatEnum.MALDEN_PHONYTALK, "Malden Electronics Ltd.");
			Add(WaveFormatEnum.RHETOREX_ADPCM, "Rhetorex Inc.");
			Add(WaveFormatEnum.IRAT, "BeCubed Software Inc.");
			Add(WaveFormatEnum.VIVO_G723, "Vivo Software");
			Add(WaveFormatEnum.VIVO_SIREN, "Vivo Software");
			Add(WaveFormatEnum.DIGITAL_G723, "Digital Equipment Corporation");
			Add(WaveFormatEnum.SANYO_LD_ADPCM, "Sanyo Electric Co., Ltd.");
			Add(WaveFormatEnum.SIPROLAB_ACEPLNET, "Sipro Lab Telecom Inc.");
			Add(WaveFormatEnum.SIPROLAB_ACELP4800, "Sipro Lab Telecom Inc.");
			Add(WaveFormatEnum.SIPROLAB_ACELP8V3, "Sipro Lab Telecom Inc.");
			Add(WaveFormatEnum.SIPROLAB_G729, "Sipro Lab Telecom Inc.");
			Add(WaveFormatEnum.SIPROLAB_G729A, "Sipro Lab Telecom Inc.");
			Add(WaveFormatEnum.SIPROLAB_KELVIN, "Sipro Lab Telecom Inc.");
			Add(WaveFormatEnum.G726ADPCM, "Dictaphone Corporation");
			Add(WaveFormatEnum.QUALCOMM_PUREVOICE, "Qualcomm, Inc.");
			Add(WaveFormatEnum.QUALCOMM_HALFRATE, "Qualcomm, Inc.");
			Add(WaveFormatEnum.TUBGSM, "Ring Zero Systems, Inc.");
			Add(WaveFormatEnum.MSAUDIO1, "Microsoft Corporation");
			Add(WaveFormatEnum.UNISYS_NAP_ADPCM, "Unisys Corp.");
			Add(WaveFormatEnum.UNISYS_NAP_ULAW, "Unisys Corp.");
			Add(WaveFormatEnum.UNISYS_NAP_ALAW, "Unisys Corp.");
			Add(WaveFormatEnum.UNISYS_NAP_16K, "Unisys Corp.");
			Add(WaveFormatEnum.CREATIVE_ADPCM, "Creative Labs, Inc");
			Add(WaveFormatEnum.CREATIVE_FASTSPEECH8, "Creative Labs, Inc");
			Add(WaveFormatEnum.CREATIVE_FASTSPEECH10, "Creative Labs, Inc");
			Add(WaveFormatEnum.UHER_ADPCM, "UHER informatic GmbH");
			Add(WaveFormatEnum.QUARTERDECK, "Quarterdeck Corporation");
			Add(WaveFormatEnum.ILINK_VC, "I-link Worldwide");
			Add(WaveFormatEnum.RAW_SPORT, "Aureal Semiconductor");
			Add(WaveFormatEnum.ESST_AC3, "ESS Technology, Inc.");
			Add(WaveFormatEnum.IPI_HSX, "Interactive Products, Inc.");
			Add(WaveFormatEnum.IPI_RPELP, "Interactive Products, Inc.");
			Add(WaveFormatEnum.CS2, "Consistent Software");
			Add(WaveFormatEnum.SONY_SCX, "Sony Corp.");
			Add(WaveFormatEnum.FM_TOWNS_SND, "Fujitsu Corp.");
			Add(WaveFormatEnum.BTV_DIGITAL, "Brooktree Corporation");
			Add(WaveFormatEnum.QDESIGN_MUSIC, "QDesign Corporation");
			Add(WaveFormatEnum.VME_VMPCM, "AT&T Labs, Inc.");
			Add(WaveFormatEnum.TPC, "AT&T Labs, Inc.");
			Add(WaveFormatEnum.OLIGSM, "Ing C. Olivetti & C., S.p.A.");
			Add(WaveFormatEnum.OLIADPCM, "Ing C. Olivetti & C., S.p.A.");
			Add(WaveFormatEnum.OLICELP, "Ing C. Olivetti & C., S.p.A.");
			Add(WaveFormatEnum.OLISBC, "Ing C. Olivetti & C., S.p.A.");
			Add(WaveFormatEnum.OLIOPR, "Ing C. Olivetti & C., S.p.A.");
			Add(WaveFormatEnum.LH_CODEC, "Lernout & Hauspie");
			Add(WaveFormatEnum.NORRIS, "Norris Communications, Inc.");
			Add(WaveFormatEnum.SOUNDSPACE_MUSICOMPRESS, "AT&T Labs, Inc.");
			Add(WaveFormatEnum.DVM, "FAST Multimedia AG");
			// EXTENSIBLE maps to a plain word rather than a vendor, so this table does not
			// identify the codec of such a stream.
			Add(WaveFormatEnum.EXTENSIBLE, "Extensible");
			// DEVELOPMENT maps to the same Unknown text the indexer returns for missing codes, so
			// callers cannot tell the two apart from the result.
			Add(WaveFormatEnum.DEVELOPMENT, "Unknown");
		}

		/// <summary>
		/// Overloads the base object indexer, and a WaveFormatEnum argument selects this read-only
		/// lookup. A raw integer passed to the base indexer would not match, because a boxed int is
		/// not Equal to a boxed enum of the same value, so cast format tags to WaveFormatEnum
		/// first.
		/// </summary>
		public string this[WaveFormatEnum waveFormat]
		{
			get
			{
				// A missing code yields Unknown instead of the null the base indexer would return.
				// UNKNOWN itself is present in the table and maps to a vendor name.
				if(!ContainsKey(waveFormat))
					return "Unknown";
				// Every stored value is a string, so ToString returns it unchanged.
				return base[waveFormat].ToString();
			}
		}
	}
}
