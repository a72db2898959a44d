namespace MailClient.UI.Forms;

/// <summary>
/// Tags of the main window's tool bar buttons and menu items: a ';'-separated list of the
/// configurations (views: mail, event, task, ...) the item is shown in; the entry "hidden" keeps
/// the item hidden in all of them.
/// </summary>
public static class ConfigurationTagExtensions
{
	public const string HiddenEntry = "hidden";

	/// <summary>Whether the configuration is one of the tag's entries.</summary>
	public static bool ContainsConfiguration(this string tag, string configuration)
		=> !string.IsNullOrEmpty(tag) && tag.Split(';').Any(entry => string.Equals(entry.Trim(), configuration, StringComparison.Ordinal));

	/// <summary>Whether the tag marks its item as hidden everywhere.</summary>
	public static bool IsHidden(this string tag)
		=> !string.IsNullOrEmpty(tag) && tag.Split(';').Any(entry => string.Equals(entry.Trim(), HiddenEntry, StringComparison.OrdinalIgnoreCase));
}
