namespace MailClient.UI;

public class TextHelpers
{
	/// <summary>The text without <paramref name="prefix"/> at its start (ignoring case), or unchanged.</summary>
	public static string RemovePrefix(string text, string prefix) => StringExtensions.RemovePrefix(text, prefix);
}
