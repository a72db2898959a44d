namespace MailClient.UI;

/// <summary>Runs an operation while a "please wait" dialog shows that it takes long.</summary>
public interface ILongOperationService
{
	/// <summary>Whether the operations must be started from the UI thread.</summary>
	bool RequireUIThread { get; }

	/// <summary>Runs the action while the open dialogs are hidden.</summary>
	void HideFormsForAction(Action action);

	void InitOperation(string name, Action operation);

	/// <summary>Runs a cancellable operation; false when it was cancelled.</summary>
	bool InitOperation(string name, Action<CancellationToken> operation);

	T AwaitTaskAsLongOperation<T>(string name, Func<CancellationToken, Task<T>> operation);

	T AwaitTaskAsLongOperation<T>(string name, Task<T> operation);
}
