using System.Text;

namespace MailClient;

public static class StringEnumerableExtensions
{
	/// <summary>The strings joined with <paramref name="separator"/>.</summary>
	public static string JoinElements(this IEnumerable<string> strings, string separator) => string.Join(separator, strings);

	/// <summary>The strings joined with <paramref name="separator"/>, sized in advance.</summary>
	public static string JoinFast(this IReadOnlyList<string> strings, string separator)
	{
		if (strings.Count == 0)
			return string.Empty;
		if (strings.Count == 1)
			return strings[0] ?? string.Empty;
		int length = separator.Length * (strings.Count - 1);
		for (int i = 0; i < strings.Count; i++)
			length += strings[i]?.Length ?? 0;
		var sb = new StringBuilder(length);
		for (int i = 0; i < strings.Count; i++)
		{
			if (i > 0)
				sb.Append(separator);
			sb.Append(strings[i]);
		}
		return sb.ToString();
	}

	/// <summary>The strings of the collection joined with <paramref name="separator"/>.</summary>
	public static string JoinCollectionFast(this ICollection<string> strings, string separator)
		=> strings is IReadOnlyList<string> list ? list.JoinFast(separator) : string.Join(separator, strings);
}
