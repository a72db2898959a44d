using MailClient.Logging;

namespace MailClient.Utils;

/// <summary>Keeps the last lines of the main log in a tail.</summary>
public class TailAppender : ILogAppender
{
	private readonly Tail tail;

	public TailAppender(Tail tail)
	{
		this.tail = tail;
	}

	public void Append(string line) => tail.Add(line);
}
