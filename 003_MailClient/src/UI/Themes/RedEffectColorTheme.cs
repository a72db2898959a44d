namespace MailClient.UI.Themes;

public class RedEffectColorTheme
{
}
