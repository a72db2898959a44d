using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Controls.Contact;

/// <summary>
/// The contact list's non-generic base (so that the designer can work with the list).
/// </summary>
public class ControlContactsNonGenericParent : MailClient.UI.Controls.controlCategorizableItemList<ContactItem>
{
	public ControlContactsNonGenericParent()
	{
	}
}
