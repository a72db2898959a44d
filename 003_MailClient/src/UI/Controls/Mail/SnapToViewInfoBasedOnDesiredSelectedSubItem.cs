/*
 * Declares an enum whose only value is DoNotUse.
 */
namespace MailClient.UI.Controls.Mail;

public enum SnapToViewInfoBasedOnDesiredSelectedSubItem
{
	DoNotUse,
}
