namespace MailClient.Common.UI.Themes;

public class ThemeManager
{
}
