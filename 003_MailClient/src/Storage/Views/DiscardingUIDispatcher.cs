namespace MailClient.Storage.Views;

/// <summary>
/// The dispatcher for views that no UI shows: the view's change notifications are discarded.
/// </summary>
public sealed class DiscardingUIDispatcher : IUIDispatcher
{
	public static readonly DiscardingUIDispatcher Instance = new DiscardingUIDispatcher();

	DiscardingUIDispatcher()
	{
	}

	public void Dispatch(Delegate methodDelegate, params object[] parameters)
	{
	}

	public bool CheckAccess() => true;
}
