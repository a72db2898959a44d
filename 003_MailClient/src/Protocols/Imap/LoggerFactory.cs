using MailKit;

namespace MailClient.Protocols.Imap;

/// <summary>Makes the loggers that write the exchanges with mail servers to the protocol logs.</summary>
public class LoggerFactory
{
	/// <summary>A logger writing to the text writer, or one that writes nothing when there is none.</summary>
	public IProtocolLogger Create(TextWriter? writer)
	{
		return writer == null ? new NullProtocolLogger() : new TextWriterProtocolLogger(writer);
	}
}
