using MailClient.UI.Controls.ControlMessageDetail;

namespace MailClient.Mail;

/// <summary>
/// Reads the header fields of mailing lists: List-Id and List-Unsubscribe (RFC 2919, 2369, 8058).
/// </summary>
public static class ListUnsubscribeHelper
{
	/// <summary>
	/// The address that unsubscribes from the list (a web address before a mail address); whether
	/// the list is a Google group; whether the web address unsubscribes with one request
	/// (List-Unsubscribe-Post).
	/// </summary>
	public static bool TryGetListUnsubscribeUri(MailHeaderDictionary headers, out Uri? uri, out bool isGoogleGroups, out bool isOneClick)
	{
		uri = null;
		isOneClick = false;
		isGoogleGroups = false;
		string? value = headers["List-Unsubscribe"];
		if (string.IsNullOrWhiteSpace(value))
			return false;
		var candidates = new List<Uri>();
		int position = 0;
		while ((position = value!.IndexOf('<', position)) >= 0)
		{
			int end = value.IndexOf('>', position);
			if (end < 0)
				break;
			if (Uri.TryCreate(value.Substring(position + 1, end - position - 1).Trim(), UriKind.Absolute, out Uri? candidate))
				candidates.Add(candidate);
			position = end + 1;
		}
		uri = candidates.FirstOrDefault(c => c.Scheme == Uri.UriSchemeHttps || c.Scheme == Uri.UriSchemeHttp)
			?? candidates.FirstOrDefault(c => c.Scheme.Equals("mailto", StringComparison.OrdinalIgnoreCase));
		if (uri == null)
			return false;
		isOneClick = uri.Scheme != "mailto" && (headers["List-Unsubscribe-Post"] ?? string.Empty).IndexOf("List-Unsubscribe=One-Click", StringComparison.OrdinalIgnoreCase) >= 0;
		isGoogleGroups = candidates.Any(c => c.OriginalString.IndexOf("googlegroups.com", StringComparison.OrdinalIgnoreCase) >= 0)
			|| (TryGetListId(headers, out ListId listId) && listId.Id.EndsWith(".googlegroups.com", StringComparison.OrdinalIgnoreCase));
		return true;
	}

	/// <summary>
	/// The List-Id of the mail ("Description &lt;identifier&gt;").
	/// </summary>
	public static bool TryGetListId(MailHeaderDictionary headers, out ListId listId)
	{
		listId = null!;
		string? value = headers["List-Id"]?.Trim();
		if (string.IsNullOrEmpty(value))
			return false;
		int open = value!.LastIndexOf('<');
		int close = value.LastIndexOf('>');
		if (open >= 0 && close > open)
		{
			string description = value.Substring(0, open).Trim().Trim('"');
			listId = new ListId(value.Substring(open + 1, close - open - 1).Trim(), description.Length > 0 ? description : null);
		}
		else
			listId = new ListId(value, null);
		return listId.Id.Length > 0;
	}
}
