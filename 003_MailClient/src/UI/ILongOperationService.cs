namespace MailClient.UI;

/// <summary>
/// Runs work that may take a while, showing a progress dialog when it does not end quickly.
/// </summary>
public interface ILongOperationService
{
	/// <summary>True when the service must be called on the UI thread.</summary>
	bool RequireUIThread { get; }

	/// <summary>Runs the action; it cannot be cancelled.</summary>
	void InitOperation(string name, Action operation);

	/// <summary>Runs the action with a cancellable dialog; false when it was cancelled.</summary>
	bool InitOperation(string name, Action<CancellationToken> operation);

	/// <summary>Runs the asynchronous operation and returns its result (default when cancelled).</summary>
	T AwaitTaskAsLongOperation<T>(string name, Func<CancellationToken, Task<T>> operation);

	/// <summary>Waits for a task that is already running and returns its result.</summary>
	T AwaitTaskAsLongOperation<T>(string name, Task<T> operation);

	/// <summary>Hides the open progress dialogs while the action runs (for example to show a prompt).</summary>
	void HideFormsForAction(Action action);

	/// <summary>The progress of the operation that runs now.</summary>
	LongOperationManager Manager { get; }
}
