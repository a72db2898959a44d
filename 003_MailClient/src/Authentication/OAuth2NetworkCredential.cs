using System.Net;

namespace MailClient.Authentication;

/// <summary>Credentials made of an OAuth 2 access token, given as the password.</summary>
public class OAuth2NetworkCredential : NetworkCredential
{
	public OAuth2NetworkCredential(string userName, string accessToken)
		: base(userName, accessToken)
	{
	}
}
