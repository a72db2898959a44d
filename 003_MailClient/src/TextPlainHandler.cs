namespace MailClient;

public class TextPlainHandler
{
}
