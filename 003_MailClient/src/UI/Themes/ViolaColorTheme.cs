/*
 * Recolours DefaultColorTheme with two violets across sixteen overrides. The strong violet (123,
 * 31, 162) takes borders, focus, links, the search box and the unread marker, and the pale violet
 * (243, 229, 245) fills headers, attachment and date selections, and notification headers. All
 * other properties come from the base.
 */
using System.Drawing;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Themes;

/// <summary>
/// The viola theme: violet accents on the light theme.
/// </summary>
public class ViolaColorTheme : DefaultColorTheme
{
	public override Color AccountWizardBoxBorderExpanded => Color.FromArgb(123, 31, 162);

	public override Color AccountWizardBoxHeaderExpanded => Color.FromArgb(243, 229, 245);

	public override Color AttachmentSelectedBorder => Color.FromArgb(123, 31, 162);

	public override Color AttachmentSelectedBackground => Color.FromArgb(243, 229, 245);

	public override Color DateSelectorSelectionBackgroundStart => Color.FromArgb(243, 229, 245);

	public override Color DateSelectorSelectionBackgroundEnd => Color.FromArgb(243, 229, 245);

	public override Color DateSelectorSelectionBorder => Color.FromArgb(123, 31, 162);

	public override Color FocusedInputControlBorder => Color.FromArgb(123, 31, 162);

	public override Color Link => Color.FromArgb(123, 31, 162);

	public override Color MailHeaderLink => Color.FromArgb(123, 31, 162);

	/// <summary>
	/// Main and active header share the pale violet, so the header looks the same whether the
	/// window is active or not.
	/// </summary>
	public override Color MainFormHeader => Color.FromArgb(243, 229, 245);

	public override Color MainFormHeaderActive => Color.FromArgb(243, 229, 245);

	public override Color MessagesUnreadMarkerColor => Color.FromArgb(123, 31, 162);

	public override Color SearchBoxActiveBorderColor => Color.FromArgb(123, 31, 162);

	public override Color NotificationWindowHeaderStart => Color.FromArgb(243, 229, 245);

	public override Color NotificationWindowHeaderEnd => Color.FromArgb(243, 229, 245);
}
