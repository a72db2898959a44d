/*
 * Declares an enum with two values: BackgroundOnly and MainFormDefaults.
 */
namespace MailClient.UI.Controls.Mail;

public enum TextAndBackgroundStyleForUnreadOptions
{
	BackgroundOnly,
	MainFormDefaults,
}
