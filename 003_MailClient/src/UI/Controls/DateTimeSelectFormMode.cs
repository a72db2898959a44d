namespace MailClient.UI.Controls;

public enum DateTimeSelectFormMode
{
	CloudAttachmentExpirationDate,
	CloudAttachmentExpirationDateTime,
}
