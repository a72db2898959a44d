/*
 * Declares an enum with two values: CategoriesInNotificationSidePanel and InSubjectRow.
 */
namespace MailClient.UI.Controls.Mail;

public enum ShowTagsOptionsSingleline
{
	CategoriesInNotificationSidePanel,
	InSubjectRow,
}
