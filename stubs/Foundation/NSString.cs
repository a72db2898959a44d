// Stand-in for macOS Foundation's NSString: an immutable string object, converting to and from .NET strings.
using System.Text;
using MacApi.AppKit;

namespace Foundation;

public class NSString : NSObject
{
	private readonly string value;

	public NSString(string value)
	{
		this.value = value ?? string.Empty;
	}

	public static implicit operator string?(NSString? value) => value?.value;

	public static explicit operator NSString?(string? value) => value == null ? null : new NSString(value);

	/// <summary>
	/// Decodes the bytes; null when they are not valid in the encoding.
	/// </summary>
	public static NSString? FromData(NSData data, NSStringEncoding encoding)
	{
		if (data == null)
		{
			return null;
		}
		Encoding enc = encoding switch
		{
			NSStringEncoding.UTF8 => new UTF8Encoding(false, true),
			_ => new UTF8Encoding(false, true),
		};
		try
		{
			return new NSString(enc.GetString(data.ToArray()));
		}
		catch (DecoderFallbackException)
		{
			return null;
		}
	}

	/// <summary>
	/// Expands a leading ~ and removes "." and ".." components, as -stringByStandardizingPath does.
	/// </summary>
	public NSString StandarizePath()
	{
		var path = value;
		if (path == "~" || path.StartsWith("~/", StringComparison.Ordinal))
		{
			path = NSFileManager.HomeDirectory + path.Substring(1);
		}
		if (!path.StartsWith("/", StringComparison.Ordinal))
		{
			return new NSString(path);
		}
		var parts = new List<string>();
		foreach (var part in path.Split('/'))
		{
			if (part.Length == 0 || part == ".")
			{
				continue;
			}
			if (part == "..")
			{
				if (parts.Count > 0)
				{
					parts.RemoveAt(parts.Count - 1);
				}
				continue;
			}
			parts.Add(part);
		}
		return new NSString("/" + string.Join("/", parts));
	}

	/// <summary>
	/// The pieces between the characters of the set, empty pieces included.
	/// </summary>
	public NSString[] SeparateComponents(NSCharacterSet separator)
	{
		var result = new List<NSString>();
		var current = new StringBuilder();
		foreach (var c in value)
		{
			if (separator.Contains(c))
			{
				result.Add(new NSString(current.ToString()));
				current.Clear();
			}
			else
			{
				current.Append(c);
			}
		}
		result.Add(new NSString(current.ToString()));
		return result.ToArray();
	}

	/// <summary>
	/// Decodes %XX sequences; null when a sequence is not valid UTF-8.
	/// </summary>
	public NSString? CreateStringByRemovingPercentEncoding()
	{
		var bytes = new List<byte>();
		for (int i = 0; i < value.Length; i++)
		{
			if (value[i] == '%')
			{
				if (i + 2 >= value.Length || !byte.TryParse(value.Substring(i + 1, 2), System.Globalization.NumberStyles.HexNumber, null, out var b))
				{
					return null;
				}
				bytes.Add(b);
				i += 2;
			}
			else
			{
				bytes.AddRange(Encoding.UTF8.GetBytes(value[i].ToString()));
			}
		}
		try
		{
			return new NSString(new UTF8Encoding(false, true).GetString(bytes.ToArray()));
		}
		catch (DecoderFallbackException)
		{
			return null;
		}
	}

	public override bool Equals(object? obj) => obj is NSString other && other.value == value;

	public override int GetHashCode() => value.GetHashCode();

	public override string ToString() => value;
}
