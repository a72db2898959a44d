namespace MailClient.Updates;

/// <summary>
/// Authenticode check of an executable. This platform has no trust provider to ask, so no file is
/// reported as trusted.
/// </summary>
public static class Wintrust
{
	public static bool IsTrusted(string fileName)
	{
		return false;
	}
}
