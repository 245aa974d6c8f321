using System;

namespace DiskCatalogue.Filters.AudioCDInfo
{
	/// <summary>
	/// What is stored for an audio CD: its FreeDB disc id, track lengths, and the names found in
	/// FreeDB or, failing that, in the CD-Text.
	/// </summary>
	[Serializable]
	public class AudioCDData
	{
		internal string discID = String.Empty;
		internal string artist = String.Empty;
		internal string title = String.Empty;
		internal string year = String.Empty;
		internal string genre = String.Empty;
		internal string category = String.Empty;
		internal string[] trackTitles = new string[0];
		/// <summary>Length of each track in frames (1/75 s).</summary>
		internal int[] trackFrames = new int[0];

		/// <summary>
		/// Expands a rename format: %a artist, %t title (the track's title when trackIndex is not
		/// negative), %y year, %g genre, %N two-digit track number.
		/// </summary>
		internal string Format(string format, int trackIndex)
		{
			string t = (trackIndex >= 0) ? (trackIndex < trackTitles.Length ? trackTitles[trackIndex] : String.Empty) : title;
			return format.Replace("%a", artist).Replace("%t", t).Replace("%y", year).Replace("%g", genre)
				.Replace("%N", (trackIndex + 1).ToString("00"));
		}
	}
}
