using System.Globalization;

namespace MailClient.Emoji;

/// <summary>Finds emoji whose names match what the user typed.</summary>
public interface IEmojiSuggestionProvider<T>
{
	/// <summary>Up to <paramref name="maxCount"/> emoji matching <paramref name="text"/>, best first; names are also matched in <paramref name="culture"/>.</summary>
	IEnumerable<T> GetSuggestions(string text, int maxCount, CultureInfo culture);
}
