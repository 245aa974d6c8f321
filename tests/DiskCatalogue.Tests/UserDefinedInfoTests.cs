using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DiskCatalogue.Common;
using DiskCatalogue.Filters.UserDefinedInfo;
using Xunit;

namespace DiskCatalogue.Tests
{
	public class UserDefinedInfoTests
	{
		private static byte[] TwoRecords()
		{
			UserInfoRecords records = new UserInfoRecords();
			TextRecord text = new TextRecord();
			text.ItemTitle = "Notes";
			text.Content = "Bought in 2004, second copy at home";
			records.Add(text);
			CustomRecord custom = new CustomRecord();
			custom.ItemTitle = "readme";
			custom.FileName = "/home/user/readme.bin";
			custom.Content = new byte[] { 1, 2, 3, 0, 255 };
			records.Add(custom);
			return records.ToByteArray();
		}

		[Fact]
		public void Records_round_trip_through_the_attribute_bytes()
		{
			UserInfoRecords records = new UserInfoRecords();
			records.FromByteArray(TwoRecords());
			ImageRecord image = new ImageRecord();
			image.ItemTitle = "Cover";
			using (Bitmap bmp = new Bitmap(3, 2))
			using (MemoryStream ms = new MemoryStream())
			{
				bmp.Save(ms, ImageFormat.Png);
				image.RawContent = ms.ToArray();
			}
			records.Add(image);

			UserInfoRecords read = new UserInfoRecords();
			Assert.True(read.FromByteArray(records.ToByteArray()));
			Assert.Equal(3, read.RecordCount);
			TextRecord text = Assert.IsType<TextRecord>(read[0]);
			Assert.Equal("Notes", text.ItemTitle);
			Assert.Equal("Bought in 2004, second copy at home", text.Content);
			CustomRecord custom = Assert.IsType<CustomRecord>(read[1]);
			Assert.Equal("/home/user/readme.bin", custom.FileName);
			Assert.Equal(new byte[] { 1, 2, 3, 0, 255 }, custom.Content);
			ImageRecord readImage = Assert.IsType<ImageRecord>(read[2]);
			Assert.Equal("Cover", readImage.ItemTitle);
			using (Image img = readImage.Content)
				Assert.Equal(new Size(3, 2), img.Size);
		}

		[Fact]
		public void A_text_filled_in_while_the_pane_is_hidden_shows_when_it_is_shown()
		{
			DisksData data = frmAddDisk.CreateDiskData(1, Path.GetTempPath(), "A");
			DisksData.DiskAttribute attribute = data.DiskAttributes.AddDiskAttribute(data.Disks[0], 1, TwoRecords());

			// As the main window's pane: its section hidden for a disk without records, then filled.
			using (Form form = new Form())
			{
				ctlDisplayInfo pane = new ctlDisplayInfo(null, null, null);
				Panel section = new Panel();
				section.Controls.Add(pane);
				form.Controls.Add(section);
				form.Show();
				section.Visible = false;
				pane.Attribute = attribute;
				section.Visible = true;
				Assert.True(pane.Controls.Find("edtText", true)[0].Visible);
				Assert.False(pane.Controls.Find("lblFile", true)[0].Visible);
			}
		}

		[Fact]
		public void A_damaged_record_is_refused()
		{
			byte[] bytes = TwoRecords();
			// Cut inside the second record: only the first, whole record is read.
			int firstLength = 4 + 1 + 4 + 5 + 4 + 0 + 4 + "Bought in 2004, second copy at home".Length;
			byte[] cut = new byte[firstLength + 12];
			Array.Copy(bytes, cut, cut.Length);
			UserInfoRecords read = new UserInfoRecords();
			Assert.True(read.FromByteArray(cut));
			Assert.Equal(1, read.RecordCount);

			// A title length running past the end leaves nothing to read.
			byte[] bad = (byte[])bytes.Clone();
			bad[5] = 0xFF;
			bad[6] = 0xFF;
			Assert.False(new UserInfoRecords().FromByteArray(bad));
		}
	}
}
