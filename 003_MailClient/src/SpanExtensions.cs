namespace MailClient;

/// <summary>Called for each part of a split text, with the caller's state, the part, its number and its position.</summary>
public delegate void SpanSplitAction<TState>(ref TState state, ReadOnlySpan<char> part, int index, int offset);

public static class SpanExtensions
{
	/// <summary>A hash of the characters that is the same in every process (unlike string hashes).</summary>
	public static int GetDeterministicHashCode(this ReadOnlySpan<char> text)
	{
		unchecked
		{
			int hash = (int)2166136261;
			foreach (char c in text)
				hash = (hash ^ c) * 16777619;
			return hash;
		}
	}

	/// <summary>Calls <paramref name="action"/> for each part of the text between separators, without allocating.</summary>
	public static void SplitVoid<TState>(this ReadOnlySpan<char> text, char separator, StringSplitOptions options, ref TState state, SpanSplitAction<TState> action)
	{
		int index = 0, start = 0;
		for (int i = 0; i <= text.Length; i++)
		{
			if (i < text.Length && text[i] != separator)
				continue;
			var part = text.Slice(start, i - start);
			if (part.Length != 0 || (options & StringSplitOptions.RemoveEmptyEntries) == 0)
				action(ref state, part, index++, start);
			start = i + 1;
		}
	}
}
