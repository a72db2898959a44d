using System.Text.Json.Serialization;
using MailClient.Common.UI;

namespace MailClient.Accounts;

/// <summary>
/// The end-to-end encryption passphrase of a chat account. It is saved with the account only when
/// it is to be remembered; the time it was given lets a policy forget it after a while.
/// </summary>
public class PassphraseConfiguration
{
	private readonly string? passphrase;

	/// <summary>No passphrase.</summary>
	public PassphraseConfiguration()
		: this((string?)null, false)
	{
	}

	public PassphraseConfiguration(Secret<char> passphrase, bool remember)
		: this(Sensitive.IsClear(passphrase) ? null : Sensitive.Reveal(passphrase), remember)
	{
	}

	[JsonConstructor]
	public PassphraseConfiguration(string? storedPassphrase, bool remember)
	{
		passphrase = storedPassphrase;
		Remember = remember;
		Created = DateTime.UtcNow;
	}

	/// <summary>Whether the passphrase is kept with the account.</summary>
	public bool Remember { get; }

	/// <summary>The passphrase as saved: only when it is remembered.</summary>
	public string? StoredPassphrase => Remember ? passphrase : null;

	[JsonIgnore]
	public Secret<char> Passphrase => Sensitive.From(passphrase ?? string.Empty);

	/// <summary>When the passphrase was given (or read back).</summary>
	[JsonIgnore]
	public DateTime Created { get; }

	[JsonIgnore]
	public bool IsClear => string.IsNullOrEmpty(passphrase);

	public string RevealToString() => passphrase ?? string.Empty;
}
