using MailClient.Mail;
using MailClient.Storage.Application.Mail;
using MailClient.UI.Forms.Block;

namespace MailClient.UI.Forms;

/// <summary>
/// Reads the body of a message as text when the displayed information does not carry it: from
/// the main part of the information, or else from the stored message itself.
/// </summary>
public static class MailBodyManager
{
	/// <summary>
	/// The body of the message as plain text (an HTML body is converted). The main part of
	/// <paramref name="information"/> is read when it is there; otherwise the stored message at
	/// <paramref name="block"/> is looked up and its part at <paramref name="mimePartView"/> (a
	/// position such as "1.2"; the main body when null) is read. Only <c>text/plain</c> and
	/// <c>text/html</c> bodies are read; null when there is nothing to read.
	/// </summary>
	public static string GetMailBody(BestInformation information, MailBlock block, ContentType contentType, string mimePartView)
	{
		if (contentType != null && !IsText(contentType.MediaType))
			return null;

		IMimePart part = information?.MainPart;
		if (part == null && block != null)
		{
			MailItem mail = block.FindMail();
			if (mail != null)
			{
				part = string.IsNullOrEmpty(mimePartView)
					? MailUtils.GetBestTextPart(new MailView(mail), true)
					: FindPart(mail.MimeStructure, mimePartView);
			}
		}
		if (part == null || !IsText(part.ContentType.MediaType))
			return null;

		string text = MailUtils.ReadPartText(part);
		return string.Equals(part.ContentType.MediaType, "text/html", StringComparison.OrdinalIgnoreCase)
			? MailClient.HtmlConversion.HtmlConversion.MakePlainText(text)
			: text;
	}

	/// <summary>
	/// The part at a position of the structure: "1" is the root, "1.2" its second subpart, and so
	/// on; null when there is no such part.
	/// </summary>
	public static IMimePart FindPart(IMimePart root, string mimePartView)
	{
		if (root == null || string.IsNullOrEmpty(mimePartView))
			return null;
		string[] steps = mimePartView.Split('.');
		if (steps[0] != "1")
			return null;
		IMimePart part = root;
		for (int i = 1; i < steps.Length; i++)
		{
			if (!int.TryParse(steps[i], out int index) || index < 1 || part.Subparts == null || index > part.Subparts.Count)
				return null;
			part = part.Subparts[index - 1];
		}
		return part;
	}

	private static bool IsText(string mediaType)
		=> string.Equals(mediaType, "text/plain", StringComparison.OrdinalIgnoreCase) || string.Equals(mediaType, "text/html", StringComparison.OrdinalIgnoreCase);
}
