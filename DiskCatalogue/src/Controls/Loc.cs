using System.Resources;

namespace DiskCatalogue.Controls
{
	/// <summary>
	/// Texts of the controls in this namespace, read from Loc.resx.
	/// </summary>
	internal class Loc
	{
		private static ResourceManager res = new ResourceManager(typeof(Loc));

		public static string GetString(string key)
		{
			return res.GetString(key);
		}
	}
}
