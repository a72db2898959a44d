using System.Windows.Forms;
using MailClient.Accounts;

namespace MailClient.IM;

/// <summary>
/// Sets the chat status of the connected accounts to Away, then to Not Available, when the user
/// has not touched keyboard or mouse for the given number of minutes, and puts the statuses back
/// as soon as the user is active again.
/// </summary>
public class AutomaticStatusChanger : IDisposable, IMessageFilter
{
	const int WM_KEYDOWN = 0x0100;
	const int WM_SYSKEYDOWN = 0x0104;
	const int WM_MOUSEMOVE = 0x0200;
	const int WM_LBUTTONDOWN = 0x0201;
	const int WM_RBUTTONDOWN = 0x0204;
	const int WM_MBUTTONDOWN = 0x0207;
	const int WM_MOUSEWHEEL = 0x020A;

	static readonly TimeSpan CheckPeriod = TimeSpan.FromSeconds(30);

	readonly object sync = new object();
	readonly Dictionary<IIMAccount, ExtendedOnlineStatus> savedStatuses = new Dictionary<IIMAccount, ExtendedOnlineStatus>();
	readonly System.Threading.Timer timer;
	DateTime lastActivity = DateTime.UtcNow;
	OnlineStatus? appliedStatus;
	bool disposed;

	public AutomaticStatusChanger()
	{
		Application.AddMessageFilter(this);
		timer = new System.Threading.Timer(_ => CheckIdle(), null, CheckPeriod, CheckPeriod);
	}

	/// <summary>Whether the status is changed at all.</summary>
	public bool UseAutoStatusChanging { get; set; }

	/// <summary>Minutes without input after which the status becomes Away.</summary>
	public int AwayStatusChangeInterval { get; set; }

	/// <summary>Minutes without input after which the status becomes Not Available.</summary>
	public int NAStatusChangeInterval { get; set; }

	bool IMessageFilter.PreFilterMessage(ref Message m)
	{
		switch (m.Msg)
		{
			case WM_KEYDOWN:
			case WM_SYSKEYDOWN:
			case WM_MOUSEMOVE:
			case WM_LBUTTONDOWN:
			case WM_RBUTTONDOWN:
			case WM_MBUTTONDOWN:
			case WM_MOUSEWHEEL:
				lastActivity = DateTime.UtcNow;
				if (appliedStatus != null)
					System.Threading.ThreadPool.QueueUserWorkItem(_ => RestoreStatuses());
				break;
		}
		return false;
	}

	void CheckIdle()
	{
		if (!UseAutoStatusChanging)
			return;

		var idle = DateTime.UtcNow - lastActivity;
		if (NAStatusChangeInterval > 0 && idle >= TimeSpan.FromMinutes(NAStatusChangeInterval))
			ApplyStatus(OnlineStatus.NotAvailable);
		else if (AwayStatusChangeInterval > 0 && idle >= TimeSpan.FromMinutes(AwayStatusChangeInterval))
			ApplyStatus(OnlineStatus.Away);
	}

	/// <summary>
	/// Gives the idle status to the connected accounts that are online (or already set idle by this
	/// class), keeping the status each had before.
	/// </summary>
	void ApplyStatus(OnlineStatus status)
	{
		lock (sync)
		{
			if (disposed || appliedStatus == status)
				return;

			foreach (var account in GetIMAccounts(Program.AccountManager.Accounts))
			{
				if (!account.IsConnected())
					continue;

				var current = account.Status;
				bool setByUs = savedStatuses.ContainsKey(account);
				if (!setByUs && current.Status is not (OnlineStatus.Online or OnlineStatus.FreeForChat or OnlineStatus.Away))
					continue;
				if (!account.SupportedStates.Contains(status))
					continue;

				if (!setByUs)
					savedStatuses[account] = current;
				account.Status = new ExtendedOnlineStatus(status, current.StatusText);
			}
			appliedStatus = status;
		}
	}

	/// <summary>Puts back the statuses the accounts had before they were set idle.</summary>
	void RestoreStatuses()
	{
		lock (sync)
		{
			if (appliedStatus == null)
				return;

			foreach (var pair in savedStatuses)
			{
				// A status the user chose meanwhile stays.
				if (pair.Key.Status.Status == appliedStatus)
					pair.Key.Status = pair.Value;
			}
			savedStatuses.Clear();
			appliedStatus = null;
		}
	}

	static IEnumerable<IIMAccount> GetIMAccounts(IEnumerable<IAccount> accounts)
	{
		foreach (IAccount account in accounts)
		{
			if (account is IBindingAccount binding)
			{
				foreach (var subAccount in GetIMAccounts(binding.Accounts))
					yield return subAccount;
			}

			if (account is IIMAccount imAccount)
				yield return imAccount;
		}
	}

	public void Dispose()
	{
		lock (sync)
		{
			if (disposed)
				return;
			disposed = true;
		}
		Application.RemoveMessageFilter(this);
		timer.Dispose();
		RestoreStatuses();
	}
}
