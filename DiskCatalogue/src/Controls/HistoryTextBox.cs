using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DiskCatalogue.Controls
{
	/// <summary>
	/// Text box that remembers the values entered in it, per HistoryKey, and offers them for
	/// completion. A value is remembered when the box is validated or Enter is pressed in it.
	/// </summary>
	public class HistoryTextBox : TextBox
	{
		/// <summary>
		/// Entered values of all history text boxes, keyed by HistoryKey, newest first.
		/// </summary>
		public class HistoryStore
		{
			private const int MaxItems = 20;
			private Hashtable lists = new Hashtable();
			private bool isModified = false;

			public bool IsModified
			{
				get { return isModified; }
			}

			/// <summary>
			/// The remembered values of key, newest first; never null.
			/// </summary>
			public string[] GetItems(string key)
			{
				ArrayList list = lists[key] as ArrayList;
				return list == null ? new string[0] : (string[])list.ToArray(typeof(string));
			}

			/// <summary>
			/// Puts value at the head of key's list, dropping an older equal entry and the
			/// entries past the limit.
			/// </summary>
			public void Add(string key, string value)
			{
				if (key == null || key.Length == 0 || value == null || value.Trim().Length == 0)
					return;
				ArrayList list = lists[key] as ArrayList;
				if (list == null)
				{
					list = new ArrayList();
					lists[key] = list;
				}
				if (list.Count > 0 && (string)list[0] == value)
					return;
				list.Remove(value);
				list.Insert(0, value);
				if (list.Count > MaxItems)
					list.RemoveRange(MaxItems, list.Count - MaxItems);
				isModified = true;
			}

			public void ReadFrom(Stream stream)
			{
				BinaryReader r = new BinaryReader(stream, Encoding.UTF8);
				Hashtable read = new Hashtable();
				int keys = r.ReadInt32();
				for (int i = 0; i < keys; i++)
				{
					string key = r.ReadString();
					int count = r.ReadInt32();
					ArrayList list = new ArrayList();
					for (int j = 0; j < count; j++)
						list.Add(r.ReadString());
					read[key] = list;
				}
				lists = read;
				isModified = false;
			}

			public void ReadFrom(string path)
			{
				using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
					ReadFrom(fs);
			}

			public void WriteTo(Stream stream)
			{
				BinaryWriter w = new BinaryWriter(stream, Encoding.UTF8);
				w.Write(lists.Count);
				foreach (DictionaryEntry de in lists)
				{
					ArrayList list = (ArrayList)de.Value;
					w.Write((string)de.Key);
					w.Write(list.Count);
					foreach (string s in list)
						w.Write(s);
				}
				w.Flush();
				isModified = false;
			}

			public void WriteTo(string path)
			{
				using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
					WriteTo(fs);
			}
		}

		private static HistoryStore defaultHistoryStore = new HistoryStore();
		private string historyKey = String.Empty;

		public HistoryTextBox()
		{
			AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			AutoCompleteSource = AutoCompleteSource.CustomSource;
		}

		/// <summary>
		/// The store that UserConfig loads from and saves to the history file.
		/// </summary>
		public static HistoryStore DefaultHistoryStore
		{
			get { return defaultHistoryStore; }
		}

		/// <summary>
		/// Name of this box's list in the store; boxes with the same key share their history.
		/// </summary>
		public string HistoryKey
		{
			get { return historyKey; }
			set
			{
				historyKey = value == null ? String.Empty : value;
				LoadHistory();
			}
		}

		private void LoadHistory()
		{
			AutoCompleteCustomSource.Clear();
			AutoCompleteCustomSource.AddRange(DefaultHistoryStore.GetItems(historyKey));
		}

		private void RememberText()
		{
			if (!ReadOnly && !Multiline)
			{
				DefaultHistoryStore.Add(historyKey, Text);
				LoadHistory();
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			// Another box with the same key may have added values since.
			LoadHistory();
			base.OnEnter(e);
		}

		protected override void OnValidated(EventArgs e)
		{
			RememberText();
			base.OnValidated(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				RememberText();
			base.OnKeyDown(e);
		}
	}
}
