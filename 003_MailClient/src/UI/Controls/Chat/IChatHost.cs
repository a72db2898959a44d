using MailClient.IM;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// The window a chat is shown in, as far as the chat's file transfer links need it.
/// </summary>
public interface IChatHost
{
	/// <summary>Stops the transfer of the file of the message.</summary>
	void CancelFileTransferToHistory(IIMMessage message);

	/// <summary>Starts the transfer of the file of the message again.</summary>
	void RetryFileTransferToHistory(IIMMessage message);
}
