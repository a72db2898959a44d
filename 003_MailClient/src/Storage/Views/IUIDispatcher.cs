namespace MailClient.Storage.Views;

/// <summary>
/// Runs a view's change notifications on the thread that shows the view.
/// </summary>
public interface IUIDispatcher
{
	/// <summary>Runs the delegate with the parameters on the UI thread (asynchronously).</summary>
	void Dispatch(Delegate methodDelegate, params object[] parameters);

	/// <summary>Whether the calling thread is the UI thread.</summary>
	bool CheckAccess();
}
