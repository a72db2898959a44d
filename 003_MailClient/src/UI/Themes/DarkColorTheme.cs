/*
 * Supplies the dark palette by overriding colour properties of DefaultColorTheme; any property not
 * overridden here keeps the base value, so a colour added to the base shows that base value in
 * this theme until it is overridden. Each getter builds a new opaque Color on every read (FromArgb
 * with three components sets alpha to 255), so the class holds no state. Most neutral colours
 * follow one grey ladder: 32 for grounds, 40 and 44 for raised headers and hover, 55 for lines and
 * borders, 106 for inactive items, 131 for secondary text and 206 for main text. One accent, (0,
 * 142, 255), marks focus, selection borders, links and unread items.
 */
using System.Drawing;
using MailClient.Common.UI.Themes;

namespace MailClient.UI.Themes;

/// <summary>
/// The dark theme: the light theme's neutral colours with their lightness mirrored (white grounds
/// become near black, dark text becomes light) and its accents lightened to read on the dark
/// ground.
/// </summary>
public class DarkColorTheme : DefaultColorTheme
{
	/// <summary>
	/// Created once, when the type is first used. The implicit public constructor remains, so other
	/// instances can still be made, and they return the same colours.
	/// </summary>
	public static DarkColorTheme Instance { get; } = new DarkColorTheme();

	/// <summary>
	/// This is the only override that is not a colour. It marks the palette as dark, and every
	/// colour below assumes a dark ground, so the flag and the colours must change together.
	/// </summary>
	public override bool IsDarkTheme => true;

	/// <summary>
	/// The box shares the 32 ground of forms. Only the collapsed header (40) and border (55) rise
	/// above it, so a collapsed box is told apart by its header and outline alone.
	/// </summary>
	public override Color AccountWizardBoxBackground => Color.FromArgb(32, 32, 32);

	public override Color AccountWizardBoxBorderCollapsed => Color.FromArgb(55, 55, 55);

	/// <summary>
	/// The expanded state takes the accent for the border and the blue-tinted grey (48, 56, 61) for
	/// the header, the same pair used for date selection and own reactions.
	/// </summary>
	public override Color AccountWizardBoxBorderExpanded => Color.FromArgb(0, 142, 255);

	public override Color AccountWizardBoxHeaderCollapsed => Color.FromArgb(40, 40, 40);

	public override Color AccountWizardBoxHeaderExpanded => Color.FromArgb(48, 56, 61);

	public override Color AccountWizardBoxHeaderIconColor => Color.FromArgb(131, 131, 131);

	/// <summary>
	/// A warm dark tone (58, 55, 46) rather than a neutral grey lets the bar stand apart from the
	/// 32 ground without a bright fill.
	/// </summary>
	public override Color AntiphishingBarBackground => Color.FromArgb(58, 55, 46);

	public override Color AttachmentBackground => Color.FromArgb(40, 40, 40);

	public override Color AttachmentBorder => Color.FromArgb(55, 55, 55);

	/// <summary>
	/// Selected attachments get a slightly blue grey (38, 44, 49) and the accent border. The text
	/// stays at 206 in both states, so only the fill and border show the selection.
	/// </summary>
	public override Color AttachmentSelectedBackground => Color.FromArgb(38, 44, 49);

	public override Color AttachmentSelectedBorder => Color.FromArgb(0, 142, 255);

	public override Color AttachmentSelectedText => Color.FromArgb(206, 206, 206);

	public override Color AttachmentText => Color.FromArgb(206, 206, 206);

	public override Color AttachmentsInactiveArrows => Color.FromArgb(106, 106, 106);

	public override Color ChatAddMemberIconColor => Color.FromArgb(131, 131, 131);

	public override Color ChatDateSeparatorBackground => Color.FromArgb(32, 32, 32);

	public override Color ChatDateSeparatorForeground => Color.FromArgb(131, 131, 131);

	public override Color ChatDateSeparatorLine => Color.FromArgb(55, 55, 55);

	/// <summary>
	/// Mentions of other people use accent text on a cool fill (36, 40, 46). Mentions of the
	/// current user use plain 206 text on a warm fill (69, 66, 54).
	/// </summary>
	public override Color ChatMentionBackColor => Color.FromArgb(36, 40, 46);

	public override Color ChatMentionForeColor => Color.FromArgb(0, 142, 255);

	public override Color ChatMentionMeBackColor => Color.FromArgb(69, 66, 54);

	public override Color ChatMentionMeForeColor => Color.FromArgb(206, 206, 206);

	public override Color ChatMessageMenuBackground => Color.FromArgb(32, 32, 32);

	public override Color ChatMessageMenuBorderColor => Color.FromArgb(55, 55, 55);

	public override Color ChatMessageMenuForeground => Color.FromArgb(206, 206, 206);

	public override Color ChatMessageMenuItemHoverBackColor => Color.FromArgb(44, 44, 44);

	/// <summary>
	/// The tooltip inverts the palette, with a light 192 ground and 32 text; PopupBackground and
	/// PopupText use the same pair.
	/// </summary>
	public override Color ChatMessageMenuTooltipBackColor => Color.FromArgb(192, 192, 192);

	public override Color ChatMessageMenuTooltipForeColor => Color.FromArgb(32, 32, 32);

	/// <summary>
	/// A saturated red (238, 17, 36) is one of the few colours that is neither grey nor the accent,
	/// so this line cannot be confused with a selection.
	/// </summary>
	public override Color ChatNewMessageSeparatorColor => Color.FromArgb(238, 17, 36);

	public override Color ChatReactionBackColor => Color.FromArgb(44, 44, 44);

	public override Color ChatReactionForeColor => Color.FromArgb(206, 206, 206);

	public override Color ChatReactionMeBackColor => Color.FromArgb(48, 56, 61);

	public override Color ChatReactionMeForeColor => Color.FromArgb(206, 206, 206);

	public override Color ChatSelectedMessageBackColor => Color.FromArgb(38, 44, 49);

	public override Color ChatSelectedMessageForeColor => Color.FromArgb(206, 206, 206);

	/// <summary>
	/// A dim warm tint (49, 47, 38), only slightly above the 32 ground and darker than the
	/// antiphishing bar's (58, 55, 46).
	/// </summary>
	public override Color ChatStarredMessageBackColor => Color.FromArgb(49, 47, 38);

	public override Color ChatThreadBoxBackColor => Color.FromArgb(36, 36, 36);

	public override Color ChatThreadBoxBorderColor => Color.FromArgb(55, 55, 55);

	public override Color ChatThreadReplyForeColor => Color.FromArgb(0, 142, 255);

	public override Color ContactsSelectorForeground => Color.FromArgb(131, 131, 131);

	public override Color ContactsSelectorItemBackground => Color.FromArgb(38, 44, 49);

	public override Color ContactsSelectorItemForeground => Color.FromArgb(206, 206, 206);

	/// <summary>
	/// DarkLine (106) has a higher value than LightLine (55). On a near-black ground, the more
	/// visible line has to be the lighter one.
	/// </summary>
	public override Color DarkLine => Color.FromArgb(106, 106, 106);

	public override Color DateSelectorForeground => Color.FromArgb(206, 206, 206);

	public override Color DateSelectorInactiveForeground => Color.FromArgb(106, 106, 106);

	/// <summary>
	/// Start and End are equal, so any blend between them is one flat colour. The same holds for
	/// the MainFormBackground, NotificationWindowBackground and NotificationWindowHeader pairs.
	/// </summary>
	public override Color DateSelectorSelectionBackgroundEnd => Color.FromArgb(48, 56, 61);

	public override Color DateSelectorSelectionBackgroundStart => Color.FromArgb(48, 56, 61);

	public override Color DateSelectorSelectionBorder => Color.FromArgb(0, 142, 255);

	public override Color DateSelectorVerticalDelimiterLineBetweenWeekNumbers => Color.FromArgb(55, 55, 55);

	public override Color DateSelectorWeekNumbers => Color.FromArgb(131, 131, 131);

	public override Color FocusedInputControlBorder => Color.FromArgb(0, 142, 255);

	public override Color FormBackground => Color.FromArgb(32, 32, 32);

	public override Color FormForeground => Color.FromArgb(206, 206, 206);

	public override Color Label => Color.FromArgb(206, 206, 206);

	public override Color LabelDisabled => Color.FromArgb(106, 106, 106);

	public override Color LightLine => Color.FromArgb(55, 55, 55);

	public override Color Link => Color.FromArgb(0, 142, 255);

	public override Color MailBackground => Color.FromArgb(32, 32, 32);

	/// <summary>
	/// Mail body text is 231, one step above the 206 used for other text. Mail links use (0, 127,
	/// 255), a darker blue than the general Link accent.
	/// </summary>
	public override Color MailForeground => Color.FromArgb(231, 231, 231);

	public override Color MailHeaderBackground => Color.FromArgb(40, 40, 40);

	public override Color MailHeaderConversationCountBackground => Color.FromArgb(44, 44, 44);

	public override Color MailHeaderConversationCountBackgroundHover => Color.FromArgb(55, 55, 55);

	public override Color MailHeaderConversationCountForeground => Color.FromArgb(131, 131, 131);

	public override Color MailHeaderConversationCountForegroundHover => Color.FromArgb(206, 206, 206);

	public override Color MailHeaderConversationLine => Color.FromArgb(55, 55, 55);

	public override Color MailHeaderForeground => Color.FromArgb(206, 206, 206);

	public override Color MailHeaderLink => Color.FromArgb(0, 142, 255);

	public override Color MailLink => Color.FromArgb(0, 127, 255);

	/// <summary>
	/// Visited links use pure magenta (255, 0, 255), which is unrelated to the accent and to the
	/// grey ladder.
	/// </summary>
	public override Color MailLinkVisited => Color.FromArgb(255, 0, 255);

	public override Color MailSubject => Color.FromArgb(206, 206, 206);

	public override Color MainFormBackgroundEnd => Color.FromArgb(32, 32, 32);

	public override Color MainFormBackgroundStart => Color.FromArgb(32, 32, 32);

	public override Color MainFormGridConversationCountBackground => Color.FromArgb(44, 44, 44);

	public override Color MainFormGridConversationCountForeground => Color.FromArgb(131, 131, 131);

	public override Color MainFormGridHeaderImageTintColor => Color.FromArgb(131, 131, 131);

	public override Color MainFormGridImageTintColor => Color.FromArgb(131, 131, 131);

	public override Color MainFormGridSnoozeFontColor => Color.FromArgb(235, 107, 20);

	/// <summary>
	/// Header and active header are both 32, the same as the main window ground, so the header
	/// shows no difference between states.
	/// </summary>
	public override Color MainFormHeader => Color.FromArgb(32, 32, 32);

	public override Color MainFormHeaderActive => Color.FromArgb(32, 32, 32);

	public override Color MessageDetailAttachmentBackground => Color.FromArgb(40, 40, 40);

	public override Color MessageDetailAttachmentBorder => Color.FromArgb(55, 55, 55);

	public override Color MessageDetailAttachmentSelectedBackground => Color.FromArgb(38, 44, 49);

	public override Color MessageDetailAttachmentSelectedBorder => Color.FromArgb(0, 142, 255);

	public override Color MessageDetailAttachmentSelectedText => Color.FromArgb(206, 206, 206);

	public override Color MessageDetailAttachmentText => Color.FromArgb(206, 206, 206);

	public override Color MessagePanelBackground => Color.FromArgb(32, 32, 32);

	/// <summary>
	/// The first and second lines of a list row share 206. Only the third line and the time drop to
	/// 131, the secondary-text step.
	/// </summary>
	public override Color MessagesMultilineFirstLineColor => Color.FromArgb(206, 206, 206);

	public override Color MessagesMultilineSecondLineColor => Color.FromArgb(206, 206, 206);

	public override Color MessagesMultilineThirdLineColor => Color.FromArgb(131, 131, 131);

	public override Color MessagesMultilineTimeColor => Color.FromArgb(131, 131, 131);

	public override Color MessagesUnreadForeground => Color.FromArgb(0, 142, 255);

	public override Color MessagesUnreadMarkerColor => Color.FromArgb(0, 142, 255);

	public override Color NotificationWindowBackgroundEnd => Color.FromArgb(32, 32, 32);

	public override Color NotificationWindowBackgroundStart => Color.FromArgb(32, 32, 32);

	public override Color NotificationWindowBorder => Color.FromArgb(55, 55, 55);

	public override Color NotificationWindowForeground => Color.FromArgb(206, 206, 206);

	public override Color NotificationWindowHeaderBorder => Color.FromArgb(55, 55, 55);

	public override Color NotificationWindowHeaderEnd => Color.FromArgb(40, 40, 40);

	public override Color NotificationWindowHeaderForeground => Color.FromArgb(206, 206, 206);

	public override Color NotificationWindowHeaderIconColor => Color.FromArgb(106, 106, 106);

	public override Color NotificationWindowHeaderIconOverColor => Color.FromArgb(206, 206, 206);

	public override Color NotificationWindowHeaderStart => Color.FromArgb(40, 40, 40);

	public override Color PlaceholderText => Color.FromArgb(131, 131, 131);

	public override Color PopupBackground => Color.FromArgb(192, 192, 192);

	public override Color PopupText => Color.FromArgb(32, 32, 32);

	public override Color ProgressBarBackground => Color.FromArgb(51, 51, 51);

	public override Color ReadMailFormBackground => Color.FromArgb(32, 32, 32);

	/// <summary>
	/// The thumb (80) and its hover (100) sit well above the 55 borders, so the thumb stays visible
	/// against the 32 surfaces.
	/// </summary>
	public override Color ScrollbarThumb => Color.FromArgb(80, 80, 80);

	public override Color ScrollbarThumbHover => Color.FromArgb(100, 100, 100);

	public override Color SearchBoxActiveBorderColor => Color.FromArgb(0, 142, 255);

	public override Color SendMailFormBackground => Color.FromArgb(32, 32, 32);

	public override Color SpinningWheelForeground => Color.FromArgb(0, 142, 255);

	public override Color TextBoxBackground => Color.FromArgb(32, 32, 32);

	public override Color TextBoxForeground => Color.FromArgb(206, 206, 206);

	/// <summary>
	/// Unfocused input borders (75) are lighter than the 55 panel lines, so text boxes, which share
	/// the 32 ground, keep a visible edge; on focus, the border switches to the accent.
	/// </summary>
	public override Color UnfocusedInputControlBorder => Color.FromArgb(75, 75, 75);

	public override Color WizardHeaderBackground => Color.FromArgb(32, 32, 32);

	public override Color WizardHeaderForeground => Color.FromArgb(206, 206, 206);
}
