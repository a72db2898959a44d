namespace MailClient.UI.Controls.Contact;

public class ContactContextMenuBuilder
{
}
