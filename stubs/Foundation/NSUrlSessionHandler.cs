// Stand-in for macOS Foundation's NSUrlSessionHandler: the HttpClient handler over the system's
// URL session; here the managed HttpClientHandler does the work (cookies, redirects, credentials,
// server certificate check).
using System.Net;
using System.Net.Http;

namespace Foundation;

public class NSUrlSessionHandler : HttpClientHandler
{
	public NSUrlSessionHandler(NSUrlSessionConfiguration configuration)
	{
		// An ephemeral session keeps nothing between sessions: no shared cookies and no default
		// credentials of the user.
		UseCookies = true;
		CookieContainer = new CookieContainer();
		UseDefaultCredentials = !configuration.Ephemeral;
	}
}
