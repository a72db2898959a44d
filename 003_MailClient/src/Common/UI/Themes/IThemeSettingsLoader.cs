namespace MailClient.Common.UI.Themes;

/// <summary>
/// Picks the active theme from the saved settings and hands it to ThemeManager.
/// </summary>
public interface IThemeSettingsLoader
{
	void InitTheme();
}
