namespace MailClient.Import;

/// <summary>An importer whose source has folders the user picks from.</summary>
public interface IImporterWithFolders
{
	/// <summary>The source's folders (their root), read on the first call; null when there are none.</summary>
	IImportFolder? GetFolders();
}
