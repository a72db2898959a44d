namespace MailClient.Common.UI.Themes;

/// <summary>
/// Hands out the active colour theme and tells listeners when it changes.
/// </summary>
public class ThemeManager
{
	private readonly object syncRoot = new object();
	private IColorTheme activeTheme;
	private IThemeSettingsLoader settingsLoader;

	public static ThemeManager Instance { get; } = new ThemeManager();

	/// <summary>
	/// The theme used while no other has been set (the branding default).
	/// </summary>
	public static IColorTheme FallbackTheme { get; set; }

	/// <summary>
	/// Raised after the active theme was replaced or reloaded.
	/// </summary>
	public event EventHandler ThemeChanged;

	/// <summary>
	/// Raised by GetActiveTheme with the asking object as sender; a handler may supply another
	/// theme for it (the theme editor's preview).
	/// </summary>
	public event EventHandler<ThemeNeededEventArgs> ActiveThemeNeeded;

	private ThemeManager()
	{
	}

	public void InitSettingsLoader(IThemeSettingsLoader loader)
	{
		settingsLoader = loader;
	}

	/// <summary>
	/// Lets the settings loader pick the theme; without a loader the fallback theme is used.
	/// </summary>
	public void InitTheme()
	{
		if (settingsLoader != null)
		{
			settingsLoader.InitTheme();
		}
		else
		{
			SetActiveColorTheme(FallbackTheme ?? DefaultColorTheme.Instance);
		}
	}

	public void SetActiveColorTheme(IColorTheme theme)
	{
		lock (syncRoot)
		{
			activeTheme = theme;
		}
		OnThemeChanged();
	}

	/// <summary>
	/// Tells every listener to apply the current theme again (system colours changed).
	/// </summary>
	public void ReloadTheme()
	{
		OnThemeChanged();
	}

	public IColorTheme GetActiveTheme()
	{
		return GetActiveTheme(null);
	}

	/// <summary>
	/// The theme for the given object: the one an ActiveThemeNeeded handler supplies, else the
	/// active theme, else the fallback.
	/// </summary>
	public IColorTheme GetActiveTheme(object sender)
	{
		var handler = ActiveThemeNeeded;
		if (handler != null)
		{
			var args = new ThemeNeededEventArgs();
			handler(sender, args);
			if (args.Theme != null)
			{
				return args.Theme;
			}
		}

		lock (syncRoot)
		{
			return activeTheme ?? FallbackTheme ?? DefaultColorTheme.Instance;
		}
	}

	private void OnThemeChanged()
	{
		ColorCache.Shared.Invalidate();
		ThemeChanged?.Invoke(this, EventArgs.Empty);
	}
}
