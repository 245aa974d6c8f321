/*
 * Declares managed mirrors of the ASPI interface in wnaspi32.dll: command codes, status,
 * host-adapter, target and sense constants, P/Invoke entry points, and one packed struct per
 * request block. A request struct is zeroed by its Clear method, which also allocates its
 * fixed-size arrays, then filled in and passed by ref to the matching SendASPI32Command overload.
 * The marshaler copies the struct back after the call, so status bytes and the sense area written
 * by the DLL can be read from it. Feature data is laid out in FeatureInfo, and its first
 * descriptor is parsed into FeatureDescriptor or CDReadFeatureDescriptor to read version flags and
 * CD-Text and C2 support. AspiSense reads individual fields from a raw sense byte array, returning
 * zero for any byte the array lacks.
 */
using System;
using System.Runtime.InteropServices;

namespace DiskCatalogue.Filters.AudioCDInfo
{
    /// <summary>
    /// Container for constants, P/Invoke declarations and nested types; the private constructor
    /// below keeps it from being instantiated, so everything is reached through the class name.
    /// </summary>
    public class AspiDefs
    {
        /// <summary>
        /// SCSI sense keys (low nibble of sense byte 2), the AspiSense.KEY_* values.
        /// </summary>
        public enum SenseKey : byte
        {
            /// <summary>
            /// AspiSense.SenseKey returns the whole of byte 2 unmasked, so its high bits have to be
            /// removed before comparing with these members: 0x85 &amp; 0x0F = 5, which is
            /// ILLEGAL_REQUEST. No member has the value 0x0B.
            /// </summary>
            NO_SENSE = AspiSense.KEY_NOSENSE, RECOVERED_ERROR = AspiSense.KEY_RECERROR, NOT_READY = AspiSense.KEY_NOTREADY,
            MEDIUM_ERROR = AspiSense.KEY_MEDIUMERR, HARDWARE_ERROR = AspiSense.KEY_HARDERROR, ILLEGAL_REQUEST = AspiSense.KEY_ILLGLREQ,
            UNIT_ATTENTION = AspiSense.KEY_UNITATT, DATA_PROTECT = AspiSense.KEY_DATAPROT, BLANK_CHECK = AspiSense.KEY_BLANKCHK,
            VENDOR_SPECIFIC = AspiSense.KEY_VENDSPEC, COPY_ABORT = AspiSense.KEY_COPYABORT, EQUAL = AspiSense.KEY_EQUAL,
            VOLUME_OVERFLOW = AspiSense.KEY_VOLOVRFLW, MISCOMPARE = AspiSense.KEY_MISCOMP, RESERVED = AspiSense.KEY_RESERVED,
        }

        /// <summary>
        /// ASPI command codes, written to SRB_Cmd of a request block. The Clear methods of
        /// SRB_GDEVBlock and SRB_ExecSCSICmd preset SC_GET_DEV_TYPE and SC_EXEC_SCSI_CMD.
        /// </summary>
        public const byte SC_HA_INQUIRY = 0x00;
        public const byte SC_GET_DEV_TYPE = 0x01;
        public const byte SC_EXEC_SCSI_CMD = 0x02;
        public const byte SC_ABORT_SRB = 0x03;
        public const byte SC_RESET_DEV = 0x04;
        public const byte SC_SET_HA_PARMS = 0x05;
        public const byte SC_GET_DISK_INFO = 0x06; 
        public const byte SC_RESCAN_SCSI_BUS = 0x07;
        public const byte SC_GETSET_TIMEOUTS = 0x08; 

        /////  Status byte values...
        public const byte SS_PENDING = 0x00;
        /// <summary>
        /// Values of SRB_Status after a command. SS_PENDING is zero, so a cleared block reads as
        /// pending until the DLL writes a result.
        /// </summary>
        public const byte SS_COMP = 0x01;
        public const byte SS_ABORTED = 0x02;
        public const byte SS_ABORT_FAIL = 0x03;
        public const byte SS_ERR = 0x04;
        public const byte SS_INVALID_CMD = 0x80;
        public const byte SS_INVALID_HA = 0x81;
        public const byte SS_NO_DEVICE = 0x82;
        public const byte SS_INVALID_SRB = 0xE0;
        public const byte SS_BUFFER_ALIGN = 0xE1;
        public const byte SS_ILLEGAL_MODE = 0xE2;
        public const byte SS_NO_ASPI = 0xE3;
        public const byte SS_FAILED_INIT = 0xE4;
        public const byte SS_ASPI_IS_BUSY = 0xE5;
        public const byte SS_BUFFER_TOO_BIG = 0xE6;
        public const byte SS_MISMATCHED_COMPONENTS = 0xE7;
        public const byte SS_NO_ADAPTERS = 0xE8;
        public const byte SS_INSUFFICIENT_RESOURCES = 0xE9;
        public const byte SS_ASPI_IS_SHUTDOWN = 0xEa;
        public const byte SS_BAD_INSTALL = 0xEb;

        /////  Host Adapter Status Codes..
        public const byte HASTAT_OK = 0x00;
        /// <summary>
        /// Values the DLL writes to SRB_HaStat of SRB_ExecSCSICmd and SRB_BusDeviceReset; zero
        /// means the adapter reported no error.
        /// </summary>
        public const byte HASTAT_TIMEOUT = 0x09;
        public const byte HASTAT_COMMAND_TIMEOUT = 0x0b;
        public const byte HASTAT_MESSAGE_REJECT= 0x0d;
        public const byte HASTAT_BUS_RESET = 0x0e;
        public const byte HASTAT_PARITY_ERROR = 0x0f;
        public const byte HASTAT_REQUEST_SENSE_FAILED = 0x10;
        public const byte HASTAT_SEL_TO = 0x11;
        public const byte HASTAT_DO_DU = 0x12;
        public const byte HASTAT_BUS_FREE = 0x13;
        public const byte HASTAT_PHASE_ERR = 0x14;

        /////  Target status values...
        public const byte STATUS_GOOD = 0x00;
        /// <summary>
        /// Values written to SRB_TargStat. Check condition is the SCSI status under which the
        /// target supplies sense data, which lands in SenseArea and can be read through AspiSense.
        /// </summary>
        public const byte STATUS_CHKCOND = 0x02;
        public const byte STATUS_CONDMET = 0x04;
        public const byte STATUS_BUSY = 0x08;
        public const byte STATUS_INTERM = 0x10;
        public const byte STATUS_INTCDMET = 0x14;
        public const byte STATUS_RESCONF = 0x18;
        public const byte STATUS_COMTERM = 0x22;
        public const byte STATUS_QFULL = 0x28;

        public const byte SENSE_LEN = 14;	// default 14, can be 0, 8..255

        /// <summary>
        /// Bit flags OR-ed into SRB_Flags. For example, a read with residual count is SRB_DIR_IN |
        /// SRB_ENABLE_RESIDUAL_COUNT = 0x08 | 0x04 = 0x0C; SRB_DIR_SCSI is zero and adds no bit.
        /// </summary>
        public const byte SRB_DIR_SCSI = 0x00;
        public const byte SRB_POSTING = 0x01;
        public const byte SRB_ENABLE_RESIDUAL_COUNT = 0x04;
        public const byte SRB_DIR_IN = 0x08;
        public const byte SRB_DIR_OUT = 0x10;
        public const byte SRB_EVENT_NOTIFY = 0x40;

        public const byte RESIDUAL_COUNT_SUPPORTED = 0x02;

		// Peripheral Device Type
		public const byte DTYPE_CDROM = 0x05;

        /// <summary>
        /// Feature code value for the CD Read feature, to compare with
        /// FeatureDescriptor.FeatureCode when deciding whether the parsed descriptor can be read as
        /// a CDReadFeatureDescriptor.
        /// </summary>
        public const ushort FEATURE_CDREAD = 0x001e;

		public const byte FEATURE_READ_SUPPORTED = 0x00;
		public const byte FEATURE_READ_CURRENT = 0x01;
		public const byte FEATURE_READ_SINGLE = 0x02;
		public const byte FEATURE_READ_RESERVED = 0x03;

        /// <summary>
        /// The header length equals the bytes FeatureInfo declares before its descriptors: 4
        /// (DataLength) + 1 + 1 + 2 (CurProfile) = 8. Added to FeatureDescrLen this gives a
        /// 8192-byte FeatureInfo.
        /// </summary>
        public const int FeatureHeaderLen = 8;
        public const int FeatureDescrLen = 8184;

        /// <summary>
        /// SetLastError=true on these imports lets Marshal.GetLastWin32Error be read after a call.
        /// The returned uint is passed back unchanged.
        /// </summary>
        [DllImport("wnaspi32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
        public static extern uint GetASPI32SupportInfo ();

        /// <summary>
        /// Overload for a request block the caller has already laid out in unmanaged memory. The
        /// typed overloads below instead let the marshaler copy the struct in before the call and
        /// back out after it.
        /// </summary>
        [DllImport("wnaspi32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
        public static extern uint SendASPI32Command (IntPtr header);

        [DllImport("wnaspi32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
        public static extern uint SendASPI32Command(ref SRB_HAInquiry header);

        [DllImport("wnaspi32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
        public static extern uint SendASPI32Command(ref SRB_GDEVBlock header);

        [DllImport("wnaspi32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
        public static extern uint SendASPI32Command(ref SRB_ExecSCSICmd header);

        [DllImport("wnaspi32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
        public static extern uint SendASPI32Command(ref SRB_BusDeviceReset header);

        private AspiDefs ()
        {
        }


        /// <summary>
        /// Host Adapter Inquiry
        /// Request Information about the Host Adapter & its attached
        /// SCSI devices.
        /// </summary>
        [StructLayout (LayoutKind.Sequential, Pack=1)]
        public struct SRB_HAInquiry
        {
            public byte	SRB_Cmd;          /* ASPI command code = SC_HA_INQUIRY */
            public byte	SRB_Status;       /* ASPI command status byte */
            public byte	SRB_HaID;         /* ASPI host adapter number */
            public byte	SRB_Flags;        /* available flags */
            public uint	SRB_Hdr_Rsvd;     /* Reserved, MUST = 0 */
            public byte	HA_Count;         /* Number of host adapters present. */
            public byte	HA_SCSI_ID;       /* SCSI ID of host adapter */
            [MarshalAs (UnmanagedType.ByValArray, SizeConst=16)]
            public byte[]	HA_ManagerId;     /* String describing the manager */
            [MarshalAs (UnmanagedType.ByValArray, SizeConst=16)]
            public byte[]	HA_Identifier;    /* String describing the host adapter */
            [MarshalAs (UnmanagedType.ByValArray, SizeConst=16)]
            public byte[]	HA_Unique;        /* Host Adapter Unique paramters */
            public ushort HA_Rsvd1;
            [MarshalAs (UnmanagedType.ByValArray, SizeConst=20)]
            public byte[]	pad;

            /// <summary>
            /// A default struct holds null arrays. Clear allocates each one at its SizeConst
            /// length, or zeroes it in place if it already exists, so the marshaler gets arrays of
            /// the declared size. SRB_Cmd is set to zero, which equals SC_HA_INQUIRY.
            /// </summary>
            public void Clear ()
            {
                SRB_Cmd = SRB_Status = SRB_HaID = SRB_Flags = 0;
                SRB_Hdr_Rsvd = 0;
                HA_Count = HA_SCSI_ID = 0;
                if (HA_ManagerId == null) HA_ManagerId = new byte[16]; else Array.Clear (HA_ManagerId, 0, HA_ManagerId.Length);
                if (HA_Identifier == null) HA_Identifier = new byte[16]; else Array.Clear (HA_Identifier, 0, HA_Identifier.Length);
                if (HA_Unique == null) HA_Unique = new byte[16]; else Array.Clear (HA_Unique, 0, HA_Unique.Length);
                HA_Rsvd1 = 0;
                if (pad == null) pad = new byte[20]; else Array.Clear (pad, 0, pad.Length);
            }
        };

        /// <summary>
        /// Request block for SC_GET_DEV_TYPE: 8 header bytes, four single-byte fields and a 68-byte
        /// pad, 80 bytes with Pack=1.
        /// </summary>
        [StructLayout (LayoutKind.Sequential, Pack=1)]
        public struct SRB_GDEVBlock
        {
            public byte SRB_Cmd;		//* ASPI command code = SC_GET_DEV_TYPE
            public byte SRB_Status;		//   = SS_ASPI_IS_BUSY after DLL Initialization,
                                        //   = SS_NO_ADAPTERS  after DLL Initialization (new api implementation) or
                                        //   = SS_COMP after finding any adapters (both implementations)
            public byte SRB_HaID;		//* ASPI host adapter number, should be 0
            public byte SRB_Flags;		//   Reserved - Set to zero
            public uint SRB_Hdr_Rsvd;	//   Reserved - Set to Zero
            public byte SRB_Target;		//* Target's SCSI ID
            public byte SRB_Lun;		//* Target's LUN number, should be zero
            public byte SRB_DeviceType;	//   Target's peripheral device type
            public byte SRB_Rsvd1;		//   Reserved for alignment with previous versions
            [MarshalAs (UnmanagedType.ByValArray, SizeConst=68)]
            public byte[] pad;

            /// <summary>
            /// Presets SRB_Cmd to SC_GET_DEV_TYPE (0x01) and zeroes every other field, so only the
            /// adapter, target and LUN still need to be set before sending.
            /// </summary>
            public void Clear ()
            {
                SRB_Cmd = 0x01;
                SRB_Status = SRB_HaID = SRB_Flags = 0;
                SRB_Hdr_Rsvd = 0;
                SRB_Target = SRB_Lun = SRB_DeviceType = SRB_Rsvd1 = 0;
                if (pad == null) pad = new byte[68]; else Array.Clear (pad, 0, pad.Length);
            }
        };

        /// <summary>
        /// Request block for SC_EXEC_SCSI_CMD. Its two IntPtr fields change size with the process:
        /// 80 bytes in a 32-bit process and 88 in a 64-bit one, since each pointer grows from 4 to
        /// 8 bytes.
        /// </summary>
        [StructLayout (LayoutKind.Sequential, Pack=1)]
        public struct SRB_ExecSCSICmd
        {
            public byte			SRB_Cmd;	/* ASPI command code = SC_EXEC_SCSI_CMD */
            public byte			SRB_Status;	/* ASPI command status byte */
            public byte			SRB_HaID;	/* ASPI host adapter number */
            public byte			SRB_Flags;	/* ASPI request flags */
            public uint			SRB_Hdr_Rsvd;	/* Reserved, MUST = 0 */
            public byte			SRB_Target;	/* Target's SCSI ID */
            public byte			SRB_Lun;	/* Target's LUN number */
            public ushort		SRB_Rsvd1;	/* Reserved for Alignment */
            public uint			SRB_BufLen;	/* Data Allocation Length */
            /// <summary>
            /// Points to unmanaged memory of SRB_BufLen bytes that the device reads from or writes
            /// into. The caller owns it and has to keep it valid until the command has finished.
            /// </summary>
            public IntPtr		SRB_BufPointer;	/* Data Buffer Pointer */
            public byte			SRB_SenseLen;	/* Sense Allocation Length */
            public byte			SRB_CDBLen;	/* CDB Length */
            public byte			SRB_HaStat;	/* Host Adapter Status */
            public byte			SRB_TargStat;	/* Target Status */
            public IntPtr		SRB_PostProc;	/* Post routine */
            [MarshalAs (UnmanagedType.ByValArray, SizeConst=20)]
            public byte[]		SRB_Rsvd2;	/* Reserved, MUST = 0 */
            [MarshalAs (UnmanagedType.ByValArray, SizeConst=16)]
            public byte[]		CDBByte;	/* SCSI CDB */
            [MarshalAs (UnmanagedType.ByValArray, SizeConst=16)]
            public byte[]		SenseArea;	/* Request-Sense area */

            /// <summary>
            /// Presets SRB_Cmd to SC_EXEC_SCSI_CMD (0x02), zeroes lengths, statuses and both
            /// pointers, and allocates or zeroes the reserved area, the CDB bytes and the sense
            /// area.
            /// </summary>
            public void Clear ()
            {
                SRB_Cmd = 0x02;
                SRB_Status = SRB_HaID = SRB_Flags = 0;
                SRB_Hdr_Rsvd = 0;
                SRB_Target = SRB_Lun = 0;
                SRB_Rsvd1 = 0;
                SRB_BufLen = 0;
                SRB_BufPointer = IntPtr.Zero;
                SRB_SenseLen = SRB_CDBLen = SRB_HaStat = SRB_TargStat = 0;
                SRB_PostProc = IntPtr.Zero;
                if (SRB_Rsvd2 == null) SRB_Rsvd2 = new byte[20]; 
                Array.Clear (SRB_Rsvd2, 0, SRB_Rsvd2.Length);
                if (CDBByte == null) CDBByte = new byte[16]; 
                Array.Clear (CDBByte, 0, CDBByte.Length);
                if (SenseArea == null) SenseArea = new byte[16]; 
                Array.Clear (SenseArea, 0, SenseArea.Length);
            }

            /// <summary>
            /// Computed by Marshal.SizeOf on a fresh instance, so the result follows the pointer
            /// width of the running process (80 or 88 bytes, see above) instead of a fixed number.
            /// </summary>
            public static int Size
            {
                get
                {
                    return System.Runtime.InteropServices.Marshal.SizeOf (new SRB_ExecSCSICmd());
                }
            }
        };

        /// <summary>
        /// Request block for SC_RESET_DEV; the target and LUN select the device, and SRB_HaStat and
        /// SRB_TargStat carry the result back.
        /// </summary>
        [StructLayout (LayoutKind.Sequential, Pack=1)]
        public struct SRB_BusDeviceReset
        {
            public byte		SRB_Cmd;	/* ASPI command code = SC_RESET_DEV */
            public byte		SRB_Status;	/* ASPI command status byte */
            public byte		SRB_HaId;	/* ASPI host adapter number */
            public byte		SRB_Flags;	/* Reserved */
            public uint		SRB_Hdr_Rsvd;	/* Reserved, MUST = 0 */
            public byte		SRB_Target;	/* SCSI ID of device to reset */
            public byte		SRB_Lun;		/* LUN of device to reset */
            [MarshalAs (UnmanagedType.ByValArray, SizeConst=12)]
            public byte[]		SRB_Rsvd1;	/* Reserved for alignment */
            public byte		SRB_HaStat;	/* Host Adapter Status */
            public byte		SRB_TargStat;	/* Target Status */
            public IntPtr		SRB_PostProc;	/* Reserved, MUST = NULL */
            [MarshalAs (UnmanagedType.ByValArray, SizeConst=26)]
            public byte[]		SRB_Rsvd2;	/* Reserved, MUST = 0 */
            [MarshalAs (UnmanagedType.ByValArray, SizeConst=16)]
            public byte[]		pad;		/* Reserved */

            /// <summary>
            /// Zeroes every field, including SRB_Cmd, and allocates the three reserved arrays at
            /// 12, 26 and 16 bytes if they are null.
            /// </summary>
            public void Clear ()
            {
                SRB_Cmd = SRB_Status = SRB_HaId = SRB_Flags = 0;
                SRB_Hdr_Rsvd = 0;
                SRB_Target = SRB_Lun = 0;
                if (SRB_Rsvd1 == null) SRB_Rsvd1 = new byte[12];
                Array.Clear (SRB_Rsvd1, 0, SRB_Rsvd1.Length);
                SRB_HaStat = SRB_TargStat = 0;
                SRB_PostProc = IntPtr.Zero;
                if (SRB_Rsvd2 == null) SRB_Rsvd2 = new byte[26];
                Array.Clear (SRB_Rsvd2, 0, SRB_Rsvd2.Length);
                if (pad == null) pad = new byte[16];
                Array.Clear (pad, 0, pad.Length);
            }
        };

        /// <summary>
        /// Describes a caller-supplied buffer as a pointer followed by three 32-bit values; with
        /// Pack=1 this is 16 bytes in a 32-bit process and 20 in a 64-bit one.
        /// </summary>
        [StructLayout (LayoutKind.Sequential, Pack=1)]
        public struct ASPI32BUFF
        {
            public IntPtr	AB_BufPointer;	// pointer
            public uint 	AB_BufLen;
            public uint 	AB_ZeroFill;
            public uint 	AB_Reserved;

            public void Clear ()
            {
                AB_BufPointer = IntPtr.Zero;
                AB_BufLen = AB_ZeroFill = AB_Reserved = 0;
            }
        }

        /// <summary>
        /// Just the 8-byte header that every request block above begins with, with the same field
        /// order and packing.
        /// </summary>
        [StructLayout (LayoutKind.Sequential, Pack=1)]
        public struct SRB
        {
            public byte SRB_Cmd;		/* ASPI command code */
            public byte SRB_Status;		/* ASPI command status byte */
            public byte SRB_HaId;		/* ASPI host adapter number */
            public byte SRB_Flags;		/* ASPI request flags */
            public uint SRB_Hdr_Rsvd;	/* Reserved, MUST = 0 */

            public void Clear ()
            {
                SRB_Cmd = SRB_Status = SRB_HaId = SRB_Flags = 0;
                SRB_Hdr_Rsvd = 0;
            }
        };

        /// <summary>
        /// Layout of feature data: an 8-byte header followed by FeatureDescrLen bytes of
        /// descriptors, which are stored as raw bytes and parsed on demand.
        /// </summary>
        [StructLayout (LayoutKind.Sequential, Pack=1)]
        public struct FeatureInfo
        {
            public uint		DataLength;
            public byte		Reserved1;
            public byte		Reserved2;
            public ushort	CurProfile;
            [MarshalAs (UnmanagedType.ByValArray, SizeConst=FeatureDescrLen)]
            public byte[]	descriptors;

            /// <summary>
            /// Allocates the descriptor array at FeatureDescrLen bytes if it is null, then zeroes
            /// it, so the ByValArray field matches its SizeConst.
            /// </summary>
            public void Clear ()
            {
                DataLength = 0;
                Reserved1 = Reserved2 = 0;
                CurProfile = 0;
                if (descriptors == null) descriptors = new byte[FeatureDescrLen];
                Array.Clear (descriptors, 0, descriptors.Length);
            }

            public static int Size
            {
                get
                {
                    return FeatureHeaderLen + FeatureDescrLen;
                }
            }

            /// <summary>
            /// Parses only the first descriptor, which starts at offset 0 of descriptors (just
            /// after the 8-byte header). At least 4 bytes are needed for the code, version and
            /// length fields; with fewer bytes, or null, the target is cleared and false is
            /// returned. Any exception thrown while parsing is caught here.
            /// </summary>
            public bool GetFeatureDescriptor (ref FeatureDescriptor featureDescr)
            {
                bool b = (descriptors != null && descriptors.Length >= 4);
                if (b)
                {
                    try
                    {
                        featureDescr.FromByteArray (descriptors, 0);
                        b = true;
                    }
                    catch (Exception)
                    {
                    }
                }
                if (!b)
                    featureDescr.Clear ();
                return b;
            }
        }

        public class FeatureDescriptor
        {
            public ushort	FeatureCode;
            internal byte	Version;
            internal byte	AddLength;
            public byte[]	Data;


            /// <summary>
            /// The version sits in bits 2 to 5 of the version byte. For a version byte of 0x0B
            /// (binary 1011): (0x0B &gt;&gt; 2) &amp; 0xF = 2, bit 1 is set so IsPersistent is
            /// true, and bit 0 is set so IsCurrent is true.
            /// </summary>
            public byte FeatureVersion
            {
                get
                {
                    return (byte) ((Version >> 2) & 0xf);
                }
            }
            public bool IsPersistent
            {
                get
                {
                    return ((Version >> 1) & 0x1) != 0;
                }
            }
            public bool IsCurrent
            {
                get
                {
                    return (Version & 0x1) != 0;
                }
            }
            public byte AdditionalLength
            {
                get
                {
                    return AddLength;
                }
            }




            /// <summary>
            /// Reads a 4-byte descriptor header at startIndex (two bytes of feature code, then the
            /// version byte and the additional length) and copies the AddLength bytes that follow
            /// into Data. If fewer bytes remain, the copy is cut short and the rest of Data stays
            /// zero: with AddLength 8, a 10-byte array and startIndex 0, 6 bytes are copied and the
            /// last 2 stay 0. An array shorter than startIndex+4 throws on the index reads.
            /// </summary>
            public void FromByteArray (byte[] b, int startIndex)
            {
                FeatureCode = Common.MiscFunc.MakeUShort(b, startIndex);
                Version = b[startIndex+2];
                AddLength = b[startIndex+3];
                Data = new byte[AddLength];
                Array.Copy (b, startIndex+4, Data, 0, Math.Min (Data.Length, b.Length-startIndex-4));
            }

            /// <summary>
            /// Data becomes null, not an empty array; the CDReadFeatureDescriptor flags check for
            /// null and return false.
            /// </summary>
            public void Clear ()
            {
                FeatureCode = 0;
                Version = AddLength = 0;
                Data = null;
            }
        }

        /// <summary>
        /// Reads flag bits from the first byte of Data. Both properties return false when Data is
        /// null or empty: 0x02 marks C2 error pointers and 0x01 marks CD-Text, so a first byte of
        /// 0x03 reports both.
        /// </summary>
        public class CDReadFeatureDescriptor : FeatureDescriptor
        {
            public bool		SupportsC2ErrorPointers
            {
                get
                {
                    return (Data != null && Data.Length > 0 && (Data[0] & 0x02) != 0);
                }
            }
            public bool		SupportsCDText
            {
                get
                {
                    return (Data != null && Data.Length > 0 && (Data[0] & 0x01) != 0);
                }
            }
        }


        /// <summary>
        /// Wraps a sense byte array and stores the reference, not a copy, so later changes to the
        /// array show through the properties. Each property returns the byte at a fixed index, or 0
        /// when the array is null or too short; with a 14-byte array from SENSE_LEN, indices 0 to
        /// 13 are read and FieldRepUCode (index 14) and later properties return 0.
        /// </summary>
        internal class AspiSense
        {
			// error codes
			public const byte SERROR_CURRENT  = 0x70;
			public const byte SERROR_DEFERED  = 0x71;
			/// <summary>
			/// Top bit of ErrorCode; it is a separate flag from the 0x70/0x71 response codes and is
			/// not masked off by ErrorCode.
			/// </summary>
			public const byte SENSE_VALID = unchecked((byte)0x80);

			// SegmentNum
			public const byte SENSE_FILEMRK = unchecked((byte)0x80);
			/// <summary>
			/// The cast applies to 0x80 before the shift, and the shifted result still fits a byte,
			/// so the constant is 0x40; SENSE_ILI works the same way and gives 0x20.
			/// </summary>
			public const byte SENSE_EOM =     unchecked((byte)0x80>>1); // Bit 0x40
			public const byte SENSE_ILI =     unchecked((byte)0x80>>2); // Bit 0x20

			// SenseKeyCWA
			public const byte KEY_NOSENSE      = unchecked((byte)0x0);
			public const byte KEY_RECERROR     = unchecked((byte)0x1);
			public const byte KEY_NOTREADY     = unchecked((byte)0x2);
			public const byte KEY_MEDIUMERR    = unchecked((byte)0x3);
			public const byte KEY_HARDERROR    = unchecked((byte)0x4);
			public const byte KEY_ILLGLREQ     = unchecked((byte)0x5);
			public const byte KEY_UNITATT      = unchecked((byte)0x6);
			public const byte KEY_DATAPROT     = unchecked((byte)0x7);
			public const byte KEY_BLANKCHK     = unchecked((byte)0x8);
			public const byte KEY_VENDSPEC     = unchecked((byte)0x9);
			public const byte KEY_COPYABORT    = unchecked((byte)0xa);
			public const byte KEY_EQUAL	       = unchecked((byte)0xc);
			public const byte KEY_VOLOVRFLW    = unchecked((byte)0xd);
			public const byte KEY_MISCOMP      = unchecked((byte)0xe);
			public const byte KEY_RESERVED     = unchecked((byte)0xf);

            private byte[] sense = null;

            internal AspiSense (byte[] sense)
            {
                this.sense = sense;
            }

		    internal byte ErrorCode
		    {
			    get
			    {
                    return sense != null && sense.Length>0 ? sense[0] : (byte) 0;
			    }
		    }
		    internal byte SegmentNum
		    {
			    get
			    {
				    return sense!=null && sense.Length>1 ? sense[1] : (byte) 0;
			    }
		    }
		    internal byte SenseKey
		    {
			    get
			    {
				    return sense!=null && sense.Length>2 ? sense[2] : (byte) 0;
			    }
		    }
		    internal byte InfoByte0
		    {
			    get
			    {
				    return sense!=null && sense.Length>3 ? sense[3] : (byte) 0;
			    }
		    }
		    internal byte InfoByte1
		    {
			    get
			    {
				    return sense!=null && sense.Length>4 ? sense[4] : (byte) 0;
			    }
		    }
		    internal byte InfoByte2
		    {
			    get
			    {
				    return sense!=null && sense.Length>5 ? sense[5] : (byte) 0;
			    }
		    }
		    internal byte InfoByte3
		    {
			    get
			    {
				    return sense!=null && sense.Length>6 ? sense[6] : (byte) 0;
			    }
		    }
		    internal byte AddSenLen
		    {
			    get
			    {
				    return sense!=null && sense.Length>7 ? sense[7] : (byte) 0;
			    }
		    }
		    internal byte ComSpecInf0
		    {
			    get
			    {
				    return sense!=null && sense.Length>8 ? sense[8] : (byte) 0;
			    }
		    }
		    internal byte ComSpecInf1
		    {
			    get
			    {
				    return sense!=null && sense.Length>9 ? sense[9] : (byte) 0;
			    }
		    }
		    internal byte ComSpecInf2
		    {
			    get
			    {
				    return sense!=null && sense.Length>10 ? sense[10] : (byte) 0;
			    }
		    }
		    internal byte ComSpecInf3
		    {
			    get
			    {
				    return sense!=null && sense.Length>11 ? sense[11] : (byte) 0;
			    }
		    }
		    internal byte AddSenseCode
		    {
			    get
			    {
				    return sense!=null && sense.Length>12 ? sense[12] : (byte) 0;
			    }
		    }
		    internal byte AddSenQual
		    {
			    get
			    {
				    return sense!=null && sense.Length>13 ? sense[13] : (byte) 0;
			    }
		    }
		    internal byte FieldRepUCode
		    {
			    get
			    {
				    return sense!=null && sense.Length>14 ? sense[14] : (byte) 0;
			    }
		    }
		    internal byte SenKeySpec15
		    {
			    get
			    {
				    return sense!=null && sense.Length>15 ? sense[15] : (byte) 0;
			    }
		    }
		    internal byte SenKeySpec16
		    {
			    get
			    {
				    return sense!=null && sense.Length>16 ? sense[16] : (byte) 0;
			    }
		    }
		    internal byte SenKeySpec17
		    {
			    get
			    {
				    return sense!=null && sense.Length>17 ? sense[17] : (byte) 0;
			    }
		    }
		    internal byte AddSenseBytes
		    {
			    get
			    {
				    return sense!=null && sense.Length>18 ? sense[18] : (byte) 0;
			    }
		    }

		    // Compound Properties
		    internal bool IsDeferred
		    {
			    get
			    {
				    // Masks ErrorCode with 0x70 | 0x71 = 0x71 and requires all of those bits. So
				    // 0x71 gives true, 0x70 gives 0x70 and false, and 0xF1 (valid bit set) still
				    // gives 0x71 and true, because the valid bit lies outside the mask.
				    return (ErrorCode & (SERROR_CURRENT | SERROR_DEFERED)) == SERROR_DEFERED;
			    }
		    }
        }



    }
}
