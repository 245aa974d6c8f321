using System.IO;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Contract for parsed MPEG parts: read from a bit stream, then stored and restored with Dump
	/// and ReadFromDump.
	/// </summary>
	public interface ILoadable
	{
		bool ReadFromStream(BitStream bs);
		ushort PacketLength {get;}
		string LastError {get;}
		void Dump(Stream stream);
		bool ReadFromDump(Stream stream);
	}


    public enum MpegStartCodes : byte
    {
        /// <summary>
        /// Same value as PROGRAM_STREAM_MAP; it marks the lowest stream-id code, so start codes
        /// from here up are stream ids, while the pack, system header and end codes lie below it.
        /// </summary>
        PACKET_MIN_START_CODE=0xBC,
        MPEG_PROGRAM_END_CODE=0xB9,
        PACK_START_CODE=0xBA,
        SYSTEM_HEADER_START_CODE=0xBB,
        PROGRAM_STREAM_MAP=0xBC,
        PRIVATE_STREAM_1=0xBD,
        PADDING_STREAM=0xBE,
        PRIVATE_STREAM_2=0xBF,
        ECM_STREAM=0xF0,
        EMM_STREAM=0xF1,
        DSM_CC_STREAM=0xF2,
        ISO_IEC_13522_STREAM=0xF3,
        ITU_T_H_222_1_A=0xF4,
        ITU_T_H_222_1_B=0xF5,
        ITU_T_H_222_1_C=0xF6,
        ITU_T_H_222_1_D=0xF7,
        ITU_T_H_222_1_E=0xF8,
        ANCILLARY_STREAM=0xF9,
        /// <summary>
        /// RESERVED_START and RESERVED_END are inclusive range bounds, not single codes.
        /// </summary>
        RESERVED_START=0xFA,
        RESERVED_END=0xFE,
        PROGRAM_STREAM_DIRECTORY=0xFF,
    }

    public enum MpegStreamTypes : byte
    {
        ISO_IEC_Reserved=0x00,
        ISO_IEC_11172_Video=0x01,
        ISO_IEC_13818_Video=0x02,
        ISO_IEC_11172_Audio=0x03,
        ISO_IEC_13818_Audio=0x04,
        ISO_IEC_13818_Private_Sections=0x05,
        ISO_IEC_13818_PES_Private_Packets=0x06,
        ISO_IEC_13522_MHEG=0x07,
        ISO_IEC_13818_DSM_CC=0x08,
        ISO_IEC_13818_Private_Data=0x09,
        ISO_IEC_13818_6_A=0x0A,
        ISO_IEC_13818_6_B=0x0B,
        ISO_IEC_13818_6_C=0x0C,
        ISO_IEC_13818_6_D=0x0D,
        ISO_IEC_13818_1_Auxiliary=0x0E,
        /// <summary>
        /// Values from the Reserved and User_Private start up to their end markers form ranges; a
        /// byte inside a range is not a named member.
        /// </summary>
        ISO_IEC_13818_Reserved_Start=0x0F,
        ISO_IEC_13818_Reserved_End=0x7F,
        User_Private_Start=0x80,
        User_Private_End=0xFF,
    }

    public enum MpegVersion
    {
        MPEG1,
        MPEG2,
        MPEG4,
    }
 
    public enum TrickMode: byte
    {
        FastForward=0,
        SlowMotion=1,
        FreezeFrame=2,
        FastReverse=3,
        SlowReverse=4,
        /// <summary>
        /// Values 5 to 7 are the reserved range.
        /// </summary>
        ReservedStart=5,
        ReservedEnd=7,
    }

    public enum PrivateStream1DataIDs: byte
    {
        /// <summary>
        /// Sub-stream id bytes of private stream 1. Paired Start and End members mark ranges, and
        /// the First members are the first ids of a kind.
        /// </summary>
        FirstSubPicture=0x00,
        FirstAC3=0x08,
        FirstPCM=0x0A,
        EBUTeletextStart1=0x10,
        EBUTeletextEnd1=0x1F,
        DVBSubtitling=0x20,
        DVBSynchronousDataStream=0x21,
        DVBSynchronizedDataStream=0x22,
        /// <summary>
        /// Sub-picture ids run from FirstSubPicture to this value.
        /// </summary>
        SubPictureEnd=0x3F,
        /// <summary>
        /// AC-3 ids run from 0x80 to 0x87, eight streams.
        /// </summary>
        AC3Start=0x80,
        AC3End=0x87,
        /// <summary>
        /// The DTS range ends at 0x90, which overlaps no other range listed here.
        /// </summary>
        DTSStart=0x88,
        DTSEnd=0x90,
        EBUTeletextStart2=0x99,
        EBUTeletextEnd2=0x9B,
        /// <summary>
        /// PCM ids run from 0xA0 to 0xA9.
        /// </summary>
        PCMStart=0xA0,
        PCMEnd=0xA9,
        Raw=0xBD,
        /// <summary>
        /// Stands for no packet, so no data identifier.
        /// </summary>
        Other=0xFF,
    }

    /// <summary>
    /// Kinds of stream carried in private stream 1; Unknown covers ids that fit no named range.
    /// </summary>
    public enum PrivateStream1StreamTypes
    {
        AC3,
        PCM,
        DTS,
        SDDS,
        RawAudio,
        Subpicture,
        EBU,
        Unknown,

    }

    /// <summary>
    /// Audio format tags as stored in a WAVE format header, with the registering party in each
    /// comment. Not every value is listed, so an unlisted tag is a valid number that is not a named
    /// member.
    /// </summary>
    public enum WaveFormatEnum
    {
        UNKNOWN                 =0x0000 , //Microsoft Corporation 
        PCM                     =0x0001 , //Microsoft Corporation 
        ADPCM                   =0x0002 , //Microsoft Corporation 
        IEEE_FLOAT              =0x0003 , //Microsoft Corporation 
        VSELP                   =0x0004 , //Compaq Computer Corp. 
        IBM_CVSD                =0x0005 , //IBM Corporation 
        ALAW                    =0x0006 , //Microsoft Corporation 
        MULAW                   =0x0007 , //Microsoft Corporation 
        DTS                     =0x0008 , //Microsoft Corporation 
        DRM                     =0x0009 , //Microsoft Corporation 
        OKI_ADPCM               =0x0010 , //OKI 
        DVI_ADPCM               =0x0011 , //Intel Corporation 
        MEDIASPACE_ADPCM        =0x0012 , //Videologic 
        SIERRA_ADPCM            =0x0013 , //Sierra Semiconductor Corp 
        G723_ADPCM              =0x0014 , //Antex Electronics Corporation 
        DIGISTD                 =0x0015 , //DSP Solutions, Inc. 
        DIGIFIX                 =0x0016 , //DSP Solutions, Inc. 
        DIALOGIC_OKI_ADPCM      =0x0017 , //Dialogic Corporation 
        MEDIAVISION_ADPCM       =0x0018 , //Media Vision, Inc. 
        CU_CODEC                =0x0019 , //Hewlett-Packard Company 
        YAMAHA_ADPCM            =0x0020 , //Yamaha Corporation of America 
        SONARC                  =0x0021 , //Speech Compression 
        DSPGROUP_TRUESPEECH     =0x0022 , //DSP Group, Inc 
        ECHOSC1                 =0x0023 , //Echo Speech Corporation 
        AUDIOFILE_AF36          =0x0024 , //Virtual Music, Inc. 
        APTX                    =0x0025 , //Audio Processing Technology 
        AUDIOFILE_AF10          =0x0026 , //Virtual Music, Inc. 
        PROSODY_1612            =0x0027 , //Aculab plc 
        LRC                     =0x0028 , //Merging Technologies S.A. 
        DOLBY_AC2               =0x0030 , //Dolby Laboratories 
        GSM610                  =0x0031 , //Microsoft Corporation 
        MSNAUDIO                =0x0032 , //Microsoft Corporation 
        ANTEX_ADPCME            =0x0033 , //Antex Electronics Corporation 
        CONTROL_RES_VQLPC       =0x0034 , //Control Resources Limited 
        DIGIREAL                =0x0035 , //DSP Solutions, Inc. 
        DIGIADPCM               =0x0036 , //DSP Solutions, Inc. 
        CONTROL_RES_CR10        =0x0037 , //Control Resources Limited 
        NMS_VBXADPCM            =0x0038 , //Natural MicroSystems 
        CS_IMAADPCM             =0x0039 , //Crystal Semiconductor IMA ADPCM
        ECHOSC3                 =0x003A , //Echo Speech Corporation 
        ROCKWELL_ADPCM          =0x003B , //Rockwell International 
        ROCKWELL_DIGITALK       =0x003C , //Rockwell International 
        XEBEC                   =0x003D , //Xebec Multimedia Solutions Limited 
        G721_ADPCM              =0x0040 , //Antex Electronics Corporation 
        G728_CELP               =0x0041 , //Antex Electronics Corporation 
        MSG723                  =0x0042 , //Microsoft Corporation 
        MPEG                    =0x0050 , //Microsoft Corporation 
        RT24                    =0x0052 , //InSoft, Inc. 
        PAC                     =0x0053 , //InSoft, Inc. 
        MPEGLAYER3              =0x0055 , //ISO/MPEG Layer3 Format Tag
        LUCENT_G723             =0x0059 , //Lucent Technologies 
        CIRRUS                  =0x0060 , //Cirrus Logic 
        ESPCM                   =0x0061 , //ESS Technology 
        VOXWARE                 =0x0062 , //Voxware Inc 
        CANOPUS_ATRAC           =0x0063 , //Canopus, co., Ltd. 
        G726_ADPCM              =0x0064 , //APICOM 
        G722_ADPCM              =0x0065 , //APICOM 
        DSAT_DISPLAY            =0x0067 , //Microsoft Corporation 
        VOXWARE_BYTE_ALIGNED    =0x0069 , //Voxware Inc 
        VOXWARE_AC8             =0x0070 , //Voxware Inc 
        VOXWARE_AC10            =0x0071 , //Voxware Inc 
        VOXWARE_AC16            =0x0072 , //Voxware Inc 
        VOXWARE_AC20            =0x0073 , //Voxware Inc 
        VOXWARE_RT24            =0x0074 , //Voxware Inc 
        VOXWARE_RT29            =0x0075 , //Voxware Inc 
        VOXWARE_RT29HW          =0x0076 , //Voxware Inc 
        VOXWARE_VR12            =0x0077 , //Voxware Inc 
        VOXWARE_VR18            =0x0078 , //Voxware Inc 
        VOXWARE_TQ40            =0x0079 , //Voxware Inc 
        SOFTSOUND               =0x0080 , //Softsound, Ltd. 
        VOXWARE_TQ60            =0x0081 , //Voxware Inc 
        MSRT24                  =0x0082 , //Microsoft Corporation 
        G729A                   =0x0083 , //AT&T Labs, Inc. 
        MVI_MVI2                =0x0084 , //Motion Pixels 
        DF_G726                 =0x0085 , //DataFusion Systems (Pty) (Ltd) 
        DF_GSM610               =0x0086 , //DataFusion Systems (Pty) (Ltd) 
        ISIAUDIO                =0x0088 , //Iterated Systems, Inc. 
        ONLIVE                  =0x0089 , //OnLive! Technologies, Inc. 
        SBC24                   =0x0091 , //Siemens Business Communications Sys 
        DOLBY_AC3_SPDIF         =0x0092 , //Sonic Foundry 
        MEDIASONIC_G723         =0x0093 , //MediaSonic 
        PROSODY_8KBPS           =0x0094 , //Aculab plc 
        ZYXEL_ADPCM             =0x0097 , //ZyXEL Communications, Inc. 
        PHILIPS_LPCBB           =0x0098 , //Philips Speech Processing 
        PACKED                  =0x0099 , //Studer Professional Audio AG 
        MALDEN_PHONYTALK        =0x00A0 , //Malden Electronics Ltd. 
        RHETOREX_ADPCM          =0x0100 , //Rhetorex Inc. 
        IRAT                    =0x0101 , //BeCubed Software Inc. 
        VIVO_G723               =0x0111 , //Vivo Software 
        VIVO_SIREN              =0x0112 , //Vivo Software 
        DIGITAL_G723            =0x0123 , //Digital Equipment Corporation 
        SANYO_LD_ADPCM          =0x0125 , //Sanyo Electric Co., Ltd. 
        SIPROLAB_ACEPLNET       =0x0130 , //Sipro Lab Telecom Inc. 
        SIPROLAB_ACELP4800      =0x0131 , //Sipro Lab Telecom Inc. 
        SIPROLAB_ACELP8V3       =0x0132 , //Sipro Lab Telecom Inc. 
        SIPROLAB_G729           =0x0133 , //Sipro Lab Telecom Inc. 
        SIPROLAB_G729A          =0x0134 , //Sipro Lab Telecom Inc. 
        SIPROLAB_KELVIN         =0x0135 , //Sipro Lab Telecom Inc. 
        G726ADPCM               =0x0140 , //Dictaphone Corporation 
        QUALCOMM_PUREVOICE      =0x0150 , //Qualcomm, Inc. 
        QUALCOMM_HALFRATE       =0x0151 , //Qualcomm, Inc. 
        TUBGSM                  =0x0155 , //Ring Zero Systems, Inc. 
        MSAUDIO1                =0x0160 , //Microsoft Corporation 
        UNISYS_NAP_ADPCM        =0x0170 , //Unisys Corp.
        UNISYS_NAP_ULAW         =0x0171 , //Unisys Corp.
        UNISYS_NAP_ALAW         =0x0172 , //Unisys Corp.
        UNISYS_NAP_16K          =0x0173 , //Unisys Corp.
        CREATIVE_ADPCM          =0x0200 , //Creative Labs, Inc 
        CREATIVE_FASTSPEECH8    =0x0202 , //Creative Labs, Inc 
        CREATIVE_FASTSPEECH10   =0x0203 , //Creative Labs, Inc 
        UHER_ADPCM              =0x0210 , //UHER informatic GmbH 
        QUARTERDECK             =0x0220 , //Quarterdeck Corporation 
        ILINK_VC                =0x0230 , //I-link Worldwide 
        RAW_SPORT               =0x0240 , //Aureal Semiconductor 
        ESST_AC3                =0x0241 , //ESS Technology, Inc. 
        IPI_HSX                 =0x0250 , //Interactive Products, Inc. 
        IPI_RPELP               =0x0251 , //Interactive Products, Inc. 
        CS2                     =0x0260 , //Consistent Software 
        SONY_SCX                =0x0270 , //Sony Corp. 
        FM_TOWNS_SND            =0x0300 , //Fujitsu Corp. 
        BTV_DIGITAL             =0x0400 , //Brooktree Corporation 
        QDESIGN_MUSIC           =0x0450 , //QDesign Corporation 
        VME_VMPCM               =0x0680 , //AT&T Labs, Inc. 
        TPC                     =0x0681 , //AT&T Labs, Inc. 
        OLIGSM                  =0x1000 , //Olivetti 
        OLIADPCM                =0x1001 , //Olivetti 
        OLICELP                 =0x1002 , //Olivetti 
        OLISBC                  =0x1003 , //Olivetti 
        OLIOPR                  =0x1004 , //Olivetti 
        LH_CODEC                =0x1100 , //Lernout & Hauspie 
        NORRIS                  =0x1400 , //Norris Communications, Inc. 
        SOUNDSPACE_MUSICOMPRESS =0x1500 , //AT&T Labs, Inc. 
        DVM                     =0x2000,
        /// <summary>
        /// Means the real format is given in the extended part of the format header.
        /// </summary>
        EXTENSIBLE              =0xFFFE, // extensible types
        DEVELOPMENT             =0xFFFF, // development types
    }
}
