using MailClient.Emoticons.Emoticons;

namespace MailClient.Emoji;

/// <summary>
/// The short codes of the emoji (":name:"), per language: name to emoji. They are built on first use
/// from the emoticons the application knows; the names are English.
/// </summary>
public static class ShortCodes
{
	private static readonly Lazy<IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>>> langToNameToCode = new(Load, LazyThreadSafetyMode.ExecutionAndPublication);

	/// <summary>
	/// Language (two letters) to short code name to emoji.
	/// </summary>
	public static IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> LangToNameToCode => langToNameToCode.Value;

	private static IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> Load()
	{
		var english = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		foreach (Emoticon emoticon in new EmoticonManager().Emoticons)
		{
			english[emoticon.Name.Replace(' ', '_')] = emoticon.StringRepresentations[0];
		}
		return new Dictionary<string, IReadOnlyDictionary<string, string>>(StringComparer.OrdinalIgnoreCase) { ["en"] = english };
	}
}
