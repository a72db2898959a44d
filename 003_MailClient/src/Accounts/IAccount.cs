using MailClient.Common.UI;
using MailClient.UI.Forms;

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

	/// <summary>The credentials the account signed in with (null until it has signed in).</summary>
	Credentials? Credentials { get; }

	/// <summary>Notes that the account needs one more synchronization (after a sign-in...).</summary>
	void IncreaseSynchronizationsNeededCount();

	/// <summary>Starts synchronizing the account's data.</summary>
	void StartDataSync(SynchronizationMode mode, DataTransferMode transferMode);

	/// <summary>Sends what waits to be sent and/or fetches what is new.</summary>
	void Synchronize(bool send, bool receive, bool automatic);
}
