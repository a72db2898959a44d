namespace MailClient.UI.Themes;

public class YellowJacketColorTheme
{
}
