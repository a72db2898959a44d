namespace MailClient.UI.Themes;

public class AquaColorTheme
{
}
