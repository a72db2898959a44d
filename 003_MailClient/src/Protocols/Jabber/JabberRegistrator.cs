/*
 * Registers an XMPP account in band through two calls made in order. ConnectAndGetRegistrationForm
 * opens the connection and reports the server's form. SendRegistrationForm then submits the form
 * on that same connection. Both run on thread-pool tasks and report a RegistrationStatus with
 * optional data through the callback. The connection and the disposed flag are guarded by sync;
 * after Dispose no reports are made, and a connection that opens late is closed at once.
 */
using System.Net.Sockets;
using System.Xml.Linq;
using MailClient.Accounts;
using MailClient.Protocols.Jabber.Registration;

namespace MailClient.Protocols.Jabber;

/// <summary>
/// Registers a new account on an XMPP server in band (XEP-0077): connects, asks for the
/// registration form, and sends it back filled in. Each step runs in the background and reports
/// through the callback (from a background thread).
/// </summary>
public sealed class JabberRegistrator : IDisposable
{
	/// <summary>
	/// Used when useSsl is false; 5223 is used otherwise. A port written in the host overrides
	/// either.
	/// </summary>
	private const int ClientPort = 5222;
	private const int DirectTlsPort = 5223;

	private readonly string host;
	private readonly bool useSsl;
	private readonly IInteractionController interactionController;
	private readonly Action<RegistrationStatus, object?> callback;
	private readonly bool traceVerbose;
	private readonly object sync = new object();
	private XmppConnection? connection;
	private bool disposed;

	public JabberRegistrator(string host, bool useSsl, IInteractionController interactionController, Action<RegistrationStatus, object?> callback, bool traceVerbose)
	{
		this.host = (host ?? string.Empty).Trim();
		this.useSsl = useSsl;
		this.interactionController = interactionController;
		this.callback = callback;
		this.traceVerbose = traceVerbose;
	}

	/// <summary>The user name of the account made, once it is made.</summary>
	public string? RegisteredUsername { get; private set; }

	public string? RegisteredPassword { get; private set; }

	public void ConnectAndGetRegistrationForm()
	{
		Task.Run(() =>
		{
			string server = host;
			int port = useSsl ? DirectTlsPort : ClientPort;
			// A trailing ':number' splits off the port: 'chat.example.org:5280' gives server
			// 'chat.example.org' and port 5280. colon > 0 stops a leading colon from splitting.
			int colon = host.LastIndexOf(':');
			if (colon > 0 && int.TryParse(host.Substring(colon + 1), out int explicitPort))
			{
				server = host.Substring(0, colon);
				port = explicitPort;
			}
			XmppConnection opened;
			try
			{
				// The server name also serves as the domain. Trace output goes to standard error
				// only when traceVerbose is set.
				opened = XmppConnection.Open(server, port, server, useSsl, traceVerbose ? Console.Error : null, CancellationToken.None);
			}
			catch (SocketException ex) when (ex.SocketErrorCode is SocketError.HostNotFound or SocketError.NoData or SocketError.TryAgain)
			{
				// Name-resolution failures count as an invalid host; the other connection errors
				// below count as a failed connection.
				Report(RegistrationStatus.InvalidHost, ex.Message);
				return;
			}
			catch (Exception ex) when (ex is SocketException or IOException or System.Security.Authentication.AuthenticationException or System.Xml.XmlException or AggregateException)
			{
				Report(RegistrationStatus.EstablishingConnectionFailed, ex.GetBaseException().Message);
				return;
			}
			lock (sync)
			{
				// Dispose ran while connecting and could not see this connection, so it is closed
				// here.
				if (disposed)
				{
					opened.Dispose();
					return;
				}
				connection = opened;
			}
			try
			{
				var answer = opened.Query(new XElement(XmppConnection.Client + "iq", new XAttribute("type", "get"), new XAttribute("to", server),
					new XElement(RegistrationForm.RegisterNamespace + "query")));
				var query = answer.Element(RegistrationForm.RegisterNamespace + "query");
				// A reply without a register query counts as a failed registration.
				if (query == null)
				{
					Report(RegistrationStatus.RegistrationFailed, null);
					return;
				}
				// The query is copied, so the form the user fills in is detached from the answer.
				Report(RegistrationStatus.ShowRegistrationForm, new RegistrationForm(new XElement(query)));
			}
			catch (XmppErrorException ex)
			{
				// Servers that do not offer registration give a plain failure; any other XMPP
				// error counts as a server error.
				Report(ex.Condition == "service-unavailable" || ex.Condition == "feature-not-implemented" ? RegistrationStatus.RegistrationFailed : RegistrationStatus.RegistrationFailedServerError, ex.Message);
			}
			catch (Exception ex) when (ex is IOException or System.Xml.XmlException or ObjectDisposedException)
			{
				Report(RegistrationStatus.EstablishingConnectionFailed, ex.Message);
			}
		});
	}

	/// <summary>Sends the filled-in form; CreatedAccount follows when the server made the account.</summary>
	public void SendRegistrationForm(RegistrationForm form)
	{
		Task.Run(() =>
		{
			XmppConnection? current;
			lock (sync)
				current = connection;
			// Without a connection from the first step there is nothing to send on.
			if (current == null)
			{
				Report(RegistrationStatus.EstablishingConnectionFailed, null);
				return;
			}
			try
			{
				// Works on a copy, so removing instructions and registered leaves the caller's
				// form untouched.
				var query = new XElement(form.Query);
				query.Elements(RegistrationForm.RegisterNamespace + "instructions").Remove();
				query.Elements(RegistrationForm.RegisterNamespace + "registered").Remove();
				var form2 = new RegistrationForm(query);
				// A data form must be marked as a submission.
				if (form2.DataForm != null)
					form2.DataForm.SetAttributeValue("type", "submit");
				current.Query(new XElement(XmppConnection.Client + "iq", new XAttribute("type", "set"), query));
				string? user = form2.GetValue("username");
				RegisteredUsername = user == null || user.Contains('@') ? user : user + "@" + HostWithoutPort();
				RegisteredPassword = form2.GetValue("password");
				Report(RegistrationStatus.CreatedAccount, null);
			}
			catch (XmppErrorException ex)
			{
				Report(RegistrationStatus.RegistrationFailedServerError, ex.Message);
			}
			catch (Exception ex) when (ex is IOException or System.Xml.XmlException or ObjectDisposedException)
			{
				Report(RegistrationStatus.RegistrationFailed, ex.Message);
			}
		});
	}

	private string HostWithoutPort()
	{
		int colon = host.LastIndexOf(':');
		return colon > 0 && int.TryParse(host.Substring(colon + 1), out _) ? host.Substring(0, colon) : host;
	}

	private void Report(RegistrationStatus status, object? data)
	{
		// The disposed flag is checked under the lock, but the callback runs outside it.
		lock (sync)
		{
			if (disposed)
				return;
		}
		callback(status, data);
	}

	public void Dispose()
	{
		XmppConnection? current;
		// Only the first call acts. The connection is taken out under the lock and closed after
		// the lock is released.
		lock (sync)
		{
			if (disposed)
				return;
			disposed = true;
			current = connection;
			connection = null;
		}
		current?.Dispose();
	}
}
