using System.Xml.Serialization;

namespace MailClient.Accounts.AutoDiscover.Xml;

/// <summary>
/// One server of a provider's account: its protocol (IMAP, POP3, SMTP, ...), host, port and
/// whether it is reached over TLS from the start (SSL) or upgraded with STARTTLS.
/// </summary>
public class ProtocolXml
{
	public string Type { get; set; }

	public string Server { get; set; }

	public int Port { get; set; }

	/// <summary>"on" (TLS from the start), "starttls" or "off".</summary>
	public string SSL { get; set; }

	/// <summary>The login name pattern: %EMAILADDRESS% or %EMAILLOCALPART% are replaced; empty means the whole address.</summary>
	public string LoginName { get; set; }
}
