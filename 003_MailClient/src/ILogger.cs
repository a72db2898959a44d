namespace MailClient;

/// <summary>Writes a component's diagnostic messages.</summary>
public interface ILogger<T>
{
	void LogError(Exception exception, string message);

	/// <summary>Writes a debug message; "{Name}" placeholders are filled with <paramref name="args"/> in order.</summary>
	void LogDebug(string message, params object?[] args);
}
