/*
 * Loads a theme file through SerializableColorTheme and splits its author text into a name and an
 * address for the theme list. The image variant also returns the stored screenshot, and each call
 * loads the whole file.
 */
using System.Drawing;

namespace MailClient.Common.UI.Themes;

/// <summary>
/// Reads what the theme list shows of a theme file: its author ("Name &lt;address&gt;" or a name)
/// and its screenshot.
/// </summary>
public static class ThemeUtils
{
	public static void ReadAuthorName(string path, out string authorName, out string authorEmail)
	{
		SplitAuthor(SerializableColorTheme.LoadFromFile(path).Author, out authorName, out authorEmail);
	}

	public static void ReadAuthorNameAndImage(string path, out string authorName, out string authorEmail, out Image image)
	{
		SerializableColorTheme theme = SerializableColorTheme.LoadFromFile(path);
		SplitAuthor(theme.Author, out authorName, out authorEmail);
		image = theme.Screenshot;
	}

	/// <summary>
	/// Both outputs start empty, so a blank author gives two empty strings. For example, "\"Name\"
	/// &lt;x@y&gt;" gives Name and x@y, and text without a '&lt;' before a later '&gt;' is all
	/// name.
	/// </summary>
	private static void SplitAuthor(string? author, out string authorName, out string authorEmail)
	{
		authorName = string.Empty;
		authorEmail = string.Empty;
		if (string.IsNullOrWhiteSpace(author))
		{
			return;
		}
		int open = author!.IndexOf('<');
		int close = author.LastIndexOf('>');
		if (open >= 0 && close > open)
		{
			authorName = author.Substring(0, open).Trim().Trim('"');
			authorEmail = author.Substring(open + 1, close - open - 1).Trim();
		}
		else
		{
			authorName = author.Trim();
		}
	}
}
