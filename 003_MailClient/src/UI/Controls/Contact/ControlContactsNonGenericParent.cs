namespace MailClient.UI.Controls.Contact;

using MailClient.Storage.Application.Contact;

public class ControlContactsNonGenericParent : MailClient.UI.Controls.controlCategorizableItemList<ContactItem>
{
}
