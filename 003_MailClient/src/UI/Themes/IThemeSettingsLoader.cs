namespace MailClient.UI.Themes;

public interface IThemeSettingsLoader
{
}
