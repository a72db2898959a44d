/*
 * vCard component, created with the upper-case name VCARD and nothing else.
 */
namespace MailClient.VObject;

/// <summary>A vCard.</summary>
public class Card : Component
{
	public Card()
		: base("VCARD")
	{
	}
}
