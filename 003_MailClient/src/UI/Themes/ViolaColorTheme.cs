namespace MailClient.UI.Themes;

public class ViolaColorTheme
{
}
