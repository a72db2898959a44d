using System.Net;
using MailClient.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// A message offered as an attachment in an HTML notice, e.g. the decrypted original below the
/// warning that a reply quotes decrypted text: it can be opened or saved like any attachment
/// (the whole message as message/rfc822) and writes itself into the notice as an HTML fragment.
/// </summary>
public class HtmlExportableAttachmentPart : MimePartAttachment
{
	private HtmlExportableAttachmentPart(IMail mail, MailViewInternet purpose)
		: base(mail)
	{
		Mail = mail;
		Purpose = purpose;
	}

	/// <summary>The message offered.</summary>
	public IMail Mail { get; }

	/// <summary>Why the message is offered.</summary>
	public MailViewInternet Purpose { get; }

	/// <summary>The message <paramref name="mail"/> offered for <paramref name="purpose"/>.</summary>
	public static HtmlExportableAttachmentPart Create(IMail mail, MailViewInternet purpose)
	{
		if (mail == null)
			throw new ArgumentNullException(nameof(mail));
		return new HtmlExportableAttachmentPart(mail, purpose);
	}

	public override string? DisplayName => Purpose switch
	{
		MailViewInternet.PARAM_DecryptedTextAttachment => "Decrypted message" + (string.IsNullOrWhiteSpace(Mail.Envelope.Subject) ? string.Empty : " – " + Mail.Envelope.Subject),
		_ => base.DisplayName,
	};

	/// <summary>
	/// The attachment as an HTML fragment for a notice: its name and, when known, its size.
	/// </summary>
	public string ToHtml()
	{
		string name = WebUtility.HtmlEncode(DisplayName ?? FileName ?? string.Empty);
		long size = Size;
		string sizeText = size > 0 ? " <span class=\"attachment-size\">(" + WebUtility.HtmlEncode(FormatSize(size)) + ")</span>" : string.Empty;
		return "<span class=\"attachment\" title=\"" + WebUtility.HtmlEncode(FileName ?? string.Empty) + "\">" + name + "</span>" + sizeText;
	}

	private static string FormatSize(long bytes)
	{
		if (bytes < 1024)
			return bytes + " B";
		if (bytes < 1024 * 1024)
			return (bytes / 1024.0).ToString("0.#") + " KB";
		return (bytes / (1024.0 * 1024.0)).ToString("0.#") + " MB";
	}
}
