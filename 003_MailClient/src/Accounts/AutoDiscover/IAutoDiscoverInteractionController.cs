/*
 * Builds bindable account configurations for the WebDAV, Jabber and chat servers that
 * autodiscovery finds, from an account name, a sign-in and server details. Sources receive it with
 * each request and pass it on to XmlProviderServices.CreateAccount.
 */
using MailClient.Common.UI;

namespace MailClient.Accounts.AutoDiscover;

/// <summary>Makes the configurations that autodiscovery finds servers for.</summary>
public interface IAutoDiscoverInteractionController
{
	IBindableAccountConfiguration CreateWebDavConfiguration(string accountName, CredentialsConfiguration credentials, string host, CredentialsModelTypes accountCredentialsModel, bool onlyCalDAV, bool onlyCardDAV);

	IBindableAccountConfiguration CreateJabberAccountConfiguration(string accountName, CredentialsConfiguration credentials, string host, int port, string serverDomain, bool useSSL, CredentialsModelTypes accountCredentialsModel);

	IBindableAccountConfiguration CreateZaltaVexChatAccountConfiguration(string accountName, string server, CredentialsConfiguration credentials);
}
