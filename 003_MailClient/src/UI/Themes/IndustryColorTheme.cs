/*
 * Sixteen overrides use just two values: the grey-blue (84, 110, 122) on eight accent properties
 * and the pale grey (236, 239, 241) on eight fill properties. Everything else is inherited from
 * DefaultColorTheme.
 */
using System.Drawing;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Themes;

/// <summary>
/// The industry theme: steel grey accents on the light theme.
/// </summary>
public class IndustryColorTheme : DefaultColorTheme
{
	public override Color AccountWizardBoxBorderExpanded => Color.FromArgb(84, 110, 122);

	public override Color AccountWizardBoxHeaderExpanded => Color.FromArgb(236, 239, 241);

	public override Color AttachmentSelectedBorder => Color.FromArgb(84, 110, 122);

	public override Color AttachmentSelectedBackground => Color.FromArgb(236, 239, 241);

	public override Color DateSelectorSelectionBackgroundStart => Color.FromArgb(236, 239, 241);

	public override Color DateSelectorSelectionBackgroundEnd => Color.FromArgb(236, 239, 241);

	public override Color DateSelectorSelectionBorder => Color.FromArgb(84, 110, 122);

	/// <summary>
	/// Link and MailHeaderLink take the same grey-blue as focus borders, so links and focused
	/// fields look alike. Changing the accent means editing all eight places where it appears.
	/// </summary>
	public override Color FocusedInputControlBorder => Color.FromArgb(84, 110, 122);

	public override Color Link => Color.FromArgb(84, 110, 122);

	public override Color MailHeaderLink => Color.FromArgb(84, 110, 122);

	public override Color MainFormHeader => Color.FromArgb(236, 239, 241);

	public override Color MainFormHeaderActive => Color.FromArgb(236, 239, 241);

	public override Color MessagesUnreadMarkerColor => Color.FromArgb(84, 110, 122);

	public override Color SearchBoxActiveBorderColor => Color.FromArgb(84, 110, 122);

	public override Color NotificationWindowHeaderStart => Color.FromArgb(236, 239, 241);

	public override Color NotificationWindowHeaderEnd => Color.FromArgb(236, 239, 241);
}
