namespace MailClient.Emoji.Slack;

/// <summary>
/// Maps Slack's emoji short names (the "name" of ":name:", as reactions carry them) to emoji and
/// back, from the short codes the application knows.
/// </summary>
public class SlackEmojiParser
{
	public static SlackEmojiParser Instance { get; } = new SlackEmojiParser();

	private static IReadOnlyDictionary<string, string> NameToCode => ShortCodes.LangToNameToCode["en"];

	/// <summary>The emoji of the short name (colons allowed around it), or null when none has it.</summary>
	public SlackEmoji? GetEmojiByShortName(string? shortName)
	{
		string name = (shortName ?? string.Empty).Trim(':');
		return name.Length > 0 && NameToCode.TryGetValue(name, out string? code) ? new SlackEmoji(name, code) : null;
	}

	/// <summary>The short name of the emoji, or null when none has it.</summary>
	public string? GetSlackEmojiShortName(string? emoji)
	{
		if (string.IsNullOrEmpty(emoji))
			return null;
		foreach (var pair in NameToCode)
		{
			if (pair.Value == emoji)
				return pair.Key;
		}
		return null;
	}

	public sealed class SlackEmoji
	{
		public SlackEmoji(string shortName, string unicode)
		{
			ShortName = shortName;
			Unicode = unicode;
		}

		public string ShortName { get; }

		/// <summary>The emoji itself.</summary>
		public string Unicode { get; }

		public override string ToString() => Unicode;
	}
}
