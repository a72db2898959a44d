/*
 * A do-nothing import target whose four folder and queue lookups all return null, with one shared
 * instance and an extension that detects it.
 */
using MailClient.Import;
using MailClient.Storage.Application;

namespace MailClient;

public class NullImportTarget : IImportTarget
{
    public Folder GetTargetFolder(FolderType type, params string[] sourcePath)
    {
        return null;
    }

    public Folder GetTargetFolder(SpecialFolderType specialFolderType)
    {
        return null;
    }

    public ImportQueue GetImportQueue(FolderType type, params string[] sourcePath)
    {
        return null;
    }

    public ImportQueue GetImportQueue(SpecialFolderType specialFolderType)
    {
        return null;
    }
}

public static class ImportTarget
{
    /// <summary>
    /// The check is by type, so any NullImportTarget instance counts, not only the shared Null
    /// instance.
    /// </summary>
    public static bool IsNull(this IImportTarget importTarget) => importTarget is NullImportTarget;

    /// <summary>
    /// Represents a dummy import target, useful for eliminating null checks in sources
    /// </summary>
    public static readonly IImportTarget Null = new NullImportTarget();
}
