/*
 * Holds a URI value as a plain string and prints it unchanged.
 */
namespace MailClient.VObject.Values;

public class Uri : Value
{
	public Uri(string value)
	{
		Value = value;
	}

	public string Value { get; }

	public override string ToString() => Value;
}
