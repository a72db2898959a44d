/*
 * Posts a POX autodiscover request for the address to each candidate URL in turn and turns the
 * first usable XML answer into an account configuration. The candidates come from
 * GetCandidateUrisAsync, which a subclass can replace. Before each request, the user may drop a
 * sign-in bound for a host outside the domain, or cancel the lookup. AskAsync returns null for any
 * answer it cannot use, so the loop moves on. A 401, a redirect or a found account ends the loop.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using MailClient.Accounts.AutoDiscover.Xml;
using MailClient.Mail;

namespace MailClient.Accounts.AutoDiscover;

/// <summary>
/// The autodiscover service of the address's domain (the Outlook "POX" protocol): the account
/// settings are asked of https://domain/autodiscover/autodiscover.xml, of the autodiscover host of
/// the domain and of the locations the directory names; the IMAP, POP3 and SMTP servers of the
/// answer make the account.
/// </summary>
public abstract class XmlProviderAutodiscover : Provider
{
	/// <summary>
	/// The request is written in this namespace and names the response schema it accepts. The
	/// answer is read by local names only, so its namespace is never checked.
	/// </summary>
	private const string RequestSchema = "http://schemas.microsoft.com/exchange/autodiscover/outlook/requestschema/2006";
	private const string ResponseSchema = "http://schemas.microsoft.com/exchange/autodiscover/outlook/responseschema/2006a";
	private const int MaxScpHops = 10;

	/// <summary>The autodiscover locations named by the directory (service connection points).</summary>
	protected abstract IEnumerable<Uri> GetScpUris(string domainName, string ldapPath, int maxHops);

	/// <summary>The addresses asked, in order.</summary>
	protected virtual Task<IEnumerable<Uri>> GetCandidateUrisAsync(string domain, CancellationToken cancellationToken)
	{
		IEnumerable<Uri> uris = GetScpUris(domain, null!, MaxScpHops)
			.Concat(new[]
			{
				new Uri($"https://{domain}/autodiscover/autodiscover.xml"),
				new Uri($"https://autodiscover.{domain}/autodiscover/autodiscover.xml"),
			});
		return Task.FromResult(uris);
	}

	public override async Task<AutoDiscoverResult> TryCreateAccountAsync(AutoDiscoverRequest request, Action<AutoDiscoverProgress> progress, IAutoDiscoverInteractionController interactionController, CancellationToken cancellationToken)
	{
		foreach (Uri uri in await GetCandidateUrisAsync(request.Domain, cancellationToken).ConfigureAwait(false))
		{
			cancellationToken.ThrowIfCancellationRequested();
			progress(new AutoDiscoverProgress(this, uri.Host, uri.ToString()));

			// Each URL starts again from the request's sign-in. A Never answer drops it for this
			// URL only, and the user is asked again for the next host outside the domain.
			ICredentials? credentials = request.Credentials;
			// A sign-in goes to a host outside the address's domain only when the user allows it.
			if (credentials != null && request.UIController != null && !IsInDomain(uri.Host, request.Domain))
			{
				var (send, _) = request.UIController.OnSendCredentialsPrompt(uri.Host, cancellationToken);
				// Cancel ends the whole lookup, because the loop in AutoDiscover lets
				// OperationCanceledException through.
				if (send == IAutoDiscoverUIController.SendCredentialsResult.Cancel)
					throw new OperationCanceledException(cancellationToken);
				if (send == IAutoDiscoverUIController.SendCredentialsResult.Never)
					credentials = null;
			}

			AutoDiscoverResult? result;
			// Network failures and the 20-second timeout move on to the next URL. A cancellation
			// of the caller's token propagates.
			try
			{
				result = await AskAsync(uri, request, credentials, interactionController, cancellationToken).ConfigureAwait(false);
			}
			catch (HttpRequestException)
			{
				result = null;
			}
			catch (TaskCanceledException) when (!cancellationToken.IsCancellationRequested)
			{
				// Timed out.
				result = null;
			}
			// Only null goes on; Ok, Redirect and Unathorized are returned from the first URL that
			// gives them.
			if (result != null)
				return result;
		}
		return AutoDiscoverResult.NotFound;
	}

	private static bool IsInDomain(string host, string domain)
	{
		// With domain example.com, mail.example.com and Example.com match, but badexample.com does
		// not, since the dot is required.
		return host.Equals(domain, StringComparison.OrdinalIgnoreCase) || host.EndsWith("." + domain, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>Null when the address gave no usable answer.</summary>
	private async Task<AutoDiscoverResult?> AskAsync(Uri uri, AutoDiscoverRequest request, ICredentials? credentials, IAutoDiscoverInteractionController interactionController, CancellationToken cancellationToken)
	{
		string body = new XDocument(
			new XElement(XName.Get("Autodiscover", RequestSchema),
				new XElement(XName.Get("Request", RequestSchema),
					new XElement(XName.Get("EMailAddress", RequestSchema), request.EmailAddress.Address),
					new XElement(XName.Get("AcceptableResponseSchema", RequestSchema), ResponseSchema)))).ToString();

		// A new handler per URL carries the credentials chosen for it, and it follows redirects
		// itself.
		using var handler = new HttpClientHandler { Credentials = credentials, AllowAutoRedirect = true };
		using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(20) };
		using var content = new StringContent(body, Encoding.UTF8, "text/xml");
		using HttpResponseMessage response = await client.PostAsync(uri, content, cancellationToken).ConfigureAwait(false);

		// The URL is reported with a 401, and the caller asks for a sign-in and repeats this same
		// source. Other failing statuses try the next URL.
		if (response.StatusCode == HttpStatusCode.Unauthorized)
			return new AutoDiscoverResult(AutoDiscoverStatus.Unathorized, uri: uri);
		if (!response.IsSuccessStatusCode)
			return null;

		XDocument document;
		try
		{
			// An answer that is not XML counts as no answer.
			document = XDocument.Parse(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
		}
		catch (System.Xml.XmlException)
		{
			return null;
		}

		// Matched by local name anywhere in the document, whatever its namespace.
		XElement? account = document.Descendants().FirstOrDefault(e => e.Name.LocalName == "Account");
		if (account == null)
			return null;

		// An answer naming another address to look up; if that address cannot be parsed, the URL
		// counts as unanswered.
		string? action = Child(account, "Action");
		if (string.Equals(action, "redirectAddr", StringComparison.OrdinalIgnoreCase))
		{
			if (MailAddress.TryCreate(Child(account, "RedirectAddr"), out MailAddress redirect))
				return new AutoDiscoverResult(AutoDiscoverStatus.Redirect, uri: uri) { RedirectAddress = redirect };
			return null;
		}

		// A missing or non-numeric Port becomes 0. Only entries with a server and a Type of
		// exactly IMAP, POP3 or SMTP (case matters) are kept.
		var protocols = account.Elements().Where(e => e.Name.LocalName == "Protocol")
			.Select(p => new ProtocolXml
			{
				Type = Child(p, "Type")!,
				Server = Child(p, "Server")!,
				Port = int.TryParse(Child(p, "Port"), out int port) ? port : 0,
				SSL = Child(p, "SSL")!,
				LoginName = Child(p, "LoginName")!,
			})
			.Where(p => !string.IsNullOrEmpty(p.Server) && p.Type is "IMAP" or "POP3" or "SMTP")
			.ToArray();
		// An answer with no mail server left counts as unanswered.
		if (protocols.Length == 0)
			return null;

		var provider = new ProviderXml { Id = request.Domain, Name = request.Domain, Account = new ProviderAccountXml { Protocol = protocols } };
		// The URL that answered is kept in the result.
		var configuration = new XmlProviderServices(null).CreateAccount(request.EmailAddress, provider, interactionController, out string? note);
		return new AutoDiscoverResult(AutoDiscoverStatus.Ok, configuration, note, uri);
	}

	private static string? Child(XElement element, string localName)
	{
		// Trimmed text of the first child with that local name; null when there is none.
		return element.Elements().FirstOrDefault(e => e.Name.LocalName == localName)?.Value.Trim();
	}
}
