namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// An address for the page: a local file becomes a file: address, an address is kept as it is.
/// </summary>
public sealed class Url
{
	private readonly string value;

	public Url(string pathOrUrl)
	{
		if (Uri.TryCreate(pathOrUrl, UriKind.Absolute, out Uri? uri))
			value = uri.IsFile ? uri.AbsoluteUri : uri.OriginalString;
		else
			value = pathOrUrl;
	}

	public override string ToString() => value;
}
