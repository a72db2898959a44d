namespace MailClient.UI.Themes;

public class BordeauxColorTheme
{
}
