/*
 * Bit flags for a chat message; each nonzero member is a distinct power of two, so they combine
 * with OR.
 */
namespace MailClient.Accounts;

/// <summary>What a chat message is; the flags combine.</summary>
[Flags]
public enum MessageType
{
	/// <summary>
	/// Zero: no flags set.
	/// </summary>
	Normal = 0,
	Standard = 1,
	Action = 2,
	SystemMessage = 4,
	Carbon = 8,
	Draft = 16,
	HistoryStandard = 32,
	IMMessage = 64,
	AccountSettingsChanged = 128,
	HasThread = 256,
	IsThread = 512,
	IsReply = 1024,
	IsUpdated = 2048,
	ReplyMessage = 4096,
	ThreadOrigin = 8192,
	ThreadReply = 16384,
	ThreadRel = 32768,
	ChatThreadMessage = 65536,
	ChatThreadMessageBroadcast = 131072,
	StarredMsgRel = 262144,
}
