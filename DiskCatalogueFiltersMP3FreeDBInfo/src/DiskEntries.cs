/*
 * Keeps an ordered in-memory list of DiskEntry objects, tracks whether it changed since it was
 * created or loaded, and serializes itself through ISerializable. GetObjectData writes a count
 * plus one keyed value per index. The deserializing constructor reads them back in the same order,
 * so the key naming in both places must stay in step.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace DiskCatalogue.Filters.MP3FreeDBInfo {
    [Serializable]
    public class DiskEntries : ISerializable {
        public const double ClassVersion = 1.0;

        private ArrayList entries = new ArrayList();
        /// <summary>
        /// Set by AddEntry and by a DeleteEntry that finds its entry; only deserialization sets it
        /// back to false.
        /// </summary>
        private bool isModified = false;

        public DiskEntries() {
        }

        #region Properties

        internal int EntryCount {
            get {
                return entries.Count;
            }
        }

        /// <summary>
        /// An out-of-range index gives null rather than throwing, e.g. index 3 on a three-entry
        /// list.
        /// </summary>
        internal DiskEntry this[int index] {
            get {
                return ((index >= 0) && (index < EntryCount)) ? entries[index] as DiskEntry : null;
            }
        }

        internal int AddEntry(DiskEntry entry) {
            isModified = true;
            return entries.Add(entry);
        }

        /// <summary>
        /// Modified is raised only when the entry is present; ArrayList finds it by Equals.
        /// </summary>
        internal void DeleteEntry(DiskEntry entry) {
            if (entries.IndexOf(entry) != -1) {
                entries.Remove(entry);
                isModified = true;
            }
        }

        internal bool IsModified {
            get {
                return isModified;
            }
        }

        #endregion Properties

        #region ISerializable Members

        //Serialization
        protected DiskEntries(SerializationInfo info, StreamingContext context) {
            //Just in case we want to support multiple format versions ...
            double ClassVersion = (double)info.GetDouble("ClassVersion");

            // Entries are read as diskEntry_0 up to diskEntry_{n-1}. The first read that throws
            // stops loading and keeps the entries read before it.
            int entryCount = info.GetInt32("entryCount");

            for (int i = 0; i < entryCount; i++) {
                try {
                    entries.Add(info.GetValue("diskEntry_" + i.ToString(), typeof(DiskEntry)));
                } catch (Exception) {
                    break;
                }
            }

            isModified = false;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("ClassVersion", ClassVersion);
            info.AddValue("entryCount", EntryCount);

            for (int i = 0; i < EntryCount; i++) {
                info.AddValue("diskEntry_" + i.ToString(), this[i]);
            }
        }

        #endregion
    }
}
