/*
 * Tests three pieces of user interface code: the stream round trip of HistoryTextBox.HistoryStore,
 * the height of ExpandableControlContainer as sections are hidden and collapsed, and frmMain's
 * private ChLc trial check, reached by reflection. ChLcExpires creates a frmMain without running
 * its constructor and gives it a tmrLc timer. It sets the shared UserConfig InstallDate and
 * restores it afterward, and clears the static isExpired flag both before and after the run.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DiskCatalogue.Controls;
using Xunit;

namespace DiskCatalogue.Tests
{
	public class ControlsTests
	{
		[Fact]
		public void HistoryStore_round_trip_keeps_newest_first_without_duplicates()
		{
			HistoryTextBox.HistoryStore store = new HistoryTextBox.HistoryStore();
			store.Add("frmMain_edtSearch", "a");
			store.Add("frmMain_edtSearch", "b");
			// Adding "a" again moves it to the front instead of adding a copy, so the list reads
			// a, b.
			store.Add("frmMain_edtSearch", "a");
			store.Add("ctlDiskProps_edtDiskLabel", "Backup 1");
			Assert.True(store.IsModified);
			MemoryStream ms = new MemoryStream();
			store.WriteTo(ms);
			ms.Position = 0;

			HistoryTextBox.HistoryStore read = new HistoryTextBox.HistoryStore();
			read.ReadFrom(ms);
			Assert.Equal(new string[] { "a", "b" }, read.GetItems("frmMain_edtSearch"));
			Assert.Equal(new string[] { "Backup 1" }, read.GetItems("ctlDiskProps_edtDiskLabel"));
			// A store that has just been read from a stream reports itself as unmodified.
			Assert.False(read.IsModified);
		}

		[Fact]
		public void ExpandableControlContainer_height_follows_shown_and_expanded_sections()
		{
			ExpandableControlContainer c = new ExpandableControlContainer();
			c.Dock = DockStyle.Top;
			Panel p1 = new Panel();
			p1.Height = 50;
			Panel p2 = new Panel();
			p2.Height = 30;
			// AddControl returns the index of the new section. The container's height is compared
			// with the heights of the wrapping sections from GetExpandableControl, not with the
			// panels' 50 and 30.
			Assert.Equal(0, c.AddControl(p1, "one"));
			Assert.Equal(1, c.AddControl(p2, "two"));
			int h1 = c.GetExpandableControl(0).Height, h2 = c.GetExpandableControl(1).Height;
			Assert.Equal(h1 + h2, c.Height);

			c.ShowControl(p1, false);
			Assert.Equal(h2, c.Height);
			c.GetExpandableControl(1).IsExpanded = false;
			// A collapsed section stays above zero height but loses more than the panel's 30
			// pixels.
			Assert.True(c.Height > 0 && c.Height < h2 - 30);
			c.ShowControl(p1, true);
			c.GetExpandableControl(1).IsExpanded = true;
			Assert.Equal(h1 + h2, c.Height);
			// An index past the last section gives null.
			Assert.Null(c.GetExpandableControl(2));
		}

		/// <summary>
		/// Runs frmMain.ChLc with the given first-run date and returns whether the trial expired.
		/// </summary>
		private static bool ChLcExpires(DateTime installDate, out int daysLeft)
		{
			BindingFlags inst = BindingFlags.NonPublic | BindingFlags.Instance;
			// isExpired is static, so it is reset before and after each run to keep one case from
			// changing the next.
			FieldInfo expired = typeof(frmMain).GetField("isExpired", BindingFlags.NonPublic | BindingFlags.Static);
			string saved = UserConfig.Cfg.InstallDate;
			UserConfig.Cfg.InstallDate = installDate.ToString("yyyy-MM-dd");
			// GetUninitializedObject skips the form's constructor, so no window is created and
			// fields start at their defaults. That is why tmrLc is set by hand.
			object f = FormatterServices.GetUninitializedObject(typeof(frmMain));
			typeof(frmMain).GetField("tmrLc", inst).SetValue(f, new Timer());
			expired.SetValue(null, false);
			try
			{
				typeof(frmMain).GetMethod("ChLc", inst).Invoke(f, null);
			}
			catch (TargetInvocationException)
			{
				// An expired trial closes the (here never created) window.
			}
			finally
			{
				UserConfig.Cfg.InstallDate = saved;
			}
			// trialDaysLeft is read even when ChLc threw.
			daysLeft = (int)typeof(frmMain).GetField("trialDaysLeft", inst).GetValue(f);
			bool result = (bool)expired.GetValue(null);
			expired.SetValue(null, false);
			return result;
		}

		[Fact]
		public void ChLc_trial_runs_45_days_from_the_first_run_date()
		{
			int left;
			// Ten days after the first run leaves 45 - 10 = 35 days. Day 45 leaves 0 and still
			// runs, and day 46 expires.
			Assert.False(ChLcExpires(DateTime.Today.AddDays(-10), out left));
			Assert.Equal(35, left);
			Assert.False(ChLcExpires(DateTime.Today.AddDays(-45), out left));
			Assert.Equal(0, left);
			Assert.True(ChLcExpires(DateTime.Today.AddDays(-46), out left));
			// A first-run date in the future (a clock turned back) ends the trial as well.
			Assert.True(ChLcExpires(DateTime.Today.AddDays(1), out left));
		}
	}
}
