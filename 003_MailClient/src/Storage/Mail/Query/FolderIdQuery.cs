/*
 * Matches items whose own Folder property (not their Data) is a Folder with an Oid equal to the
 * given one.
 */
using MailClient.Storage.Query;
using MailClient.Storage.Application;

namespace MailClient.Storage.Mail.Query;

/// <summary>
/// Items of one folder.
/// </summary>
public class FolderIdQuery : QueryCondition
{
	public FolderIdQuery(long folderOid)
	{
		FolderOid = folderOid;
	}

	public long FolderOid { get; }

	public override bool Matches(object item) => GetFieldValue(item, "Folder") is Folder folder && folder.Oid == FolderOid;
}
