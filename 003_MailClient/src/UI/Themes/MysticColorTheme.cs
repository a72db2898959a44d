/*
 * Lays a purple scheme over DefaultColorTheme through sixteen overrides. The deep purple (94, 53,
 * 177) marks borders, focus, links and unread items, and the pale lavender (232, 226, 245) fills
 * headers and selected areas. Properties not listed here keep the base values.
 */
using System.Drawing;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Themes;

/// <summary>
/// The mystic theme: deep purple accents on the light theme.
/// </summary>
public class MysticColorTheme : DefaultColorTheme
{
	public override Color AccountWizardBoxBorderExpanded => Color.FromArgb(94, 53, 177);

	public override Color AccountWizardBoxHeaderExpanded => Color.FromArgb(232, 226, 245);

	public override Color AttachmentSelectedBorder => Color.FromArgb(94, 53, 177);

	public override Color AttachmentSelectedBackground => Color.FromArgb(232, 226, 245);

	/// <summary>
	/// Start and End of the date selection match, so the selection is one flat lavender fill
	/// outlined by the accent from DateSelectorSelectionBorder.
	/// </summary>
	public override Color DateSelectorSelectionBackgroundStart => Color.FromArgb(232, 226, 245);

	public override Color DateSelectorSelectionBackgroundEnd => Color.FromArgb(232, 226, 245);

	public override Color DateSelectorSelectionBorder => Color.FromArgb(94, 53, 177);

	public override Color FocusedInputControlBorder => Color.FromArgb(94, 53, 177);

	public override Color Link => Color.FromArgb(94, 53, 177);

	public override Color MailHeaderLink => Color.FromArgb(94, 53, 177);

	public override Color MainFormHeader => Color.FromArgb(232, 226, 245);

	public override Color MainFormHeaderActive => Color.FromArgb(232, 226, 245);

	public override Color MessagesUnreadMarkerColor => Color.FromArgb(94, 53, 177);

	public override Color SearchBoxActiveBorderColor => Color.FromArgb(94, 53, 177);

	public override Color NotificationWindowHeaderStart => Color.FromArgb(232, 226, 245);

	public override Color NotificationWindowHeaderEnd => Color.FromArgb(232, 226, 245);
}
