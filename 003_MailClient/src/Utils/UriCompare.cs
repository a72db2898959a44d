namespace MailClient.Utils;

public static class UriCompare
{
	/// <summary>
	/// Compares calendar-user addresses: mailto addresses by their e-mail address, case-insensitively;
	/// other URIs by their full text. Two nulls are equal.
	/// </summary>
	public static bool UriEquals(Uri? uri1, Uri? uri2)
	{
		if (uri1 is null || uri2 is null)
			return uri1 is null && uri2 is null;
		if (IsMailto(uri1) && IsMailto(uri2))
			return string.Equals(MailtoAddress(uri1), MailtoAddress(uri2), StringComparison.OrdinalIgnoreCase);
		return uri1.IsAbsoluteUri && uri2.IsAbsoluteUri
			? Uri.Compare(uri1, uri2, UriComponents.AbsoluteUri, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0
			: string.Equals(uri1.OriginalString, uri2.OriginalString, StringComparison.OrdinalIgnoreCase);
	}

	private static bool IsMailto(Uri uri)
		=> uri.OriginalString.StartsWith(Uri.UriSchemeMailto + ":", StringComparison.OrdinalIgnoreCase);

	private static string MailtoAddress(Uri uri)
		=> Uri.UnescapeDataString(uri.OriginalString.Substring(Uri.UriSchemeMailto.Length + 1)).Trim();
}
