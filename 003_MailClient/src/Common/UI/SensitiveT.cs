namespace MailClient.Common.UI;

/// <summary>
/// Sensitive values of a kind (Sensitive&lt;string&gt; for passwords).
/// </summary>
public static class Sensitive<T>
{
	/// <summary>
	/// The empty secret.
	/// </summary>
	public static Secret<char> None => Sensitive.None;
}
