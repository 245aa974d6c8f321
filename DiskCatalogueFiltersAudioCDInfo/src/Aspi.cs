namespace DiskCatalogue.Filters.AudioCDInfo
{
  using System;
  using System.Collections;
  using System.Diagnostics;
  using System.Runtime.InteropServices;
  using System.Text;
  using System.Threading;
  using DiskCatalogue.Filters.MP3FreeDBInfo;

  /// <summary>
  /// This class provides support for using SCSI devices. It is based on the Advanced SCSI Programming
  /// Interface (WNASPI32.dll). 
  /// </summary>
  internal class Aspi
  {
    /// <summary>
    /// Holds the packed result of GetASPI32SupportInfo and is shared by every instance. It starts
    /// as all ones so that AspiStatus reads 0x0f, which counts as not initialized, and
    /// InitializeASPI then makes the first call.
    /// </summary>
    static uint               aspiInfo             = 0xffffffff;
    string                    lastError            = string.Empty;
    Hashtable                 scsiAdapters         = new System.Collections.Hashtable();
    ArrayList                 scsiDevices          = new System.Collections.ArrayList();
    Hashtable                 cdDrives             = new System.Collections.Hashtable();

    #region DeviceInfo class
    /// <summary>
    /// Provide information to identify SCSI device.
    /// </summary>
    public class DeviceInfo
    {
      byte                hostAdapter    = 0;
      byte                target         = 0;
      byte                lun            = 0;
      string              driveRoot      = string.Empty;

      /// <summary>
      /// Create a DeviceInfo object.
      /// </summary>
      /// <param name="HostAdapter"></param>
      /// <param name="Target"></param>
      /// <param name="LUN"></param>
      /// <param name="DriveRoot"></param>
      public DeviceInfo(byte HostAdapter, byte Target, byte LUN, string DriveRoot)
      {
        hostAdapter = HostAdapter;
        target = Target;
        lun = LUN;
        driveRoot = DriveRoot;
      }
      /// <summary>
      /// Returns the HostAdapter identifier for the device.
      /// </summary>
      public byte HostAdapter
      {
        get { return hostAdapter; }
      }
      /// <summary>
      /// Returns the Target identifier for the device.
      /// </summary>
      public byte Target
      {
        get { return target; }
      }
      /// <summary>
      /// Returns the Logical Unit Number for the device.
      /// </summary>
      public byte LUN
      {
        get { return lun; }
      }
      /// <summary>
      /// Returns or sets the root path for the device.
      /// </summary>
      public string DriveRoot
      {
        get { return driveRoot; }
        set { driveRoot = value; }
      }
    }
    #endregion

    /// <summary>
    /// Create a new ASPI object. Note that in order to use this object, the WNASPI32.dll must be on the path.
    /// </summary>
    public Aspi()
    {
      // Drives are found once, here. Later changes to the machine's drives are not seen by this
      // object.
      GetCDDrives();
    }

    /// <summary>
    /// Returns the last known error for ASPI.
    /// </summary>
    public string LastError
    { get { return lastError; } }

    /// <summary>
    /// Initialized the WNASPI32.dll if not already done.
    /// </summary>
    /// <returns>True if the ASPI was initialized.</returns>
    bool InitializeASPI()
    {
      // If the call throws, aspiInfo becomes 0 and the status reads as not ready. Every later call
      // therefore tries again instead of keeping the failure.
      if (!AspiInitialized)
      {
        try
        {
          aspiInfo = AspiDefs.GetASPI32SupportInfo();
        }
        catch(Exception)
        {
          aspiInfo = 0;
        }
      }
      return AspiInitialized;
    }

    /// <summary>
    /// Identifies all available CD-ROM drives on the machine.
    /// </summary>
    void GetCDDrives()
    {
      // Clears any error left over from an earlier call. Enumeration stays quiet and does nothing
      // when ASPI is not ready.
      lastError = string.Empty;
      InitializeASPI();
      if (AspiInitialized)
      {
        // For each possible adapter
        for (byte adapter = 0; adapter < AdapterCount; adapter++)
        {
          // Get information about the adapter
          AspiDefs.SRB_HAInquiry inquiry = new AspiDefs.SRB_HAInquiry();
          inquiry.Clear();
          inquiry.SRB_HaID = adapter;
          AspiDefs.SendASPI32Command(ref inquiry);
          // A status of 1 means the command completed. Adapters that answer any other way are
          // skipped with all their targets.
          if (inquiry.SRB_Status == 1)
          {
            string id    =  Encoding.Default.GetString(inquiry.HA_Identifier);
            id           =  id.TrimEnd('\0');
            scsiAdapters.Add(adapter, inquiry);
            // Reads the target count the adapter reports. A value of 0 means the adapter gave
            // none, so the usual eight targets are probed.
            byte maxTargets = inquiry.HA_Unique[3];
            if (maxTargets == 0)
            {
              maxTargets = 8;
            }
            for (byte target = 0; target < maxTargets; target++)
            {
              // Each target is probed at LUN 0 to 7. Every device that answers is kept in
              // scsiDevices, whatever its type.
              for (byte lun = 0; lun < 8; lun++)
              {
                AspiDefs.SRB_GDEVBlock deviceBlock = new AspiDefs.SRB_GDEVBlock();
                deviceBlock.Clear();
                deviceBlock.SRB_HaID  = adapter;
                deviceBlock.SRB_Target = target;
                deviceBlock.SRB_Lun = lun;

                AspiDefs.SendASPI32Command(ref deviceBlock);
                if (deviceBlock.SRB_Status == 1)
                {
                  scsiDevices.Add(deviceBlock);
                  // SCSI peripheral type 5 is a CD-ROM device. Each key is a new DeviceInfo that
                  // is compared by reference, so no two keys collide. DriveRoot is filled in later
                  // by UpdateDriveLetters.
                  if (deviceBlock.SRB_DeviceType == 5)
                  {
                    cdDrives.Add(new DeviceInfo(adapter, target, lun, string.Empty) , deviceBlock);
                  }
                }
              }
            }
          }
        }
        // Drive letters can only be matched after the cdDrives table has been filled.
        UpdateDriveLetters();
      }
    }

    /// <summary>
    /// Matches up the drive letter to the appropriate device.
    /// </summary>
    void UpdateDriveLetters()
    {
      // Looks up the SCSI address of each Windows CD drive and copies its drive root into the ASPI
      // entry whose adapter, target and LUN match. The first match wins. Entries that match
      // nothing keep an empty DriveRoot.
      Spti spti = new Spti();
      // query the drive letters for each CD drive
      for (int index = 0; index < CDDriveList.CDDrives.CDDriveCount; index++)
      {
        WinIOCTL.SCSI_ADDRESS address = spti.GetSCSIDiskInfo(index);
        foreach (DeviceInfo info in cdDrives.Keys)
        {
          if (info.HostAdapter == address.PortNumber &&
              info.Target == address.TargetId &&
              info.LUN == address.Lun)
          {
            info.DriveRoot = CDDriveList.CDDrives.GetCDDrive(index);
            break;
          }
        }			
      }
    }

    /// <summary>
    /// Returns the status of ASPI.
    /// </summary>
    public byte AspiStatus
    {
      get
      {
        // The status sits in bits 8 to 11 of the support info. For 0x0102, the status is 1 and the
        // adapter count is 2.
        return Convert.ToByte((aspiInfo >> 8) & 0x0f);
      }
    }
    /// <summary>
    /// Returns the number of SCSI adapters.
    /// </summary>
    public byte AdapterCount
    {
      get
      {
        if (!AspiInitialized)
        {
          return 0;
        }
        // Only the low four bits hold the adapter count, so the count is at most 15.
        return Convert.ToByte(aspiInfo & 0x0f);
      }
    }
    /// <summary>
    /// Indicates if the attached CD-Rom drive supports reading CD-Text.
    /// </summary>
    /// <param name="cdDriveIndex">cdIndex param for the various CDRom functions.</param>
    /// <returns>True if CD-Text is supported, false otherwise.</returns>
    public bool IsCDTextFeatureAvailable(int cdDriveIndex)
    {
      bool found = AspiInitialized;
      if (found)
      {
        // CD-Text support is judged from the file version of WNASPI32.DLL in the system folder,
        // compared as a "major.minor" string. The drive index is not used.
        string file = Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\WNASPI32.DLL";
        FileVersionInfo version = FileVersionInfo.GetVersionInfo(file);
        string ver = string.Format("{0}.{1}", version.FileMajorPart, version.FileMinorPart);
        found = string.Compare(ver, "4.7") >= 0;
      }


      return found;
    }
    /// <summary>
    /// Returns the ASPI status - indicates that ASPI is ready.
    /// </summary>
    public bool AspiInitialized
    {
      get
      {
        // Ready means a status of 1 or 232.
        return (AspiStatus == 1) || (AspiStatus == 232);
      }
    }
    /// <summary>
    /// Returns the number of adapters that are SCSI adapters. If this value is zero,
    /// SCSI adapters could not be found.
    /// </summary>
    public int SCSIAdapterCount
    {
      get { return scsiAdapters.Count; }
    }
    /// <summary>
    /// Returns the data for an designated SCSI adapter.
    /// </summary>
    /// <param name="i">The index for the requested SCSI adapter.</param>
    /// <returns>An AspiDefs.SRB_HAInquiry object that describes the specified SCSI adapter.</returns>
    public AspiDefs.SRB_HAInquiry GetSCSIAdapter(int i)
    {
      // Adapters are stored under byte keys, so the index is cast to byte to find the entry. An
      // unknown index gives null, and the cast to the struct type then throws.
      return (AspiDefs.SRB_HAInquiry)scsiAdapters[(byte)i];
    }
    /// <summary>
    /// Returns the number of SCSI devices.
    /// </summary>
    public int SCSIDeviceCount
    {
      get { return scsiDevices.Count; }
    }
    /// <summary>
    /// Returns a SCSI device based in the index.
    /// </summary>
    /// <param name="i">The index for the requested SCSI device.</param>
    /// <returns>An AspiDefs.SRB_GDEVBlock object that describes the SCSI device.</returns>
    public AspiDefs.SRB_GDEVBlock GetSCSIDevice(int i)
    {
      return (AspiDefs.SRB_GDEVBlock)scsiDevices[i];
    }
    /// <summary>
    /// Returns the number of CD drives identified on the system
    /// </summary>
    public int CDDriveCount
    {
      get { return cdDrives.Count; }
    }
    /// <summary>
    /// Returns ASPI information about the specified CD drive
    /// </summary>
    /// <param name="cdIndex">The index of the CD Drive - zero based</param>
    /// <returns>The device information.</returns>
    public DeviceInfo GetCDDriveInfo(int cdIndex)
    {
      // The index is the position in the Hashtable's key enumeration, so it does not follow the
      // probe order. Any index outside 0 to CDDriveCount - 1 returns null.
      int         i       = 0;
      DeviceInfo  info    = null;
      foreach (DeviceInfo key in this.cdDrives.Keys)
      {
        if (i == cdIndex)
        {
          info = key;
          break;
        }
        i++;
      }
      return info;
    }

    /// <summary>
    /// Returns the index for a CD drive based on the drive letter
    /// </summary>
    /// <param name="drive">The path for the drive letter</param>
    /// <returns>The index for the CD drive or -1 if not found</returns>
    public int GetDriveIndex(string drive)
    {
      string testDrive = drive;
      // Removes one trailing separator, so "D:\" and "D:/" are both compared as "D:". The
      // comparison ignores case.
      if (testDrive.EndsWith(@"\") || testDrive.EndsWith("/"))
      {
        testDrive = testDrive.Substring(0, testDrive.Length - 1);
      }
      for (int i = 0; i < CDDriveCount; i++)
      {
        if (string.Compare(GetCDDriveInfo(i).DriveRoot, testDrive, true) == 0)
        {
          return i;
        }
      }
      return -1;
    }

    /// <summary>
    /// Returns the Track Table for the designated CD Drive
    /// </summary>
    /// <param name="cdIndex">The index of the CD Drive in the collection.</param>
    /// <returns>The CDTOC.TOC information.</returns>
    public CDTOC.TOC ReadTOC(int cdIndex)
    {
      lastError = string.Empty;
      CDTOC.TOC               toc              =  new CDTOC.TOC();
      toc.Clear();
      IntPtr                  vpSrbBlock       =  IntPtr.Zero;

      // A negative index returns the cleared TOC with no error set.
      if (cdIndex >= 0)
      {
        DeviceInfo deviceInfo = GetCDDriveInfo(cdIndex);

        // An event to attach to the Read buffer.
        ManualResetEvent                eventComplete      =  new ManualResetEvent(false);

        // The workspace for the entire ASPI command
        AspiDefs.SRB_ExecSCSICmd        SRB                =  new AspiDefs.SRB_ExecSCSICmd();
        SRB.Clear();
        SRB.SRB_HaID         =  deviceInfo.HostAdapter;
        SRB.SRB_Target       =  deviceInfo.Target;
        SRB.SRB_Lun          =  deviceInfo.LUN;
        // The same 0x48 flags are used by every command in this class. They go with the event
        // handle placed in SRB_PostProc.
        SRB.SRB_Flags        =  0x48;

        // Define the buffer information
        SRB.SRB_BufLen       =  Convert.ToUInt32(CDTOC.TOC.Size);
        SRB.SRB_BufPointer   =  Marshal.AllocHGlobal(Convert.ToInt32(SRB.SRB_BufLen));
        try
        {
          // The cleared TOC is copied in first so that the buffer starts zeroed, even if the drive
          // fills only part of it.
          Marshal.StructureToPtr(toc, SRB.SRB_BufPointer, true);
          
          // Other properties of the buffer.
          SRB.SRB_SenseLen     = 14;
          SRB.SRB_CDBLen       = 10;
          SRB.SRB_PostProc     = eventComplete.Handle;

          // Setup the command section
          SRB.CDBByte[0]   = 0x43;
          SRB.CDBByte[1]   = 0x02;                          // MSF Format for CDTOC - Track number must be 0 for this buffer format
          SRB.CDBByte[2]   = 0x00;                          // Track Table
          SRB.CDBByte[6]   = 0x00;
          // The allocation length goes into CDB bytes 7 and 8, high byte first. For a buffer of
          // 804 bytes (0x0324) these are 0x03 and 0x24. The buffer size must fit in 16 bits.
          SRB.CDBByte[7]   = Convert.ToByte((SRB.SRB_BufLen >> 8) & 0xff);
          SRB.CDBByte[8]   = Convert.ToByte((SRB.SRB_BufLen) & 0xff);
          SRB.CDBByte[9]   = 0x00;

          // Get a handle to the ASPI command block
          // The Aspi command block must be pinned in memory because it is modified
          // in the low level read - we can free the handle if we are done with the SRB.
          eventComplete.Reset();
          // The SRB is copied to unmanaged memory because ASPI writes its status and sense data
          // back into it after the call returns. The managed copy is refreshed from that memory
          // afterwards.
          vpSrbBlock = Marshal.AllocHGlobal(AspiDefs.SRB_ExecSCSICmd.Size);
          Marshal.StructureToPtr(SRB, vpSrbBlock, true);
          uint result = AspiDefs.SendASPI32Command(vpSrbBlock);
          if (result == 0)
          {
            // The wait happens only when the send call returns 0. The buffer and SRB are read back
            // once the command has finished, and AspiError then decides whether the result is used.
            eventComplete.WaitOne();
          }
          eventComplete.Close();

          // Update the TOC from the buffer
          toc  = (CDTOC.TOC)Marshal.PtrToStructure(SRB.SRB_BufPointer, typeof(CDTOC.TOC));

          // The length is delivered in higher order first.
          toc.tocLen = (ushort)((toc.tocLen >> 8) | (toc.tocLen << 8));
          
          // Update the SRB_ExecSRB_CSICmd and get the sense buffer
          SRB = (AspiDefs.SRB_ExecSCSICmd)Marshal.PtrToStructure(vpSrbBlock, typeof(AspiDefs.SRB_ExecSCSICmd));
        } 
        finally
        {
          // FreeHGlobal does nothing for IntPtr.Zero, so this is safe when an exception came
          // before vpSrbBlock was allocated.
          Marshal.FreeHGlobal(vpSrbBlock);
          Marshal.FreeHGlobal(SRB.SRB_BufPointer);
        }
        // On failure the message is kept in LastError and a cleared TOC is returned instead of
        // partial data.
        AspiError error = new AspiError(SRB);
        if (!error.Succeeded)
        {
          lastError = error.ErrorMessage;
          toc.Clear();
        }
      }
      return toc;
    }

    /// <summary>
    /// Returns the CDText for the designated CD Drive
    /// </summary>
    /// <param name="cdIndex">The index of the CD Drive in the collection.</param>
    /// <returns>The CDTOC.CDTEXT information.</returns>
    public CDTOC.CDTEXT ReadCDTEXT(int cdIndex)
    {
      lastError = string.Empty;
      CDTOC.CDTEXT            cdText           =  new CDTOC.CDTEXT();
      cdText.Clear();
      IntPtr                  vpSrbBlock       =  IntPtr.Zero;

      // A negative index returns cleared CD-Text with no error set.
      if (cdIndex >= 0)
      {
        DeviceInfo deviceInfo = GetCDDriveInfo(cdIndex);

        // An event to attach to the Read buffer.
        ManualResetEvent                eventComplete      =  new ManualResetEvent(false);

        // The workspace for the entire ASPI command
        AspiDefs.SRB_ExecSCSICmd        SRB                =  new AspiDefs.SRB_ExecSCSICmd();
        SRB.Clear();
        SRB.SRB_HaID         =  deviceInfo.HostAdapter;
        SRB.SRB_Target       =  deviceInfo.Target;
        SRB.SRB_Lun          =  deviceInfo.LUN;
        SRB.SRB_Flags        =  0x48;

        // Define the buffer information
        SRB.SRB_BufLen       =  Convert.ToUInt32(CDTOC.CDTEXT.Size);
		SRB.SRB_BufPointer   =  Marshal.AllocHGlobal(Convert.ToInt32(SRB.SRB_BufLen));
        try
        {
          Marshal.StructureToPtr(cdText, SRB.SRB_BufPointer, true);
          
          // Other properties of the buffer.
          SRB.SRB_SenseLen     = 14;
          SRB.SRB_CDBLen       = 10;
          SRB.SRB_PostProc     = eventComplete.Handle;

          // Setup the command section
          SRB.CDBByte[0]   = 0x43;
          SRB.CDBByte[1]   = 0x02;                          // MSF Format for CDTOC - Track number must be 0 for this buffer format
          // Format 5 asks for CD-Text in place of the track table. Everything else in the command
          // is the same as in ReadTOC.
          SRB.CDBByte[2]   = 0x05;                          // CD Text
          SRB.CDBByte[6]   = 0x00;
          SRB.CDBByte[7]   = Convert.ToByte((SRB.SRB_BufLen >> 8) & 0xff);
          SRB.CDBByte[8]   = Convert.ToByte((SRB.SRB_BufLen) & 0xff);
          SRB.CDBByte[9]   = 0x00;

          // Get a handle to the ASPI command block
          // The Aspi command block must be pinned in memory because it is modified
          // in the low level read - we can free the handle if we are done with the SRB.
          eventComplete.Reset();
          vpSrbBlock = Marshal.AllocHGlobal(AspiDefs.SRB_ExecSCSICmd.Size);
          Marshal.StructureToPtr(SRB, vpSrbBlock, true);
          uint result = AspiDefs.SendASPI32Command(vpSrbBlock);
          if (result == 0)
          {
            eventComplete.WaitOne();
          }
          eventComplete.Close();

          // Update the TOC from the buffer
          cdText  = (CDTOC.CDTEXT)Marshal.PtrToStructure(SRB.SRB_BufPointer, typeof(CDTOC.CDTEXT));

          // The length is delivered in higher order first.
          cdText.tocLen = (ushort)((cdText.tocLen >> 8) | (cdText.tocLen << 8));
          
          // Update the SRB_ExecSRB_CSICmd and get the sense buffer
          SRB = (AspiDefs.SRB_ExecSCSICmd)Marshal.PtrToStructure(vpSrbBlock, typeof(AspiDefs.SRB_ExecSCSICmd));
        }
        finally
        {
          Marshal.FreeHGlobal(vpSrbBlock);
          Marshal.FreeHGlobal(SRB.SRB_BufPointer);
        }

        AspiError error = new AspiError(SRB);
        if (!error.Succeeded)
        {
          lastError = error.ErrorMessage;
          cdText.Clear();
        }
        else if (cdText.TocLen < CDTOC.CDTextPackData.Size)
        {
          cdText.Clear();
        }
      }
      return cdText;
    }

    /// <summary>
    /// Returns the requested information from CD Drive
    /// </summary>
    /// <param name="cdIndex">The index of the CD Drive in the collection.</param>
    /// <param name="featureNumber">The feature to read</param>
    /// <returns>The requested feature if available or probably an error if not.</returns>
    public AspiDefs.FeatureInfo ReadDeviceConfig(int cdIndex, uint featureNumber)
    {
      lastError = string.Empty;
      AspiDefs.FeatureInfo    config           =  new AspiDefs.FeatureInfo();
      config.Clear();

      // There is no check of the index here. An index with no drive gives null, and the next line
      // then throws.
      DeviceInfo deviceInfo = GetCDDriveInfo(cdIndex);

      // An event to attach to the Read buffer.
      ManualResetEvent                eventComplete      =  new ManualResetEvent(false);

      // The workspace for the entire ASPI command
      AspiDefs.SRB_ExecSCSICmd        SRB                =  new AspiDefs.SRB_ExecSCSICmd();
      SRB.Clear();
      SRB.SRB_HaID         =  deviceInfo.HostAdapter;
      SRB.SRB_Target       =  deviceInfo.Target;
      SRB.SRB_Lun          =  deviceInfo.LUN;
      SRB.SRB_Flags        =  0x48;

      // Define the buffer information
      SRB.SRB_BufLen       =  Convert.ToUInt32(AspiDefs.FeatureInfo.Size);
      SRB.SRB_BufPointer   =  Marshal.AllocHGlobal(Convert.ToInt32(SRB.SRB_BufLen));
      IntPtr               pCommand           =  IntPtr.Zero;
      try
      {
        Marshal.StructureToPtr(config, SRB.SRB_BufPointer, true);
        
        // Other properties of the buffer.
        SRB.SRB_SenseLen     = 14;
        SRB.SRB_CDBLen       = 10;
        SRB.SRB_PostProc     = eventComplete.Handle;

        // Setup the command section
        SRB.CDBByte[0]   = 0x46;
        // Feature numbers are 16 bits, sent high byte first in CDB bytes 2 and 3. For feature
        // 0x001E these are 0x00 and 0x1E. Any higher bits of featureNumber are dropped.
        SRB.CDBByte[1]   = 0x02;                          
        SRB.CDBByte[2]   = Convert.ToByte((featureNumber >> 8) & 0xff);
        SRB.CDBByte[3]   = Convert.ToByte((featureNumber) & 0xff);
        SRB.CDBByte[7]   = Convert.ToByte((SRB.SRB_BufLen >> 8) & 0xff);
        SRB.CDBByte[8]   = Convert.ToByte((SRB.SRB_BufLen) & 0xff);
        SRB.CDBByte[9]   = 0x00;

        // Get a handle to the ASPI command block
        // The Aspi command block must be pinned in memory because it is modified
        // in the low level read - we can free the handle if we are done with the SRB.
        eventComplete.Reset();
        pCommand = Marshal.AllocHGlobal(AspiDefs.SRB_ExecSCSICmd.Size);
        Marshal.StructureToPtr(SRB, pCommand, true);
        uint result = AspiDefs.SendASPI32Command(pCommand);
        if (result == 0)
        {
          eventComplete.WaitOne();
        }
        eventComplete.Close();

        // Update the feature from the buffer
        config  = (AspiDefs.FeatureInfo)Marshal.PtrToStructure(SRB.SRB_BufPointer, typeof(AspiDefs.FeatureInfo));

        // DataLength must be reversed
        config.DataLength = (config.DataLength >> 24) | (config.DataLength << 24) |
                            ((config.DataLength >> 8) & 0x0000ff00) |
                            ((config.DataLength << 8) & 0x00ff0000);
        
        // Update the SRB_ExecSRB_CSICmd and get the sense buffer
        SRB = (AspiDefs.SRB_ExecSCSICmd)Marshal.PtrToStructure(pCommand, typeof(AspiDefs.SRB_ExecSCSICmd));
      }
      finally
      {
        Marshal.FreeHGlobal(pCommand);
        Marshal.FreeHGlobal(SRB.SRB_BufPointer);
      }

      AspiError error = new AspiError(SRB);
      if (!error.Succeeded)
      {
        lastError = error.ErrorMessage;
        config.Clear();
      }
      return config;
    }

    /// <summary>
    /// Reads data from the CD.
    /// </summary>
    /// <param name="cdIndex">The index of the CD Drive in the collection.</param>
    /// <param name="sectorType">Type of Sector.</param>
    /// <param name="startLBA">The logical block address.</param>
    /// <param name="readLength">Total data to read.</param>
    /// <param name="includeSync">True if including the synchronization bytes.</param>
    /// <param name="headCode">Which header codes to include.</param>
    /// <param name="includeUserData">True to include user data.</param>
    /// <param name="includeEdcAndEcc">True to include EDC and ECC data</param>
    /// <param name="errorField">Which Error fields to include.</param>
    /// <param name="subchannel">Which subchannels to inlude.</param>
    /// <returns>The data requested or null if an error occurred.</returns>
    public byte[] ReadCD(int cdIndex, SCSIDefs.ReadCDExpectedSectorType sectorType, 
                         uint startLBA, ushort readLength, 
                         bool includeSync, SCSIDefs.ReadCDHeaderCode headCode, bool includeUserData,
                         bool includeEdcAndEcc, SCSIDefs.ReadCDErrorField errorField, SCSIDefs.ReadCDSubchannel subchannel)
    {
      // Initialize
      lastError = string.Empty;
      byte[]                  buffer           =  null;
      IntPtr                  vpSrbBlock       =  IntPtr.Zero;

      // A negative index returns null with no error set, the same as a failed read.
      if (cdIndex > -1)
      {
        // Both the managed buffer and the unmanaged buffer hold exactly readLength bytes. The
        // zeroed array is copied in so that unread bytes come back as 0.
        buffer = new byte[readLength];
        Array.Clear(buffer, 0, buffer.Length);
        DeviceInfo deviceInfo = GetCDDriveInfo(cdIndex);

        // An event to attach to the Read buffer.
        ManualResetEvent                eventComplete      =  new ManualResetEvent(false);

        // The workspace for the entire ASPI command
        AspiDefs.SRB_ExecSCSICmd        SRB                =  new AspiDefs.SRB_ExecSCSICmd();
        SRB.Clear();
        SRB.SRB_HaID         =  deviceInfo.HostAdapter;
        SRB.SRB_Target       =  deviceInfo.Target;
        SRB.SRB_Lun          =  deviceInfo.LUN;
        SRB.SRB_Flags        =  0x48;

        // Define the buffer information
        SRB.SRB_BufLen       =  readLength;
        SRB.SRB_BufPointer   =  Marshal.AllocHGlobal(Convert.ToInt32(SRB.SRB_BufLen));
        try
        {
          Marshal.Copy(buffer, 0, SRB.SRB_BufPointer, buffer.Length);

          // Other properties of the buffer.
          SRB.SRB_SenseLen     = 14;
          // This read command is 12 bytes long, where the others in this class are 10.
          SRB.SRB_CDBLen       = 12;
          SRB.SRB_PostProc     = eventComplete.Handle;

          // Setup the command section
          SRB.CDBByte[0]   = 0xBE;
          SRB.CDBByte[1]   = (byte)sectorType;
          // The start LBA is sent as four bytes, high byte first. 0x00012345 gives 00 01 23 45.
          SRB.CDBByte[2]   = Convert.ToByte((startLBA >> 24) & 0xff);
          SRB.CDBByte[3]   = Convert.ToByte((startLBA >> 16) & 0xff);
          SRB.CDBByte[4]   = Convert.ToByte((startLBA >> 8) & 0xff);
          SRB.CDBByte[5]   = Convert.ToByte((startLBA) & 0xff);
          // The length field counts sectors, 24 bits, high byte first: as many as fit in readLength,
          // each 2352 bytes with the C2 and subchannel bytes asked for. A ushort readLength always
          // leaves byte 6 at 0.
          uint sectors = readLength / (2352u
            + (errorField == SCSIDefs.ReadCDErrorField.C2ErrorFlags ? 294u : errorField == SCSIDefs.ReadCDErrorField.C2AndBlockErrorFlags ? 296u : 0u)
            + (subchannel == SCSIDefs.ReadCDSubchannel.FormattedQ ? 16u : subchannel != SCSIDefs.ReadCDSubchannel.None ? 96u : 0u));
          SRB.CDBByte[6]   = Convert.ToByte((sectors >> 16) & 0xff);
          SRB.CDBByte[7]   = Convert.ToByte((sectors >> 8) & 0xff);
          SRB.CDBByte[8]   = Convert.ToByte((sectors) & 0xff);
          // Builds the field-selection byte: sync is 0x80, user data 0x10, EDC/ECC 0x08. The
          // header-code and error-field values are ORed in as given, so their bits must not
          // overlap these flags.
          SRB.CDBByte[9]   = (byte)((includeSync ? 0x80 : 0x00) | (byte)headCode | 
                                    (includeUserData ? 0x10 : 0x00) | (includeEdcAndEcc ? 0x08 : 0x00) | (byte)errorField);
          SRB.CDBByte[10]  = (byte)subchannel;
          SRB.CDBByte[11]  = 0x00;

          // Get a handle to the ASPI command block
          // The Aspi command block must be pinned in memory because it is modified
          // in the low level read - we can free the handle if we are done with the SRB.
          eventComplete.Reset();
          vpSrbBlock = Marshal.AllocHGlobal(AspiDefs.SRB_ExecSCSICmd.Size);
          Marshal.StructureToPtr(SRB, vpSrbBlock, true);
          uint result = AspiDefs.SendASPI32Command(vpSrbBlock);
          if (result == 0)
          {
            eventComplete.WaitOne();
          }
          eventComplete.Close();

          // Update the data buffer.
          Marshal.Copy(SRB.SRB_BufPointer, buffer, 0, buffer.Length);
          
          // Update the SRB_ExecSRB_CSICmd and get the sense buffer
          SRB = (AspiDefs.SRB_ExecSCSICmd)Marshal.PtrToStructure(vpSrbBlock, typeof(AspiDefs.SRB_ExecSCSICmd));
        }
        finally
        {
          Marshal.FreeHGlobal(vpSrbBlock);
          Marshal.FreeHGlobal(SRB.SRB_BufPointer);
        }

        AspiError error = new AspiError(SRB);
        // A failed command returns null and sets LastError, even if some data arrived.
        if (!error.Succeeded)
        {
          lastError = error.ErrorMessage;
          buffer = null;
        }
      }
      return buffer;
    }
  }
}
