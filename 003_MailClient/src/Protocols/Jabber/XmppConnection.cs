using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;
using System.Xml.Linq;

namespace MailClient.Protocols.Jabber;

/// <summary>
/// A client connection to an XMPP server (RFC 6120): the XML stream over TCP, STARTTLS or direct
/// TLS, SASL PLAIN sign-in and resource binding, and the stanzas read one by one as elements.
/// </summary>
internal sealed class XmppConnection : IDisposable
{
	public const string StreamNamespace = "http://etherx.jabber.org/streams";
	public static readonly XNamespace Client = "jabber:client";
	private static readonly XNamespace Tls = "urn:ietf:params:xml:ns:xmpp-tls";
	private static readonly XNamespace Sasl = "urn:ietf:params:xml:ns:xmpp-sasl";
	private static readonly XNamespace Bind = "urn:ietf:params:xml:ns:xmpp-bind";

	private readonly TcpClient tcp;
	private readonly string domain;
	private readonly TextWriter? log;
	private Stream stream;
	private readonly StringBuilder pending = new StringBuilder();
	private readonly byte[] buffer = new byte[8192];
	private readonly Decoder decoder = new UTF8Encoding(false).GetDecoder();
	private int nextId;

	private XmppConnection(TcpClient tcp, string domain, TextWriter? log)
	{
		this.tcp = tcp;
		this.domain = domain;
		this.log = log;
		stream = tcp.GetStream();
	}

	/// <summary>The features the server offered for the current stream.</summary>
	public XElement Features { get; private set; } = new XElement("features");

	/// <summary>The full address the server bound after sign-in.</summary>
	public string? BoundJid { get; private set; }

	/// <summary>
	/// Connects and opens the stream: over TLS from the start when <paramref name="directTls"/>,
	/// otherwise switching to TLS when the server offers STARTTLS (or insists on it).
	/// </summary>
	public static XmppConnection Open(string host, int port, string domain, bool directTls, TextWriter? log, CancellationToken cancellationToken)
	{
		var tcp = new TcpClient();
		try
		{
			var connect = tcp.ConnectAsync(host, port);
			if (!connect.Wait(TimeSpan.FromSeconds(30)) || !tcp.Connected)
				throw new SocketException((int)SocketError.TimedOut);
			cancellationToken.ThrowIfCancellationRequested();
			var connection = new XmppConnection(tcp, domain, log);
			if (directTls)
				connection.UpgradeToTls(host);
			connection.OpenStream();
			if (!directTls && connection.Features.Element(Tls + "starttls") != null)
			{
				connection.Send(new XElement(Tls + "starttls"));
				var answer = connection.ReadElement();
				if (answer.Name != Tls + "proceed")
					throw new AuthenticationException("The server refused STARTTLS.");
				connection.UpgradeToTls(host);
				connection.OpenStream();
			}
			return connection;
		}
		catch
		{
			tcp.Dispose();
			throw;
		}
	}

	private void UpgradeToTls(string host)
	{
		var ssl = new SslStream(stream, false);
		ssl.AuthenticateAsClient(host, null, SslProtocols.Tls12 | (SslProtocols)12288 /* Tls13 */, true);
		stream = ssl;
	}

	/// <summary>Sends the stream header and reads the server's header and features.</summary>
	private void OpenStream()
	{
		pending.Clear();
		SendRaw("<?xml version='1.0'?><stream:stream to='" + System.Security.SecurityElement.Escape(domain) + "' version='1.0' xmlns='jabber:client' xmlns:stream='" + StreamNamespace + "'>");
		// The header is an open tag that is never closed; skip past it.
		while (true)
		{
			string text = pending.ToString();
			int start = text.IndexOf("<stream:stream", StringComparison.Ordinal);
			int end = start < 0 ? -1 : text.IndexOf('>', start);
			if (end >= 0)
			{
				pending.Remove(0, end + 1);
				break;
			}
			if (!Fill())
				throw new IOException("The server closed the connection.");
		}
		var features = ReadElement();
		if (features.Name.LocalName != "features")
			throw new IOException("The server sent no stream features.");
		Features = features;
	}

	/// <summary>Signs in with SASL PLAIN and binds a resource.</summary>
	public void Authenticate(string userName, string password, string resource)
	{
		var mechanisms = Features.Element(Sasl + "mechanisms")?.Elements(Sasl + "mechanism").Select(m => m.Value).ToList() ?? new List<string>();
		if (!mechanisms.Contains("PLAIN"))
			throw new AuthenticationException("The server offers no sign-in this program supports (" + string.Join(", ", mechanisms) + ").");
		string user = userName.Contains('@') ? userName.Substring(0, userName.IndexOf('@')) : userName;
		string token = Convert.ToBase64String(Encoding.UTF8.GetBytes("\0" + user + "\0" + password));
		Send(new XElement(Sasl + "auth", new XAttribute("mechanism", "PLAIN"), token));
		var answer = ReadElement();
		if (answer.Name != Sasl + "success")
			throw new AuthenticationException("The server refused the sign-in: " + (answer.Elements().FirstOrDefault()?.Name.LocalName ?? answer.Name.LocalName));
		OpenStream();
		if (Features.Element(Bind + "bind") != null)
		{
			var result = Query(new XElement(Client + "iq", new XAttribute("type", "set"),
				new XElement(Bind + "bind", new XElement(Bind + "resource", resource))));
			BoundJid = result.Element(Bind + "bind")?.Element(Bind + "jid")?.Value;
		}
	}

	/// <summary>Sends an iq (its id is set here) and waits for its answer; throws XmppErrorException for an error answer.</summary>
	public XElement Query(XElement iq)
	{
		string id = "q" + Interlocked.Increment(ref nextId);
		iq.SetAttributeValue("id", id);
		Send(iq);
		while (true)
		{
			var element = ReadElement();
			if (element.Name.LocalName != "iq" || (string?)element.Attribute("id") != id)
				continue;
			if ((string?)element.Attribute("type") == "error")
				throw new XmppErrorException(element.Element(Client + "error") ?? element.Elements().LastOrDefault());
			return element;
		}
	}

	public void Send(XElement element) => SendRaw(element.ToString(SaveOptions.DisableFormatting | SaveOptions.OmitDuplicateNamespaces));

	public void SendRaw(string text)
	{
		log?.WriteLine("C: " + text);
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		stream.Write(bytes, 0, bytes.Length);
		stream.Flush();
	}

	/// <summary>Reads the next whole top-level element of the stream.</summary>
	public XElement ReadElement()
	{
		while (true)
		{
			int length = CompleteElementLength(pending);
			if (length > 0)
			{
				string text = pending.ToString(0, length);
				pending.Remove(0, length);
				log?.WriteLine("S: " + text);
				var wrapper = XElement.Parse("<w xmlns='jabber:client' xmlns:stream='" + StreamNamespace + "'>" + text + "</w>");
				return wrapper.Elements().First();
			}
			if (pending.ToString().TrimStart().StartsWith("</stream:stream", StringComparison.Ordinal))
				throw new IOException("The server ended the stream.");
			if (!Fill())
				throw new IOException("The server closed the connection.");
		}
	}

	private bool Fill()
	{
		int read = stream.Read(buffer, 0, buffer.Length);
		if (read <= 0)
			return false;
		var chars = new char[decoder.GetCharCount(buffer, 0, read)];
		decoder.GetChars(buffer, 0, read, chars, 0);
		pending.Append(chars);
		return true;
	}

	/// <summary>The length of the first complete element in the text (leading white space included), or 0.</summary>
	private static int CompleteElementLength(StringBuilder text)
	{
		int depth = 0;
		int i = 0;
		bool started = false;
		while (i < text.Length)
		{
			char c = text[i];
			if (c != '<')
			{
				if (!started && !char.IsWhiteSpace(c))
					return 0;
				i++;
				continue;
			}
			int end = TagEnd(text, i);
			if (end < 0)
				return 0;
			char next = i + 1 < text.Length ? text[i + 1] : '\0';
			if (next == '?' || next == '!')
			{
				i = end + 1;
				continue;
			}
			if (next == '/')
			{
				if (!started)
					return 0;
				depth--;
			}
			else
			{
				started = true;
				if (text[end - 1] != '/')
					depth++;
			}
			i = end + 1;
			if (started && depth == 0)
				return i;
		}
		return 0;
	}

	private static int TagEnd(StringBuilder text, int start)
	{
		char quote = '\0';
		for (int i = start + 1; i < text.Length; i++)
		{
			char c = text[i];
			if (quote != '\0')
			{
				if (c == quote)
					quote = '\0';
			}
			else if (c == '"' || c == '\'')
			{
				quote = c;
			}
			else if (c == '>')
			{
				return i;
			}
		}
		return -1;
	}

	public void Dispose()
	{
		try
		{
			SendRaw("</stream:stream>");
		}
		catch (Exception ex) when (ex is IOException or ObjectDisposedException or InvalidOperationException)
		{
		}
		stream.Dispose();
		tcp.Dispose();
	}
}
