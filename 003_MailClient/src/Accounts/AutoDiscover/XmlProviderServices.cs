using System.Xml;
using System.Xml.Serialization;
using MailClient.Accounts.AutoDiscover.Xml;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Mail;
using MailClient.Protocols.Imap;
using MailClient.Protocols.Pop3;
using MailClient.Protocols.Smtp;
using MailClient.Security;

namespace MailClient.Accounts.AutoDiscover;

/// <summary>
/// The known mail service providers of providers.xml: the list the account wizard offers, the
/// lookup of a provider by mail domain and the account a provider sets up.
/// </summary>
public class XmlProviderServices : Provider
{
	private readonly string? fileName;
	private readonly object syncRoot = new object();
	private ServiceProvidersXml? serviceProviders;

	/// <summary>The provider set used when providers.xml is missing or cannot be read.</summary>
	public static ServiceProvidersXml EmptyProviderXml { get; } = new ServiceProvidersXml { Provider = Array.Empty<ProviderXml>() };

	/// <param name="fileName">The providers.xml to read; null when there is none, so no provider is known.</param>
	public XmlProviderServices(string? fileName)
	{
		this.fileName = fileName;
	}

	/// <summary>
	/// The providers of the file, read on first use and kept. Without a file the empty set is
	/// returned.
	/// </summary>
	/// <exception cref="InvalidOperationException">The file is not a valid provider list.</exception>
	/// <exception cref="IOException">The file cannot be read.</exception>
	public ServiceProvidersXml GetServiceProviders()
	{
		lock (syncRoot)
		{
			if (serviceProviders == null)
			{
				if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
					return EmptyProviderXml;

				using (var reader = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
				{
					serviceProviders = (ServiceProvidersXml)new XmlSerializer(typeof(ServiceProvidersXml)).Deserialize(reader);
				}
				serviceProviders.Provider ??= Array.Empty<ProviderXml>();
			}
			return serviceProviders;
		}
	}

	/// <summary>The first provider whose Match lists the domain of the address; null when none does.</summary>
	public Task<ProviderXml?> FindMatchingProviderFromEmailAsync(MailAddress? address, CancellationToken cancellationToken)
	{
		if (address == null || string.IsNullOrEmpty(address.Host))
			return Task.FromResult<ProviderXml?>(null);

		return Task.Run(() =>
		{
			foreach (var provider in GetServiceProviders().Provider ?? Array.Empty<ProviderXml>())
			{
				cancellationToken.ThrowIfCancellationRequested();
				if (provider.Match?.Domain?.Any(d => string.Equals(d, address.Host, StringComparison.OrdinalIgnoreCase)) == true)
					return provider;
			}
			return (ProviderXml?)null;
		}, cancellationToken);
	}

	/// <summary>
	/// Builds the mail account the provider sets up for the address: one IMAP, POP3 or SMTP
	/// configuration per protocol server of the provider, each signing in with the login name the
	/// provider asks for. The provider's note comes back in <paramref name="note"/>.
	/// </summary>
	public IAccountConfiguration CreateAccount(MailAddress address, ProviderXml provider, IAutoDiscoverInteractionController interactionController, out string? note)
	{
		note = string.IsNullOrWhiteSpace(provider.Note) ? null : provider.Note.Trim();

		var credentials = new CredentialsConfiguration(SecretType.Password, address.Address, (string?)null, true);
		var configuration = new MailAccountConfiguration(address.Address, address.Name ?? string.Empty, address.Address, AuthenticationSource.None, credentials, true, true);
		configuration.EmailAddress = address;

		foreach (var protocol in provider.Account?.Protocol ?? Array.Empty<ProtocolXml>())
		{
			var protocolCredentials = new CredentialsConfiguration(SecretType.Password, GetLoginName(protocol, address), (string?)null, true);
			bool ssl = string.Equals(protocol.SSL, "on", StringComparison.OrdinalIgnoreCase) || string.Equals(protocol.SSL, "ssl", StringComparison.OrdinalIgnoreCase);
			var tls = ssl ? MailClient.UI.Forms.TlsType.SSL2 : MailClient.UI.Forms.TlsType.StartTLS;

			switch (protocol.Type?.ToUpperInvariant())
			{
				case "IMAP":
					configuration.AccountConfigurations.Add(new ImapAccountConfiguration
					{
						AccountName = address.Address,
						Credentials = protocolCredentials,
						Host = protocol.Server,
						Port = protocol.Port > 0 ? protocol.Port : (ssl ? 993 : 143),
						SSL = tls,
						BindingConfigurationUID = configuration.ConfigurationUID,
					});
					break;
				case "POP3":
					configuration.AccountConfigurations.Add(new Pop3AccountConfiguration
					{
						AccountName = address.Address,
						Credentials = protocolCredentials,
						Host = protocol.Server,
						Port = protocol.Port > 0 ? protocol.Port : (ssl ? 995 : 110),
						SSL = tls,
						BindingConfigurationUID = configuration.ConfigurationUID,
					});
					break;
				case "SMTP":
					configuration.AccountConfigurations.Add(new SmtpAccountConfiguration
					{
						AccountName = address.Address,
						Credentials = protocolCredentials,
						Host = protocol.Server,
						Port = protocol.Port > 0 ? protocol.Port : (ssl ? 465 : 587),
						SSL = tls,
						BindingConfigurationUID = configuration.ConfigurationUID,
					});
					break;
			}
		}

		return configuration;
	}

	/// <summary>The account of the provider whose Match lists the address's domain.</summary>
	public override async Task<AutoDiscoverResult> TryCreateAccountAsync(AutoDiscoverRequest request, Action<AutoDiscoverProgress> progress, IAutoDiscoverInteractionController interactionController, CancellationToken cancellationToken)
	{
		ProviderXml? provider = await FindMatchingProviderFromEmailAsync(request.EmailAddress, cancellationToken).ConfigureAwait(false);
		if (provider == null)
			return AutoDiscoverResult.NotFound;

		progress(new AutoDiscoverProgress(this, provider.Name ?? request.Domain, provider.Name ?? request.Domain));
		IAccountConfiguration configuration = CreateAccount(request.EmailAddress, provider, interactionController, out string? note);
		return new AutoDiscoverResult(AutoDiscoverStatus.Ok, configuration, note);
	}

	private static string GetLoginName(ProtocolXml protocol, MailAddress address)
	{
		if (string.IsNullOrEmpty(protocol.LoginName))
			return address.Address;

		string localPart = address.Address;
		int at = localPart.LastIndexOf('@');
		if (at > 0)
			localPart = localPart.Substring(0, at);

		return protocol.LoginName
			.Replace("%EMAILADDRESS%", address.Address)
			.Replace("%EMAILLOCALPART%", localPart)
			.Replace("%EMAILDOMAIN%", address.Host);
	}
}
