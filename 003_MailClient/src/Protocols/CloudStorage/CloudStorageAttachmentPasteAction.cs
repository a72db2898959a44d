/*
 * Three choices: ask, don't save to cloud storage, or save.
 */
namespace MailClient.Protocols.CloudStorage;

public enum CloudStorageAttachmentPasteAction
{
	Ask,
	DoNotSaveToCloudStorage,
	SaveToCloudStorage,
}
