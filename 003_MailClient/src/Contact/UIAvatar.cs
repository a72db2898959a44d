namespace MailClient.Contact;

public class UIAvatar
{
}
