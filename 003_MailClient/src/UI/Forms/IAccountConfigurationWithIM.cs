using MailClient.IM;

namespace MailClient.UI.Forms;

/// <summary>
/// The configuration of a chat account: besides what every account configuration keeps, the
/// presence the user chose for it and the status text shown with it.
/// </summary>
public interface IAccountConfigurationWithIM : IAccountConfiguration
{
	/// <summary>The presence the account goes online with (available, away, busy...).</summary>
	OnlineStatus UserStatus { get; set; }

	/// <summary>The status text shown with the presence; null or empty for none.</summary>
	string? UserStatusText { get; set; }
}
