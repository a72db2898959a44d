// Stand-in for macOS Foundation's NSUrl: a URL (kept as a System.Uri), file URLs included.
namespace Foundation;

public class NSUrl : NSObject
{
	private readonly Uri? uri;
	private readonly string text;

	/// <summary>
	/// An absolute URL string; a string that is not a URL is kept as it is, with no parts.
	/// </summary>
	public NSUrl(string urlString)
	{
		text = urlString;
		Uri.TryCreate(urlString, UriKind.Absolute, out uri);
	}

	/// <summary>
	/// The file URL of a path; a directory URL ends with a slash.
	/// </summary>
	/// <summary>
	/// The URL of an absolute URL string; null when the string is not one.
	/// </summary>
	public static NSUrl? FromString(string? urlString) =>
		urlString != null && Uri.TryCreate(urlString, UriKind.Absolute, out _) ? new NSUrl(urlString) : null;

	public NSUrl(string path, bool isDir)
	{
		var full = System.IO.Path.GetFullPath(path);
		if (isDir && !full.EndsWith("/", StringComparison.Ordinal))
		{
			full += "/";
		}
		uri = new Uri(full);
		text = uri.AbsoluteUri;
	}

	public NSUrl(string scheme, string host, string path)
	{
		uri = new UriBuilder { Scheme = scheme, Host = host, Path = path }.Uri;
		text = uri.AbsoluteUri;
	}

	public string? Scheme => uri?.Scheme;

	public string AbsoluteString => text;

	/// <summary>
	/// The percent-decoded path, without the trailing slash of a directory.
	/// </summary>
	public string? Path
	{
		get
		{
			if (uri == null)
			{
				return null;
			}
			var path = uri.IsFile ? uri.LocalPath : Uri.UnescapeDataString(uri.AbsolutePath);
			return path.Length > 1 ? path.TrimEnd('/') : path;
		}
	}

	public NSUrl Append(string pathComponent, bool isDirectory)
	{
		var baseText = text.EndsWith("/", StringComparison.Ordinal) ? text : text + "/";
		var appended = baseText + Uri.EscapeDataString(pathComponent).Replace("%2F", "/") + (isDirectory ? "/" : string.Empty);
		return new NSUrl(appended);
	}

	public static implicit operator NSUrl?(Uri? uri) => uri == null ? null : new NSUrl(uri.AbsoluteUri);

	/// <summary>The address as a System.Uri (as Xamarin.Mac converts it).</summary>
	public static implicit operator Uri?(NSUrl? url) => url == null ? null : new Uri(url.AbsoluteString, UriKind.RelativeOrAbsolute);

	public override bool Equals(object? obj) => obj is NSUrl other && other.text == text;

	public override int GetHashCode() => text.GetHashCode();

	public override string ToString() => text;
}
