namespace MailClient.Storage.Application.IM;

public interface IMChatStateChangedEventArgs
{
}
