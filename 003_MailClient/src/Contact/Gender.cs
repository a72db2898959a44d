namespace MailClient.Contact;

public class Gender
{
}
