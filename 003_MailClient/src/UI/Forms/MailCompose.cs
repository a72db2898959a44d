namespace MailClient.UI.Forms;

public enum MailCompose
{
	AttachmentLimitInEmail,
	AttachmentLimitInEmailDescription,
	LargeEmail,
	YouAreSendingALargeAttachmentInEmailServerLimit,
	YouAreSendingALargeEmail,
}
