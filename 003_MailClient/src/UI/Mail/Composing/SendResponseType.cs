/*
 * Kinds of compose action; Utils.DetectAccountAndAddress ignores the original mail for New,
 * NewExternal and NewMapi.
 */
namespace MailClient.UI.Mail.Composing;

public enum SendResponseType
{
	Draft,
	Edit,
	EditAsNew,
	Forward,
	ForwardMessage,
	IVCalendar,
	New,
	NewExternal,
	NewMapi,
	None,
	Open,
	Reply,
	ReplyAll,
	ReplyDraft,
	ReplyMessage,
	ReplyUsingSpecificAccount,
	Resend,
	Search,
}
