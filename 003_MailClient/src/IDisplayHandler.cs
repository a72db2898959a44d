using MailClient.Mail;
using MailClient.Storage.Application.Mail;

namespace MailClient;

/// <summary>
/// Turns a MIME part of a given type into what the message view shows.
/// </summary>
public interface IDisplayHandler
{
	/// <summary>
	/// The content of the part to display. With process the content is prepared for the view
	/// (text decoded to UTF-8); without it the part's content is given as it is.
	/// </summary>
	IDisplayInformation GetDisplayInformation(IMimePart part, bool process);
}
