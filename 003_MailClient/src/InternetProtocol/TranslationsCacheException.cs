namespace MailClient.InternetProtocol;

public class TranslationsCacheException : Exception
{
}
