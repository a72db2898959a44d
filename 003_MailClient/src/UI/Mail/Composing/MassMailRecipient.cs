namespace MailClient.UI.Mail.Composing;

public class MassMailRecipient
{
}
