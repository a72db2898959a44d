using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using MailClient.Common.UI;
using MailClient.Protocols;
using MailClient.Protocols.Imap;
using MailClient.Protocols.Pop3;
using MailClient.Protocols.Smtp;
using MailClient.UI.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// The source the account tester's Fix asks: it tries the configuration of a failing server
/// again with the usual host names of the address's domain and the standard ports of its
/// protocol, through the tester; the first that passes the test is the result.
/// </summary>
public class MailSettingsFixer : Provider
{
	private readonly IAccountConfiguration configuration;
	private readonly IConfigurationTester tester;

	public MailSettingsFixer(IAccountConfiguration configuration, IConfigurationTester tester)
	{
		this.configuration = configuration;
		this.tester = tester;
	}

	public override async Task<AutoDiscoverResult> TryCreateAccountAsync(AutoDiscoverRequest request, Action<AutoDiscoverProgress> progress, IAutoDiscoverInteractionController interactionController, CancellationToken cancellationToken)
	{
		if (configuration is not ServerAccountConfiguration server)
			return AutoDiscoverResult.NotFound;

		// A sign-in the user typed after a refusal replaces the configured one.
		if (request.Credentials?.GetCredential(new Uri("https://" + request.Domain), "Basic") is NetworkCredential network && !string.IsNullOrEmpty(network.UserName))
			server.Credentials = new CredentialsConfiguration(server.Credentials.SecretType, network.UserName, network.Password, request.SavePassword, server.Credentials.AllowIntegratedWindowsAuthentication);

		(string[] prefixes, (int port, TlsType tls)[] ports) = server switch
		{
			ImapAccountConfiguration => (new[] { "imap.", "mail.", "" }, new[] { (993, TlsType.SSL2), (143, TlsType.StartTLS) }),
			Pop3AccountConfiguration => (new[] { "pop3.", "pop.", "mail.", "" }, new[] { (995, TlsType.SSL2), (110, TlsType.StartTLS) }),
			SmtpAccountConfiguration => (new[] { "smtp.", "mail.", "" }, new[] { (465, TlsType.SSL2), (587, TlsType.StartTLS), (25, TlsType.StartTLS) }),
			_ => (Array.Empty<string>(), Array.Empty<(int, TlsType)>()),
		};

		string originalHost = server.Host;
		int originalPort = server.Port;
		TlsType originalTls = server.SSL;

		var hosts = new List<string> { originalHost };
		hosts.AddRange(prefixes.Select(p => p + request.Domain));
		var candidates = hosts.Where(h => !string.IsNullOrEmpty(h)).Distinct(StringComparer.OrdinalIgnoreCase)
			.SelectMany(h => ports.Select(p => (host: h, p.port, p.tls)))
			// The configured server first on its own port: after a refused sign-in it is kept and
			// tried again with the new one.
			.Prepend((host: originalHost, port: originalPort, tls: originalTls));

		bool rejected = false;
		foreach (var (host, port, tls) in candidates)
		{
			cancellationToken.ThrowIfCancellationRequested();
			progress(new AutoDiscoverProgress(this, $"{host}:{port}", $"{host}:{port}"));
			server.Host = host;
			server.Port = port;
			server.SSL = tls;
			ConfigurationTestResult test = await tester.TestConfigurationAsync(server, cancellationToken).ConfigureAwait(false);
			if (test.Code == ConfigurationTestResultCode.Success)
				return new AutoDiscoverResult(AutoDiscoverStatus.Ok, server);
			if (test.Code == ConfigurationTestResultCode.CredentialsRejected)
			{
				// The server is there but refuses the sign-in: keep it and ask for another.
				rejected = true;
				break;
			}
		}

		if (!rejected)
		{
			server.Host = originalHost;
			server.Port = originalPort;
			server.SSL = originalTls;
			return AutoDiscoverResult.NotFound;
		}
		return new AutoDiscoverResult(AutoDiscoverStatus.Unathorized, uri: new Uri("https://" + server.Host));
	}
}
