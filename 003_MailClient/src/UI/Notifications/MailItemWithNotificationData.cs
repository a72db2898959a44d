using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Notifications;

/// <summary>
/// A newly received message together with what its notification needs beyond the message: the
/// sound chosen for it (by a rule, for example), or null for the handler's own sound.
/// </summary>
public class MailItemWithNotificationData
{
	public MailItemWithNotificationData(MailItem mailItem, string soundFilename = null)
	{
		MailItem = mailItem;
		SoundFilename = soundFilename;
	}

	public MailItem MailItem { get; }

	/// <summary>The sound to play for this message, or null for the default one.</summary>
	public string SoundFilename { get; }

	public override string ToString() => MailItem?.ToString() ?? string.Empty;
}
