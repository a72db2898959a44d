namespace MailClient.Common.UI.Controls;

public enum MailActionType
{
	Forward,
	ForwardAsAttachment,
	ForwardAsOriginal,
	ForwardWithCustomSetting,
	Reply,
	ReplyAll,
	ReplyAllWithAI,
	ReplyAllWithQuickText,
	ReplyWithAI,
	ReplyWithQuickText,
	Resend,
}
