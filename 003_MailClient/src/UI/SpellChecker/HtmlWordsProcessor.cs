namespace MailClient.UI.SpellChecker;

public class HtmlWordsProcessor
{
}
