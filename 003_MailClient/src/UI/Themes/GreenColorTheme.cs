namespace MailClient.UI.Themes;

public class GreenColorTheme
{
}
