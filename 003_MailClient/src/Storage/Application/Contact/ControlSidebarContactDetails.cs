using MailClient.Mail;
using MailClient.UI.Controls.DetailControls;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// The balloon that shows a contact (its name, organization and addresses), or a mail address
/// that belongs to no contact.
/// </summary>
public class ControlSidebarContactDetails : ControlBalloonTextDetail
{
	public override bool IsValueSupported(object value) => value is ContactItem or MailAddress or string;

	public override void SetValue(object value)
	{
		var lines = new List<TextRecord>();
		switch (value)
		{
			case ContactItem contact:
				Caption = contact.Caption;
				if (!string.IsNullOrEmpty(contact.Organization))
					lines.Add(new TextRecord(Resources.UI_base.Company, contact.Organization));
				foreach (ContactEmail email in contact.Emails)
					lines.Add(new TextRecord(Resources.UI_base.Email, email.Email.Address));
				break;
			case MailAddress address:
				Caption = string.IsNullOrEmpty(address.Name) ? address.Address : address.Name!;
				lines.Add(new TextRecord(Resources.UI_base.Email, address.Address));
				break;
			case string text:
				Caption = text;
				break;
		}
		SetText(lines);
		base.SetValue(value);
	}
}
