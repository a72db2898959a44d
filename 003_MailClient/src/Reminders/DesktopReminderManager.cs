using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Protocols;
using MailClient.Schedule;
using MailClient.Storage.Application;
using MailClient.UI.Notifications;

namespace MailClient.Reminders;

/// <summary>
/// The reminders of the events and tasks of the accounts, shown on the desktop. Every half minute the calendars and
/// task lists of the accounts are looked through: an item whose reminder is due joins the shown items and is
/// announced through the notifier (one notification per newly due item). An item leaves the shown items when it is
/// hidden (opened, dismissed or snoozed from a notification or the reminders window), or when its reminder is no
/// longer due (dismissed or snoozed elsewhere).
/// </summary>
public partial class DesktopReminderManager : IDisposable
{
	private static readonly TimeSpan CheckInterval = TimeSpan.FromSeconds(30);

	private readonly AccountManager accountManager;
	private readonly MailClient.Settings.Settings settings;
	private readonly IAppInteractionController interactionController;
	private readonly object sync = new object();
	private readonly List<IScheduleObject> shownItems = new List<IScheduleObject>();
	private readonly System.Threading.Timer timer;
	private bool disposed;

	public DesktopReminderManager(AccountManager accountManager, MailClient.Settings.Settings settings, IAppInteractionController interactionController)
	{
		this.accountManager = accountManager;
		this.settings = settings;
		this.interactionController = interactionController;
		timer = new System.Threading.Timer(_ => CheckReminders(), null, TimeSpan.FromSeconds(5), CheckInterval);
	}

	/// <summary>The items whose reminders are shown now, in the order they became due.</summary>
	public IEnumerable<IScheduleObject> ShownItems
	{
		get
		{
			lock (sync)
				return shownItems.ToList();
		}
	}

	public int NumberOfShownItems
	{
		get
		{
			lock (sync)
				return shownItems.Count;
		}
	}

	/// <summary>Takes the item out of the shown reminders (it comes back when its reminder is due again).</summary>
	public void HideScheduleItem(IScheduleObject item)
	{
		lock (sync)
			shownItems.Remove(item);
	}

	/// <summary>Looks for reminders that became due, and drops the shown ones that no longer are.</summary>
	private void CheckReminders()
	{
		List<IScheduleObject> newlyDue;
		lock (sync)
		{
			if (disposed)
				return;

			var now = DateTime.UtcNow;
			var due = new List<IScheduleObject>();
			foreach (var account in accountManager.AccountsWithFolders)
			{
				foreach (Folder folder in account.FolderCache.Folders)
				{
					due.AddRange(folder.EventItems.Where(item => IsDue(item, now)));
					due.AddRange(folder.TaskItems.Where(item => IsDue(item, now)));
				}
			}

			shownItems.RemoveAll(item => !IsDue(item, now));
			newlyDue = due.Where(item => !shownItems.Contains(item)).ToList();
			shownItems.AddRange(newlyDue);
		}

		foreach (var item in newlyDue)
		{
			Notifier.Instance.AddNotification(new ReminderItem
			{
				Item = item,
				Title = item.Summary,
				ReminderDetail = item.StartLocal.ToString("g"),
				ReminderType = ReminderType.Desktop,
			});
		}
	}

	private static bool IsDue(IScheduleObject item, DateTime now) => item.HasReminder && item.NextReminder <= now;

	/// <summary>Stops reminding (the main window has closed).</summary>
	public void Dispose()
	{
		lock (sync)
		{
			if (disposed)
				return;
			disposed = true;
			timer.Dispose();
			shownItems.Clear();
		}
	}
}
