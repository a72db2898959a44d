namespace MailClient;

public class Text
{
}
