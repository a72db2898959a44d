using System.Diagnostics;
using MailClient.Scheduler;
using MailClient.UI.Backup;

namespace MailClient.Common.UI;

/// <summary>
/// Backs up the profile now: runs the program's backup tool (/dbbackup -backup) on the profile and
/// waits for it (the tool records the date of the backup); cancelling stops the tool.
/// </summary>
public class BackupTask : ISchedulerTask
{
	private readonly BackupManager backupManager;

	public BackupTask(DateTime dueTime, BackupManager backupManager)
	{
		DueTime = dueTime;
		this.backupManager = backupManager;
	}

	public string Name => MailClient.Resources.Scheduler_base.BackupTask;

	public DateTime DueTime { get; }

	public void Execute(CancellationToken cancellationToken)
	{
		string arguments = "/dbbackup -backup -dblocation \"" + Program.DbLocation + "\"";
		using Process process = Process.Start(Program.ExecutablePath, arguments);
		using (cancellationToken.Register(() =>
		{
			try
			{
				if (!process.HasExited)
					process.Kill();
			}
			catch (InvalidOperationException)
			{
			}
		}))
		{
			process.WaitForExit();
		}
		cancellationToken.ThrowIfCancellationRequested();
		if (process.ExitCode != 0)
			throw new InvalidOperationException(Name + ": the backup tool ended with code " + process.ExitCode + " (last backup: " + backupManager.BackupLastDate + ").");
	}
}
