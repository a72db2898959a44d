/*
 * Replaces fixed colours of DefaultColorTheme with SystemColors values, so grounds, text, links
 * and highlights follow the operating system's colour settings rather than set numbers.
 * ClassicColorTheme builds on this class and greys the main window further.
 */
using System.Drawing;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Themes;

/// <summary>
/// The theme of the system's own colours: windows, text, selection and links as the system
/// paints them.
/// </summary>
public class SystemColorTheme : DefaultColorTheme
{
	public override Color FormBackground => SystemColors.Window;

	public override Color FormForeground => SystemColors.WindowText;

	public override Color Label => SystemColors.ControlText;

	public override Color Link => SystemColors.HotTrack;

	public override Color MailHeaderLink => SystemColors.HotTrack;

	public override Color TextBoxBackground => SystemColors.Window;

	public override Color TextBoxForeground => SystemColors.WindowText;

	public override Color MailBackground => SystemColors.Window;

	public override Color MailForeground => SystemColors.WindowText;

	public override Color MessagePanelBackground => SystemColors.Window;

	public override Color ReadMailFormBackground => SystemColors.Window;

	public override Color SendMailFormBackground => SystemColors.Window;

	/// <summary>
	/// Highlight, the system selection colour, stands in for the accent on focus, the search box,
	/// date selection, the unread marker and the expanded wizard border. The tinted fills, such as
	/// AttachmentSelectedBackground, are not overridden and keep the base values.
	/// </summary>
	public override Color FocusedInputControlBorder => SystemColors.Highlight;

	public override Color SearchBoxActiveBorderColor => SystemColors.Highlight;

	public override Color DateSelectorSelectionBorder => SystemColors.Highlight;

	public override Color MessagesUnreadMarkerColor => SystemColors.Highlight;

	public override Color AccountWizardBoxBorderExpanded => SystemColors.Highlight;
}
