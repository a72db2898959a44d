using System.Threading;

namespace MailClient.UI.Forms;

/// <summary>
/// An account that must sign out of its service before it is removed (the service keeps a session
/// or a registered device for it).
/// </summary>
public interface ILogoutRequiredAccount
{
	/// <summary>Signs the account out of its service.</summary>
	Task Logout(CancellationToken cancellationToken);
}
