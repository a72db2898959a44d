/*
 * A selectable text block showing a caption and carrying the mail address it stands for; both are
 * set once, in the constructor.
 */
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Mail;

namespace MailClient.UI.Controls.TextBox;

public class MailAddressTextBlock : SelectableTextBlock
{
    private readonly MailAddress address;

    public MailAddress Address
    {
        get { return address; }
    }

    public MailAddressTextBlock(string caption, MailAddress address)
    {
        Text = caption;
        this.address = address;
    }
}
