namespace DiskCatalogue.Common
{
	/// <summary>
	/// A page of the options dialog (program, provider or plug-in settings).
	/// </summary>
	public interface IOptionsControl
	{
		bool AcceptChanges();
		void RejectChanges();
		bool IsModified { get; }
		bool IsValid { get; }
		void ShowValidationError();
		bool IsHelpAvailable { get; }
		bool ShowHelp();
	}
}
