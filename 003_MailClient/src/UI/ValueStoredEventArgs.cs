namespace MailClient.UI;

/// <summary>
/// A setting was stored: which one (its key), so listeners refresh only what depends on it.
/// </summary>
public class ValueStoredEventArgs : MailClient.Storage.Data.KeyValueStore.ValueStoredEventArgs
{
	public ValueStoredEventArgs(string key)
		: base(key)
	{
	}
}
