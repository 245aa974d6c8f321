/*
 * Pairs one XmcdEntry with the files it was matched to and serializes the pair, storing the file
 * names as one '|'-joined string.
 */
using System;
using System.Runtime.Serialization;

namespace DiskCatalogue.Filters.MP3FreeDBInfo {
    [Serializable]
    internal class DiskEntry : ISerializable {
        /// <summary>
        /// This version is written when either part is null, so such an object is saved and read
        /// back as empty instead of failing.
        /// </summary>
        private const double InvalidClassVersion = 0.0;
        public const double ClassVersion = 1.0;

        internal DiskEntry(XmcdEntry xmcdEntry, string[] diskFiles) {
            this.xmcdEntry = xmcdEntry;
            this.diskFiles = diskFiles;
        }

        #region Properties

        internal XmcdEntry XmcdEntry {
            get {
                return xmcdEntry;
            }
        }

        internal string[] Files {
            get {
                return diskFiles;
            }
        }

        #endregion

        #region Fields

        private XmcdEntry xmcdEntry = null;
        private string[] diskFiles = null;

        #endregion

        #region ISerializable Members

        //Serialization
        protected DiskEntry(SerializationInfo info, StreamingContext context) {
            //Just in case we want to support multiple format versions ...
            double localVersion = info.GetDouble("ClassVersion");
            // Any version above 0.0 is read as a full record; 0.0 restores both fields as null.
            if (localVersion > InvalidClassVersion) {
                this.xmcdEntry = (XmcdEntry)info.GetValue("xmcdEntry", typeof(XmcdEntry));
                // This split undoes the Join in GetObjectData only when no file name contains '|';
                // an empty array comes back as one empty string.
                this.diskFiles = info.GetString("diskFiles").Split('|');
            } else {
                this.xmcdEntry = null;
                this.diskFiles = null;
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            // A half-filled object writes only version 0.0, so the reader finds no other keys.
            if ((xmcdEntry != null) && (diskFiles != null)) {
                info.AddValue("ClassVersion", ClassVersion);
                info.AddValue("xmcdEntry", xmcdEntry);
                info.AddValue("diskFiles", string.Join("|", diskFiles));
            } else {
                info.AddValue("ClassVersion", InvalidClassVersion); //Mark empty object as invalid
            }
        }

        #endregion

    }
}
