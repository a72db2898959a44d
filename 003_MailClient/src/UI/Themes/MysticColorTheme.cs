namespace MailClient.UI.Themes;

public class MysticColorTheme
{
}
