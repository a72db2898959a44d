namespace MailClient.Mail;

public class TempAttachmentData
{
}
