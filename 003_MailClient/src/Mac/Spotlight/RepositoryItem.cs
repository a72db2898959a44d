namespace MailClient.Mac.Spotlight;

public class RepositoryItem
{
}
