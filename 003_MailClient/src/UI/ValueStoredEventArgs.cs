namespace MailClient.UI;

/// <summary>
/// A setting was stored: which one (its key), so listeners refresh only what depends on it.
/// </summary>
public class ValueStoredEventArgs : EventArgs
{
	public ValueStoredEventArgs(string key)
	{
		Key = key ?? string.Empty;
	}

	/// <summary>The name of the setting stored.</summary>
	public string Key { get; }
}
