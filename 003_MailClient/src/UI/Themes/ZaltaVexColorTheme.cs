namespace MailClient.UI.Themes;

public class ZaltaVexColorTheme
{
}
