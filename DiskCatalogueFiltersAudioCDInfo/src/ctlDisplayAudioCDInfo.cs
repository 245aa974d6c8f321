/*
 * Displays the AudioCDData that the audio CD filter serialized into a disk attribute, decoding it
 * again each time the Attribute setter runs.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using DiskCatalogue.Common;
using DiskAttribute = DiskCatalogue.Common.DisksData.DiskAttribute;

namespace DiskCatalogue.Filters.AudioCDInfo
{
	/// <summary>
	/// Shows a stored audio CD: artist, title, year, genre, disc id and the tracks with their lengths.
	/// </summary>
	public partial class ctlDisplayAudioCDInfo : UserControl
	{
		public ctlDisplayAudioCDInfo(DiskAttribute attribute)
		{
			InitializeComponent();
			Attribute = attribute;
		}

		internal DiskAttribute Attribute
		{
			set
			{
				// Everything is cleared first, so a null attribute, or a failed decode after its
				// error is shown, leaves the control blank instead of showing the previous disk.
				edtArtist.Text = edtTitle.Text = edtYear.Text = edtGenre.Text = edtDiscID.Text = String.Empty;
				lstTracks.Items.Clear();
				if (value == null || value.IsAttributeValueNull())
					return;
				AudioCDData cd;
				try
				{
					BinaryFormatter formatter = new BinaryFormatter();
					// The binder is built from the assembly that defines AudioCDData.
					formatter.Binder = new OwnTypesBinder(typeof(AudioCDData).Assembly);
					using (MemoryStream s = new MemoryStream(value.AttributeValue))
						cd = (AudioCDData)formatter.Deserialize(s);
				}
				catch (Exception exc)
				{
					MiscFunc.ShowError(null, exc.Message, false);
					return;
				}
				edtArtist.Text = cd.artist;
				edtTitle.Text = cd.title;
				edtYear.Text = cd.year;
				edtGenre.Text = cd.genre;
				edtDiscID.Text = cd.discID;
				for (int i = 0; i < cd.trackFrames.Length; i++)
				{
					// Frames become whole seconds: 15765 frames at 75 per second is 210 s, listed
					// as "01. Intro (3:30)" for a first track titled Intro; a missing title leaves
					// the name part empty.
					int seconds = cd.trackFrames[i] / 75;
					lstTracks.Items.Add(String.Format("{0:00}. {1} ({2}:{3:00})", i + 1,
						i < cd.trackTitles.Length ? cd.trackTitles[i] : String.Empty, seconds / 60, seconds % 60));
				}
			}
		}
	}
}
