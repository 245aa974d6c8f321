/*
 * Builds JPEG files with hand-made Exif blocks and checks that the image-metadata filter stores
 * their items as a file attribute and that its info control lists them with readable labels and
 * formatted values. WriteExifJpeg and the second test lay out a little-endian TIFF block,
 * WriteJpeg splices it into a real JPEG as an APP1 segment, and Catalogue gives the file a disk
 * and folder so ProcessFile finds it under the disk root.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DiskCatalogue.Common;
using DiskCatalogue.Filters.ImageInfo;
using Xunit;

namespace DiskCatalogue.Tests
{
    public class ImageInfoTests
    {
        /// <summary>
        /// Writes one 12-byte IFD entry: tag, type and count, then either the value itself when it
        /// fits in four bytes or the offset of its data from the start of the TIFF header;
        /// BinaryWriter writes little-endian, matching the "II" byte order.
        /// </summary>
        private static void Entry(BinaryWriter w, ushort tag, ImagePropertyTypes type, uint count, uint valueOrOffset)
        {
            w.Write(tag);
            w.Write((ushort)type);
            w.Write(count);
            w.Write(valueOrOffset);
        }

        /// <summary>
        /// A JPEG with an Exif APP1 segment: IFD0 (maker, pointer to the Exif IFD) at 8, its
        /// data at 38, the Exif IFD at 46 (exposure, f-number, date, metering) and its data at 100.
        /// </summary>
        private static void WriteExifJpeg(string fileName)
        {
            MemoryStream tiff = new MemoryStream();
            BinaryWriter w = new BinaryWriter(tiff);
            // TIFF header: byte order, the number 42, and the offset 8 of IFD0.
            w.Write(new byte[] { (byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0 });
            // IFD0 takes 2 + 2 × 12 + 4 = 30 bytes, so its data starts at 8 + 30 = 38, where the
            // eight maker bytes go, and the Exif IFD begins at 46.
            w.Write((ushort)2);
            Entry(w, 0x010F, ImagePropertyTypes.ASCII, 8, 38);
            Entry(w, 0x8769, ImagePropertyTypes.Long, 1, 46);
            w.Write(0);
            w.Write(Encoding.ASCII.GetBytes("TestCam\0"));
            // Four entries make 2 + 4 × 12 + 4 = 54 bytes, so data starts at 46 + 54 = 100: two
            // 8-byte rationals at 100 and 108, then the 20-byte date at 116.
            w.Write((ushort)4);
            Entry(w, 0x829A, ImagePropertyTypes.Rational, 1, 100);
            Entry(w, 0x829D, ImagePropertyTypes.Rational, 1, 108);
            Entry(w, 0x9003, ImagePropertyTypes.ASCII, 20, 116);
            // A Short fits in the four value bytes, so 5 is stored inline; the test expects it
            // shown as "Pattern".
            Entry(w, 0x9207, ImagePropertyTypes.Short, 1, 5);
            w.Write(0);
            // 1/125 and 28/10 are expected to show as "1/125 s" and 2.8.
            w.Write(1); w.Write(125); w.Write(28); w.Write(10);
            w.Write(Encoding.ASCII.GetBytes("2024:05:01 10:20:30\0"));
            WriteJpeg(fileName, tiff);
        }

        /// <summary>A JPEG whose Exif APP1 segment holds the given TIFF block.</summary>
        private static void WriteJpeg(string fileName, MemoryStream tiff)
        {
            MemoryStream jpeg = new MemoryStream();
            using (Bitmap bmp = new Bitmap(16, 16))
                bmp.Save(jpeg, ImageFormat.Jpeg);
            byte[] j = jpeg.ToArray();
            // The APP1 length field counts itself (2 bytes), the "Exif\0\0" identifier (6 bytes)
            // and the TIFF block, but not the marker, and is written big-endian as JPEG requires.
            int len = 2 + 6 + (int)tiff.Length;
            using (FileStream fs = File.Create(fileName))
            {
                // Keeps the SOI marker first, puts the APP1 segment right after it, then the rest
                // of the encoded bitmap.
                fs.Write(j, 0, 2);
                fs.Write(new byte[] { 0xFF, 0xE1, (byte)(len >> 8), (byte)len, (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0 }, 0, 10);
                tiff.WriteTo(fs);
                fs.Write(j, 2, j.Length - 2);
            }
        }

        private static DisksData.File Catalogue(DisksData data, string dir, string name)
        {
            DisksData.Disk disk = (DisksData.Disk)data.Disks.NewRow();
            disk.UserID = 1;
            disk.DiskRoot = dir;
            data.Disks.Rows.Add(disk);
            DisksData.Folder folder = data.Folders.AddFolder(null, disk, "", 0, DateTime.Now, "", DateTime.Now, DateTime.Now, 0, 0, "");
            // The extension is passed in separately, as the catalogue stores it.
            return data.Files.AddFile(folder, name, 0, DateTime.Now, DateTime.Now, DateTime.Now, Path.GetExtension(name), 0, "");
        }

        [Fact]
        public void ExifItemsAreStoredAndShownWithLabelsAndFormattedValues()
        {
            string dir = Path.Combine(Path.GetTempPath(), "imginfo" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            WriteExifJpeg(Path.Combine(dir, "photo.jpg"));
            // A .jpg that is not an image must leave no attribute, checked below, rather than stop
            // the scan.
            File.WriteAllText(Path.Combine(dir, "notes.jpg"), "not an image");

            ImageInfo filter = new ImageInfo();
            FilterRecord[] recs = new FilterRecord[] { new FilterRecord(filter.AttributeNames[0], "Image metadata", 7) };
            DisksData data = new DisksData();
            DisksData.File photo = Catalogue(data, dir, "photo.jpg");
            DisksData.File notes = data.Files.AddFile(photo.Folder, "notes.jpg", 0, DateTime.Now, DateTime.Now, DateTime.Now, ".jpg", 0, "");
            filter.ProcessFile(null, null, data, photo, recs);
            filter.ProcessFile(null, null, data, notes, recs);

            Assert.Empty(notes.GetFileAttributes());
            DisksData.FileAttribute attr = photo.GetFileAttributes()[0];
            // The attribute carries the filter ID of the FilterRecord, 7.
            Assert.Equal(7, attr.FilterID);

            Control ctl = filter.GetShowInfoControl(attr, filter.AttributeNames[0]);
            Hashtable shown = new Hashtable();
            foreach (ListViewItem item in ((ListView)ctl.Controls[0]).Items)
                shown[item.Text] = item.SubItems[1].Text;
            Assert.Equal("TestCam", shown["Equipment Make"]);
            Assert.Equal("1/125 s", shown["Exposure Time"]);
            // Formatting the expected number with ToString keeps the check independent of the
            // current culture's decimal separator.
            Assert.Equal((2.8).ToString(), shown["F Number"]);
            Assert.Equal("Pattern", shown["Metering Mode"]);
            Assert.Equal("2024:05:01 10:20:30", shown["Image Generated"]);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void NegativeSignedRationalIsShownNegative()
        {
            string dir = Path.Combine(Path.GetTempPath(), "imginfo" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // IFD0 at 8 points to the Exif IFD at 26, which holds an exposure bias of -1/3 at 44.
            MemoryStream tiff = new MemoryStream();
            BinaryWriter w = new BinaryWriter(tiff);
            w.Write(new byte[] { (byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0 });
            w.Write((ushort)1);
            // IFD0 is 2 + 12 + 4 = 18 bytes, so the Exif IFD sits at 8 + 18 = 26, and its own 18
            // bytes put the data at 44.
            Entry(w, 0x8769, ImagePropertyTypes.Long, 1, 26);
            w.Write(0);
            w.Write((ushort)1);
            Entry(w, 0x9204, ImagePropertyTypes.SRational, 1, 44);
            w.Write(0);
            // An SRational is two signed 32-bit numbers; a negative numerator must stay negative
            // when shown.
            w.Write(-1); w.Write(3);
            WriteJpeg(Path.Combine(dir, "bias.jpg"), tiff);

            ImageInfo filter = new ImageInfo();
            DisksData data = new DisksData();
            DisksData.File photo = Catalogue(data, dir, "bias.jpg");
            filter.ProcessFile(null, null, data, photo, new FilterRecord[] { new FilterRecord(filter.AttributeNames[0], "Image metadata", 7) });

            Control ctl = filter.GetShowInfoControl(photo.GetFileAttributes()[0], filter.AttributeNames[0]);
            Hashtable shown = new Hashtable();
            foreach (ListViewItem item in ((ListView)ctl.Controls[0]).Items)
                shown[item.Text] = item.SubItems[1].Text;
            Assert.Equal((-1.0 / 3).ToString(), shown["Exposure Bias"]);
            Directory.Delete(dir, true);
        }
    }
}
