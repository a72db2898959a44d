using System.Security.Cryptography;
using System.Text;

namespace MailClient.Avatar;

/// <summary>Helpers of the avatar lookup: hashes for cache and service names, and a look at PNG headers.</summary>
internal static class Utils
{
	/// <summary>The MD5 hash of the text (UTF-8) in hexadecimal; lower-case digits when asked, else upper-case.</summary>
	public static string HashMD5(string text, bool lowerCase)
	{
		using var md5 = MD5.Create();
		byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
		var sb = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash)
			sb.Append(b.ToString(lowerCase ? "x2" : "X2"));
		return sb.ToString();
	}

	private static readonly byte[] pngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

	/// <summary>
	/// Whether the stream holds a PNG image, and its size from the IHDR chunk. The stream is read
	/// from its start and left at its start.
	/// </summary>
	public static bool IsPng(Stream stream, out int width, out int height)
	{
		width = height = 0;
		if (!stream.CanSeek)
			return false;
		var header = new byte[24];
		stream.Position = 0;
		int read = 0;
		while (read < header.Length)
		{
			int n = stream.Read(header, read, header.Length - read);
			if (n <= 0)
				break;
			read += n;
		}
		stream.Position = 0;
		if (read < header.Length)
			return false;
		for (int i = 0; i < pngSignature.Length; i++)
			if (header[i] != pngSignature[i])
				return false;
		// The first chunk is IHDR: length (4), type (4), then width and height big-endian.
		if (header[12] != 'I' || header[13] != 'H' || header[14] != 'D' || header[15] != 'R')
			return false;
		width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
		height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
		return true;
	}
}
