/*
 * Routes imported mail into one chosen folder. Special parts, and calls with no source path or no
 * folder cache, go to that folder itself. A source path becomes a path beneath the folder, which
 * the account's folder cache fetches or creates.
 */
using MailClient.Storage.Application;

namespace MailClient.Import;

/// <summary>Imports into one folder: source folders become its subfolders; every part (inbox, sent...) goes into the folder itself.</summary>
public class ImportTargetFolder : IImportTarget
{
	public ImportTargetFolder(Folder folder)
	{
		Folder = folder;
	}

	public Folder Folder { get; }

	public Folder GetTargetFolder(FolderType type, params string[] sourcePath)
	{
		var cache = Folder.Account?.FolderCache;
		if (cache == null || sourcePath.Length == 0)
			return Folder;
		string basePath = Folder.Path;
		int rootLength = cache.AccountFolder.Path.Length;
		string relative = basePath.Length > rootLength ? basePath.Substring(rootLength).TrimStart('/') : string.Empty;
		// Slashes inside a source name become underscores, so each name stays one level: relative
		// "Import" with source ["a/b","c"] gives "Import/a_b/c".
		string path = string.Join("/", (relative.Length > 0 ? new[] { relative } : Array.Empty<string>()).Concat(sourcePath.Select(p => p.Replace('/', '_'))));
		return cache.GetOrCreateFolder(path, type);
	}

	public Folder GetTargetFolder(SpecialFolderType specialFolderType) => Folder;

	public ImportQueue GetImportQueue(FolderType type, params string[] sourcePath) => new ImportQueue(GetTargetFolder(type, sourcePath));

	public ImportQueue GetImportQueue(SpecialFolderType specialFolderType) => new ImportQueue(GetTargetFolder(specialFolderType));
}
