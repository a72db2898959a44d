namespace MailClient.VObject.Values;

/// <summary>A value of several components, each a list of texts (as the N of a vCard).</summary>
public class StructuredText : Value
{
	public StructuredText(IReadOnlyList<IReadOnlyList<string>> value)
	{
		Value = value;
	}

	public IReadOnlyList<IReadOnlyList<string>> Value { get; }

	public override string ToString() => string.Join(";", Value.Select(c => string.Join(",", c)));
}
