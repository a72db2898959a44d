using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Application;

namespace MailClient.Scheduler.Tasks;

/// <summary>
/// Moves the messages of every account's inbox that are older than the set number of days to the
/// account's archive folder (or to a folder of the Archive account), every set number of days,
/// asking first when the settings say so.
/// </summary>
public class AutomaticArchivingTask : ISchedulerTask
{
	private readonly Scheduler scheduler;

	private AutomaticArchivingTask(Scheduler scheduler, DateTime dueTime)
	{
		this.scheduler = scheduler;
		DueTime = dueTime;
	}

	public string Name => MailClient.Resources.Scheduler_base.AutomaticArchivingTask;

	public DateTime DueTime { get; }

	/// <summary>
	/// Schedules the next archiving from the settings (interval after the last one), or none when
	/// automatic archiving is off; a running archiving reschedules itself when it ends.
	/// </summary>
	public static void Reschedule(Scheduler scheduler)
	{
		if (scheduler.IsTaskTypeRunning<AutomaticArchivingTask>())
			return;
		scheduler.BeginCancellingType<AutomaticArchivingTask>();
		var settings = Program.Settings;
		if (!settings.AutomaticArchivingEnabled)
			return;
		long lastTicks = settings.LastArchivingCompleted;
		DateTime last = lastTicks > DateTime.MinValue.Ticks && lastTicks < DateTime.MaxValue.Ticks ? new DateTime(lastTicks, DateTimeKind.Utc).ToLocalTime() : DateTime.Now;
		if (lastTicks <= 0)
			settings.LastArchivingCompleted = DateTime.UtcNow.Ticks;
		scheduler.ScheduleTask(new AutomaticArchivingTask(scheduler, last.AddDays(Math.Max(1, settings.ArchivingInterval))));
	}

	public void Execute(CancellationToken cancellationToken)
	{
		var settings = Program.Settings;
		int days = Math.Max(1, settings.ArchiveOlderThan);
		bool archive = true;
		if (settings.AskBeforeArchiving)
		{
			Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
			{
				archive = MailClient.Common.UI.MessageBox.Show(string.Format(MailClient.Resources.Scheduler_base.AskBeforeArchiving, days), Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
			}, cancellationToken);
		}
		if (archive)
			ArchiveOldMessages(DateTime.UtcNow.AddDays(-days), cancellationToken);
		settings.LastArchivingCompleted = DateTime.UtcNow.Ticks;
		Marshalling.SafeBeginInvoke(Marshalling.InvokeForm, () => Reschedule(scheduler));
	}

	private static void ArchiveOldMessages(DateTime olderThanUtc, CancellationToken cancellationToken)
	{
		var accountManager = Program.AccountManager;
		MailClient.Accounts.Mail.MailAccount archiveAccount = accountManager.ArchiveAccount;
		foreach (IAccountWithFolder account in accountManager.AccountsWithFolders.ToList())
		{
			cancellationToken.ThrowIfCancellationRequested();
			if (ReferenceEquals(account, archiveAccount))
				continue;
			Folder? inbox = account.GetSpecialFolder(SpecialFolderType.Inbox);
			if (inbox == null)
				continue;
			var old = inbox.MailItems.Where(m => m.ReceivedDate < olderThanUtc).ToList();
			if (old.Count == 0)
				continue;
			Folder target = account.GetSpecialFolder(SpecialFolderType.Archive)
				?? archiveAccount.FolderCache.GetOrCreateFolder(account.Configuration.AccountName, FolderType.Mail);
			inbox.MailItems.MoveRange(old, target, cancellationToken);
		}
	}
}
