namespace MailClient.Emoticons.Emoticons;

/// <summary>
/// An emoticon: the ways it is written (the first one is the one inserted, e.g. the emoji), and
/// its name.
/// </summary>
public class Emoticon
{
	public Emoticon(string name, params string[] stringRepresentations)
	{
		if (stringRepresentations.Length == 0)
			throw new ArgumentException("An emoticon has at least one string representation.", nameof(stringRepresentations));
		Name = name;
		StringRepresentations = stringRepresentations;
	}

	public string Name { get; }

	public IReadOnlyList<string> StringRepresentations { get; }

	public override string ToString() => StringRepresentations[0];
}
