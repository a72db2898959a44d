namespace MailClient.UI.SpellChecker;

public class SpellCheckWordsProcessor
{
}
