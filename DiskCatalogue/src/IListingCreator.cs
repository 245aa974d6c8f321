using System.ComponentModel;
using System.Windows.Forms;

namespace DiskCatalogue
{
   public interface IListingCreator
   {
      event ProcessingFolderEventHandler ProcessingFolder;
      /// <summary>
      /// Each handler must assign aborted, since it is an out parameter.
      /// </summary>
      event ProcessingFileEventHandler ProcessingFile;
      /// <summary>
      /// Listeners set e.Cancel to stop the posting; with several subscribers, each receives the
      /// same CancelEventArgs, so a later handler can overwrite an earlier one's choice.
      /// </summary>
      event PostingDataEventHandler PostingData;
   }

   /// <summary> An event that signals that source data has ben posted.
   /// </summary>
   public delegate void PostingDataEventHandler(IListingCreator sender, System.ComponentModel.CancelEventArgs e);
   /// <summary> An event that signals that a file has ben started to be processed.
   /// </summary>
   public delegate void ProcessingFileEventHandler(IListingCreator sender, string fileName, int currentFile, int totalFiles, out bool aborted);
   /// <summary> The event, that signals the start of a new folder.
   /// </summary>
   public delegate void ProcessingFolderEventHandler(IListingCreator sender, string folderName, out bool aborted);
}
