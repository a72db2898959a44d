using System.Xml.Linq;

namespace MailClient.Protocols.Jabber;

/// <summary>The XMPP server answered a request with an error: its condition and text.</summary>
public class XmppErrorException : Exception
{
	public XmppErrorException(XElement? error)
		: base(Describe(error))
	{
		Condition = error?.Elements().FirstOrDefault(e => e.Name.LocalName != "text")?.Name.LocalName;
	}

	/// <summary>The error condition (conflict, not-acceptable, forbidden...), or null.</summary>
	public string? Condition { get; }

	private static string Describe(XElement? error)
	{
		if (error == null)
			return "The server reported an error.";
		string? text = error.Elements().FirstOrDefault(e => e.Name.LocalName == "text")?.Value;
		string? condition = error.Elements().FirstOrDefault(e => e.Name.LocalName != "text")?.Name.LocalName;
		return string.IsNullOrEmpty(text) ? condition ?? "error" : text!;
	}
}
