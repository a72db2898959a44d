namespace MailClient;

public class InMemoryTranslationCache
{
}
