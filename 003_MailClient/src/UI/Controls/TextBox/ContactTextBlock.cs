/*
 * A selectable text block that stands for a contact, optionally tied to one chosen mail address,
 * and holds the highest instant-messaging online status found for that contact. Both constructors
 * set the display text through the owning contact text box and then read the status once.
 */
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.IM;
using MailClient.Mail;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Controls.TextBox;

public class ContactTextBlock : SelectableTextBlock
{
    private readonly ContactItem contact;
    private readonly MailAddress email;
    public OnlineStatus status;

    public ContactItem Contact
    {
        get { return contact; }
    }

    public MailAddress Email
    {
        // An address passed to the constructor wins; otherwise the contact's primary email is
        // used, and null comes back when the contact has none.
        get
        {
            if (email != null)
            {
                return email;
            }

            var mail = contact.PrimaryEmail;

            if (mail != null)
            {
                return mail.Email;
            }

            return null;
        }
    }

    public ContactTextBlock(ControlContactTextBox textBox, ContactItem contact)
    {
        Text = textBox.GetContactDisplayString(contact, null);
        this.contact = contact;

        RefreshStatus();
    }

    public ContactTextBlock(ControlContactTextBox textBox, ContactItem contact, MailAddress email)
    {
        Text = textBox.GetContactDisplayString(contact, email.Address);
        this.email = email;
        this.contact = contact;

        RefreshStatus();
    }

    public bool RefreshStatus()
    {
        OnlineStatus oldValue = status;
        status = IM.Common.GetHighestIMOnlineStatus(Contact);

        // True only when the offline state flipped, since (a == b) == false means a != b: old
        // Online and new Offline gives (false == true) == false, which is true.
        return (status == OnlineStatus.Offline) == (oldValue == OnlineStatus.Offline) == false;
    }
}
