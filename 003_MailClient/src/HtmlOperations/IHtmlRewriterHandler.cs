namespace MailClient.HtmlOperations;

public interface IHtmlRewriterHandler
{
}
