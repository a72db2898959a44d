using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// A body shown as plain text or as HTML.
/// </summary>
public interface IHtmlOrPlaintextDisplayInformation : IDisplayInformation
{
	/// <summary>Whether the body is plain text (otherwise HTML).</summary>
	bool IsPlain { get; }
}
