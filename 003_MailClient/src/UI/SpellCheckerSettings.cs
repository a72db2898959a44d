namespace MailClient.UI;

public enum SpellCheckerSettings
{
	EmailSettings,
	GeneralSettings,
	IMSettings,
}
