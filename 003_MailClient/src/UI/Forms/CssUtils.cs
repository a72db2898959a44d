using System.Text;
using System.Text.RegularExpressions;

namespace MailClient.UI.Forms;

/// <summary>
/// Helpers for CSS inserted with signatures and quick texts.
/// </summary>
public static class CssUtils
{
	private static readonly Regex ruleRegex = new Regex(@"(?<selectors>[^{}]+)\{(?<body>[^{}]*)\}", RegexOptions.CultureInvariant);

	/// <summary>
	/// Confines style rules to the element with the given id, so that the styles of an inserted
	/// piece (a signature) do not change the rest of the message: every selector gets "#id " in
	/// front; body and html selectors become the element itself. At-rules are kept as they are.
	/// </summary>
	public static string WrapStyles(this string? styles, string id)
	{
		if (string.IsNullOrWhiteSpace(styles))
			return string.Empty;

		// Comments are dropped so that they cannot hide braces.
		string css = Regex.Replace(styles, @"/\*.*?\*/", string.Empty, RegexOptions.Singleline);
		var result = new StringBuilder();
		foreach (Match rule in ruleRegex.Matches(css))
		{
			string selectors = rule.Groups["selectors"].Value.Trim();
			if (selectors.StartsWith("@", StringComparison.Ordinal))
			{
				result.Append(rule.Value.Trim()).Append('\n');
				continue;
			}
			var wrapped = selectors.Split(',')
				.Select(s => s.Trim())
				.Where(s => s.Length > 0)
				.Select(s => s is "body" or "html" or "html body" ? "#" + id : "#" + id + " " + s);
			result.Append(string.Join(", ", wrapped)).Append(" {").Append(rule.Groups["body"].Value).Append("}\n");
		}
		return result.ToString();
	}
}
