namespace MailClient.Mail;

public static class TempAttachmentTable
{
}
