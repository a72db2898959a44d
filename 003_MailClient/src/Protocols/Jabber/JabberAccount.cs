/*
 * Keeps an XMPP connection while online. Connect opens and authenticates it and then announces
 * presence. Disconnect sends an unavailable presence and closes it. The connection field is shared
 * with DeclineIncomingFile, so it is read and swapped under the sync lock, while network calls run
 * outside that lock. Dispose disconnects before the base disposal.
 */
using System.Xml.Linq;
using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.Storage.Data;

namespace MailClient.Protocols.Jabber;

/// <summary>
/// An XMPP (Jabber) account: online it keeps a signed-in connection to the server and shows the
/// user as present; offline it closes it.
/// </summary>
public class JabberAccount : ServiceAccount
{
	private const string Resource = "MailClient";
	private readonly object sync = new object();
	private XmppConnection? connection;

	public JabberAccount(JabberAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.Chat)
	{
	}

	public JabberAccountConfiguration JabberConfiguration => (JabberAccountConfiguration)Configuration;

	/// <summary>The server, as an xmpp: address (null when no host is set).</summary>
	protected override Uri? ServiceUri => string.IsNullOrWhiteSpace(JabberConfiguration.Host) ? null : new UriBuilder("xmpp", JabberConfiguration.Host.Trim(), JabberConfiguration.Port).Uri;

	protected override void Connect()
	{
		var configuration = JabberConfiguration;
		// Missing credentials are reported as an authorization problem instead of continuing with
		// no user.
		var credentials = GetSignInCredentials() ?? throw new AuthorizationRequiredException(this, Configuration.AccountName + ": no user name is set.");
		string domain = !string.IsNullOrEmpty(configuration.ServerDomain) ? configuration.ServerDomain
			: credentials.UserName.Contains('@') ? credentials.UserName.Substring(credentials.UserName.IndexOf('@') + 1) : configuration.Host;
		// A protocol log is requested only when EnableLog is set; otherwise null is passed.
		var log = Configuration.EnableLog ? InteractionController.GetProtocolLog(Configuration) : null;
		var opened = XmppConnection.Open(configuration.Host, configuration.Port, domain, configuration.UseSSL, log, CancellationToken.None);
		try
		{
			opened.Authenticate(credentials.UserName, credentials.Password, Resource);
			// An empty presence stanza marks the user as available.
			opened.Send(new XElement(XmppConnection.Client + "presence"));
		}
		catch (System.Security.Authentication.AuthenticationException ex)
		{
			// Each failure path disposes the opened connection, because the field does not hold it
			// yet.
			opened.Dispose();
			throw new AuthorizationRequiredException(this, ex.Message);
		}
		catch
		{
			opened.Dispose();
			throw;
		}
		// The field is set only after sign-in succeeds, so other methods never see a
		// half-signed-in connection.
		lock (sync)
			connection = opened;
	}

	protected override void Disconnect()
	{
		XmppConnection? old;
		// Taking the connection out under the lock means a second Disconnect finds null and
		// returns at once.
		lock (sync)
		{
			old = connection;
			connection = null;
		}
		if (old == null)
			return;
		try
		{
			// A send error on a broken or closed connection is ignored so that Dispose still runs.
			old.Send(new XElement(XmppConnection.Client + "presence", new XAttribute("type", "unavailable")));
		}
		catch (Exception ex) when (ex is IOException or ObjectDisposedException)
		{
		}
		old.Dispose();
	}

	/// <summary>
	/// Turns down a file that someone offered (the offer's iq, as data): the server is told the
	/// offer is not accepted (XEP-0096).
	/// </summary>
	public void DeclineIncomingFile(object? data)
	{
		// Offers without an id are ignored, because the error reply must carry that same id.
		if (data is not XElement offer || (string?)offer.Attribute("id") == null)
			return;
		XmppConnection? current;
		lock (sync)
			current = connection;
		// Does nothing while offline. The reply goes to the offer's sender when it has a from
		// attribute.
		current?.Send(new XElement(XmppConnection.Client + "iq", new XAttribute("type", "error"), new XAttribute("id", (string)offer.Attribute("id")!),
			offer.Attribute("from") == null ? null : new XAttribute("to", (string)offer.Attribute("from")!),
			new XElement(XmppConnection.Client + "error", new XAttribute("type", "cancel"),
				new XElement(XName.Get("forbidden", "urn:ietf:params:xml:ns:xmpp-stanzas")),
				new XElement(XName.Get("text", "urn:ietf:params:xml:ns:xmpp-stanzas"), "Offer declined"))));
	}

	public override void Dispose()
	{
		Disconnect();
		base.Dispose();
	}
}
