namespace DiskCatalogue.Common.FilteringEngine
{
	/// <summary>
	/// The VideoInfo plug-in imports this namespace (ctlDVDInfo.cs); a namespace exists in
	/// an assembly only through a type, so this marker holds it.
	/// </summary>
	internal sealed class NamespaceMarker
	{
	}
}
