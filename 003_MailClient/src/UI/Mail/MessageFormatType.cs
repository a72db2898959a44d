namespace MailClient.UI.Mail;

public class MessageFormatType
{
}
