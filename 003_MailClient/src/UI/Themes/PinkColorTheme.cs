namespace MailClient.UI.Themes;

public class PinkColorTheme
{
}
