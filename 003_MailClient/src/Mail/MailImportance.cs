namespace MailClient.Mail;

public class MailImportance
{
}
