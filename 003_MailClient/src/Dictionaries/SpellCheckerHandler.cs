namespace MailClient.Dictionaries;

public class SpellCheckerHandler
{
}
