namespace MailClient.UI.Controls.ControlMessageDetail;

public enum MailTranslationItem
{
	MaximumLength,
}
