/*
 * Maps the four-character tag codes of AVI info entries to readable labels, so a FourCC read from
 * a file can be shown by name. The table is a Hashtable filled once in the constructor. Lookups
 * work with a freshly built FourCC because FourCC compares its four bytes in Equals and hashes its
 * text. The typed indexer never fails on an unlisted tag and falls back to the tag's own text.
 */
using System.Collections;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Summary description for AviInfoTagList.
	/// </summary>
	public class AviInfoTagList : Hashtable
	{
		/// <summary>
		/// Hashtable.Add throws ArgumentException for a key already present, so each tag may appear
		/// only once; a code longer than four characters would be cut to four by FourCC.
		/// </summary>
		public AviInfoTagList()
		{
			Add(new FourCC("INAM"), "Title");
			Add(new FourCC("IART"), "Director");
			Add(new FourCC("ICOP"), "Copyright");
			Add(new FourCC("IPRD"), "Product");
			Add(new FourCC("ICRD"), "Creation Date");
			Add(new FourCC("IGNR"), "Genre");
			Add(new FourCC("ISGN"), "Secondary Genre");
			Add(new FourCC("ISBJ"), "Subject");
			Add(new FourCC("IKEY"), "Keywords");
			Add(new FourCC("ICMT"), "Comments");
			Add(new FourCC("IWRI"), "Written by");
			Add(new FourCC("IPRO"), "Produced by");
			Add(new FourCC("ICNM"), "Cinematographer");
			Add(new FourCC("IPDS"), "Production Designer");
			Add(new FourCC("IEDT"), "Edited by");
			Add(new FourCC("ICDS"), "Costume Designer");
			Add(new FourCC("IMUS"), "Music by");
			Add(new FourCC("ISTD"), "Production Studio");
			Add(new FourCC("IDST"), "Distributed by");
			Add(new FourCC("ICNT"), "Country");
			Add(new FourCC("ILNG"), "Language");
			Add(new FourCC("IRTD"), "Rating");
			Add(new FourCC("IPRT"), "Part");
			Add(new FourCC("IFRM"), "Total Number of Parts");
			Add(new FourCC("ISTR"), "Starring");
			Add(new FourCC("ISFT"), "Software");
			Add(new FourCC("ITCH"), "Encoded by");
			Add(new FourCC("IRIP"), "Ripped by");
			Add(new FourCC("IDIT"), "Digitizing Date");
			Add(new FourCC("IWEB"), "Internet Address");
			Add(new FourCC("ISRF"), "Source Form");
			Add(new FourCC("IMED"), "Medium");
			Add(new FourCC("ISRC"), "Source");
			Add(new FourCC("IARL"), "Archival Location");
			Add(new FourCC("ICMS"), "Commissioned by");
			Add(new FourCC("IENG"), "Engineer");
			Add(new FourCC("ICRP"), "Cropped");
			Add(new FourCC("ISHP"), "Sharpness");
			Add(new FourCC("IDIM"), "Dimensions");
			Add(new FourCC("ILGT"), "Lightness");
			Add(new FourCC("IDPI"), "Dots Per Inch");
			Add(new FourCC("IPLT"), "Palette Setting");
			// IAS1 to IAS9 differ only in their last byte, which is enough for FourCC equality to
			// keep them apart.
			Add(new FourCC("IAS1"), "First language");
			Add(new FourCC("IAS2"), "Second language");
			Add(new FourCC("IAS3"), "Third language");
			Add(new FourCC("IAS4"), "Fourth language");
			Add(new FourCC("IAS5"), "Fifth language");
			Add(new FourCC("IAS6"), "Sixth language");
			Add(new FourCC("IAS7"), "Seventh language");
			Add(new FourCC("IAS8"), "Eighth language");
			Add(new FourCC("IAS9"), "Ninth language");
			Add(new FourCC("ICAS"), "Default audio stream");
			Add(new FourCC("ILGU"), "Logo URL");
			Add(new FourCC("ILIU"), "Logo Icon URL");
			Add(new FourCC("IWMU"), "Watermark URL");
			Add(new FourCC("IMIU"), "More Info URL");
			Add(new FourCC("IMBI"), "More Info Banner Image");
			Add(new FourCC("IMBU"), "More Info Banner URL");
			Add(new FourCC("IMIT"), "More Info Text");
		}

		/// <summary>
		/// This indexer overloads the base object indexer rather than replacing it, so a FourCC
		/// argument selects this read-only lookup.
		/// </summary>
		public string this[FourCC fourCC]
		{
			get
			{
				if(ContainsKey(fourCC))
					return base[fourCC].ToString();
				
				// An unlisted tag comes back as its own four characters, with NULs shown as
				// spaces; for example, an unlisted IXYZ yields IXYZ.
				return fourCC.ToString();
			}
		}
	}
}
