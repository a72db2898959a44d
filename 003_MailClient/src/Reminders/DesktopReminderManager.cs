using MailClient.Accounts;
using MailClient.Protocols;

namespace MailClient.Reminders;

/// <summary>The reminders of the events and tasks of the accounts, shown on the desktop.</summary>
public partial class DesktopReminderManager : IDisposable
{
	private readonly AccountManager accountManager;
	private readonly MailClient.Settings.Settings settings;
	private readonly IAppInteractionController interactionController;
	private bool disposed;

	public DesktopReminderManager(AccountManager accountManager, MailClient.Settings.Settings settings, IAppInteractionController interactionController)
	{
		this.accountManager = accountManager;
		this.settings = settings;
		this.interactionController = interactionController;
	}

	/// <summary>Stops reminding (the main window has closed).</summary>
	public void Dispose() => disposed = true;
}
