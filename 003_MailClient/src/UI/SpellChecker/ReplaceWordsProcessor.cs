namespace MailClient.UI.SpellChecker;

public class ReplaceWordsProcessor
{
}
