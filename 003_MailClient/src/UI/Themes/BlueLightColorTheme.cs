/*
 * Sets part of DefaultColorTheme's colors to two values: the accent (33, 150, 243) for borders,
 * links, the focus frame and the unread marker, and the light tint (227, 242, 253) for selection
 * fills and headers. Every color not overridden comes unchanged from the light theme.
 */
using System.Drawing;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Themes;

/// <summary>
/// The blue light theme: light blue accents on the light theme.
/// </summary>
public class BlueLightColorTheme : DefaultColorTheme
{
	/// <summary>
	/// The expanded wizard box uses an accent border around a tint header, the same pairing used
	/// for selected attachments.
	/// </summary>
	public override Color AccountWizardBoxBorderExpanded => Color.FromArgb(33, 150, 243);

	public override Color AccountWizardBoxHeaderExpanded => Color.FromArgb(227, 242, 253);

	public override Color AttachmentSelectedBorder => Color.FromArgb(33, 150, 243);

	public override Color AttachmentSelectedBackground => Color.FromArgb(227, 242, 253);

	/// <summary>
	/// Start and end share one tint, so a blend between them looks like a single color.
	/// </summary>
	public override Color DateSelectorSelectionBackgroundStart => Color.FromArgb(227, 242, 253);

	public override Color DateSelectorSelectionBackgroundEnd => Color.FromArgb(227, 242, 253);

	public override Color DateSelectorSelectionBorder => Color.FromArgb(33, 150, 243);

	public override Color FocusedInputControlBorder => Color.FromArgb(33, 150, 243);

	public override Color Link => Color.FromArgb(33, 150, 243);

	public override Color MailHeaderLink => Color.FromArgb(33, 150, 243);

	/// <summary>
	/// Active and inactive main form headers look the same.
	/// </summary>
	public override Color MainFormHeader => Color.FromArgb(227, 242, 253);

	public override Color MainFormHeaderActive => Color.FromArgb(227, 242, 253);

	public override Color MessagesUnreadMarkerColor => Color.FromArgb(33, 150, 243);

	public override Color SearchBoxActiveBorderColor => Color.FromArgb(33, 150, 243);

	public override Color NotificationWindowHeaderStart => Color.FromArgb(227, 242, 253);

	public override Color NotificationWindowHeaderEnd => Color.FromArgb(227, 242, 253);
}
