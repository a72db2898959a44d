using MailClient.Attachments;

namespace MailClient.UI.Attachments;

/// <summary>
/// An item that carries attachments (an event, a task, a contact, a note).
/// </summary>
public interface IAttachmentsItem
{
	IList<IAttachment> Attachments { get; }
}
