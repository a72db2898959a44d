namespace MailClient.UI;

public class HtmlFilterStream
{
}
