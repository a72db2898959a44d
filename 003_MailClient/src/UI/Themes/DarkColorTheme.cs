namespace MailClient.UI.Themes;

public enum DarkColorTheme
{
	Instance,
}
