/*
 * Changes sixteen properties of DefaultColorTheme to two pinks. The strong pink (216, 27, 96) goes
 * on borders, focus, links, the search box and the unread marker, and the pale pink (252, 228,
 * 236) on headers and selection fills; all other colours are inherited.
 */
using System.Drawing;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Themes;

/// <summary>
/// The pink theme: pink accents on the light theme.
/// </summary>
public class PinkColorTheme : DefaultColorTheme
{
	public override Color AccountWizardBoxBorderExpanded => Color.FromArgb(216, 27, 96);

	/// <summary>
	/// The expanded wizard box pairs the pale header with the strong border. The collapsed state is
	/// not overridden and keeps the base theme's look.
	/// </summary>
	public override Color AccountWizardBoxHeaderExpanded => Color.FromArgb(252, 228, 236);

	public override Color AttachmentSelectedBorder => Color.FromArgb(216, 27, 96);

	public override Color AttachmentSelectedBackground => Color.FromArgb(252, 228, 236);

	public override Color DateSelectorSelectionBackgroundStart => Color.FromArgb(252, 228, 236);

	public override Color DateSelectorSelectionBackgroundEnd => Color.FromArgb(252, 228, 236);

	public override Color DateSelectorSelectionBorder => Color.FromArgb(216, 27, 96);

	public override Color FocusedInputControlBorder => Color.FromArgb(216, 27, 96);

	public override Color Link => Color.FromArgb(216, 27, 96);

	public override Color MailHeaderLink => Color.FromArgb(216, 27, 96);

	public override Color MainFormHeader => Color.FromArgb(252, 228, 236);

	public override Color MainFormHeaderActive => Color.FromArgb(252, 228, 236);

	public override Color MessagesUnreadMarkerColor => Color.FromArgb(216, 27, 96);

	public override Color SearchBoxActiveBorderColor => Color.FromArgb(216, 27, 96);

	public override Color NotificationWindowHeaderStart => Color.FromArgb(252, 228, 236);

	public override Color NotificationWindowHeaderEnd => Color.FromArgb(252, 228, 236);
}
