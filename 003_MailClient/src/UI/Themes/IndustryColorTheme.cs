namespace MailClient.UI.Themes;

public class IndustryColorTheme
{
}
