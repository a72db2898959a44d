using System.Text.RegularExpressions;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.MassMail;

/// <summary>
/// The variables of mass mail in a text: written as %Name% or, with a fallback for a missing value,
/// %Name|fallback%; only names the container knows count.
/// </summary>
public static class CommonOperations
{
	private static readonly Regex VariablePattern = new Regex(
		Regex.Escape(Variable.Delimiter.ToString()) + "([^" + Regex.Escape(Variable.Delimiter.ToString()) + Regex.Escape(Variable.FallbackSeparator.ToString()) + "\\s<>]+)(?:" + Regex.Escape(Variable.FallbackSeparator.ToString()) + "([^" + Regex.Escape(Variable.Delimiter.ToString()) + "<>]*))?" + Regex.Escape(Variable.Delimiter.ToString()),
		RegexOptions.Compiled | RegexOptions.CultureInvariant);

	/// <summary>
	/// Whether the text holds any variable the container knows.
	/// </summary>
	public static bool ContainsVariable(string? text, VariableContainer container)
	{
		return FindVariables(text, container).Any();
	}

	/// <summary>
	/// Whether the text holds a variable whose value depends on the recipient (the message is then
	/// sent to each recipient on its own).
	/// </summary>
	public static bool ContainsRecipientVariable(string? text, VariableContainer container)
	{
		var recipientSpecific = new HashSet<Variable>(container.RecipientSpecificVariables);
		return FindVariables(text, container).Any(recipientSpecific.Contains);
	}

	/// <summary>
	/// The text with each known variable replaced by its value for the contact (its fallback, or
	/// nothing, when it has none). In HTML the values are escaped.
	/// </summary>
	public static string ReplaceVariables(string? text, bool html, ContactItem? contact, VariableContainer container)
	{
		if (string.IsNullOrEmpty(text))
		{
			return text ?? string.Empty;
		}
		return VariablePattern.Replace(text, match =>
		{
			Variable? variable = container.Find(match.Groups[1].Value);
			if (variable == null)
			{
				return match.Value;
			}
			string? value = variable.GetValue(contact);
			if (string.IsNullOrEmpty(value) && variable.SupportsFallback && match.Groups[2].Success)
			{
				value = match.Groups[2].Value;
			}
			value ??= string.Empty;
			return html ? MailClient.HtmlConversion.HtmlConversion.HtmlEscape(value) : value;
		});
	}

	private static IEnumerable<Variable> FindVariables(string? text, VariableContainer container)
	{
		if (string.IsNullOrEmpty(text))
		{
			yield break;
		}
		foreach (Match match in VariablePattern.Matches(text))
		{
			Variable? variable = container.Find(match.Groups[1].Value);
			if (variable != null)
			{
				yield return variable;
			}
		}
	}
}
