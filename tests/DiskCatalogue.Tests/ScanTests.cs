/*
 * Adds a disk and updates its listing against an in-memory catalogue. MemoryAccessor, a RealProxy
 * posing as IDataAccessor, keeps saved rows in Store and answers only the save and child-load
 * calls. Scan writes a.txt (5 bytes) and sub/b.txt (3 bytes) into a unique temporary folder and
 * runs DiskIterator.ProcessDisk, which saves through that proxy. The rescan tests change the files
 * and run DiskComparer against the same Store. Dispose deletes the folder.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using DiskCatalogue.Common;
using Xunit;

namespace DiskCatalogue.Tests
{
    /// <summary>
    /// Adding a disk (DiskIterator, as frmAddDisk runs it) and updating its listing
    /// (DiskComparer, as frmUpdateDisk runs it) against a catalogue held in memory.
    /// </summary>
    public class ScanTests : IDisposable
    {
        /// <summary>
        /// An IDataAccessor whose catalogue is Store: UpdateDisks gives new rows the next free
        /// ID and copies changed rows in (deleted ones out); GetDiskFolders and GetFolderFiles
        /// copy the stored children back; there are no attributes.
        /// </summary>
        private class MemoryAccessor : RealProxy
        {
            /// <summary>
            /// Tables are looked up by name, matching the caller's DisksData tables.
            /// </summary>
            public DisksData Store = new DisksData();
            /// <summary>
            /// One counter for all tables: with it at 1, three added rows get 1, 2 and 3 in table
            /// and row order.
            /// </summary>
            private int nextID = 1;

            /// <summary>
            /// Passing the interface type lets the transparent proxy be cast to IDataAccessor.
            /// </summary>
            public MemoryAccessor() : base(typeof(IDataAccessor))
            {
            }

            public IDataAccessor Accessor
            {
                get { return (IDataAccessor)GetTransparentProxy(); }
            }

            /// <summary>
            /// Every interface call arrives here. Unhandled ones return NotFound if they return
            /// ErrorCodes, an empty string for string, a default for other value types and null
            /// otherwise. Args go back as the out arguments, so a ref DisksData stays the caller's
            /// own object.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                object[] args = call.Args;
                ErrorCodes rc = ErrorCodes.NotFound;
                if (call.MethodName == "UpdateDisks")
                    rc = Save((DisksData)args[0]);
                else if (call.MethodName == "GetDiskFolders")
                    rc = Load((DisksData)args[0], Store.Folders, "DiskID", (int)args[1]);
                else if (call.MethodName == "GetFolderFiles")
                    rc = Load((DisksData)args[0], Store.Files, "FolderID", (int)args[1]);
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                object result = type == typeof(ErrorCodes) ? rc : type == typeof(string) ? string.Empty
                    : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }

            private ErrorCodes Save(DisksData data)
            {
                // All added rows get IDs before any row is copied, so the copies carry the final
                // keys.
                foreach (DataTable t in data.Tables)
                    foreach (DataRow r in t.Rows)
                        if (r.RowState == DataRowState.Added)
                            r[t.PrimaryKey[0]] = nextID++;
                foreach (DataTable t in data.Tables)
                    foreach (DataRow r in t.Rows)
                    {
                        DataTable s = Store.Tables[t.TableName];
                        // A deleted row's values can only be read in its Original version, so it
                        // is found in Store by its original key.
                        if (r.RowState == DataRowState.Deleted)
                            s.Rows.Remove(s.Rows.Find(r[t.PrimaryKey[0], DataRowVersion.Original]));
                        else if (r.RowState != DataRowState.Unchanged)
                            s.LoadDataRow(r.ItemArray, true);
                    }
                // Leaves the caller's rows Unchanged, so the next save copies only later changes.
                data.AcceptChanges();
                return ErrorCodes.Success;
            }

            private static ErrorCodes Load(DisksData data, DataTable stored, string parentColumn, int parentID)
            {
                // Example filter "DiskID=1", sorted by the key column; matches are copied into the
                // caller's table of the same name.
                DataRow[] rows = stored.Select(parentColumn + "=" + parentID, stored.PrimaryKey[0].ColumnName);
                foreach (DataRow r in rows)
                    data.Tables[stored.TableName].LoadDataRow(r.ItemArray, true);
                // NotFound when the parent has no children, e.g. a disk without folders.
                return rows.Length > 0 ? ErrorCodes.Success : ErrorCodes.NotFound;
            }
        }

        /// <summary>
        /// Unique per test; one test moves it under /dev/shm.
        /// </summary>
        private string dir = Path.Combine(Path.GetTempPath(), "scan" + Guid.NewGuid().ToString("N"));
        private MemoryAccessor db = new MemoryAccessor();

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private DisksData.File StoredFile(string name)
        {
            // The first stored file with that name, or null when none is stored.
            DataRow[] rows = db.Store.Files.Select("Name='" + name + "'");
            return rows.Length == 0 ? null : (DisksData.File)rows[0];
        }

        private DisksData Scan()
        {
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "a.txt"), "12345");
            File.WriteAllText(Path.Combine(Path.Combine(dir, "sub"), "b.txt"), "123");
            // Disk data for user 1; the caller takes its Disk row for the rescans.
            DisksData data = frmAddDisk.CreateDiskData(1, dir, "Test disk");
            string err;
            ErrorCodes rc = DiskIterator.ProcessDisk(null, db.Accessor, dir, ref data, out err, null, null, null, new FiltersManager());
            Assert.Equal(ErrorCodes.Success, rc);
            return data;
        }

        [Fact]
        public void ScanStoresDiskFoldersAndFiles()
        {
            Scan();
            Assert.Equal("Test disk", db.Store.Disks[0].Label);
            DisksData.Folder root = MiscFunc.GetDiskRootFolder(db.Store.Disks[0], db.Store);
            DisksData.Folder sub = root.GetFolders()[0];
            // Two folders: the root and sub.
            Assert.Equal(2, db.Store.Folders.Count);
            Assert.Equal("sub", sub.Name);
            Assert.Equal(1, sub.FileCount);
            Assert.Equal(5L, StoredFile("a.txt").FileSize);
            Assert.Equal(root.FolderID, StoredFile("a.txt").FolderID);
            Assert.Equal(sub.FolderID, StoredFile("b.txt").FolderID);
        }

        [Fact]
        public void RescanReportsAndAppliesAddedChangedAndRemovedFiles()
        {
            DisksData.Disk disk = Scan().Disks[0];
            // a.txt grows to 7 bytes, c.txt is new, b.txt is removed: one added, one modified and
            // one deleted.
            File.WriteAllText(Path.Combine(dir, "a.txt"), "1234567");
            File.WriteAllText(Path.Combine(dir, "c.txt"), "1");
            File.Delete(Path.Combine(Path.Combine(dir, "sub"), "b.txt"));

            DisksData diff;
            string err;
            DiskComparer.ComparerStats stats;
            ErrorCodes rc = DiskComparer.GetDifferences(null, db.Accessor, disk, null, dir, true, false, false,
                out diff, out err, null, null, new FiltersManager(), out stats);
            Assert.Equal(ErrorCodes.Success, rc);
            Assert.Equal(1, stats.filesAdded);
            Assert.Equal(1, stats.filesModified);
            Assert.Equal(1, stats.filesDeleted);
            // GetDifferences only reports; b.txt is still stored until UpdateDisk applies the
            // changes.
            Assert.NotNull(StoredFile("b.txt"));

            rc = DiskComparer.UpdateDisk(null, db.Accessor, disk, null, dir, true, false, false,
                out diff, out err, null, null, null, new FiltersManager(), out stats);
            Assert.Equal(ErrorCodes.Success, rc);
            Assert.Equal(7L, StoredFile("a.txt").FileSize);
            Assert.Equal(1L, StoredFile("c.txt").FileSize);
            Assert.Null(StoredFile("b.txt"));
        }

        [Fact]
        public void RescanTakesAFileWithAnInvalidDateAndNoStoredDateAsUnchanged()
        {
            // ext4 keeps no date before 1901, tmpfs (like NTFS) does.
            if (Directory.Exists("/dev/shm"))
                dir = Path.Combine("/dev/shm", Path.GetFileName(dir));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "old.txt"), "1");
            // A write time in 1700 is stored as null, as the assertion below checks.
            File.SetLastWriteTime(Path.Combine(dir, "old.txt"), new DateTime(1700, 1, 1));
            DisksData.Disk disk = Scan().Disks[0];
            Assert.True(StoredFile("old.txt").IsLastWriteTimeNull());

            DisksData diff;
            string err;
            DiskComparer.ComparerStats stats;
            ErrorCodes rc = DiskComparer.GetDifferences(null, db.Accessor, disk, null, dir, true, false, false,
                out diff, out err, null, null, new FiltersManager(), out stats);
            Assert.Equal(ErrorCodes.Success, rc);
            // A null stored date and an invalid disk date count as no change.
            Assert.Equal(0, stats.filesModified);
        }
    }
}
