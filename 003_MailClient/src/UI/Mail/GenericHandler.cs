using MailClient.Mail;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Mail;

/// <summary>Shows a part as it is, with its own content type.</summary>
public class GenericHandler : IDisplayHandler
{
	public IDisplayInformation GetDisplayInformation(IMimePart part, bool process)
		=> new DisplayInformation(part.ContentType.ToString(), () => part.ContentStream);
}
