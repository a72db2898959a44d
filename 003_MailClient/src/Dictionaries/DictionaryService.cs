namespace MailClient.Dictionaries;

public class DictionaryService
{
}
