namespace MailClient.Accounts;

/// <summary>
/// Which addresses a recipient box looks up when suggesting: any address, or those that can be
/// invited to events and tasks.
/// </summary>
public enum AddressType
{
	Any,
	Attendees,
}
