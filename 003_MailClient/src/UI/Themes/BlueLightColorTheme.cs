namespace MailClient.UI.Themes;

public class BlueLightColorTheme
{
}
