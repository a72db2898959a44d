using MailClient.Storage.Application.Mail;
using MailClient.Storage.Query;

namespace MailClient.UI.Controls.Mail;

/// <summary>
/// Mails by their preview (the peek of the body): with Peeked the mails that have one, otherwise
/// the mails whose preview is empty.
/// </summary>
public class MailPeekBodyEmptyCondition : QueryCondition
{
	public bool Peeked { get; set; }

	public override bool Matches(object item) => item is MailItem mail && string.IsNullOrEmpty(mail.Preview) != Peeked;
}
