namespace MailClient.Logging;

/// <summary>Receives every line written to <see cref="Log"/>.</summary>
public interface ILogAppender
{
	void Append(string line);
}
