/*
 * Recolours the light theme with two values: a strong green (56, 142, 60) for borders, focus,
 * links, the search box and the unread marker, and a pale green (232, 245, 233) for fills behind
 * headers and selections. Every property not overridden keeps DefaultColorTheme's value.
 */
using System.Drawing;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Themes;

/// <summary>
/// The green theme: green accents on the light theme.
/// </summary>
public class GreenColorTheme : DefaultColorTheme
{
	public override Color AccountWizardBoxBorderExpanded => Color.FromArgb(56, 142, 60);

	public override Color AccountWizardBoxHeaderExpanded => Color.FromArgb(232, 245, 233);

	public override Color AttachmentSelectedBorder => Color.FromArgb(56, 142, 60);

	public override Color AttachmentSelectedBackground => Color.FromArgb(232, 245, 233);

	public override Color DateSelectorSelectionBackgroundStart => Color.FromArgb(232, 245, 233);

	public override Color DateSelectorSelectionBackgroundEnd => Color.FromArgb(232, 245, 233);

	public override Color DateSelectorSelectionBorder => Color.FromArgb(56, 142, 60);

	public override Color FocusedInputControlBorder => Color.FromArgb(56, 142, 60);

	public override Color Link => Color.FromArgb(56, 142, 60);

	public override Color MailHeaderLink => Color.FromArgb(56, 142, 60);

	/// <summary>
	/// Active and inactive headers share the tint, and both ends of the notification header are
	/// equal, so these areas show one flat fill with no change between states.
	/// </summary>
	public override Color MainFormHeader => Color.FromArgb(232, 245, 233);

	public override Color MainFormHeaderActive => Color.FromArgb(232, 245, 233);

	public override Color MessagesUnreadMarkerColor => Color.FromArgb(56, 142, 60);

	public override Color SearchBoxActiveBorderColor => Color.FromArgb(56, 142, 60);

	public override Color NotificationWindowHeaderStart => Color.FromArgb(232, 245, 233);

	public override Color NotificationWindowHeaderEnd => Color.FromArgb(232, 245, 233);
}
