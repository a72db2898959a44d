namespace MailClient.Storage.Application.Mail;

public static class MailSort
{
}
