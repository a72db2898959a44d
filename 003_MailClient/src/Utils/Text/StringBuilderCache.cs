using System.Text;

namespace MailClient.Utils.Text;

/// <summary>
/// Reuses one StringBuilder per thread for building short-lived strings.
/// </summary>
public static class StringBuilderCache
{
	private const int MaxCachedCapacity = 64 * 1024;

	[ThreadStatic]
	private static StringBuilder cached;

	public static StringBuilder Acquire(int capacity = 16)
	{
		StringBuilder builder = cached;
		if (builder != null && capacity <= MaxCachedCapacity)
		{
			cached = null;
			builder.Clear();
			if (builder.Capacity < capacity)
			{
				builder.Capacity = capacity;
			}
			return builder;
		}
		return new StringBuilder(capacity);
	}

	/// <summary>
	/// Gives the builder back for reuse (large builders are dropped).
	/// </summary>
	public static void Release(StringBuilder builder)
	{
		if (builder != null && builder.Capacity <= MaxCachedCapacity)
		{
			cached = builder;
		}
	}

	public static string GetStringAndRelease(this StringBuilder builder)
	{
		string result = builder.ToString();
		Release(builder);
		return result;
	}

	/// <summary>
	/// Appends what is left to read from the reader.
	/// </summary>
	public static StringBuilder AppendReaderContent(this StringBuilder builder, TextReader reader)
	{
		var buffer = new char[4096];
		int read;
		while ((read = reader.Read(buffer, 0, buffer.Length)) > 0)
			builder.Append(buffer, 0, read);
		return builder;
	}

	/// <summary>
	/// Appends what is left to read from the stream, Base64-encoded (as in a data: URL).
	/// </summary>
	public static StringBuilder AppendAsBase64String(this StringBuilder builder, Stream stream)
	{
		// Whole groups of three bytes encode without padding, so the chunks join into one text.
		var buffer = new byte[3 * 4096];
		int filled;
		do
		{
			filled = 0;
			int read;
			while (filled < buffer.Length && (read = stream.Read(buffer, filled, buffer.Length - filled)) > 0)
				filled += read;
			if (filled > 0)
				builder.Append(Convert.ToBase64String(buffer, 0, filled));
		}
		while (filled == buffer.Length);
		return builder;
	}
}
