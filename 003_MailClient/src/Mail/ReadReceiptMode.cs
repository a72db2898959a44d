namespace MailClient.Mail;

public class ReadReceiptMode
{
}
