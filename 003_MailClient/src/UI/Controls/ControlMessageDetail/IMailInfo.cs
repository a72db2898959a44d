using MailClient.Mail;

namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// A message shown in a page: the message and how it reads.
/// </summary>
public interface IMailInfo
{
	IMail? Mail { get; }

	MailView? View { get; }
}
