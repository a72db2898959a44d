namespace MailClient.ThemeEditor.UI.Controls.GlobalVisualizer;

/// <summary>
/// An editor of a global property of a theme (its name, author, screenshot); it tells when the
/// user changed the value.
/// </summary>
public interface IGlobalVisualizerControl
{
	event EventHandler Changed;
}
