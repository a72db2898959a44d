using MailClient.Storage.Application;

namespace MailClient.Import;

/// <summary>Where imported items go: the folder for a source folder (by its path) or for a part (inbox, sent...).</summary>
public interface IImportTarget
{
	/// <summary>The folder for the source folder at the path (made when missing); null when the target takes nothing.</summary>
	Folder GetTargetFolder(FolderType type, params string[] sourcePath);

	Folder GetTargetFolder(SpecialFolderType specialFolderType);

	/// <summary>The queue that puts items into the folder for the source folder.</summary>
	ImportQueue GetImportQueue(FolderType type, params string[] sourcePath);

	ImportQueue GetImportQueue(SpecialFolderType specialFolderType);
}
