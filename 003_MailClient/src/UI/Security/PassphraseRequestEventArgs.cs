using System.ComponentModel;

namespace MailClient.UI.Security;

/// <summary>
/// A private key needs its password (passphrase): the key is named by its owner and id; the
/// handler sets <see cref="Passphrase"/>, or <see cref="CancelEventArgs.Cancel"/> when there is none.
/// </summary>
public class PassphraseRequestEventArgs : CancelEventArgs
{
	public PassphraseRequestEventArgs(string userId, long keyId, bool retry = false)
	{
		UserId = userId ?? string.Empty;
		KeyId = keyId;
		Retry = retry;
	}

	/// <summary>The owner of the key (name and address).</summary>
	public string UserId { get; }

	/// <summary>The id of the key.</summary>
	public long KeyId { get; }

	/// <summary>Whether the password given before was wrong.</summary>
	public bool Retry { get; }

	/// <summary>The password; null while there is none.</summary>
	public string Passphrase { get; set; }
}

/// <summary>A password given for a private key was checked.</summary>
public class PassphraseValidatedEventArgs : EventArgs
{
	public PassphraseValidatedEventArgs(long keyId, string passphrase, bool isValid)
	{
		KeyId = keyId;
		Passphrase = passphrase;
		IsValid = isValid;
	}

	public long KeyId { get; }

	public string Passphrase { get; }

	/// <summary>Whether the password opened the key.</summary>
	public bool IsValid { get; }
}
