namespace MailClient.Protocols;

public interface IAppInteractionController
{
}
