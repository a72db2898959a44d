namespace MailClient;

public class TextHtmlHandler
{
}
