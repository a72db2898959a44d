/*
 * Recolours DefaultColorTheme with two blues across sixteen overrides. The deep blue (0, 99, 177)
 * goes on borders, focus, links, the search box and the unread marker, and the pale blue (219,
 * 234, 247) on headers, attachment and date selections, and notification headers. All other
 * colours are inherited.
 */
using System.Drawing;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Themes;

/// <summary>
/// The brand's own theme: the brand blue on the light theme.
/// </summary>
public class ZaltaVexColorTheme : DefaultColorTheme
{
	public override Color AccountWizardBoxBorderExpanded => Color.FromArgb(0, 99, 177);

	public override Color AccountWizardBoxHeaderExpanded => Color.FromArgb(219, 234, 247);

	public override Color AttachmentSelectedBorder => Color.FromArgb(0, 99, 177);

	public override Color AttachmentSelectedBackground => Color.FromArgb(219, 234, 247);

	public override Color DateSelectorSelectionBackgroundStart => Color.FromArgb(219, 234, 247);

	public override Color DateSelectorSelectionBackgroundEnd => Color.FromArgb(219, 234, 247);

	public override Color DateSelectorSelectionBorder => Color.FromArgb(0, 99, 177);

	public override Color FocusedInputControlBorder => Color.FromArgb(0, 99, 177);

	/// <summary>
	/// Links share the deep blue with the focus and selection borders. The pale blue appears only
	/// in fills, never in text.
	/// </summary>
	public override Color Link => Color.FromArgb(0, 99, 177);

	public override Color MailHeaderLink => Color.FromArgb(0, 99, 177);

	public override Color MainFormHeader => Color.FromArgb(219, 234, 247);

	public override Color MainFormHeaderActive => Color.FromArgb(219, 234, 247);

	public override Color MessagesUnreadMarkerColor => Color.FromArgb(0, 99, 177);

	public override Color SearchBoxActiveBorderColor => Color.FromArgb(0, 99, 177);

	public override Color NotificationWindowHeaderStart => Color.FromArgb(219, 234, 247);

	public override Color NotificationWindowHeaderEnd => Color.FromArgb(219, 234, 247);
}
