/*
 * Formats an attachment count with a localized word: singular only for exactly 1, plural for every
 * other count, including 0.
 */
using static MailClient.Resources.UI.Forms;

namespace MailClient.Utils;

public static class AttachmentsUtils
{
	public static string AttachmentsCountText(int count)
	{
		return "" + count + " " + ((count != 1) ? MailClient.Resources.UI.Forms.Attachments : Attachment);
	}
}
