/*
 * Builds two in-memory sample attachments from fixed text. Each is a MimePart with UTF-8 bytes, a
 * media type and an attachment disposition naming the file, and each call creates a new part.
 */
using System.Text;
using MailClient.Mail;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

/// <summary>
/// The sample attachments of the attachment list preview: a text document and a table.
/// </summary>
public static class AttachmentsProvider
{
	public static IMimePart GetAttachment1()
	{
		return CreatePart("Meeting notes.txt", "text/plain",
			"Meeting notes\r\n\r\n1. Project plan\r\n2. Budget\r\n3. Holiday schedule\r\n");
	}

	public static IMimePart GetAttachment2()
	{
		return CreatePart("Budget.csv", "text/csv",
			"Item;Amount\r\nHardware;1200\r\nSoftware;800\r\nTravel;450\r\n");
	}

	private static IMimePart CreatePart(string fileName, string mediaType, string content)
	{
		// The "utf-8" charset matches the Encoding.UTF8 used for the bytes, and the file name is
		// set both as Name and in the disposition.
		var part = new MailComposer.MimePart(Encoding.UTF8.GetBytes(content))
		{
			MediaType = mediaType,
			CharSet = "utf-8",
			Name = fileName,
			ContentDisposition = new ContentDisposition(ContentDisposition.Attachment) { FileName = fileName },
		};
		return part;
	}
}
