/*
 * Gives DefaultColorTheme a rose scheme through sixteen overrides. The deep rose (194, 24, 91)
 * marks accents such as borders, focus, links and unread items, and the light rose (248, 225, 233)
 * fills headers, attachment and date selections, and notification headers. Other colours stay as
 * in the base.
 */
using System.Drawing;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Themes;

/// <summary>
/// The rose theme: dusty rose accents on the light theme.
/// </summary>
public class RoseColorTheme : DefaultColorTheme
{
	public override Color AccountWizardBoxBorderExpanded => Color.FromArgb(194, 24, 91);

	public override Color AccountWizardBoxHeaderExpanded => Color.FromArgb(248, 225, 233);

	public override Color AttachmentSelectedBorder => Color.FromArgb(194, 24, 91);

	public override Color AttachmentSelectedBackground => Color.FromArgb(248, 225, 233);

	public override Color DateSelectorSelectionBackgroundStart => Color.FromArgb(248, 225, 233);

	public override Color DateSelectorSelectionBackgroundEnd => Color.FromArgb(248, 225, 233);

	public override Color DateSelectorSelectionBorder => Color.FromArgb(194, 24, 91);

	public override Color FocusedInputControlBorder => Color.FromArgb(194, 24, 91);

	public override Color Link => Color.FromArgb(194, 24, 91);

	public override Color MailHeaderLink => Color.FromArgb(194, 24, 91);

	/// <summary>
	/// Main and active header share the light rose, so the main window header does not change
	/// colour with the window's state.
	/// </summary>
	public override Color MainFormHeader => Color.FromArgb(248, 225, 233);

	public override Color MainFormHeaderActive => Color.FromArgb(248, 225, 233);

	public override Color MessagesUnreadMarkerColor => Color.FromArgb(194, 24, 91);

	public override Color SearchBoxActiveBorderColor => Color.FromArgb(194, 24, 91);

	public override Color NotificationWindowHeaderStart => Color.FromArgb(248, 225, 233);

	public override Color NotificationWindowHeaderEnd => Color.FromArgb(248, 225, 233);
}
