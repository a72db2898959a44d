using MailClient.Mail;
using MailClient.Storage.Application.Mail;

namespace MailClient;

/// <summary>Turns a MIME part of one content type into what a mail view shows.</summary>
public interface IDisplayHandler
{
	/// <summary>The part to show: processed (made a page with the mail styles) or as it is.</summary>
	IDisplayInformation GetDisplayInformation(IMimePart part, bool process);
}
