namespace MailClient.Mac.Spotlight;

public interface IRepositoryItem
{
}
