namespace MailClient.UI.Themes;

public interface IThemeSetter
{
}
