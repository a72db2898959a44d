using System.Linq;
using MailClient.Mail;

namespace MailClient.UI.Categories;

/// <summary>
/// Reads a mailto: address (RFC 6068): the recipients before the '?', and the fields after it
/// (to, cc, bcc, subject, body, in-reply-to). The text may start with "mailto:" or not; the parts
/// are percent-decoded.
/// </summary>
public class MailtoUriParser
{
	public MailtoUriParser(string mailto)
	{
		string text = mailto ?? string.Empty;
		if (text.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
			text = text.Substring("mailto:".Length);

		int question = text.IndexOf('?');
		string addresses = question < 0 ? text : text.Substring(0, question);
		string query = question < 0 ? string.Empty : text.Substring(question + 1);

		To.AddRange(SplitAddresses(addresses));
		foreach (var field in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
		{
			int equals = field.IndexOf('=');
			string name = Decode(equals < 0 ? field : field.Substring(0, equals)).Trim().ToLowerInvariant();
			string value = equals < 0 ? string.Empty : field.Substring(equals + 1);
			switch (name)
			{
				case "to":
					To.AddRange(SplitAddresses(value));
					break;
				case "cc":
					CC.AddRange(SplitAddresses(value));
					break;
				case "bcc":
					BCC.AddRange(SplitAddresses(value));
					break;
				case "subject":
					Subject = Decode(value);
					break;
				case "body":
					// Line breaks are CRLF in the URI; the body keeps the platform's.
					Body = Decode(value).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
					break;
				case "in-reply-to":
					InReplyTo.AddRange(Decode(value).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(id => id.Trim().Trim('<', '>')).Where(id => id.Length > 0));
					break;
			}
		}
	}

	/// <summary>The recipients, as written (a name may come with the address).</summary>
	public List<string> To { get; } = new();

	public List<string> CC { get; } = new();

	public List<string> BCC { get; } = new();

	/// <summary>The subject, or null when none is given.</summary>
	public string Subject { get; private set; }

	/// <summary>The body (plain text), or null when none is given.</summary>
	public string Body { get; private set; }

	/// <summary>The message ids (without angle brackets) the message answers.</summary>
	public List<string> InReplyTo { get; } = new();

	/// <summary>The To recipients that are valid e-mail addresses.</summary>
	public IEnumerable<MailAddress> GetValidToAddresses()
	{
		foreach (var recipient in To)
		{
			if (MailAddress.TryCreateFromDisplay(recipient, out var address) || MailAddress.TryCreate(recipient, out address))
				yield return address;
		}
	}

	private static IEnumerable<string> SplitAddresses(string text)
		=> Decode(text).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).Where(a => a.Length > 0);

	/// <summary>Percent-decoding (UTF-8); a '+' stays a '+', as mailto: URIs do not use it for spaces.</summary>
	private static string Decode(string text)
	{
		if (string.IsNullOrEmpty(text))
			return string.Empty;
		try
		{
			return Uri.UnescapeDataString(text);
		}
		catch (UriFormatException)
		{
			return text;
		}
	}
}
