using MailClient.Common.UI;
using MailClient.Protocols;
using MailClient.UI.Forms;
using MailClient.Storage.Data;

namespace MailClient.Accounts;

/// <summary>
/// Base of the accounts: the online state with its events (which handlers may veto), and
/// sending and receiving run one at a time in the background while online. A protocol connects,
/// disconnects, sends and receives in the overrides.
/// </summary>
public abstract class SynchronizableAccount : IAccount
{
	private readonly object stateLock = new object();
	private readonly SemaphoreSlim synchronizationLock = new SemaphoreSlim(1, 1);
	private OfflineReason offlineReason = OfflineReason.None;
	private bool disposed;

	protected SynchronizableAccount(IAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IInteractionController interactionController)
	{
		Configuration = configuration;
		LocalDataStore = localDataStore;
		RoamingDataStore = roamingDataStore;
		InteractionController = interactionController;
	}

	public IAccountConfiguration Configuration { get; }

	/// <summary>The account's id (that of its configuration); folders are stored under it.</summary>
	public string Id => Configuration.ConfigurationUID;

	public virtual AccountType AccountType => Configuration.AccountType;

	public bool IsOnline { get; private set; }

	public event EventHandler<StateChangeEventArgs>? OnlineChanging;

	public event EventHandler<OnlineStatusEventArgs>? OnlineChanged;

	protected DataStore LocalDataStore { get; }

	protected DataStore RoamingDataStore { get; }

	protected IInteractionController InteractionController { get; }

	public Credentials? Credentials { get; protected set; }

	/// <summary>The folders the account keeps its items in (those of its binding account for a sub-account).</summary>
	public FolderCache FolderCache { get; protected set; } = null!;

	/// <summary>How many synchronizations are still needed (after sign-ins and changes).</summary>
	public int SynchronizationsNeeded => synchronizationsNeeded;

	private int synchronizationsNeeded;

	public void IncreaseSynchronizationsNeededCount() => Interlocked.Increment(ref synchronizationsNeeded);

	/// <summary>Fetches the account's data (the needed synchronizations are then done).</summary>
	public void StartDataSync(SynchronizationMode mode, DataTransferMode transferMode)
	{
		Synchronize(false, true, false);
	}

	/// <summary>The last error of connecting or synchronizing, or null.</summary>
	public Exception? LastError { get; private set; }

	/// <summary>Whether the account is online; when it is not, why.</summary>
	public bool GetOnlineState(out OfflineReason reason)
	{
		lock (stateLock)
		{
			reason = offlineReason;
			return IsOnline;
		}
	}

	public virtual void GoOnline()
	{
		if (disposed || IsOnline || !Configuration.Enabled)
			return;
		var args = new StateChangeEventArgs(this, true);
		OnlineChanging?.Invoke(this, args);
		if (!args.AllowChange)
			return;
		try
		{
			Connect();
		}
		catch (Exception ex)
		{
			ReportError(ex);
			return;
		}
		lock (stateLock)
		{
			IsOnline = true;
			offlineReason = OfflineReason.None;
		}
		LastError = null;
		OnlineChanged?.Invoke(this, new OnlineStatusEventArgs(true));
	}

	public virtual void GoOffline(OfflineReason reason)
	{
		if (!IsOnline)
		{
			lock (stateLock)
				offlineReason = reason;
			return;
		}
		OnlineChanging?.Invoke(this, new StateChangeEventArgs(this, false));
		lock (stateLock)
		{
			IsOnline = false;
			offlineReason = reason;
		}
		try
		{
			Disconnect();
		}
		catch (Exception ex)
		{
			InteractionController.ReportSilentError(ex);
		}
		OnlineChanged?.Invoke(this, new OnlineStatusEventArgs(false));
	}

	/// <summary>Sends and/or receives in the background; a run already going is waited for first.</summary>
	public void Synchronize(bool send, bool receive, bool automatic)
	{
		if (!IsOnline || (!send && !receive))
			return;
		Task.Run(() => SynchronizeNow(send, receive, automatic));
	}

	/// <summary>Sends and/or receives on the calling thread.</summary>
	public void SynchronizeNow(bool send, bool receive, bool automatic)
	{
		if (!IsOnline)
			return;
		synchronizationLock.Wait();
		try
		{
			using var status = InteractionController.CreateWorkerStatus(this);
			status.Text = Configuration.AccountName;
			if (send)
				SendPending(status, automatic);
			if (receive)
			{
				ReceiveNew(status, automatic);
				Interlocked.Exchange(ref synchronizationsNeeded, 0);
			}
			LastError = null;
		}
		catch (Exception ex)
		{
			ReportError(ex);
		}
		finally
		{
			synchronizationLock.Release();
		}
	}

	/// <summary>Opens the connection to the server (nothing for accounts without one).</summary>
	protected virtual void Connect()
	{
	}

	protected virtual void Disconnect()
	{
	}

	/// <summary>Sends what waits to be sent (nothing for accounts that do not send).</summary>
	protected virtual void SendPending(WorkerStatus status, bool automatic)
	{
	}

	/// <summary>Fetches what is new on the server (nothing for accounts that do not receive).</summary>
	protected virtual void ReceiveNew(WorkerStatus status, bool automatic)
	{
	}

	protected void ReportError(Exception ex)
	{
		LastError = ex;
		InteractionController.GetProtocolLog(Configuration)?.WriteLine("{0:u} {1}", DateTime.Now, ex);
		GUIStatus.Instance.ReportException(ex);
	}

	public virtual void Dispose()
	{
		if (disposed)
			return;
		GoOffline(OfflineReason.Shutdown);
		disposed = true;
		synchronizationLock.Dispose();
	}

	public override string ToString() => Configuration.AccountName;
}
