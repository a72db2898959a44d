namespace MailClient.UI.Forms;

/// <summary>
/// Names of the attachments view: its configuration name (of the tool bar and the menu) and the
/// settings key of the folder selected last. These are stored, so renaming one loses what users
/// already stored under the old name.
/// </summary>
public static class IndexedAttachmentConstants
{
	public static string Configuration = "attachment";
	public static string LastSelectedFolder = "LastSelectedIndexedAttachmentFolder";
}
