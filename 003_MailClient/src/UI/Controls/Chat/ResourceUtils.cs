using System.Globalization;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// Texts with counts in the plural forms of languages that have three of them (1, 2-4, 5+).
/// </summary>
public static class ResourceUtils
{
	/// <summary>
	/// The text for the count: the first form for 1, the second for 2 to 4 (not 12 to 14), the
	/// third otherwise; "{0}" in the text is replaced by the count.
	/// </summary>
	public static string GetLocalizedCountText(this int count, string one, string twoToFour, string many)
	{
		int lastTwo = Math.Abs(count) % 100;
		int last = Math.Abs(count) % 10;
		string format = count == 1 ? one : (last >= 2 && last <= 4 && (lastTwo < 12 || lastTwo > 14) ? twoToFour : many);
		return string.Format(CultureInfo.CurrentCulture, format ?? string.Empty, count);
	}
}
