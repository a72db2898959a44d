/*
 * Replaces some DefaultColorTheme colors with two values: the accent (0, 150, 199) for borders,
 * links, the focus frame and the unread marker, and the pale tint (222, 242, 250) for selection
 * backgrounds and headers. Properties that are not overridden keep the light theme's colors.
 */
using System.Drawing;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Themes;

/// <summary>
/// The arctic theme: icy blue accents on the light theme.
/// </summary>
public class ArcticColorTheme : DefaultColorTheme
{
	/// <summary>
	/// The expanded box draws an accent frame around a tint header, the same pairing used for
	/// selected attachments.
	/// </summary>
	public override Color AccountWizardBoxBorderExpanded => Color.FromArgb(0, 150, 199);

	public override Color AccountWizardBoxHeaderExpanded => Color.FromArgb(222, 242, 250);

	public override Color AttachmentSelectedBorder => Color.FromArgb(0, 150, 199);

	public override Color AttachmentSelectedBackground => Color.FromArgb(222, 242, 250);

	/// <summary>
	/// Both ends of the selection background are the same tint, so a blend between them has no
	/// visible change.
	/// </summary>
	public override Color DateSelectorSelectionBackgroundStart => Color.FromArgb(222, 242, 250);

	public override Color DateSelectorSelectionBackgroundEnd => Color.FromArgb(222, 242, 250);

	public override Color DateSelectorSelectionBorder => Color.FromArgb(0, 150, 199);

	public override Color FocusedInputControlBorder => Color.FromArgb(0, 150, 199);

	public override Color Link => Color.FromArgb(0, 150, 199);

	public override Color MailHeaderLink => Color.FromArgb(0, 150, 199);

	/// <summary>
	/// The header keeps the same tint whether or not it is active.
	/// </summary>
	public override Color MainFormHeader => Color.FromArgb(222, 242, 250);

	public override Color MainFormHeaderActive => Color.FromArgb(222, 242, 250);

	public override Color MessagesUnreadMarkerColor => Color.FromArgb(0, 150, 199);

	public override Color SearchBoxActiveBorderColor => Color.FromArgb(0, 150, 199);

	public override Color NotificationWindowHeaderStart => Color.FromArgb(222, 242, 250);

	public override Color NotificationWindowHeaderEnd => Color.FromArgb(222, 242, 250);
}
