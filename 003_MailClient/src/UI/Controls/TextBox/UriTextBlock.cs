/*
 * A selectable text block showing a caption and carrying a fixed URI, both set in the constructor.
 */
using MailClient.Common.UI.Controls.ControlTextBox;

namespace MailClient.UI.Controls.TextBox;

public class UriTextBlock : SelectableTextBlock
{
    private readonly Uri address;

    public Uri Address
    {
        get { return address; }
    }

    public UriTextBlock(string caption, Uri address)
    {
        Text = caption;
        this.address = address;
    }
}
