using System.Text.RegularExpressions;

namespace MailClient.UI;

/// <summary>
/// A subject split into the reply and forward prefixes in front ("Re: ", "Fwd: "...), the subject
/// itself, and what trails it ("(fwd)").
/// </summary>
public class StructuredSubject
{
	private static readonly Regex PrefixPattern = new Regex(@"^(\s*(re|fw|fwd|aw|wg|sv|vs|tr|r|rif|odp|pd)(\[\d+\])?\s*:\s*)+", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
	private static readonly Regex SuffixPattern = new Regex(@"(\s*\((fwd|fw)\)\s*)+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

	public StructuredSubject(string? subject)
	{
		string text = subject ?? string.Empty;
		Match prefix = PrefixPattern.Match(text);
		Prefix = prefix.Success ? prefix.Value : string.Empty;
		text = text.Substring(Prefix.Length);
		Match suffix = SuffixPattern.Match(text);
		Suffix = suffix.Success ? suffix.Value : string.Empty;
		BaseSubject = text.Substring(0, text.Length - Suffix.Length);
	}

	public string Prefix { get; }

	public string BaseSubject { get; }

	public string Suffix { get; }

	public override string ToString() => Prefix + BaseSubject + Suffix;
}
