using MailClient.UI;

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
}
