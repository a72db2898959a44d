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
}
