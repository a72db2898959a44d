namespace MailClient.UI;

/// <summary>
/// Forms of <see cref="ILongOperationService.AwaitTaskAsLongOperation{T}(string, Task{T})"/> for work without a result.
/// </summary>
public static class LongOperationServiceExtensions
{
	/// <summary>
	/// Waits for a task that is already running, with the progress dialog when it takes long.
	/// </summary>
	public static void AwaitTaskAsLongOperation(this ILongOperationService service, string name, Task operation)
	{
		service.AwaitTaskAsLongOperation(name, WithResult(operation));
	}

	/// <summary>
	/// Runs asynchronous work without a result, with the progress dialog when it takes long.
	/// </summary>
	public static void AwaitTaskAsLongOperation(this ILongOperationService service, string name, Func<CancellationToken, Task> operation)
	{
		service.AwaitTaskAsLongOperation(name, ct => WithResult(operation(ct)));
	}

	private static async Task<bool> WithResult(Task task)
	{
		await task.ConfigureAwait(false);
		return true;
	}
}
