using MailClient.Mail;
using MailClient.UI.Controls.DetailControls;

namespace MailClient.UI.Controls;

/// <summary>
/// The balloon that shows an attachment: its name, its size and its type (the sender, when
/// known, is the additional information).
/// </summary>
public class ControlBalloonAttachmentDetail : ControlBalloonTextDetail
{
	public override bool IsValueSupported(object value) => value is Attachment;

	public override void SetValue(object value)
	{
		var attachment = (Attachment)value;
		Caption = attachment.DisplayName ?? attachment.FileName ?? string.Empty;
		var lines = new List<TextRecord>();
		if (attachment.Size > 0)
			lines.Add(new TextRecord(Resources.UI_base.Size, BaseTextHelpers.SizeToString(attachment.Size)));
		lines.Add(new TextRecord(Resources.UI_base.Attachment, attachment.MimeType));
		if (AdditionalInfo is MailAddress sender)
			lines.Add(new TextRecord(Resources.UI_base.From, sender.ToString()));
		SetText(lines);
		base.SetValue(value);
	}
}
