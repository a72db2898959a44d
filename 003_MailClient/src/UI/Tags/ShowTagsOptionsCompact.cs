/*
 * Names how tags are shown in the compact layout; only one choice exists.
 */
namespace MailClient.UI.Tags;

public enum ShowTagsOptionsCompact
{
	InSubjectRow,
}
