/*
 * Read-only set of folder tree colours: the background, the text, and the selected node's colours
 * in its active and inactive states.
 */
using System.Drawing;

namespace MailClient.Common.UI.Themes.TreeViewColors;

/// <summary>
/// Colours of a folder tree.
/// </summary>
public interface ITreeViewColors
{
	Color Background { get; }

	Color FontColor { get; }

	Color SelectedInactiveNodeBackground { get; }

	Color SelectedInactiveNodeForeColor { get; }

	Color SelectedNodeBackground { get; }

	Color SelectedNodeForeColor { get; }
}
