/*
 * Wraps one already unescaped text and prints it unchanged.
 */
namespace MailClient.VObject.Values;

public class Text : Value
{
	public Text(string value)
	{
		Value = value;
	}

	public string Value { get; }

	public override string ToString() => Value;
}
