using System.Resources;

namespace DiskCatalogue.Filters.AudioCDInfo
{
	/// <summary>
	/// The plug-in's strings (the FreeDB code shared with the MP3 plug-in reads its own through
	/// DiskCatalogue.Filters.MP3FreeDBInfo.Loc).
	/// </summary>
	public class Loc
	{
		private Loc() {}

		private static ResourceManager res = new ResourceManager("DiskCatalogue.Filters.AudioCDInfo.strings", typeof(Loc).Assembly);

		public static string GetString(string name)
		{
			return res.GetString(name);
		}
	}
}
