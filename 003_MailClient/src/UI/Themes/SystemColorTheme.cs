namespace MailClient.UI.Themes;

public class SystemColorTheme
{
}
