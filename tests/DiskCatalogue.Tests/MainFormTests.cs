/*
 * Creates frmMain at a fixed client size and reads its private designer fields by reflection. It
 * checks that the left panel, splitter and right panel sit side by side. It checks that every grid
 * column style maps to a column of its DisksData or SearchResults table. It checks that the search
 * type lists agree with SearchType.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DiskCatalogue.Common;
using Xunit;

namespace DiskCatalogue.Tests
{
	/// <summary>
	/// The main window, built from its designer resources.
	/// </summary>
	public class MainFormTests
	{
		private static Control Find(frmMain form, string name)
		{
			// Reads a private instance field by name, so renaming a designer field makes GetField
			// return null and the test fail.
			return (Control)typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		[Fact]
		public void MainWindowIsCreatedAndLaidOut()
		{
			using (frmMain form = new frmMain())
			{
				form.ClientSize = new Size(800, 560);
				form.PerformLayout();

				// Tree on the left, splitter, files on the right, none overlapping.
				Control left = Find(form, "pnlLeft"), splitter = Find(form, "splitterMain"), right = Find(form, "pnlRight");
				Assert.True(left.Width > 0 && splitter.Left >= left.Right && right.Left >= splitter.Right && right.Width > 0);
				Assert.Equal(Find(form, "pnlBody").ClientSize.Height, right.Height);

				// Every grid column shows a column of its table.
				DisksData disks = new DisksData();
				foreach (DataGridColumnStyle col in ((DataGrid)Find(form, "grdFiles")).TableStyles["Files"].GridColumnStyles)
					Assert.True(disks.Files.Columns.Contains(col.MappingName) || col.MappingName == "AttrText", col.MappingName);
				SearchResults results = new SearchResults();
				foreach (DataGridColumnStyle col in ((DataGrid)Find(form, "grdSearchResults")).TableStyles["Results"].GridColumnStyles)
					Assert.True(results.Results.Columns.Contains(col.MappingName), col.MappingName);

				// The search type lists follow SearchType.
				string[] types = UserConfig.Resources.GetString("frmMain.SearchFilesContainmentType").Split('^');
				Assert.Equal(((ComboBox)Find(form, "cbxSearchType")).Items.Count, types.Length);
				Assert.Equal(UserConfig.Resources.GetString("frmMain.SearchCommentsContainmentType").Split('^').Length, types.Length);
				// Each resource list splits on ^ into one text per SearchType value from 0 to
				// Wildcard, which is Wildcard + 1 entries.
				Assert.Equal((int)SearchType.Wildcard + 1, types.Length);
			}
		}
	}
}
