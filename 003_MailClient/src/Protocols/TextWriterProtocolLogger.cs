/*
 * Implements MailKit's IProtocolLogger by writing connections and client or server traffic as
 * prefixed text lines to one TextWriter. A lock keeps lines from concurrent calls from
 * interleaving.
 */
using System.Text;
using MailKit;

namespace MailClient.Protocols;

/// <summary>Writes what MailKit sends and receives, with C:/S: prefixes, to a text writer.</summary>
public sealed class TextWriterProtocolLogger : IProtocolLogger
{
	private readonly TextWriter writer;
	private readonly object sync = new object();

	public TextWriterProtocolLogger(TextWriter writer)
	{
		this.writer = writer;
	}

	public IAuthenticationSecretDetector AuthenticationSecretDetector { get; set; } = null!;

	public void LogConnect(Uri uri)
	{
		lock (sync)
			writer.WriteLine("{0:u} Connected to {1}", DateTime.Now, uri);
	}

	public void LogClient(byte[] buffer, int offset, int count) => Log("C: ", buffer, offset, count, true);

	public void LogServer(byte[] buffer, int offset, int count) => Log("S: ", buffer, offset, count, false);

	private void Log(string prefix, byte[] buffer, int offset, int count, bool client)
	{
		string text = Encoding.UTF8.GetString(buffer, offset, count);
		// With no detector, nothing is masked. When any secret is found, the whole buffer is
		// replaced, not just the secret bytes.
		if (client && AuthenticationSecretDetector != null)
		{
			var secrets = AuthenticationSecretDetector.DetectSecrets(buffer, offset, count);
			if (secrets.Count > 0)
				text = "<authentication data>\r\n";
		}
		lock (sync)
		{
			// Server bytes "A1 OK\r\nA2 OK\r\n" split into "A1 OK\r", "A2 OK\r" and an empty
			// string. That gives the lines "S: A1 OK" and "S: A2 OK", and the empty tail is
			// skipped.
			foreach (var line in text.Split('\n'))
			{
				if (line.Length > 0)
					writer.WriteLine(prefix + line.TrimEnd('\r'));
			}
			writer.Flush();
		}
	}

	/// <summary>
	/// Does nothing, so the writer is not closed here.
	/// </summary>
	public void Dispose()
	{
	}
}
