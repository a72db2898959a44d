/*
 * Declares an enumeration whose only member is MergedRecords.
 */
namespace MailClient.UI.Controls.RightSpine;

public enum RepositoryItemFlags
{
	MergedRecords,
}
