namespace MailClient.Common.UI;

/// <summary>
/// A secret (a password) kept as an array that is wiped when the secret is disposed, instead of an
/// immutable string.
/// </summary>
public class Secret<T> : IDisposable where T : struct
{
	internal T[] Data { get; private set; }

	public Secret(T[] data)
	{
		Data = data ?? new T[0];
	}

	public void Dispose()
	{
		Array.Clear(Data, 0, Data.Length);
		Data = new T[0];
	}
}
