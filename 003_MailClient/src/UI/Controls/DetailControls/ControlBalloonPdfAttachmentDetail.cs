using System.Windows.Forms;
using MailClient.Attachments;

namespace MailClient.UI.Controls.DetailControls;

/// <summary>
/// A balloon for a PDF attachment: it shows the name of the file (as the caption when
/// showHeader is set).
/// </summary>
public class ControlBalloonPdfAttachmentDetail : ControlBalloonTextDetail
{
	/// <summary>
	/// Whether the name of the file is shown as the caption.
	/// </summary>
	protected bool showHeader;

	/// <summary>
	/// Whether the attachment is a PDF document (by its content type or file name).
	/// </summary>
	public static bool IsPdf(object? attachment)
	{
		string? contentType = null;
		string? fileName = null;
		switch (attachment)
		{
			case IAttachment a:
				contentType = a.ContentType;
				fileName = a.Filename;
				break;
			case MailClient.Mail.Attachment a:
				contentType = a.MimeType;
				fileName = a.FileName;
				break;
		}
		return string.Equals(contentType, "application/pdf", StringComparison.OrdinalIgnoreCase)
			|| (fileName != null && fileName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase));
	}

	public override bool IsValueSupported(object value) => IsPdf(value);

	public override void SetValue(object value)
	{
		base.SetValue(value);
		string name = value switch
		{
			IAttachment a => a.Filename,
			MailClient.Mail.Attachment a => a.FileName ?? string.Empty,
			_ => string.Empty,
		};
		Caption = showHeader ? name : string.Empty;
		Text = showHeader ? string.Empty : name;
	}
}
