namespace MailClient.UI.Themes;

public class ClassicColorTheme
{
}
