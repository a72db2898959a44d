/*
 * Event arguments carrying one settable view provider, which may be null.
 */
namespace MailClient.Storage.Application;

public class ViewProviderEventArgs : EventArgs
{
	public IViewProvider? ViewProvider { get; set; }
}
