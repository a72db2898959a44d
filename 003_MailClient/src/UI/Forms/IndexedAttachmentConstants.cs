namespace MailClient.UI.Forms;

public enum IndexedAttachmentConstants
{
	Configuration,
	LastSelectedFolder,
}
