namespace MailClient.UI;

/// <summary>
/// Runs long operations while a progress window (shown when they take a while) lets the user
/// wait or cancel them.
/// </summary>
public interface ILongOperationService
{
	/// <summary>
	/// Whether the operations must be started on the UI thread.
	/// </summary>
	bool RequireUIThread { get; }

	/// <summary>
	/// Runs the action with the progress windows hidden.
	/// </summary>
	void HideFormsForAction(Action action);

	/// <summary>
	/// Runs the operation (it cannot be cancelled).
	/// </summary>
	void InitOperation(string name, Action operation);

	/// <summary>
	/// Runs the cancellable operation; false when it was cancelled.
	/// </summary>
	bool InitOperation(string name, Action<CancellationToken> operation);

	/// <summary>
	/// Waits for the cancellable asynchronous operation and gives its result.
	/// </summary>
	T AwaitTaskAsLongOperation<T>(string name, Func<CancellationToken, Task<T>> operation);

	/// <summary>
	/// Waits for the running task and gives its result.
	/// </summary>
	T AwaitTaskAsLongOperation<T>(string name, Task<T> operation);
}
