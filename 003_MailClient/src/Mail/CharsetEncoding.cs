using System.Text;

namespace MailClient.Mail;

/// <summary>Finds the text encoding of a MIME charset, or of a text's bytes.</summary>
public static class CharsetEncoding
{
	private static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");

	/// <summary>The encoding of a charset name; UTF-8 when the name is missing, ISO-8859-1 when it is unknown.</summary>
	public static Encoding GetEncoding(string? charset)
	{
		if (string.IsNullOrWhiteSpace(charset))
			return new UTF8Encoding(false);
		try
		{
			return Encoding.GetEncoding(charset!.Trim().Trim('"'));
		}
		catch (Exception)
		{
			return Latin1;
		}
	}

	/// <summary>
	/// Guesses the encoding of a text from its bytes: a byte order mark, else UTF-8 when the bytes are
	/// valid UTF-8, else <paramref name="fallbackToLatin1"/> ? ISO-8859-1 : the system's encoding.
	/// The stream is read from its start and left there.
	/// </summary>
	public static Encoding GetEncoding(Stream stream, bool fallbackToLatin1)
	{
		long start = stream.CanSeek ? stream.Position : 0;
		var buffer = new byte[64 * 1024];
		int read = 0, n;
		while (read < buffer.Length && (n = stream.Read(buffer, read, buffer.Length - read)) > 0)
			read += n;
		if (stream.CanSeek)
			stream.Position = start;

		if (read >= 3 && buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF)
			return Encoding.UTF8;
		if (read >= 2 && buffer[0] == 0xFF && buffer[1] == 0xFE)
			return Encoding.Unicode;
		if (read >= 2 && buffer[0] == 0xFE && buffer[1] == 0xFF)
			return Encoding.BigEndianUnicode;

		try
		{
			// A truncated last character at the buffer's end is not an error.
			int end = read;
			while (end > 0 && end > read - 4 && (buffer[end - 1] & 0xC0) == 0x80)
				end--;
			if (end > 0 && buffer[end - 1] >= 0xC0)
				end--;
			new UTF8Encoding(false, true).GetString(buffer, 0, read == buffer.Length ? end : read);
			return new UTF8Encoding(false);
		}
		catch (DecoderFallbackException)
		{
			return fallbackToLatin1 ? Latin1 : Encoding.Default;
		}
	}
}
