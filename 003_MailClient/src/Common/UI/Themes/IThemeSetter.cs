using System.Windows.Forms;

namespace MailClient.Common.UI.Themes;

/// <summary>
/// Applies a theme to a control; the application installs its own through
/// CommonThemeSetter.SetThemeSetterOverride.
/// </summary>
public interface IThemeSetter
{
	void SetThemeForControl(Control control);

	void SetThemeForControl(Control control, IColorTheme theme);
}
