namespace MailClient.Common.UI.Themes;

/// <summary>
/// Lets a handler of ThemeManager.ActiveThemeNeeded supply the theme for the asking object.
/// </summary>
public class ThemeNeededEventArgs : EventArgs
{
	public IColorTheme Theme { get; set; }
}
