namespace MailClient.Storage.Application.Mail;

public class NotDownloadedException : Exception
{
}
