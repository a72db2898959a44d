/*
 * Overrides part of DefaultColorTheme with two colors: the dark accent (128, 0, 32) for borders,
 * links, the focus frame and the unread marker, and the pale tint (242, 222, 226) for selection
 * fills and headers. The remaining colors are the light theme's own.
 */
using System.Drawing;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Themes;

/// <summary>
/// The bordeaux theme: wine red accents on the light theme.
/// </summary>
public class BordeauxColorTheme : DefaultColorTheme
{
	/// <summary>
	/// The expanded box uses an accent border around a tint header, the same pairing used for
	/// selected attachments.
	/// </summary>
	public override Color AccountWizardBoxBorderExpanded => Color.FromArgb(128, 0, 32);

	public override Color AccountWizardBoxHeaderExpanded => Color.FromArgb(242, 222, 226);

	public override Color AttachmentSelectedBorder => Color.FromArgb(128, 0, 32);

	public override Color AttachmentSelectedBackground => Color.FromArgb(242, 222, 226);

	/// <summary>
	/// Start and end are the same tint, so any blend between them gives one even color.
	/// </summary>
	public override Color DateSelectorSelectionBackgroundStart => Color.FromArgb(242, 222, 226);

	public override Color DateSelectorSelectionBackgroundEnd => Color.FromArgb(242, 222, 226);

	public override Color DateSelectorSelectionBorder => Color.FromArgb(128, 0, 32);

	public override Color FocusedInputControlBorder => Color.FromArgb(128, 0, 32);

	public override Color Link => Color.FromArgb(128, 0, 32);

	public override Color MailHeaderLink => Color.FromArgb(128, 0, 32);

	/// <summary>
	/// The main form header has the same tint whether or not it is active.
	/// </summary>
	public override Color MainFormHeader => Color.FromArgb(242, 222, 226);

	public override Color MainFormHeaderActive => Color.FromArgb(242, 222, 226);

	public override Color MessagesUnreadMarkerColor => Color.FromArgb(128, 0, 32);

	public override Color SearchBoxActiveBorderColor => Color.FromArgb(128, 0, 32);

	public override Color NotificationWindowHeaderStart => Color.FromArgb(242, 222, 226);

	public override Color NotificationWindowHeaderEnd => Color.FromArgb(242, 222, 226);
}
