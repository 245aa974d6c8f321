/*
 * Holds the data read from a DVD's VIDEO_TS folder: the VIDEO_TS.IFO information, one entry per
 * title set, and a list of title names. ReadVideoFolder fills it from disk, and falls back to the
 * .bup copy of any IFO file it cannot read. Dump and ReadFromDump write and read one binary
 * layout: a version byte, a presence flag and the VMG dump, a 4-byte title set count with a
 * presence flag and dump per entry, then a 4-byte name count with length-prefixed UTF-8 names.
 * .NET serialization carries that dump as a single byte array plus its length. Each dump and read
 * is wrapped in FilterConfig enter and leave calls.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Specialized;
using System.Text;

using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.VideoInfo
{

    /// <summary>
    /// Serialization stores no fields directly; GetObjectData and the deserialization constructor
    /// carry the whole state as one dump byte array.
    /// </summary>
    [Serializable]
    internal class VideoDVDInfo: ISerializable
    {
        /// <summary>
        /// Written as the first byte of every dump and also stored as the "ClassVersion"
        /// serialization value.
        /// </summary>
        internal const Byte ClassVersion=1;

        private IfoFileInfo vmgIfo=null;
        /// <summary>
        /// Holds IfoFileInfo or null entries, where index i matches title set file VTS_(i+1)_0.IFO;
        /// a null entry keeps later positions aligned when a title set could not be read.
        /// </summary>
        private ArrayList vtsInfos=new ArrayList();
        private StringCollection titleNames=new StringCollection();

        private string lastError=String.Empty;
        public VideoDVDInfo()
        {
        }

        /// <summary>
        /// Rebuilds the object by passing the first "Len" bytes of the "Data" array to
        /// ReadFromDump; if the array is missing or the read fails, Clear is called.
        /// </summary>
        public VideoDVDInfo(SerializationInfo info, StreamingContext context)
        {
            Byte version=info.GetByte("ClassVersion");
            int blen=info.GetInt32("Len");
            byte[] buffer=(byte[])info.GetValue("Data",typeof(byte[]));
            bool ok=buffer!=null;
            if (ok)
            {
                MemoryStream readStream=new MemoryStream(buffer,0,blen,false);
                try
                {
                    ok=ReadFromDump(readStream);
                }
                finally
                {
                    readStream.Close();
                }
            }
            if(!ok)
            {
                Clear();
            }
        }

        /// <summary>
        /// Dumps into memory and copies out only the written part, because GetBuffer returns the
        /// whole internal buffer, which can be longer than the data; Position gives the written
        /// length.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ClassVersion",ClassVersion);
            Stream writeStream=new MemoryStream();
            try
            {
                Dump(writeStream);
                writeStream.Flush();
                info.AddValue("Len",writeStream.Position);
                byte[] buffer=new Byte[writeStream.Position];
                Array.Copy(((MemoryStream)writeStream).GetBuffer(),0,buffer,0,buffer.Length);
                info.AddValue("Data",buffer);
            }
            finally
            {
                writeStream.Close();
            }
        }

        /// <summary>
        /// The FilterConfig leave call sits in a finally block, so it runs even if a write throws
        /// part way through.
        /// </summary>
        internal void Dump(Stream stream)
        {
            FilterConfig.MpegEnterDump(this,stream);
            try
            {
                stream.WriteByte(ClassVersion);
                //
                // write VMG info
                stream.WriteByte(VMGIfo!=null?(byte)1:(byte)0);
                if (VMGIfo!=null)
                {
                    VMGIfo.Dump(stream);
                }
                //
                // write VTSs info
                byte[] buffer=new byte[4];
                // One 4-byte buffer is reused for the title set count, the name count and each
                // name length.
                MiscFunc.UIntToBytes((uint)vtsInfos.Count,buffer,0);
                stream.Write(buffer,0,4);
                for(int i=0;i<vtsInfos.Count;i++)
                {
                    IfoFileInfo ifo=GetVTSIfo(i);
                    // The presence flag keeps null entries in the dump, and the reader adds them
                    // back as null so indices stay matched.
                    stream.WriteByte(ifo!=null?(byte)1:(byte)0);
                    if (ifo!=null)
                    {
                        ifo.Dump(stream);
                    }
                }
                //
                // write title names
                MiscFunc.UIntToBytes((uint)titleNames.Count,buffer,0);
                stream.Write(buffer,0,4);
                for(int i=0;i<titleNames.Count;i++)
                {
                    // The length written is the UTF-8 byte count, which is what the reader reads.
                    byte[] nameBuf=Encoding.UTF8.GetBytes(titleNames[i]);
                    MiscFunc.UIntToBytes((uint)nameBuf.Length,buffer,0);
                    stream.Write(buffer,0,4);
                    if (nameBuf.Length>0)
                    {
                        stream.Write(nameBuf,0,nameBuf.Length);
                    }
                }
            }
            finally
            {
                FilterConfig.MpegLeaveDump(this,stream);
            }
        }

        /// <summary>
        /// Clears first and then adds entries as they are read; on failure it returns false and
        /// leaves in place any entries read before the failure.
        /// </summary>
        internal bool ReadFromDump(Stream stream)
        {
            bool ok=false;
            FilterConfig.MpegEnterReadFromDump(this,stream);
            try
            {
                Clear();
                //
                // check for buffer ok
                ok=stream.Length-stream.Position>=2+8+8;
                if (ok)
                {
                    // Skips the version byte without checking it.
                    stream.ReadByte();
                    byte[] buffer=new Byte[4];
                    bool haveIfo=stream.ReadByte()==1;
                    if (haveIfo)
                    {
                        vmgIfo=new IfoFileInfo();
                        ok=vmgIfo.ReadFromDump(stream);
                    }
                    ok=stream.Read(buffer,0,4)==4;
                    if (ok)
                    {
                        uint numVts=MiscFunc.MakeUInt(buffer,0);
                        // The loop stops at the first entry that fails to read.
                        for(uint i=0;i<numVts && ok;i++)
                        {
                            IfoFileInfo vts=null;
                            bool haveVts=stream.ReadByte()==1;
                            if (haveVts)
                            {
                                vts=new IfoFileInfo();
                                ok=vts.ReadFromDump(stream);
                            }
                            if (ok)
                            {
                                vtsInfos.Add(vts);
                            }
                        }
                    }
                    if (ok)
                    {
                        ok=stream.Read(buffer,0,4)==4;
                        if (ok)
                        {
                            uint cTitle=MiscFunc.MakeUInt(buffer,0);
                            for(uint i=0;i<cTitle && ok;i++)
                            {
                               string title=String.Empty;
                               ok=stream.Read(buffer,0,4)==4;
                               if (ok)
                               {
                                   uint cTitleLen=MiscFunc.MakeUInt(buffer,0);
                                   if(cTitleLen>0)
                                   {
                                        // Each name length is checked against the bytes left in
                                        // the stream before the buffer is allocated, so a corrupt
                                        // length cannot force a large allocation.
                                        ok=cTitleLen<=stream.Length-stream.Position;
                                        if (ok)
                                        {
                                            Byte[] cTitleBuffer=new Byte[cTitleLen];
                                            ok=stream.Read(cTitleBuffer,0,cTitleBuffer.Length)==cTitleBuffer.Length;
                                            if (ok)
                                            {
                                               title=Encoding.UTF8.GetString(cTitleBuffer);
                                            }
                                        }
                                   }
                                }
                                if (ok)
                                {
                                    titleNames.Add(title);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                FilterConfig.MpegLeaveReadFromDump(this,stream,ok);
            }
            return ok;
        }

        public void Clear()
        {
            vmgIfo=null;
            vtsInfos.Clear();
        }

        /// <summary>
        /// {0} receives a two-digit title set number; for example, vtsId 0 gives "VTS_01_0.IFO".
        /// </summary>
        internal const string VTS_IFO_NameMask="VTS_{0}_0.IFO";
        /// <summary>
        /// Fails only if VIDEO_TS.IFO and its backup both cannot be read. It then reads
        /// NumberOfTitleSets title sets, and any title set that cannot be read is stored as null
        /// rather than failing the whole call.
        /// </summary>
        internal bool ReadVideoFolder(string video_tsPath)
        {
            Clear();
            bool ok=ReadIfo(Path.Combine(video_tsPath,"VIDEO_TS.IFO"),out vmgIfo);
            ok=ok && vmgIfo!=null;
            if (ok)
            {
                for(int vtsId=0;vtsId<VMGIfo.NumberOfTitleSets;vtsId++)
                {
                    IfoFileInfo vtsIfo=null;
                    string vtsFileName=String.Format(VTS_IFO_NameMask,(vtsId+1).ToString("00"));
                    if (ReadIfo(Path.Combine(video_tsPath,vtsFileName),out vtsIfo))
                    {
                        vtsInfos.Add(vtsIfo);
                    }
                    else
                    {
                        vtsInfos.Add(null);
                    }
                }
            }
            else
            {
                Clear();
            }
            return ok;
        }

        /// <summary>
        /// Tries ifoName first, then the same path with a .bup extension; for example, VTS_01_0.IFO
        /// falls back to VTS_01_0.bup. ifo stays null unless one of the reads succeeds.
        /// </summary>
        private bool ReadIfo(string ifoName,out IfoFileInfo ifo)
        {
            ifo=null;
            IfoFileInfo inf=new IfoFileInfo();
            bool ok=inf.ReadFromFile(ifoName);
            if (!ok)
            {
                string bupName=Path.ChangeExtension(ifoName,".bup");
                ok=inf.ReadFromFile(bupName);
            }
            if (ok)
            {
                ifo=inf;
            }
            return ok;
        }

        internal IfoFileInfo VMGIfo
        {
            get { return vmgIfo;}
        }

        /// <summary>
        /// Returns null both for an out-of-range index and for a title set that could not be read,
        /// so callers must check for null in either case.
        /// </summary>
        internal IfoFileInfo GetVTSIfo(int index)
        {
            if (index >=0 && index<vtsInfos.Count)
            {
                return (IfoFileInfo)vtsInfos[index];
            }
            return null;
        }

        internal int TitleNameCount
        {
            get { return titleNames.Count;}
        }

        /// <summary>
        /// Returns null for an index outside 0 to TitleNameCount-1.
        /// </summary>
        internal string GetTitleName(int index)
        {
            if (index>=0 && index<TitleNameCount)
            {
                return titleNames[index];
            }
            return null;
        }


    }
}
