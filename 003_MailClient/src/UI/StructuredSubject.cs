using System.Text.RegularExpressions;

namespace MailClient.UI;

/// <summary>
/// A subject split into the reply/forward prefixes in front ("Re: Fwd: "), the base subject and
/// a trailing forward marker ("(fwd)").
/// </summary>
public class StructuredSubject
{
	// One or more prefixes such as "Re:", "RE[2]:", "Fwd:", "FW:", "AW:", "WG:", "TR :", "RV:",
	// "Antw:", "SV:", "VS:", each with the spaces after it.
	private static readonly Regex prefixRegex = new Regex(
		@"^(\s*(re|fw|fwd|aw|wg|tr|rv|antw|doorst|sv|vs|vl|odp|pd|r|i)(\s*\[\d+\]|\s*\(\d+\))?\s*:\s*)+",
		RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

	private static readonly Regex suffixRegex = new Regex(@"\s*\((fwd|fw)\)\s*$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

	public StructuredSubject(string? subject)
	{
		string text = subject ?? string.Empty;
		var prefix = prefixRegex.Match(text);
		Prefix = prefix.Success ? prefix.Value : string.Empty;
		text = text.Substring(Prefix.Length);
		var suffix = suffixRegex.Match(text);
		Suffix = suffix.Success ? suffix.Value : string.Empty;
		BaseSubject = text.Substring(0, text.Length - Suffix.Length);
	}

	/// <summary>The prefixes in front, with their spaces ("Re: Fwd: "), or empty.</summary>
	public string Prefix { get; }

	/// <summary>The subject without prefixes and suffix.</summary>
	public string BaseSubject { get; }

	/// <summary>A trailing forward marker with its leading spaces ("(fwd)"), or empty.</summary>
	public string Suffix { get; }
}
