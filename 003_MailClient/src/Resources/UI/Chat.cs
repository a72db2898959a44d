/*
 * Serves the chat texts, such as channel prompts, tooltips, errors and status labels, as static
 * string properties read by key from one embedded resource set. Each property sends its key
 * literal and the shared culture to one lazily built ResourceManager and returns the string found,
 * or null if no culture holds it. No order of calls is needed: the first property read creates the
 * manager, and setting Culture first only changes which language those reads return.
 */
namespace MailClient.Resources.UI;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Chat
{
	/// <summary>
	/// Null until the first property read, then reused by all later lookups for as long as the
	/// process runs.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	/// <summary>
	/// Static and shared by every caller: setting Culture from one place changes the language of
	/// all Chat strings read afterward, on any thread. When null, the default, GetString falls back
	/// to the calling thread's CurrentUICulture.
	/// </summary>
	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Chat()
	{
	}

	/// <summary>
	/// Returns the cached ResourceManager instance used by this class.
	/// </summary>
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			// Only the first access takes this branch; every later access returns the instance
			// stored here.
			if (object.ReferenceEquals(resourceMan, null))
			{
				// Texts for specific cultures come from satellite assemblies found by this base
				// name; a culture with no entry for a key falls back through its parent cultures
				// to the neutral resources in this assembly.
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.UI.Chat", typeof(Chat).Assembly);
			}
			return resourceMan;
		}
	}

	/// <summary>
	/// Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
	/// </summary>
	internal static global::System.Globalization.CultureInfo Culture
	{
		get => resourceCulture;
		// The value is stored as given, null included, with no check; null restores the per-thread
		// UI culture behaviour.
		set => resourceCulture = value;
	}

	/// <summary>
	/// All properties below follow one pattern: the string literal is the resource key and must
	/// match the resource entry exactly. Renaming only the property changes nothing at run time,
	/// but editing the literal without adding a matching entry makes the property return null.
	/// </summary>
	internal static string AddReactionTooltip => ResourceManager.GetString("AddReactionTooltip", resourceCulture);
	internal static string ArchiveChannelQuestion => ResourceManager.GetString("ArchiveChannelQuestion", resourceCulture);
	internal static string ArchiveChannelTitle => ResourceManager.GetString("ArchiveChannelTitle", resourceCulture);
	internal static string AttachmentNotFoundMessage => ResourceManager.GetString("AttachmentNotFoundMessage", resourceCulture);
	internal static string ChannelMessagePlaceholderText => ResourceManager.GetString("ChannelMessagePlaceholderText", resourceCulture);
	internal static string ChannelNotFoundMessage => ResourceManager.GetString("ChannelNotFoundMessage", resourceCulture);
	internal static string ChatEndToEndEncryptionMissingKeyphraseMessage => ResourceManager.GetString("ChatEndToEndEncryptionMissingKeyphraseMessage", resourceCulture);
	internal static string ChatEndToEndEncryptionSettingsLinkTitle => ResourceManager.GetString("ChatEndToEndEncryptionSettingsLinkTitle", resourceCulture);
	internal static string ChatThreadRepliesLink => ResourceManager.GetString("ChatThreadRepliesLink", resourceCulture);
	internal static string CreateChannelMissingPermitionErrorMessage => ResourceManager.GetString("CreateChannelMissingPermitionErrorMessage", resourceCulture);
	internal static string CreatingChannelTitle => ResourceManager.GetString("CreatingChannelTitle", resourceCulture);
	internal static string DeleteChannelQuestion => ResourceManager.GetString("DeleteChannelQuestion", resourceCulture);
	internal static string DeleteChannelTitle => ResourceManager.GetString("DeleteChannelTitle", resourceCulture);
	internal static string DownloadChatMessageAttachment => ResourceManager.GetString("DownloadChatMessageAttachment", resourceCulture);
	internal static string EditMessageTooltip => ResourceManager.GetString("EditMessageTooltip", resourceCulture);
	/// <summary>
	/// Mail and ControlWidgetManager have an Error key as well, but each class reads its own
	/// resource set, so the three can hold different texts and editing one leaves the others
	/// unchanged.
	/// </summary>
	internal static string Error => ResourceManager.GetString("Error", resourceCulture);
	/// <summary>
	/// This class does not pick among the three ExpandThreadReplies variants; choosing one by
	/// number is left to the caller.
	/// </summary>
	internal static string ExpandThreadReplies1 => ResourceManager.GetString("ExpandThreadReplies1", resourceCulture);
	internal static string ExpandThreadReplies2_4 => ResourceManager.GetString("ExpandThreadReplies2_4", resourceCulture);
	internal static string ExpandThreadReplies5AndMore => ResourceManager.GetString("ExpandThreadReplies5AndMore", resourceCulture);
	internal static string FileDownloading => ResourceManager.GetString("FileDownloading", resourceCulture);
	internal static string KickChannelMemberQuestion => ResourceManager.GetString("KickChannelMemberQuestion", resourceCulture);
	internal static string KickChannelMemberTitle => ResourceManager.GetString("KickChannelMemberTitle", resourceCulture);
	internal static string LastReplyInThread => ResourceManager.GetString("LastReplyInThread", resourceCulture);
	internal static string LeaveChannelQuestion => ResourceManager.GetString("LeaveChannelQuestion", resourceCulture);
	internal static string LeaveChannelTitle => ResourceManager.GetString("LeaveChannelTitle", resourceCulture);
	internal static string MessageAttachmentDownloadError => ResourceManager.GetString("MessageAttachmentDownloadError", resourceCulture);
	internal static string MessageDeletedMessage => ResourceManager.GetString("MessageDeletedMessage", resourceCulture);
	internal static string MessageDeleteError => ResourceManager.GetString("MessageDeleteError", resourceCulture);
	internal static string MessageDeleteQuestion => ResourceManager.GetString("MessageDeleteQuestion", resourceCulture);
	internal static string MessageDeleteQuestionTitle => ResourceManager.GetString("MessageDeleteQuestionTitle", resourceCulture);
	internal static string MessageDeleteTooltip => ResourceManager.GetString("MessageDeleteTooltip", resourceCulture);
	internal static string MessageEditedText => ResourceManager.GetString("MessageEditedText", resourceCulture);
	internal static string MessageIsSending => ResourceManager.GetString("MessageIsSending", resourceCulture);
	internal static string MessageReactionError => ResourceManager.GetString("MessageReactionError", resourceCulture);
	/// <summary>
	/// As with ExpandThreadReplies above, choosing among these three variants is left to the
	/// caller.
	/// </summary>
	internal static string MessageThreadRepliesCount1 => ResourceManager.GetString("MessageThreadRepliesCount1", resourceCulture);
	internal static string MessageThreadRepliesCount2_4 => ResourceManager.GetString("MessageThreadRepliesCount2_4", resourceCulture);
	internal static string MessageThreadRepliesCount5AndMore => ResourceManager.GetString("MessageThreadRepliesCount5AndMore", resourceCulture);
	internal static string MissingPermissionErrorMessage => ResourceManager.GetString("MissingPermissionErrorMessage", resourceCulture);
	internal static string NewMessagesLineSeparatorText => ResourceManager.GetString("NewMessagesLineSeparatorText", resourceCulture);
	internal static string NewPrivateChannelFormTitle => ResourceManager.GetString("NewPrivateChannelFormTitle", resourceCulture);
	internal static string NewPublicChannelFormTitle => ResourceManager.GetString("NewPublicChannelFormTitle", resourceCulture);
	internal static string OpenChatMessageAttachment => ResourceManager.GetString("OpenChatMessageAttachment", resourceCulture);
	internal static string OpenThreadTooltip => ResourceManager.GetString("OpenThreadTooltip", resourceCulture);
	internal static string RemindMeTooltip => ResourceManager.GetString("RemindMeTooltip", resourceCulture);
	internal static string ReplyMessagePlaceholderText => ResourceManager.GetString("ReplyMessagePlaceholderText", resourceCulture);
	internal static string SaveMessageError => ResourceManager.GetString("SaveMessageError", resourceCulture);
	internal static string SaveMessageTooltip => ResourceManager.GetString("SaveMessageTooltip", resourceCulture);
	internal static string SearchAllChannels => ResourceManager.GetString("SearchAllChannels", resourceCulture);
	internal static string SearchCurrentChannel => ResourceManager.GetString("SearchCurrentChannel", resourceCulture);
	internal static string StatusTextCommuting => ResourceManager.GetString("StatusTextCommuting", resourceCulture);
	internal static string StatusTextInMeeting => ResourceManager.GetString("StatusTextInMeeting", resourceCulture);
	internal static string StatusTextSick => ResourceManager.GetString("StatusTextSick", resourceCulture);
	internal static string StatusTextVacationing => ResourceManager.GetString("StatusTextVacationing", resourceCulture);
	internal static string StatusTextWorkingRemotely => ResourceManager.GetString("StatusTextWorkingRemotely", resourceCulture);
	internal static string TeamChannelMessagePlaceholderText => ResourceManager.GetString("TeamChannelMessagePlaceholderText", resourceCulture);
	internal static string ThreadBroadcastInChannel => ResourceManager.GetString("ThreadBroadcastInChannel", resourceCulture);
	internal static string ThreadBroadcastInReplies => ResourceManager.GetString("ThreadBroadcastInReplies", resourceCulture);
	/// <summary>
	/// Strings are returned as stored, with no formatting applied here; any placeholders in the
	/// resource text are left for the caller to fill, for example with string.Format.
	/// </summary>
	internal static string UserDisabled => ResourceManager.GetString("UserDisabled", resourceCulture);
}
