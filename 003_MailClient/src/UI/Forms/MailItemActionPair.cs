using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// A message and what was done with it (reported, for example, for each message an account sent:
/// the sent message and whether it was kept or deleted afterwards).
/// </summary>
public class MailItemActionPair
{
	public MailItemActionPair(MailItem mailItem, MailAction action = MailAction.None)
	{
		MailItem = mailItem;
		Action = action;
	}

	/// <summary>The message.</summary>
	public MailItem MailItem { get; }

	/// <summary>What was done with it.</summary>
	public MailAction Action { get; }

	public override string ToString() => MailItem?.Subject + " (" + Action + ")";
}
