/*
 * Holds the fixed data that quick action lists use to show steps: which steps need user data when
 * added, a display name for each step and a group name. Names come from one switch and fall back
 * to the enum member's own name for any type without a case. Groups are found by comparing the
 * enum value with the last member of each group, so they follow the declaration order of
 * ActionType.
 */
using MailClient.QuickActions;

namespace MailClient.UI.Forms;

/// <summary>
/// Names and groups of the quick action steps, and which steps need data from the user.
/// </summary>
public static class ActionTypeConvert
{
	/// <summary>
	/// The steps that need data (a folder, addresses, a text, ...) chosen when they are added.
	/// </summary>
	public static readonly HashSet<ActionType> RequiresActionData = new HashSet<ActionType>
	{
		ActionType.MoveInFolder,
		ActionType.CopyToFolder,
		ActionType.SendTo,
		ActionType.CarbonCopyTo,
		ActionType.BlindCarbonCopyTo,
		ActionType.UseSnippet,
		ActionType.UseSignature,
		ActionType.UseTemplate,
		ActionType.AddCategory,
		ActionType.RemoveCategory,
		ActionType.AddCategoryFromClassification,
		ActionType.ReplyTo,
		ActionType.SnoozeUntil,
		ActionType.WatchForNotRepliedTo,
		ActionType.AddAttachment,
		ActionType.DeferSend,
		ActionType.ReplaceSubject,
		ActionType.SetHtmlBody,
		ActionType.SetImportance,
	};

	/// <summary>
	/// The name of a step as lists show it.
	/// </summary>
	public static string GetActionName(ActionType actionType) => actionType switch
	{
		ActionType.NewMail => "New mail",
		ActionType.ReplyToSender => "Reply to sender",
		ActionType.ReplyToAll => "Reply to all",
		ActionType.Forward => "Forward",
		ActionType.ForwardAsAttachment => "Forward as attachment",
		ActionType.ForwardAsOriginal => "Forward as original",
		ActionType.AddToRecipients => "Add To recipients",
		ActionType.AddCcRecipients => "Add Cc recipients",
		ActionType.AddBccRecipients => "Add Bcc recipients",
		ActionType.AddReplyToRecipients => "Add Reply-To recipients",
		ActionType.SendTo => "Send to",
		ActionType.CarbonCopyTo => "Carbon copy to",
		ActionType.BlindCarbonCopyTo => "Blind carbon copy to",
		ActionType.ReplyTo => "Set Reply-To address",
		ActionType.InsertQuicktext => "Insert quick text",
		ActionType.InsertTemplate => "Insert template",
		ActionType.InsertSignature => "Insert signature",
		ActionType.InsertAttachment => "Insert attachment",
		ActionType.UseSnippet => "Use quick text",
		ActionType.UseTemplate => "Use template",
		ActionType.UseSignature => "Use signature",
		ActionType.AddAttachment => "Add attachment",
		ActionType.AddSubject => "Add subject",
		ActionType.ReplaceSubject => "Replace subject",
		ActionType.SetHtmlBody => "Set HTML body",
		ActionType.ToggleMessageFormat => "Toggle message format",
		ActionType.ToggleMessagePriority => "Toggle priority",
		ActionType.SetImportance => "Set importance",
		ActionType.TranslateSelectedText => "Translate selected text",
		ActionType.MoveToFolder => "Move to folder",
		ActionType.MoveInFolder => "Move to a given folder",
		ActionType.CopyToFolder => "Copy to folder",
		ActionType.DeleteToTrash => "Move to trash",
		ActionType.DeletePermanently => "Delete permanently",
		ActionType.Archive => "Archive",
		ActionType.AddTag => "Add tag",
		ActionType.RemoveTag => "Remove tag",
		ActionType.AddCategory => "Add tags",
		ActionType.RemoveCategory => "Remove tags",
		ActionType.AddCategoryFromClassification => "Classify",
		ActionType.ReclassifyMail => "Reclassify",
		ActionType.AddFlag => "Flag",
		ActionType.RemoveFlag => "Remove flag",
		ActionType.MarkAsRead => "Mark as read",
		ActionType.MarkAsUnread => "Mark as unread",
		ActionType.AddFollowUpReminder => "Add follow-up reminder",
		ActionType.AddFollowUpReminderIfNotReplied => "Remind if not replied",
		ActionType.WatchForNotRepliedTo => "Watch for reply",
		ActionType.SnoozeEmail => "Snooze",
		ActionType.SnoozeUntil => "Snooze until",
		ActionType.Send => "Send",
		ActionType.SendLater => "Send later",
		ActionType.DeferSend => "Defer sending",
		ActionType.SaveDraft => "Save draft",
		ActionType.CreateEvent => "Create event",
		ActionType.CreateTask => "Create task",
		_ => actionType.ToString(),
	};

	/// <summary>
	/// The group a step is listed under.
	/// </summary>
	public static string GetActionGroup(ActionType actionType)
	{
		// Each test is an upper bound checked in rising order, so a step lands in the first group
		// whose last member is declared no earlier than it; this holds only while ActionType
		// declares its members group by group in this order, and a new member is grouped by where
		// it is declared, not by its name.
		if (actionType <= ActionType.ForwardAsOriginal)
			return "Compose";
		// Reached only for values above ForwardAsOriginal, so this covers those up to and
		// including ReplyTo.
		if (actionType <= ActionType.ReplyTo)
			return "Recipients";
		if (actionType <= ActionType.TranslateSelectedText)
			return "Content";
		if (actionType <= ActionType.Archive)
			return "Organize";
		if (actionType <= ActionType.MarkAsUnread)
			return "Tags and flags";
		// The comparison includes the bound itself: SnoozeUntil is still in Reminders, while a
		// value just above it goes to Sending.
		if (actionType <= ActionType.SnoozeUntil)
			return "Reminders";
		if (actionType <= ActionType.SaveDraft)
			return "Sending";
		// Everything after SaveDraft lands here, including undefined numbers cast to ActionType.
		return "Create";
	}
}
