using MailClient.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// An account configuration with the user's e-mail address.
/// </summary>
public interface IAccountConfigurationWithEmailAddress
{
	MailAddress EmailAddress { get; }
}
