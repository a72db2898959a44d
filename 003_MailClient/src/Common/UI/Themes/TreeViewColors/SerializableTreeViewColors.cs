/*
 * Settable tree colours that a theme stores, with defaults so that a new instance can be used
 * unchanged. The defaults use one text colour for every state and vary only the node backgrounds.
 */
using System.Drawing;

namespace MailClient.Common.UI.Themes.TreeViewColors;

/// <summary>
/// Editable tree colours, as a theme stores them.
/// </summary>
public class SerializableTreeViewColors : ITreeViewColors
{
	public Color Background { get; set; } = Color.FromArgb(255, 255, 255);

	public Color FontColor { get; set; } = Color.FromArgb(32, 32, 32);

	public Color SelectedInactiveNodeBackground { get; set; } = Color.FromArgb(235, 235, 235);

	public Color SelectedInactiveNodeForeColor { get; set; } = Color.FromArgb(32, 32, 32);

	public Color SelectedNodeBackground { get; set; } = Color.FromArgb(204, 228, 247);

	public Color SelectedNodeForeColor { get; set; } = Color.FromArgb(32, 32, 32);
}
