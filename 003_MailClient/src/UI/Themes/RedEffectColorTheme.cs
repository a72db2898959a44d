/*
 * Overrides sixteen colours of DefaultColorTheme with two reds. The strong red (211, 47, 47) takes
 * the accent roles, such as borders, focus, links and the unread marker, and the pale red (255,
 * 235, 238) takes the fill roles behind headers and selections.
 */
using System.Drawing;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Themes;

/// <summary>
/// The red effect theme: red accents on the light theme.
/// </summary>
public class RedEffectColorTheme : DefaultColorTheme
{
	public override Color AccountWizardBoxBorderExpanded => Color.FromArgb(211, 47, 47);

	public override Color AccountWizardBoxHeaderExpanded => Color.FromArgb(255, 235, 238);

	public override Color AttachmentSelectedBorder => Color.FromArgb(211, 47, 47);

	public override Color AttachmentSelectedBackground => Color.FromArgb(255, 235, 238);

	public override Color DateSelectorSelectionBackgroundStart => Color.FromArgb(255, 235, 238);

	public override Color DateSelectorSelectionBackgroundEnd => Color.FromArgb(255, 235, 238);

	public override Color DateSelectorSelectionBorder => Color.FromArgb(211, 47, 47);

	/// <summary>
	/// Focus, the active search box and the unread marker share the red of the links, so this one
	/// value drives every interactive highlight overridden here.
	/// </summary>
	public override Color FocusedInputControlBorder => Color.FromArgb(211, 47, 47);

	public override Color Link => Color.FromArgb(211, 47, 47);

	public override Color MailHeaderLink => Color.FromArgb(211, 47, 47);

	public override Color MainFormHeader => Color.FromArgb(255, 235, 238);

	public override Color MainFormHeaderActive => Color.FromArgb(255, 235, 238);

	public override Color MessagesUnreadMarkerColor => Color.FromArgb(211, 47, 47);

	public override Color SearchBoxActiveBorderColor => Color.FromArgb(211, 47, 47);

	public override Color NotificationWindowHeaderStart => Color.FromArgb(255, 235, 238);

	public override Color NotificationWindowHeaderEnd => Color.FromArgb(255, 235, 238);
}
