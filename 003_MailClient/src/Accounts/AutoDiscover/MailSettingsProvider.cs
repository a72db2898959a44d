using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using MailClient.Accounts.AutoDiscover.Xml;

namespace MailClient.Accounts.AutoDiscover;

/// <summary>
/// Asked last: the usual host names of the domain (imap., smtp., mail. and the domain itself) on
/// the standard ports; a server that answers with its greeting is taken. POP3 is tried only when
/// no IMAP server answers. An account needs an incoming server to be found.
/// </summary>
public class MailSettingsProvider : Provider
{
	private static readonly TimeSpan ProbeTimeout = TimeSpan.FromSeconds(8);

	private sealed record Service(string Type, string[] HostPrefixes, (int Port, bool Ssl)[] Ports, string[] Greetings);

	private static readonly Service Imap = new("IMAP", new[] { "imap.", "mail.", "" }, new[] { (993, true), (143, false) }, new[] { "* OK", "* PREAUTH" });
	private static readonly Service Pop3 = new("POP3", new[] { "pop3.", "pop.", "mail.", "" }, new[] { (995, true), (110, false) }, new[] { "+OK" });
	private static readonly Service Smtp = new("SMTP", new[] { "smtp.", "mail.", "" }, new[] { (465, true), (587, false), (25, false) }, new[] { "220" });

	public override async Task<AutoDiscoverResult> TryCreateAccountAsync(AutoDiscoverRequest request, Action<AutoDiscoverProgress> progress, IAutoDiscoverInteractionController interactionController, CancellationToken cancellationToken)
	{
		string domain = request.Domain;
		var protocols = new List<ProtocolXml>();

		ProtocolXml? incoming = await FindServerAsync(Imap, domain, progress, cancellationToken).ConfigureAwait(false)
			?? await FindServerAsync(Pop3, domain, progress, cancellationToken).ConfigureAwait(false);
		if (incoming == null)
			return AutoDiscoverResult.NotFound;
		protocols.Add(incoming);

		ProtocolXml? outgoing = await FindServerAsync(Smtp, domain, progress, cancellationToken).ConfigureAwait(false);
		if (outgoing != null)
			protocols.Add(outgoing);

		var provider = new ProviderXml { Id = domain, Name = domain, Account = new ProviderAccountXml { Protocol = protocols.ToArray() } };
		var configuration = new XmlProviderServices(null).CreateAccount(request.EmailAddress, provider, interactionController, out string? note);
		return new AutoDiscoverResult(AutoDiscoverStatus.Ok, configuration, note);
	}

	/// <summary>
	/// Tries every host and port of the service at once and takes the first, in the order of
	/// preference, that answered; null when none did.
	/// </summary>
	private async Task<ProtocolXml?> FindServerAsync(Service service, string domain, Action<AutoDiscoverProgress> progress, CancellationToken cancellationToken)
	{
		var candidates = service.HostPrefixes
			.SelectMany(prefix => service.Ports.Select(p => (Host: prefix + domain, p.Port, p.Ssl)))
			.ToArray();
		progress(new AutoDiscoverProgress(this, service.Type, string.Join(", ", candidates.Select(c => c.Host).Distinct())));

		bool[] answered = await Task.WhenAll(candidates.Select(c => ProbeAsync(c.Host, c.Port, c.Ssl, service.Greetings, cancellationToken))).ConfigureAwait(false);
		cancellationToken.ThrowIfCancellationRequested();

		for (int i = 0; i < candidates.Length; i++)
		{
			if (answered[i])
				return new ProtocolXml { Type = service.Type, Server = candidates[i].Host, Port = candidates[i].Port, SSL = candidates[i].Ssl ? "on" : "off" };
		}
		return null;
	}

	/// <summary>
	/// Connects (with TLS on the secure ports, the certificate checked) and reads the server's
	/// greeting; true when it is the one the service sends.
	/// </summary>
	internal static async Task<bool> ProbeAsync(string host, int port, bool ssl, string[] greetings, CancellationToken cancellationToken)
	{
		using var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
		timeout.CancelAfter(ProbeTimeout);
		using var client = new TcpClient();
		// Closing the connection ends a connect or read still waiting when the time is up.
		using (timeout.Token.Register(() => client.Close()))
		{
			try
			{
				await client.ConnectAsync(host, port).ConfigureAwait(false);
				Stream stream = client.GetStream();
				if (ssl)
				{
					var sslStream = new SslStream(stream, false);
					await sslStream.AuthenticateAsClientAsync(host).ConfigureAwait(false);
					stream = sslStream;
				}
				using var reader = new StreamReader(stream);
				string? greeting = await reader.ReadLineAsync().ConfigureAwait(false);
				return greeting != null && greetings.Any(g => greeting.StartsWith(g, StringComparison.OrdinalIgnoreCase));
			}
			catch (Exception ex) when (ex is SocketException or IOException or ObjectDisposedException or System.Security.Authentication.AuthenticationException or InvalidOperationException)
			{
				return false;
			}
		}
	}
}
