/*
 * Carries whether an account is now online to change listeners.
 */
namespace MailClient.Accounts;

public class OnlineStatusEventArgs : EventArgs
{
	public OnlineStatusEventArgs(bool online)
	{
		Online = online;
	}

	public bool Online { get; }
}
