using System.Collections.Specialized;
using System.Web;

namespace MailClient.ProviderManagement.OAuth;

/// <summary>What an OAuth authorization redirect brought back: a code (or token), or an error.</summary>
public class OAuthResult
{
	private OAuthResult(NameValueCollection parameters)
	{
		Parameters = parameters;
	}

	/// <summary>All parameters of the redirect, from its query and its fragment.</summary>
	public NameValueCollection Parameters { get; }

	public string? Code => Parameters["code"];

	public string? AccessToken => Parameters["access_token"];

	public string? State => Parameters["state"];

	public string? Error => Parameters["error"];

	public string? ErrorDescription => Parameters["error_description"];

	public bool IsError => !string.IsNullOrEmpty(Error);

	/// <summary>Reads a redirect address; false when it carries neither a code, a token nor an error.</summary>
	public static bool TryParse(Uri uri, out OAuthResult result)
	{
		var parameters = new NameValueCollection();
		string query = uri.IsAbsoluteUri ? uri.Query : (uri.OriginalString.Contains('?') ? uri.OriginalString.Substring(uri.OriginalString.IndexOf('?')) : string.Empty);
		string fragment = uri.IsAbsoluteUri ? uri.Fragment : string.Empty;
		foreach (string part in new[] { query.TrimStart('?'), fragment.TrimStart('#') })
		{
			int hash = part.IndexOf('#');
			parameters.Add(HttpUtility.ParseQueryString(hash >= 0 ? part.Substring(0, hash) : part));
		}
		result = new OAuthResult(parameters);
		if (result.Code != null || result.AccessToken != null || result.Error != null)
			return true;
		result = null!;
		return false;
	}
}
