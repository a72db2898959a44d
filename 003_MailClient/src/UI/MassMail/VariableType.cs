namespace MailClient.UI.MassMail;

/// <summary>
/// Where the value of a variable comes from.
/// </summary>
public enum VariableType
{
	/// <summary>The same for every recipient (dates).</summary>
	Global,
	/// <summary>From the recipient's contact or address.</summary>
	AddressBook,
}
