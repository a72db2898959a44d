/*
 * Declares every value a colour theme supplies: mostly Color members, plus a few int sizes, float
 * values, bool switches and composite colour sets. Group tags name the theme-editor section each
 * member belongs to. DefaultColorTheme and SerializableColorTheme implement it.
 * SerializableColorTheme's copy constructor reflects over this interface's own properties, so a
 * member added here is copied only if SerializableColorTheme has a public writable property with
 * the same name. Members of type Color, int, float or bool are copied and saved as text, and any
 * other member type is treated as a nested set whose properties are written one by one.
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
/// The named colours (and a few sizes and switches) of a colour theme. The Group attribute places
/// a property in the theme editor.
/// </summary>
public interface IColorTheme
{
	/// <summary>
	/// The Group tags sit on these interface members. Reflection over a class that implements
	/// IColorTheme does not see attributes declared on the interface, so the tags can only be found
	/// through IColorTheme's own PropertyInfo objects.
	/// </summary>
	[Group(ThemeGroup.WizardCards)]
	Color AccountWizardBoxBackground { get; }

	[Group(ThemeGroup.WizardCards)]
	Color AccountWizardBoxBorderCollapsed { get; }

	[Group(ThemeGroup.WizardCards)]
	Color AccountWizardBoxBorderExpanded { get; }

	[Group(ThemeGroup.WizardCards)]
	Color AccountWizardBoxHeaderCollapsed { get; }

	[Group(ThemeGroup.WizardCards)]
	Color AccountWizardBoxHeaderExpanded { get; }

	[Group(ThemeGroup.WizardCards)]
	Color AccountWizardBoxHeaderIconColor { get; }

	/// <summary>
	/// An int, not a colour, though its Group tag places it with the wizard colours;
	/// DefaultColorTheme returns 8.
	/// </summary>
	[Group(ThemeGroup.WizardCards)]
	int AccountWizardBoxSpacing { get; }

	[Group(ThemeGroup.MessageView)]
	Color AntiphishingBarBackground { get; }

	[Group(ThemeGroup.ScheduleMeetingRequestMessage)]
	Color AttachmentBackground { get; }

	[Group(ThemeGroup.ScheduleMeetingRequestMessage)]
	Color AttachmentBorder { get; }

	/// <summary>
	/// A composite member typed as an interface. SerializableColorTheme marks its matching property
	/// with SerializeAsType, so copying and loading know to create a SerializableItemCardsColors.
	/// </summary>
	[Group(ThemeGroup.Collections)]
	IItemCardsColors AttachmentCardsColors { get; }

	/// <summary>
	/// A corner radius as an int; DefaultColorTheme uses 4, the same as
	/// MessageDetailAttachmentCornerRadius, though the two are in different groups.
	/// </summary>
	[Group(ThemeGroup.ScheduleMeetingRequestMessage)]
	int AttachmentCornerRadius { get; }

	[Group(ThemeGroup.ScheduleMeetingRequestMessage)]
	Color AttachmentSelectedBackground { get; }

	[Group(ThemeGroup.ScheduleMeetingRequestMessage)]
	Color AttachmentSelectedBorder { get; }

	[Group(ThemeGroup.ScheduleMeetingRequestMessage)]
	Color AttachmentSelectedText { get; }

	[Group(ThemeGroup.ScheduleMeetingRequestMessage)]
	Color AttachmentText { get; }

	[Group(ThemeGroup.ScheduleMeetingRequestMessage)]
	Color AttachmentsInactiveArrows { get; }

	[Group(ThemeGroup.MessageViewBusinessCard)]
	IItemCardsColors BusinessCardsColors { get; }

	[Group(ThemeGroup.Form)]
	IButtonBaseColors ButtonColors { get; }

	[Group(ThemeGroup.PopupCalendar)]
	ICalendarColors CalendarColors { get; }

	[Group(ThemeGroup.Collections)]
	IItemCardsColors CardsColors { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatAddMemberIconColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatDateSeparatorBackground { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatDateSeparatorForeground { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatDateSeparatorLine { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatMentionBackColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatMentionForeColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatMentionMeBackColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatMentionMeForeColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatMessageMenuBackground { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatMessageMenuBorderColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatMessageMenuForeground { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatMessageMenuItemHoverBackColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatMessageMenuTooltipBackColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatMessageMenuTooltipForeColor { get; }

	[Group(ThemeGroup.ChatView)]
	int ChatMessageSendButtonCornerRadius { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatNewMessageSeparatorColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatReactionBackColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatReactionForeColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatReactionMeBackColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatReactionMeForeColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatSelectedMessageBackColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatSelectedMessageForeColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatStarredMessageBackColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatThreadBoxBackColor { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatThreadBoxBorderColor { get; }

	[Group(ThemeGroup.ChatView)]
	int ChatThreadBoxCornerRadius { get; }

	[Group(ThemeGroup.ChatView)]
	Color ChatThreadReplyForeColor { get; }

	/// <summary>
	/// DefaultColorTheme returns Color.Transparent here, so the value can have zero alpha, and the
	/// alpha is saved with it.
	/// </summary>
	[Group(ThemeGroup.ContactPicker)]
	Color ContactsSelectorBackground { get; }

	[Group(ThemeGroup.ContactPicker)]
	Color ContactsSelectorForeground { get; }

	[Group(ThemeGroup.ContactPicker)]
	Color ContactsSelectorItemBackground { get; }

	[Group(ThemeGroup.ContactPicker)]
	Color ContactsSelectorItemForeground { get; }

	[Group(ThemeGroup.Form)]
	Color DarkLine { get; }

	[Group(ThemeGroup.PopupCalendar)]
	Color DateSelectorForeground { get; }

	[Group(ThemeGroup.PopupCalendar)]
	Color DateSelectorInactiveForeground { get; }

	/// <summary>
	/// The selection background comes as an End and Start pair; DefaultColorTheme gives both the
	/// same colour.
	/// </summary>
	[Group(ThemeGroup.PopupCalendar)]
	Color DateSelectorSelectionBackgroundEnd { get; }

	[Group(ThemeGroup.PopupCalendar)]
	Color DateSelectorSelectionBackgroundStart { get; }

	[Group(ThemeGroup.PopupCalendar)]
	Color DateSelectorSelectionBorder { get; }

	[Group(ThemeGroup.PopupCalendar)]
	Color DateSelectorVerticalDelimiterLineBetweenWeekNumbers { get; }

	[Group(ThemeGroup.PopupCalendar)]
	Color DateSelectorWeekNumbers { get; }

	[Group(ThemeGroup.Textbox)]
	Color FocusedInputControlBorder { get; }

	[Group(ThemeGroup.Form)]
	Color FormBackground { get; }

	[Group(ThemeGroup.Form)]
	IButtonBaseColors FormCaptionButtonColors { get; }

	[Group(ThemeGroup.Form)]
	Color FormForeground { get; }

	[Group(ThemeGroup.Form)]
	Color HighlightColor { get; }

	[Group(ThemeGroup.Form)]
	IButtonBaseColors HighlightedButtonColors { get; }

	/// <summary>
	/// One of the two members without a Group tag. It is still copied and saved, because
	/// SerializableColorTheme has a writable IsDarkTheme.
	/// </summary>
	bool IsDarkTheme { get; }

	/// <summary>
	/// A float; SerializableColorTheme saves floats with the round-trip format and the invariant
	/// culture, so 14 is written as 14 and 10.5 as 10.5.
	/// </summary>
	[Group(ThemeGroup.MessageView)]
	float ItemHeaderFontSize { get; }

	[Group(ThemeGroup.Form)]
	Color Label { get; }

	[Group(ThemeGroup.Form)]
	Color LabelDisabled { get; }

	[Group(ThemeGroup.Form)]
	Color LightLine { get; }

	[Group(ThemeGroup.Form)]
	Color Link { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MailBackground { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MailForeground { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MailHeaderBackground { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MailHeaderConversationCountBackground { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MailHeaderConversationCountBackgroundHover { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MailHeaderConversationCountForeground { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MailHeaderConversationCountForegroundHover { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MailHeaderConversationLine { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MailHeaderForeground { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MailHeaderLink { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MailLink { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MailLinkVisited { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MailSubject { get; }

	/// <summary>
	/// The main form background also comes as End and Start; DefaultColorTheme returns white for
	/// both.
	/// </summary>
	[Group(ThemeGroup.Form)]
	Color MainFormBackgroundEnd { get; }

	[Group(ThemeGroup.Form)]
	Color MainFormBackgroundStart { get; }

	/// <summary>
	/// The data grid colours and their header colours are two separate composite members, stored as
	/// SerializableDataGridColors and SerializableDataGridHeaderColors.
	/// </summary>
	[Group(ThemeGroup.MainFormDataGrid)]
	IDataGridColors MainFormDataGridColors { get; }

	[Group(ThemeGroup.MainFormDataGrid)]
	IDataGridHeaderColors MainFormDataGridHeaderColors { get; }

	[Group(ThemeGroup.TopMessageList)]
	Color MainFormGridConversationCountBackground { get; }

	[Group(ThemeGroup.TopMessageList)]
	Color MainFormGridConversationCountForeground { get; }

	[Group(ThemeGroup.TopMessageList)]
	Color MainFormGridHeaderImageTintColor { get; }

	[Group(ThemeGroup.TopMessageList)]
	Color MainFormGridImageTintColor { get; }

	[Group(ThemeGroup.TopMessageList)]
	Color MainFormGridSnoozeFontColor { get; }

	[Group(ThemeGroup.Form)]
	Color MainFormHeader { get; }

	[Group(ThemeGroup.Form)]
	Color MainFormHeaderActive { get; }

	[Group(ThemeGroup.EmailSidebar)]
	ITreeViewColors MainFormTreeViewColors { get; }

	/// <summary>
	/// Typed as the concrete class MenuColors rather than an interface. SerializableColorTheme's
	/// property carries no SerializeAsType, so copying creates a MenuColors itself through its
	/// parameterless constructor.
	/// </summary>
	[Group(ThemeGroup.Form)]
	MenuColors MenuColors { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MessageDetailAttachmentBackground { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MessageDetailAttachmentBorder { get; }

	[Group(ThemeGroup.MailReadView)]
	int MessageDetailAttachmentCornerRadius { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MessageDetailAttachmentSelectedBackground { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MessageDetailAttachmentSelectedBorder { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MessageDetailAttachmentSelectedText { get; }

	[Group(ThemeGroup.MailReadView)]
	Color MessageDetailAttachmentText { get; }

	[Group(ThemeGroup.MessageView)]
	Color MessagePanelBackground { get; }

	[Group(ThemeGroup.TopMessageList)]
	Color MessagesMultilineFirstLineColor { get; }

	[Group(ThemeGroup.TopMessageList)]
	Color MessagesMultilineSecondLineColor { get; }

	[Group(ThemeGroup.TopMessageList)]
	Color MessagesMultilineThirdLineColor { get; }

	[Group(ThemeGroup.TopMessageList)]
	Color MessagesMultilineTimeColor { get; }

	[Group(ThemeGroup.TopMessageList)]
	Color MessagesUnreadForeground { get; }

	[Group(ThemeGroup.TopMessageList)]
	Color MessagesUnreadMarkerColor { get; }

	/// <summary>
	/// Pairs with NotificationWindowBackgroundStart and the float
	/// NotificationWindowBackgroundGradientAngle below; DefaultColorTheme uses 90 for the angle and
	/// white for both colours.
	/// </summary>
	[Group(ThemeGroup.NotificationCard)]
	Color NotificationWindowBackgroundEnd { get; }

	[Group(ThemeGroup.NotificationCard)]
	float NotificationWindowBackgroundGradientAngle { get; }

	[Group(ThemeGroup.NotificationCard)]
	Color NotificationWindowBackgroundStart { get; }

	[Group(ThemeGroup.NotificationCard)]
	Color NotificationWindowBorder { get; }

	[Group(ThemeGroup.NotificationCard)]
	Color NotificationWindowForeground { get; }

	[Group(ThemeGroup.NotificationCard)]
	Color NotificationWindowHeaderBorder { get; }

	[Group(ThemeGroup.NotificationCard)]
	Color NotificationWindowHeaderEnd { get; }

	[Group(ThemeGroup.NotificationCard)]
	Color NotificationWindowHeaderForeground { get; }

	[Group(ThemeGroup.NotificationCard)]
	Color NotificationWindowHeaderIconColor { get; }

	[Group(ThemeGroup.NotificationCard)]
	Color NotificationWindowHeaderIconOverColor { get; }

	[Group(ThemeGroup.NotificationCard)]
	Color NotificationWindowHeaderStart { get; }

	/// <summary>
	/// A bool switch; SerializableColorTheme writes it as the lowercase text true or false and
	/// reads it back with bool.Parse.
	/// </summary>
	[Group(ThemeGroup.NotificationCard)]
	bool NotificationWindowUseRoundedCorners { get; }

	[Group(ThemeGroup.Form)]
	Color PlaceholderText { get; }

	[Group(ThemeGroup.Card)]
	Color PopupBackground { get; }

	[Group(ThemeGroup.Card)]
	Color PopupText { get; }

	[Group(ThemeGroup.ProgressBar)]
	Color ProgressBarBackground { get; }

	[Group(ThemeGroup.Form)]
	Color ReadMailFormBackground { get; }

	/// <summary>
	/// A general corner radius in the Form group, 4 in DefaultColorTheme.
	/// </summary>
	[Group(ThemeGroup.Form)]
	int RoundedCornersRadius { get; }

	[Group(ThemeGroup.ScrollBar)]
	Color ScrollbarThumb { get; }

	[Group(ThemeGroup.ScrollBar)]
	Color ScrollbarThumbHover { get; }

	[Group(ThemeGroup.CurrentMessageList)]
	Color SearchBoxActiveBorderColor { get; }

	[Group(ThemeGroup.Form)]
	Color SendMailFormBackground { get; }

	[Group(ThemeGroup.Form)]
	bool ShowMainFormHorizontalTopLine { get; }

	[Group(ThemeGroup.Form)]
	bool ShowMainFormVerticalSplitterLines { get; }

	/// <summary>
	/// The sidebar's calendar and grid sets are separate members from CalendarColors and
	/// MainFormDataGridColors, so each can differ.
	/// </summary>
	[Group(ThemeGroup.Sidebar)]
	ICalendarColors SidebarCalendarColors { get; }

	[Group(ThemeGroup.Sidebar)]
	IDataGridColors SidebarDataGridColors { get; }

	[Group(ThemeGroup.Sidebar)]
	Color SidebarMaximizedBackgroundEnd { get; }

	[Group(ThemeGroup.Sidebar)]
	Color SidebarMaximizedBackgroundStart { get; }

	[Group(ThemeGroup.Form)]
	Color SpinningWheelForeground { get; }

	[Group(ThemeGroup.Textbox)]
	Color TextBoxBackground { get; }

	[Group(ThemeGroup.Textbox)]
	Color TextBoxForeground { get; }

	/// <summary>
	/// A colour set that SerializableColorTheme stores as SerializableToolStripColors; it is
	/// separate from ToolStripRenderer below.
	/// </summary>
	[Group(ThemeGroup.Form)]
	IToolStripColors ToolStripColors { get; }

	/// <summary>
	/// Has no Group tag. SerializableColorTheme implements it without a setter, so the copy
	/// constructor skips it and it is never saved. Both implementations build a new renderer from
	/// MenuColors on each read.
	/// </summary>
	ToolStripRenderer ToolStripRenderer { get; }

	[Group(ThemeGroup.Textbox)]
	Color UnfocusedInputControlBorder { get; }

	[Group(ThemeGroup.TopMessageList)]
	bool UseMessagesUnreadColorsByDefault { get; }

	[Group(ThemeGroup.PopupCalendar)]
	bool UseRoundedCornersForDateSelector { get; }

	/// <summary>
	/// A bool switch in the ScrollBar group, false in DefaultColorTheme.
	/// </summary>
	[Group(ThemeGroup.ScrollBar)]
	bool UseSystemScrollbar { get; }

	[Group(ThemeGroup.WizardCards)]
	IItemCardsColors WizardCardsColors { get; }

	[Group(ThemeGroup.WizardCards)]
	Color WizardHeaderBackground { get; }

	/// <summary>
	/// SerializableColorTheme's parameterless constructor takes every starting value from
	/// DefaultColorTheme.Instance, so the value DefaultColorTheme returns for a member is also what
	/// a loaded theme keeps when its file lacks that member.
	/// </summary>
	[Group(ThemeGroup.WizardCards)]
	Color WizardHeaderForeground { get; }
}
