namespace MailClient.UI.Themes;

public class ArcticColorTheme
{
}
