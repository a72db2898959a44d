namespace MailClient.UI.Controls.Chat;

public interface IMChatArchiveLoadedEventArgs
{
}
