using MailClient.Accounts;
using MailClient.Protocols;

namespace MailClient.Reminders;

/// <summary>The reminders of the events and tasks of the accounts, shown on the desktop.</summary>
public class DesktopReminderManager
{
	private readonly AccountManager accountManager;
	private readonly MailClient.Settings.Settings settings;
	private readonly IAppInteractionController interactionController;

	public DesktopReminderManager(AccountManager accountManager, MailClient.Settings.Settings settings, IAppInteractionController interactionController)
	{
		this.accountManager = accountManager;
		this.settings = settings;
		this.interactionController = interactionController;
	}
}
