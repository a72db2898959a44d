namespace MailClient.Utils.Text;

/// <summary>
/// Formatting of values for messages to the user.
/// </summary>
public static class FormatHelpers
{
	/// <summary>A size in bytes for people ("1.5 MB").</summary>
	public static string SizeToString(long size) => MailClient.UI.BaseTextHelpers.SizeToString(size);
}
