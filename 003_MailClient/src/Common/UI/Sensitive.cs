namespace MailClient.Common.UI;

/// <summary>
/// Turning typed passwords into secrets and back.
/// </summary>
public static class Sensitive
{
	/// <summary>
	/// The empty secret (no password).
	/// </summary>
	public static Secret<char> None => new Secret<char>(new char[0]);

	public static Secret<char> From(string text)
	{
		return new Secret<char>(string.IsNullOrEmpty(text) ? new char[0] : text.ToCharArray());
	}

	/// <summary>
	/// Whether the secret is empty.
	/// </summary>
	public static bool IsClear(Secret<char> secret)
	{
		return secret == null || secret.Data.Length == 0;
	}

	public static string Reveal(Secret<char> secret)
	{
		return secret == null ? string.Empty : new string(secret.Data);
	}
}
