namespace MailClient.Common.UI.Themes;

public interface IThemeVisualizer
{
}
