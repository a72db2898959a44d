using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.UI.Controls;

namespace MailClient.Common.UI.Themes;

/// <summary>
/// A preview of the theme editor: puts its sample control into the preview panel, paints it with
/// a theme and marks the part that a theme property colours.
/// </summary>
public interface IThemeVisualizer
{
	/// <summary>
	/// Creates the sample and adds it to <paramref name="parent"/>.
	/// </summary>
	void Visualize(ControlPreviewPanel parent);

	/// <summary>
	/// Shows which part of the sample <paramref name="property"/> colours.
	/// </summary>
	void SetActiveThemeProperty(ThemeProperty property);

	/// <summary>
	/// Paints the sample with <paramref name="theme"/>.
	/// </summary>
	void ApplyTheme(SerializableColorTheme theme);

	/// <summary>
	/// Called before the sample is removed from the preview panel.
	/// </summary>
	void Deactivate();
}
