using System.Windows.Forms;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// Shows the contact selected in a contact list: its name, company, addresses and telephones.
/// </summary>
public class ControlContactDetail : UserControl
{
	private readonly TextBox textDetail;
	private ContactItem? contact;

	public ControlContactDetail()
	{
		textDetail = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, BorderStyle = BorderStyle.None, ScrollBars = ScrollBars.Vertical };
		Controls.Add(textDetail);
	}

	/// <summary>
	/// The contact shown (null shows nothing).
	/// </summary>
	public ContactItem? Contact
	{
		get => contact;
		set
		{
			contact = value;
			textDetail.Lines = value == null
				? Array.Empty<string>()
				: new[] { value.Caption, value.Organization, value.Title }
					.Concat(value.Emails.Select(e => e.Email.Address))
					.Concat(value.Telephones.Select(t => t.Telephone))
					.Where(l => !string.IsNullOrWhiteSpace(l))
					.ToArray();
		}
	}
}
