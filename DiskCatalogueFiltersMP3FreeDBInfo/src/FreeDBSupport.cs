using System;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	internal class FreeDBSupport
	{
		private CDTOC.TOC toc;
		public FreeDBSupport(CDTOC.TOC toc)
		{
			this.toc = toc;
		}

		/// <summary>
		/// Disc id from the TOC: (sum of digit sums of the track start seconds mod 255) &lt;&lt; 24
		/// | play time in seconds &lt;&lt; 8 | track count. Digit sum 300 gives 45, play time 3000
		/// s and 10 tracks give 0x2D0BB80A.
		/// </summary>
		public UInt32 CDDBID
		{
			get
			{
				UInt32 res = 0;
				if (toc.TrackCount > 0)
				{
					// get track lengths in seconds
					CDTOC.TOCTRACK t;
					for (int i = 0; i < toc.TrackCount; i++)	// checksum accumulator
					{
						t = toc[i];
						res += CDDBSum(60 * (UInt32)t.Minutes + (UInt32)t.Seconds);
					}

					// The entry at index TrackCount is the lead-out, so the TOC holds TrackCount +
					// 1 entries.
					t = toc[this.toc.TrackCount];						// last TOC entry is the disk length
					UInt32 l = 60 * (UInt32)t.Minutes + (UInt32)t.Seconds;			// total length in seconds
					t = toc[0];
					// Play time is the lead-out minus the first track start, which keeps it within
					// the 16 bits below the checksum byte.
					l -= 60 * (UInt32)t.Minutes + (UInt32)t.Seconds;			// length of first track
					res = ((res % 255) << 24) | (l << 8) | (UInt32)toc.TrackCount;
				}
				return res;
			}
		}
		// For CDDBID calculation
		private UInt32 CDDBSum(UInt32 n)
		{
			UInt32 ret = 0;
			// Sums the decimal digits: 245 gives 2 + 4 + 5 = 11.
			for (; n > 0; n /= 10)
				ret += n % 10;
			return ret;
		}

		/// <summary>
		/// Returns a query string, suitable for cddb or http query.
		/// For full format description, download latest freedb release and read libcddb-doc.tar.gz
		/// </summary>
		public string CDDBQuery
		{
			get
			{
				// An empty TOC gives an empty query.
				if (toc.TrackCount > 0)
				{
					// Format: "cddb query <id as 8 hex digits> <track count> <offsets...>
					// <seconds>".
					string query = String.Format("cddb query {0:x8} {1}", CDDBID, toc.TrackCount);
					CDTOC.TOCTRACK track;
					UInt32 frameOffset;
					for (int i = 0; i < toc.TrackCount; i++)
					{
						track = toc[i];
						// A track offset counts frames at 75 per second. A track starting at 2:03
						// frame 10 gives (123 * 75) + 10 = 9235.
						frameOffset = (track.Minutes * 60u + track.Seconds) * 75u + track.Frames;
						query += String.Format(" {0}", frameOffset);
					}

					track = toc[this.toc.TrackCount];
					// The lead-out is sent as total seconds, not frames: 45:10 gives 2710.
					frameOffset = track.Minutes * 60u + track.Seconds;
					query += String.Format(" {0}", frameOffset);
					
					return query;
				}
				return String.Empty;
			}
		}
	}
}
