/*
 * Wraps an archive's entry tree under a nameless root directory and refreshes its size totals.
 */
using System;

namespace DiskCatalogue.Filters.ArchiveInfo
{
  public class ArchiveFileListing
  {
    internal ArchiveItem rootItem = new ArchiveItem(string.Empty, true, 0, 0, DateTime.MinValue);

    public void UpdateSizes()
    {
      rootItem.UpdateSizes();
    }

  }
}
