namespace MailClient.Accounts;

/// <summary>
/// An account: a configuration brought to life, which can go online and offline and send and
/// receive what its protocol serves.
/// </summary>
public interface IAccount : IDisposable
{
	IAccountConfiguration Configuration { get; }

	/// <summary>The kinds of data the account serves.</summary>
	AccountType AccountType { get; }

	bool IsOnline { get; }

	/// <summary>Raised before the account goes online or offline; handlers may refuse it.</summary>
	event EventHandler<StateChangeEventArgs> OnlineChanging;

	event EventHandler<OnlineStatusEventArgs> OnlineChanged;

	void GoOnline();

	void GoOffline(OfflineReason reason);

	/// <summary>Sends what waits to be sent and/or fetches what is new.</summary>
	void Synchronize(bool send, bool receive, bool automatic);
}
