namespace MailClient.UI.Security;

/// <summary>Asks the user for the password (passphrase) of a private key.</summary>
public interface IPassphraseSourceUIInteraction
{
	/// <summary>
	/// The password the user entered for the key of <paramref name="userId"/> with the id
	/// <paramref name="keyId"/>; null when the user cancelled or when <paramref name="interactive"/>
	/// is false (nobody may be asked).
	/// </summary>
	Task<string> AskForPasswordAsync(bool interactive, string userId, long keyId, string caption = null);
}
