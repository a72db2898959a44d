using System.Globalization;

namespace MailClient.UI;

/// <summary>
/// Texts shown in the user interface made from values.
/// </summary>
public class BaseTextHelpers
{
	private static readonly string[] sizeUnits = { "B", "KB", "MB", "GB", "TB" };

	/// <summary>
	/// The size in bytes as it is shown ("512 B", "1.2 KB", "35 MB").
	/// </summary>
	public static string SizeToString(long size)
	{
		double value = Math.Max(0, size);
		int unit = 0;
		while (value >= 1024 && unit < sizeUnits.Length - 1)
		{
			value /= 1024;
			unit++;
		}
		string number = unit == 0 || value >= 100 ? Math.Round(value).ToString("0", CultureInfo.CurrentCulture) : value.ToString("0.#", CultureInfo.CurrentCulture);
		return number + " " + sizeUnits[unit];
	}

	/// <summary>
	/// Whether the user is warned before the link opens: its text reads as a web address whose
	/// host differs from the host the link really goes to. warningUrl is the link's address (with
	/// no trailing slash) that the warning is for.
	/// </summary>
	public static bool ShouldShowAntiphishingLinkWarning(string url, string text, out string warningUrl)
	{
		warningUrl = string.Empty;
		if (!Uri.TryCreate(url, UriKind.Absolute, out Uri? target) || (target.Scheme != Uri.UriSchemeHttp && target.Scheme != Uri.UriSchemeHttps))
			return false;
		string shown = (text ?? string.Empty).Trim();
		if (shown.Length == 0 || shown.IndexOf(' ') >= 0)
			return false;
		if (!shown.Contains("://"))
			shown = "http://" + shown;
		if (!Uri.TryCreate(shown, UriKind.Absolute, out Uri? shownUri) || shownUri.Host.IndexOf('.') < 0)
			return false;
		static string Host(Uri uri) => uri.Host.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ? uri.Host.Substring(4) : uri.Host;
		if (string.Equals(Host(shownUri), Host(target), StringComparison.OrdinalIgnoreCase))
			return false;
		warningUrl = url.TrimEnd('/');
		return true;
	}
}
