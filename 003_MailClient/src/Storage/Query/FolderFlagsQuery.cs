using MailClient.Storage.Application;

namespace MailClient.Storage.Query;

/// <summary>
/// Items of folders that have any of some flags.
/// </summary>
public class FolderFlagsQuery : QueryCondition
{
	public FolderFlagsQuery(FolderFlags flags)
	{
		Flags = flags;
	}

	public FolderFlags Flags { get; }

	public override bool Matches(object item) => GetFieldValue(item, "Folder") is Folder folder && (folder.Flags & Flags) != 0;
}
