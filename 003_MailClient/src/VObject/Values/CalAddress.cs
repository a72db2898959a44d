/*
 * Wraps a calendar-user address as a System.Uri and prints it exactly as written.
 */
namespace MailClient.VObject.Values;

/// <summary>A calendar-user address (usually mailto:).</summary>
public class CalAddress : Value
{
	public CalAddress(System.Uri address)
	{
		Address = address;
	}

	public System.Uri Address { get; }

	public override string ToString() => Address.OriginalString;
}
