namespace MailClient.Attachments;

/// <summary>Whether an item's attachment is a file it holds or a regular (linked) one.</summary>
public enum AttachmentType
{
	File,
	Regular
}
