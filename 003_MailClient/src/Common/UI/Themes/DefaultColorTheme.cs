/*
 * Supplies the built-in light theme as one shared instance whose members return fixed values:
 * colours built from red, green and blue at full opacity, a few sizes and switches, and composite
 * colour sets. Every member is virtual, so a subclass changes only what differs and inherits the
 * rest. Plain colours are rebuilt on each read. Each composite set is created on first read and
 * kept in a private field, so later reads from the same instance return that same object.
 * SerializableColorTheme's parameterless constructor copies Instance member by member and copies
 * the composite sets into new objects, so editing that copy leaves this theme unchanged.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlToolStrip.Colors;
using MailClient.Common.UI.Themes.CalendarColors;
using MailClient.Common.UI.Themes.DataGridColors;
using MailClient.Common.UI.Themes.ItemCardsColors;
using MailClient.Common.UI.Themes.TreeViewColors;

namespace MailClient.Common.UI.Themes;

/// <summary>
/// The light theme; other built-in themes derive from it and override what differs.
/// </summary>
public class DefaultColorTheme : IColorTheme
{
	/// <summary>
	/// The shared light theme. The class also has an implicit public constructor, and each instance
	/// built that way keeps its own cache of composite sets.
	/// </summary>
	public static DefaultColorTheme Instance { get; } = new DefaultColorTheme();

	/// <summary>
	/// Color.FromArgb with three arguments sets alpha to 255, so this is opaque white;
	/// SerializableColorTheme saves it as #FFFFFFFF.
	/// </summary>
	public virtual Color AccountWizardBoxBackground => Color.FromArgb(255, 255, 255);

	public virtual Color AccountWizardBoxBorderCollapsed => Color.FromArgb(225, 225, 225);

	/// <summary>
	/// The blue 0, 120, 215 recurs across selection borders, links, focus borders and unread
	/// markers as separate literals, and no member refers to another, so changing it everywhere
	/// means editing each of those members.
	/// </summary>
	public virtual Color AccountWizardBoxBorderExpanded => Color.FromArgb(0, 120, 215);

	public virtual Color AccountWizardBoxHeaderCollapsed => Color.FromArgb(245, 245, 245);

	public virtual Color AccountWizardBoxHeaderExpanded => Color.FromArgb(204, 228, 247);

	public virtual Color AccountWizardBoxHeaderIconColor => Color.FromArgb(128, 128, 128);

	/// <summary>
	/// Not a colour but one of the int members, which SerializableColorTheme copies by value and
	/// saves as invariant-culture text.
	/// </summary>
	public virtual int AccountWizardBoxSpacing => 8;

	public virtual Color AntiphishingBarBackground => Color.FromArgb(255, 242, 204);

	public virtual Color AttachmentBackground => Color.FromArgb(245, 245, 245);

	public virtual Color AttachmentBorder => Color.FromArgb(225, 225, 225);

	/// <summary>
	/// Backing field for the card colours; it stays null until AttachmentCardsColors is first read.
	/// </summary>
	private IItemCardsColors _attachmentCardsColors;
	/// <summary>
	/// The ??= creates a SerializableItemCardsColors with its own defaults on first read and
	/// returns the cached object afterwards; a subclass that overrides this property bypasses the
	/// field entirely.
	/// </summary>
	public virtual IItemCardsColors AttachmentCardsColors => _attachmentCardsColors ??= new SerializableItemCardsColors();

	public virtual int AttachmentCornerRadius => 4;

	public virtual Color AttachmentSelectedBackground => Color.FromArgb(229, 241, 251);

	public virtual Color AttachmentSelectedBorder => Color.FromArgb(0, 120, 215);

	public virtual Color AttachmentSelectedText => Color.FromArgb(32, 32, 32);

	public virtual Color AttachmentText => Color.FromArgb(32, 32, 32);

	public virtual Color AttachmentsInactiveArrows => Color.FromArgb(160, 160, 160);

	private IItemCardsColors _businessCardsColors;
	public virtual IItemCardsColors BusinessCardsColors => _businessCardsColors ??= new SerializableItemCardsColors();

	private IButtonBaseColors _buttonColors;
	/// <summary>
	/// ButtonColors keeps every SerializableButtonColors default, unlike the caption and
	/// highlighted button sets below.
	/// </summary>
	public virtual IButtonBaseColors ButtonColors => _buttonColors ??= new SerializableButtonColors();

	private ICalendarColors _calendarColors;
	public virtual ICalendarColors CalendarColors => _calendarColors ??= new SerializableCalendarColors();

	private IItemCardsColors _cardsColors;
	/// <summary>
	/// CardsColors, AttachmentCardsColors, BusinessCardsColors and WizardCardsColors each get their
	/// own SerializableItemCardsColors with unchanged defaults, so the four start with equal values
	/// but are distinct objects.
	/// </summary>
	public virtual IItemCardsColors CardsColors => _cardsColors ??= new SerializableItemCardsColors();

	public virtual Color ChatAddMemberIconColor => Color.FromArgb(128, 128, 128);

	public virtual Color ChatDateSeparatorBackground => Color.FromArgb(255, 255, 255);

	public virtual Color ChatDateSeparatorForeground => Color.FromArgb(128, 128, 128);

	public virtual Color ChatDateSeparatorLine => Color.FromArgb(225, 225, 225);

	public virtual Color ChatMentionBackColor => Color.FromArgb(232, 240, 254);

	public virtual Color ChatMentionForeColor => Color.FromArgb(0, 120, 215);

	public virtual Color ChatMentionMeBackColor => Color.FromArgb(255, 240, 179);

	public virtual Color ChatMentionMeForeColor => Color.FromArgb(32, 32, 32);

	public virtual Color ChatMessageMenuBackground => Color.FromArgb(255, 255, 255);

	public virtual Color ChatMessageMenuBorderColor => Color.FromArgb(225, 225, 225);

	public virtual Color ChatMessageMenuForeground => Color.FromArgb(32, 32, 32);

	public virtual Color ChatMessageMenuItemHoverBackColor => Color.FromArgb(240, 240, 240);

	public virtual Color ChatMessageMenuTooltipBackColor => Color.FromArgb(50, 50, 50);

	public virtual Color ChatMessageMenuTooltipForeColor => Color.FromArgb(255, 255, 255);

	public virtual int ChatMessageSendButtonCornerRadius => 4;

	public virtual Color ChatNewMessageSeparatorColor => Color.FromArgb(232, 17, 35);

	public virtual Color ChatReactionBackColor => Color.FromArgb(240, 240, 240);

	public virtual Color ChatReactionForeColor => Color.FromArgb(32, 32, 32);

	public virtual Color ChatReactionMeBackColor => Color.FromArgb(204, 228, 247);

	public virtual Color ChatReactionMeForeColor => Color.FromArgb(32, 32, 32);

	public virtual Color ChatSelectedMessageBackColor => Color.FromArgb(229, 241, 251);

	public virtual Color ChatSelectedMessageForeColor => Color.FromArgb(32, 32, 32);

	public virtual Color ChatStarredMessageBackColor => Color.FromArgb(255, 250, 225);

	public virtual Color ChatThreadBoxBackColor => Color.FromArgb(250, 250, 250);

	public virtual Color ChatThreadBoxBorderColor => Color.FromArgb(225, 225, 225);

	public virtual int ChatThreadBoxCornerRadius => 6;

	public virtual Color ChatThreadReplyForeColor => Color.FromArgb(0, 120, 215);

	/// <summary>
	/// Color.Transparent has alpha 0 with white channels, so it is saved as #00FFFFFF and loaded
	/// back as an ARGB colour that no longer carries the Transparent name.
	/// </summary>
	public virtual Color ContactsSelectorBackground => Color.Transparent;

	public virtual Color ContactsSelectorForeground => Color.FromArgb(128, 128, 128);

	public virtual Color ContactsSelectorItemBackground => Color.FromArgb(229, 241, 251);

	public virtual Color ContactsSelectorItemForeground => Color.FromArgb(32, 32, 32);

	public virtual Color DarkLine => Color.FromArgb(160, 160, 160);

	public virtual Color DateSelectorForeground => Color.FromArgb(32, 32, 32);

	public virtual Color DateSelectorInactiveForeground => Color.FromArgb(160, 160, 160);

	/// <summary>
	/// Start and End return the same blue here; a subclass can give them different values.
	/// </summary>
	public virtual Color DateSelectorSelectionBackgroundEnd => Color.FromArgb(204, 228, 247);

	public virtual Color DateSelectorSelectionBackgroundStart => Color.FromArgb(204, 228, 247);

	public virtual Color DateSelectorSelectionBorder => Color.FromArgb(0, 120, 215);

	public virtual Color DateSelectorVerticalDelimiterLineBetweenWeekNumbers => Color.FromArgb(225, 225, 225);

	public virtual Color DateSelectorWeekNumbers => Color.FromArgb(128, 128, 128);

	public virtual Color FocusedInputControlBorder => Color.FromArgb(0, 120, 215);

	public virtual Color FormBackground => Color.FromArgb(255, 255, 255);

	private IButtonBaseColors _formCaptionButtonColors;
	/// <summary>
	/// The object initializer runs after SerializableButtonColors' own defaults, so these four
	/// values replace theirs, while ButtonTextColor and ButtonHoverTextColor keep the class
	/// defaults of 32, 32, 32.
	/// </summary>
	public virtual IButtonBaseColors FormCaptionButtonColors => _formCaptionButtonColors ??= new SerializableButtonColors { ButtonBackColor = Color.Transparent, ButtonBorderColor = Color.Transparent, ButtonHoverBackColor = Color.FromArgb(229, 229, 229), ButtonBorderHoverColor = Color.Transparent };

	public virtual Color FormForeground => Color.FromArgb(32, 32, 32);

	public virtual Color HighlightColor => Color.FromArgb(255, 235, 59);

	private IButtonBaseColors _highlightedButtonColors;
	/// <summary>
	/// All six button colours are set here: blue with white text, changing to the darker 16, 110,
	/// 190 on hover.
	/// </summary>
	public virtual IButtonBaseColors HighlightedButtonColors => _highlightedButtonColors ??= new SerializableButtonColors { ButtonBackColor = Color.FromArgb(0, 120, 215), ButtonTextColor = Color.White, ButtonBorderColor = Color.FromArgb(0, 120, 215), ButtonHoverBackColor = Color.FromArgb(16, 110, 190), ButtonHoverTextColor = Color.White, ButtonBorderHoverColor = Color.FromArgb(16, 110, 190) };

	/// <summary>
	/// A switch rather than a colour, false for this light theme; IColorTheme gives it no Group
	/// tag.
	/// </summary>
	public virtual bool IsDarkTheme => false;

	/// <summary>
	/// A float; SerializableColorTheme saves it with the round-trip format, so 14f becomes the text
	/// 14.
	/// </summary>
	public virtual float ItemHeaderFontSize => 14f;

	public virtual Color Label => Color.FromArgb(32, 32, 32);

	public virtual Color LabelDisabled => Color.FromArgb(160, 160, 160);

	public virtual Color LightLine => Color.FromArgb(225, 225, 225);

	public virtual Color Link => Color.FromArgb(0, 120, 215);

	public virtual Color MailBackground => Color.FromArgb(255, 255, 255);

	/// <summary>
	/// MailForeground is pure black (0, 0, 0), unlike the 32, 32, 32 used for most other
	/// foregrounds here.
	/// </summary>
	public virtual Color MailForeground => Color.FromArgb(0, 0, 0);

	public virtual Color MailHeaderBackground => Color.FromArgb(245, 245, 245);

	public virtual Color MailHeaderConversationCountBackground => Color.FromArgb(240, 240, 240);

	public virtual Color MailHeaderConversationCountBackgroundHover => Color.FromArgb(225, 225, 225);

	public virtual Color MailHeaderConversationCountForeground => Color.FromArgb(128, 128, 128);

	public virtual Color MailHeaderConversationCountForegroundHover => Color.FromArgb(32, 32, 32);

	public virtual Color MailHeaderConversationLine => Color.FromArgb(225, 225, 225);

	public virtual Color MailHeaderForeground => Color.FromArgb(32, 32, 32);

	public virtual Color MailHeaderLink => Color.FromArgb(0, 120, 215);

	/// <summary>
	/// MailLink (0, 102, 204) differs from the blue used by Link and MailHeaderLink (0, 120, 215).
	/// </summary>
	public virtual Color MailLink => Color.FromArgb(0, 102, 204);

	public virtual Color MailLinkVisited => Color.FromArgb(128, 0, 128);

	public virtual Color MailSubject => Color.FromArgb(32, 32, 32);

	public virtual Color MainFormBackgroundEnd => Color.FromArgb(255, 255, 255);

	public virtual Color MainFormBackgroundStart => Color.FromArgb(255, 255, 255);

	private IDataGridColors _mainFormDataGridColors;
	public virtual IDataGridColors MainFormDataGridColors => _mainFormDataGridColors ??= new SerializableDataGridColors();

	private IDataGridHeaderColors _mainFormDataGridHeaderColors;
	public virtual IDataGridHeaderColors MainFormDataGridHeaderColors => _mainFormDataGridHeaderColors ??= new SerializableDataGridHeaderColors();

	public virtual Color MainFormGridConversationCountBackground => Color.FromArgb(240, 240, 240);

	public virtual Color MainFormGridConversationCountForeground => Color.FromArgb(128, 128, 128);

	public virtual Color MainFormGridHeaderImageTintColor => Color.FromArgb(128, 128, 128);

	public virtual Color MainFormGridImageTintColor => Color.FromArgb(128, 128, 128);

	public virtual Color MainFormGridSnoozeFontColor => Color.FromArgb(196, 89, 17);

	public virtual Color MainFormHeader => Color.FromArgb(255, 255, 255);

	public virtual Color MainFormHeaderActive => Color.FromArgb(255, 255, 255);

	private ITreeViewColors _mainFormTreeViewColors;
	public virtual ITreeViewColors MainFormTreeViewColors => _mainFormTreeViewColors ??= new SerializableTreeViewColors();

	private MenuColors _menuColors;
	/// <summary>
	/// MenuColors is a concrete class rather than an interface. It is cached like the other
	/// composites, and ToolStripRenderer reuses this cached object.
	/// </summary>
	public virtual MenuColors MenuColors => _menuColors ??= new MenuColors();

	public virtual Color MessageDetailAttachmentBackground => Color.FromArgb(245, 245, 245);

	public virtual Color MessageDetailAttachmentBorder => Color.FromArgb(225, 225, 225);

	public virtual int MessageDetailAttachmentCornerRadius => 4;

	public virtual Color MessageDetailAttachmentSelectedBackground => Color.FromArgb(229, 241, 251);

	public virtual Color MessageDetailAttachmentSelectedBorder => Color.FromArgb(0, 120, 215);

	public virtual Color MessageDetailAttachmentSelectedText => Color.FromArgb(32, 32, 32);

	public virtual Color MessageDetailAttachmentText => Color.FromArgb(32, 32, 32);

	public virtual Color MessagePanelBackground => Color.FromArgb(255, 255, 255);

	public virtual Color MessagesMultilineFirstLineColor => Color.FromArgb(32, 32, 32);

	public virtual Color MessagesMultilineSecondLineColor => Color.FromArgb(32, 32, 32);

	public virtual Color MessagesMultilineThirdLineColor => Color.FromArgb(128, 128, 128);

	public virtual Color MessagesMultilineTimeColor => Color.FromArgb(128, 128, 128);

	public virtual Color MessagesUnreadForeground => Color.FromArgb(0, 120, 215);

	public virtual Color MessagesUnreadMarkerColor => Color.FromArgb(0, 120, 215);

	public virtual Color NotificationWindowBackgroundEnd => Color.FromArgb(255, 255, 255);

	/// <summary>
	/// A float angle, 90 here; NotificationWindowBackgroundStart and
	/// NotificationWindowBackgroundEnd are both white in this theme.
	/// </summary>
	public virtual float NotificationWindowBackgroundGradientAngle => 90f;

	public virtual Color NotificationWindowBackgroundStart => Color.FromArgb(255, 255, 255);

	public virtual Color NotificationWindowBorder => Color.FromArgb(225, 225, 225);

	public virtual Color NotificationWindowForeground => Color.FromArgb(32, 32, 32);

	public virtual Color NotificationWindowHeaderBorder => Color.FromArgb(225, 225, 225);

	public virtual Color NotificationWindowHeaderEnd => Color.FromArgb(245, 245, 245);

	public virtual Color NotificationWindowHeaderForeground => Color.FromArgb(32, 32, 32);

	public virtual Color NotificationWindowHeaderIconColor => Color.FromArgb(160, 160, 160);

	public virtual Color NotificationWindowHeaderIconOverColor => Color.FromArgb(32, 32, 32);

	public virtual Color NotificationWindowHeaderStart => Color.FromArgb(245, 245, 245);

	/// <summary>
	/// Switches such as this are plain bools, which SerializableColorTheme saves as the text true
	/// or false.
	/// </summary>
	public virtual bool NotificationWindowUseRoundedCorners => true;

	public virtual Color PlaceholderText => Color.FromArgb(128, 128, 128);

	/// <summary>
	/// PopupBackground and PopupText reverse the usual scheme, dark 50, 50, 50 with white text, the
	/// same values as the chat tooltip colours above.
	/// </summary>
	public virtual Color PopupBackground => Color.FromArgb(50, 50, 50);

	public virtual Color PopupText => Color.FromArgb(255, 255, 255);

	public virtual Color ProgressBarBackground => Color.FromArgb(230, 230, 230);

	public virtual Color ReadMailFormBackground => Color.FromArgb(255, 255, 255);

	/// <summary>
	/// An integer radius of 4, the same value as AttachmentCornerRadius and
	/// MessageDetailAttachmentCornerRadius but returned independently.
	/// </summary>
	public virtual int RoundedCornersRadius => 4;

	public virtual Color ScrollbarThumb => Color.FromArgb(193, 193, 193);

	public virtual Color ScrollbarThumbHover => Color.FromArgb(168, 168, 168);

	public virtual Color SearchBoxActiveBorderColor => Color.FromArgb(0, 120, 215);

	public virtual Color SendMailFormBackground => Color.FromArgb(255, 255, 255);

	public virtual bool ShowMainFormHorizontalTopLine => true;

	public virtual bool ShowMainFormVerticalSplitterLines => true;

	/// <summary>
	/// The sidebar calendar and data grid get their own composite objects, separate from
	/// CalendarColors and MainFormDataGridColors, though each starts from the same class defaults.
	/// </summary>
	private ICalendarColors _sidebarCalendarColors;
	public virtual ICalendarColors SidebarCalendarColors => _sidebarCalendarColors ??= new SerializableCalendarColors();

	private IDataGridColors _sidebarDataGridColors;
	public virtual IDataGridColors SidebarDataGridColors => _sidebarDataGridColors ??= new SerializableDataGridColors();

	/// <summary>
	/// Both sidebar background ends are Color.Transparent (alpha 0) in this theme.
	/// </summary>
	public virtual Color SidebarMaximizedBackgroundEnd => Color.Transparent;

	public virtual Color SidebarMaximizedBackgroundStart => Color.Transparent;

	public virtual Color SpinningWheelForeground => Color.FromArgb(0, 120, 215);

	public virtual Color TextBoxBackground => Color.FromArgb(255, 255, 255);

	public virtual Color TextBoxForeground => Color.FromArgb(32, 32, 32);

	private IToolStripColors _toolStripColors;
	public virtual IToolStripColors ToolStripColors => _toolStripColors ??= new SerializableToolStripColors();

	/// <summary>
	/// Unlike the composite sets, a new ThemeToolStripRenderer is built on every read. Each one
	/// receives the cached MenuColors, so all renderers from one instance share that object.
	/// </summary>
	public virtual ToolStripRenderer ToolStripRenderer => new ContextMenuStripColors.ThemeToolStripRenderer(MenuColors);

	public virtual Color UnfocusedInputControlBorder => Color.FromArgb(200, 200, 200);

	public virtual bool UseMessagesUnreadColorsByDefault => true;

	public virtual bool UseRoundedCornersForDateSelector => true;

	public virtual bool UseSystemScrollbar => false;

	private IItemCardsColors _wizardCardsColors;
	public virtual IItemCardsColors WizardCardsColors => _wizardCardsColors ??= new SerializableItemCardsColors();

	public virtual Color WizardHeaderBackground => Color.FromArgb(255, 255, 255);

	public virtual Color WizardHeaderForeground => Color.FromArgb(32, 32, 32);
}
