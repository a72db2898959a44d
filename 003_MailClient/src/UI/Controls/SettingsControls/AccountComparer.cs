namespace MailClient.UI.Controls.SettingsControls;

public enum AccountComparer
{
	Instance,
}
