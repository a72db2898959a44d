namespace MailClient.UI.Controls;

public class HtmlRewriter
{
}
