using System.IO;
using MailClient.Mail;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Mail;

/// <summary>
/// Shows a part as it is: its own content and content type. Used for the kinds of parts no
/// special handler is registered for (images, other text types).
/// </summary>
public class GenericHandler : IDisplayHandler
{
	/// <param name="part">The part to show.</param>
	/// <param name="plainText">Ignored: the part is shown as it is.</param>
	public IDisplayInformation GetDisplayInformation(IMimePart part, bool plainText)
	{
		if (part == null)
			throw new ArgumentNullException(nameof(part));
		return new PartDisplayInformation(part);
	}

	private sealed class PartDisplayInformation : IDisplayInformation
	{
		private readonly IMimePart part;

		public PartDisplayInformation(IMimePart part)
		{
			this.part = part;
		}

		public string ContentType => part.ContentType.ToString();

		public Stream ContentStream => part.ContentStream;
	}
}
