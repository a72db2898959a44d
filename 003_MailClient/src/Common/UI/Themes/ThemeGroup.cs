namespace MailClient.Common.UI.Themes;

public class ThemeGroup
{
}
