namespace MailClient.UI.SpellChecker;

public interface ISpellChecker
{
}
