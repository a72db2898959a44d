namespace MailClient.Mail;

public enum ContentTransferEncoding
{
	Base64,
}
