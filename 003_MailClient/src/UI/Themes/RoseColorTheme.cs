namespace MailClient.UI.Themes;

public class RoseColorTheme
{
}
