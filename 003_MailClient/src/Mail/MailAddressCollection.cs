namespace MailClient.Mail;

/// <summary>A list of addresses, as in the To, Cc and Bcc fields.</summary>
public class MailAddressCollection : List<MailAddress>
{
	public MailAddressCollection()
	{
	}

	/// <summary>The short forms of the addresses (names, or addresses without a name), separated by commas.</summary>
	public string ToShortString() => string.Join(", ", this.Select(a => a.ToShortString()));

	public MailAddressCollection(MailAddress address)
	{
		Add(address);
	}

	public MailAddressCollection(IEnumerable<MailAddress> addresses)
		: base(addresses)
	{
	}

	/// <summary>Reads addresses as typed by the user, separated by ',' or ';'.</summary>
	/// <exception cref="FormatException">An entry is not a valid address.</exception>
	public static MailAddressCollection FromDisplay(string? text)
		=> TryParseFromDisplay(text, out var addresses, out string? wrong) ? addresses : throw new FormatException($"'{wrong}' is not a valid e-mail address.");

	public static bool TryParseFromDisplay(string? text, out MailAddressCollection addresses)
		=> TryParseFromDisplay(text, out addresses, out _);

	private static bool TryParseFromDisplay(string? text, out MailAddressCollection addresses, out string? wrong)
	{
		addresses = new MailAddressCollection();
		wrong = null;
		foreach (string entry in SplitDisplay(text ?? string.Empty))
		{
			if (!MailAddress.TryCreateFromDisplay(entry, out var address))
			{
				wrong = entry;
				addresses = null!;
				return false;
			}
			addresses.Add(address);
		}
		return true;
	}

	/// <summary>Reads an address list as written in a header (RFC 5322, encoded words allowed).</summary>
	public static bool TryParse(string? value, out MailAddressCollection addresses)
	{
		addresses = null!;
		if (value == null || !MimeKit.InternetAddressList.TryParse(value, out var list))
			return false;
		addresses = new MailAddressCollection(list.Mailboxes.Select(MailAddress.FromMailbox));
		return true;
	}

	/// <summary>The list as written in a header.</summary>
	public string ToEncodedString() => string.Join(", ", this.Select(a => a.ToEncodedString()));

	/// <summary>Splits at ',' and ';' outside quotes and angle brackets.</summary>
	private static IEnumerable<string> SplitDisplay(string text)
	{
		int start = 0;
		bool quoted = false;
		int angle = 0;
		for (int i = 0; i <= text.Length; i++)
		{
			char c = i < text.Length ? text[i] : ',';
			if (c == '"')
				quoted = !quoted;
			else if (c == '<' && !quoted)
				angle++;
			else if (c == '>' && !quoted && angle > 0)
				angle--;
			else if ((c == ',' || c == ';') && !quoted && angle == 0)
			{
				string entry = text.Substring(start, Math.Min(i, text.Length) - start).Trim();
				if (entry.Length != 0)
					yield return entry;
				start = i + 1;
			}
		}
	}
}
