namespace MailClient.QuickActions;

/// <summary>
/// What a step of a quick action does. The values are grouped (see
/// <see cref="MailClient.UI.Forms.ActionTypeConvert.GetActionGroup"/>) and lists show them in this order.
/// </summary>
public enum ActionType
{
	// Compose
	NewMail,
	ReplyToSender,
	ReplyToAll,
	Forward,
	ForwardAsAttachment,
	ForwardAsOriginal,

	// Recipients
	AddToRecipients,
	AddCcRecipients,
	AddBccRecipients,
	AddReplyToRecipients,
	SendTo,
	CarbonCopyTo,
	BlindCarbonCopyTo,
	ReplyTo,

	// Content
	InsertQuicktext,
	InsertTemplate,
	InsertSignature,
	InsertAttachment,
	UseSnippet,
	UseTemplate,
	UseSignature,
	AddAttachment,
	AddSubject,
	ReplaceSubject,
	SetHtmlBody,
	ToggleMessageFormat,
	ToggleMessagePriority,
	SetImportance,
	TranslateSelectedText,

	// Organize
	MoveToFolder,
	MoveInFolder,
	CopyToFolder,
	DeleteToTrash,
	DeletePermanently,
	Archive,

	// Tags and flags
	AddTag,
	RemoveTag,
	AddCategory,
	RemoveCategory,
	AddCategoryFromClassification,
	ReclassifyMail,
	AddFlag,
	RemoveFlag,
	MarkAsRead,
	MarkAsUnread,

	// Reminders
	AddFollowUpReminder,
	AddFollowUpReminderIfNotReplied,
	WatchForNotRepliedTo,
	SnoozeEmail,
	SnoozeUntil,

	// Sending
	Send,
	SendLater,
	DeferSend,
	SaveDraft,

	// Create
	CreateEvent,
	CreateTask,

	// Steps of the quick actions the message view and the composer run
	Classification,
	Delete,
	FlagMessage,
	InsertQuickText,
	MoveToArchive,
	NewMessage,
	NotifyWhenNotReplied,
	NotifyWhenReplied,
	Reply,
	ReplyAll,
	SaveSendAsDraft,
	ScheduleMeeting,
	SetBcc,
	SetCategory,
	SetCc,
	SetReplyTo,
	SetSendLaterOption,
	SetTo,
	Snooze,
	Translate,
	UnflagMessage,
	UnsetCategory,
}
