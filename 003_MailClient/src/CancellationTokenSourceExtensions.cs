namespace MailClient;

public static class CancellationTokenSourceExtensions
{
	/// <summary>Cancels, ignoring a source that is already disposed (or null).</summary>
	public static void CancelSafely(this CancellationTokenSource? source)
	{
		try
		{
			source?.Cancel();
		}
		catch (ObjectDisposedException)
		{
		}
		catch (AggregateException)
		{
		}
	}

	/// <summary>Cancels and disposes, ignoring a source that is already disposed (or null).</summary>
	public static void CancelSafelyAndDispose(this CancellationTokenSource? source)
	{
		CancelSafely(source);
		source?.Dispose();
	}
}
