using MailClient.Storage.Application;

namespace MailClient.Import;

/// <summary>A folder of the source that the user may choose to import (with its subfolders).</summary>
public interface IImportFolder
{
	string DisplayName { get; }

	/// <summary>What the folder holds.</summary>
	FolderType FolderType { get; }

	/// <summary>Whether the folder is imported.</summary>
	bool Import { get; set; }

	IEnumerable<IImportFolder> GetSubfolders();
}
