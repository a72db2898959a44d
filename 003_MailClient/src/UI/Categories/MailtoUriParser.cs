using MailClient.Mail;

namespace MailClient.UI.Categories;

/// <summary>
/// Reads a mailto address (RFC 6068, without its "mailto:"): the recipients and the header
/// fields and body it gives.
/// </summary>
public class MailtoUriParser
{
	public MailtoUriParser(string mailTo)
	{
		string text = mailTo ?? string.Empty;
		if (text.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
			text = text.Substring("mailto:".Length);
		int query = text.IndexOf('?');
		string to = query < 0 ? text : text.Substring(0, query);
		To = Split(to);
		if (query < 0)
			return;
		foreach (string field in text.Substring(query + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
		{
			int equals = field.IndexOf('=');
			string name = Uri.UnescapeDataString(equals < 0 ? field : field.Substring(0, equals)).Trim();
			string value = equals < 0 ? string.Empty : Uri.UnescapeDataString(field.Substring(equals + 1).Replace('+', ' '));
			switch (name.ToLowerInvariant())
			{
				case "to":
					To.AddRange(Split(value));
					break;
				case "cc":
					CC.AddRange(Split(value));
					break;
				case "bcc":
					BCC.AddRange(Split(value));
					break;
				case "subject":
					Subject = value;
					break;
				case "body":
					Body = value;
					break;
				case "in-reply-to":
					InReplyTo.AddRange(Split(value));
					break;
			}
		}
	}

	public List<string> To { get; }

	public List<string> CC { get; } = new List<string>();

	public List<string> BCC { get; } = new List<string>();

	/// <summary>The ids of the messages the new one answers.</summary>
	public List<string> InReplyTo { get; } = new List<string>();

	public string? Subject { get; private set; }

	public string? Body { get; private set; }

	/// <summary>The recipients that are valid addresses.</summary>
	public List<MailAddress> GetValidToAddresses()
	{
		var addresses = new List<MailAddress>();
		foreach (string to in To)
		{
			if (MailAddress.TryCreateFromDisplay(to, out MailAddress address) && address.Address != MailAddress.Invalid.Address)
				addresses.Add(address);
		}
		return addresses;
	}

	private static List<string> Split(string value)
	{
		return Uri.UnescapeDataString(value).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
			.Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
	}
}
