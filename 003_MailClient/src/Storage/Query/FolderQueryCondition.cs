using MailClient.Storage.Application;

namespace MailClient.Storage.Query;

/// <summary>
/// Items of one folder (a condition of a GetMailsQuery).
/// </summary>
public class FolderQueryCondition : QueryCondition
{
	public Folder? Value { get; set; }

	public override bool Matches(object item) => Value != null && GetFieldValue(item, "Folder") == Value;
}
