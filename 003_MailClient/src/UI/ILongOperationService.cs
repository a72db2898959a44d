namespace MailClient.UI;

/// <summary>
/// Runs work that can take a while: the caller waits, and a progress dialog (with a cancel button
/// when the work takes a cancellation token) shows once the work takes longer than a moment.
/// </summary>
public interface ILongOperationService
{
	/// <summary>Whether the operations have to be started on the UI thread.</summary>
	bool RequireUIThread { get; }

	void InitOperation(string name, Action operation);

	/// <summary>False when the user cancelled the operation.</summary>
	bool InitOperation(string name, Action<CancellationToken> operation);

	T AwaitTaskAsLongOperation<T>(string name, Func<CancellationToken, Task<T>> operation);

	T AwaitTaskAsLongOperation<T>(string name, Task<T> operation);

	/// <summary>Runs the action with the progress dialogs hidden (so that it can show its own windows).</summary>
	void HideFormsForAction(Action action);
}
