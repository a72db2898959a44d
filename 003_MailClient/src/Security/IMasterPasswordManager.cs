namespace MailClient.Security;

/// <summary>
/// The startup master password: whether the program asks for it, and encryption of stored secrets
/// with it (or with the default key when there is none).
/// </summary>
public interface IMasterPasswordManager
{
	event MasterPasswordChangedEvent MasterPasswordChanged;

	bool IsStartupPasswordProtected { get; }

	bool IsInitialized { get; }

	bool VerifyPassword(string password);

	bool VerifyAndStorePassword(string password);

	string Encrypt(string plainText);

	string Decrypt(string cipherText);

	/// <summary>Decrypts with the given key (a former master password; null or empty: the default key).</summary>
	string Decrypt(string cipherText, string encryptionKey);
}
