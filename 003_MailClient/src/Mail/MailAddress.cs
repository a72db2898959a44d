using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace MailClient.Mail;

/// <summary>An e-mail address with an optional display name. Immutable.</summary>
public sealed class MailAddress : IEquatable<MailAddress>
{
	private static readonly Regex AddressPattern = new(
		@"^[^\s@<>()\[\],;:""]+@[^\s@<>()\[\],;:""]+$",
		RegexOptions.CultureInvariant);

	/// <summary>Stands for a missing address.</summary>
	public static MailAddress Invalid { get; } = new(null, "invalid@invalid");

	[JsonConstructor]
	public MailAddress(string? name, string address)
	{
		Name = string.IsNullOrEmpty(name) ? null : name;
		Address = address ?? string.Empty;
	}

	public string? Name { get; }

	public string Address { get; }

	/// <summary>The part before the '@'.</summary>
	public ReadOnlySpan<char> UserSpan
	{
		get
		{
			int at = Address.LastIndexOf('@');
			return at < 0 ? Address.AsSpan() : Address.AsSpan(0, at);
		}
	}

	/// <summary>The domain, after the '@'; empty when there is none.</summary>
	public string Host
	{
		get
		{
			int at = Address.LastIndexOf('@');
			return at < 0 ? string.Empty : Address.Substring(at + 1);
		}
	}

	/// <summary>Reads an address, plain or as "Name &lt;address&gt;".</summary>
	/// <exception cref="FormatException">The text is not an address.</exception>
	public static MailAddress Create(string address)
		=> TryParse(address, out var parsed) ? parsed : throw new FormatException($"'{address}' is not a valid e-mail address.");

	/// <summary>Makes an address from its parts, without checking it.</summary>
	public static MailAddress Create(string? name, string address)
		=> new(name, (address ?? string.Empty).Trim());

	/// <summary>Makes an address from parts known to be valid.</summary>
	public static MailAddress CreateFromValid(string? name, string address) => new(name, address);

	/// <summary>Reads an address as typed by the user ("Name &lt;address&gt;" or a bare address).</summary>
	/// <exception cref="FormatException">The text holds no valid address.</exception>
	public static MailAddress CreateFromDisplay(string display)
		=> TryCreateFromDisplay(display, out var address) ? address : throw new FormatException($"'{display}' is not a valid e-mail address.");

	/// <summary>Reads an address (plain, or an encoded header mailbox) and checks it.</summary>
	public static bool TryCreate(string? address, out MailAddress mailAddress)
	{
		if (TryParse(address, out var parsed) && IsValidAddress(parsed.Address))
		{
			mailAddress = parsed;
			return true;
		}
		mailAddress = null!;
		return false;
	}

	public static bool TryCreate(string? name, string? address, out MailAddress mailAddress)
	{
		string trimmed = (address ?? string.Empty).Trim();
		if (IsValidAddress(trimmed))
		{
			mailAddress = new MailAddress(name, trimmed);
			return true;
		}
		mailAddress = null!;
		return false;
	}

	public static bool TryCreateFromDisplay(string? display, out MailAddress mailAddress)
	{
		mailAddress = null!;
		if (string.IsNullOrWhiteSpace(display))
			return false;
		string text = display!.Trim();
		int open = text.LastIndexOf('<');
		int close = text.LastIndexOf('>');
		if (open >= 0 && close > open)
		{
			string address = text.Substring(open + 1, close - open - 1).Trim();
			string name = text.Substring(0, open).Trim().Trim('"', '\'').Trim();
			return TryCreate(name, address, out mailAddress);
		}
		return TryCreate(null, text.Trim('"', '\'', ' '), out mailAddress);
	}

	internal static bool IsValidAddress(string address) => AddressPattern.IsMatch(address ?? string.Empty);

	private static bool TryParse(string? text, out MailAddress mailAddress)
	{
		mailAddress = null!;
		if (string.IsNullOrWhiteSpace(text))
			return false;
		if (MimeKit.MailboxAddress.TryParse(text, out var mailbox))
		{
			mailAddress = new MailAddress(mailbox.Name, mailbox.Address);
			return true;
		}
		return TryCreateFromDisplay(text, out mailAddress);
	}

	internal static MailAddress FromMailbox(MimeKit.MailboxAddress mailbox) => new(mailbox.Name, mailbox.Address);

	internal MimeKit.MailboxAddress ToMailbox() => new(Name ?? string.Empty, Address);

	/// <summary>Whether both are the same address, ignoring case and display names.</summary>
	public bool EqualAddress(MailAddress? other)
		=> other is not null && string.Equals(Address, other.Address, StringComparison.OrdinalIgnoreCase);

	/// <summary>Orders by address, ignoring case and display names.</summary>
	public int CompareAddress(MailAddress? other)
		=> other is null ? 1 : string.Compare(Address, other.Address, StringComparison.OrdinalIgnoreCase);

	/// <summary>The address as shown to the user: "Name &lt;address&gt;", or the address alone.</summary>
	public string ToDisplayString()
		=> string.IsNullOrEmpty(Name) ? Address : $"{Name} <{Address}>";

	/// <summary>The address as written in a header, the name quoted and RFC 2047 encoded as needed.</summary>
	public string ToEncodedString() => ToMailbox().ToString(true);

	/// <summary>The display name, or the address when there is none.</summary>
	public string ToShortString() => string.IsNullOrEmpty(Name) ? Address : Name!;

	public bool Equals(MailAddress? other)
		=> other is not null && EqualAddress(other) && string.Equals(Name ?? string.Empty, other.Name ?? string.Empty, StringComparison.Ordinal);

	public override bool Equals(object? obj) => Equals(obj as MailAddress);

	public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Address);

	public override string ToString() => ToDisplayString();
}
