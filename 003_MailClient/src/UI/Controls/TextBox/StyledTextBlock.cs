/*
 * A text block that stores per-block display settings: underlining, a mouse cursor and a color.
 * The class only holds these values and never draws with them.
 */
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlTextBox;
using System.Drawing;

namespace MailClient.UI.Controls.TextBox;

public class StyledTextBlock : TextBlock
{
    /// <summary>
    /// Defaults to the shared hand cursor until changed.
    /// </summary>
    private System.Windows.Forms.Cursor cursor = CommonUIUtils.HandCursor;
    /// <summary>
    /// Color.Empty means no color has been set.
    /// </summary>
    private Color color = Color.Empty;
    private bool underlined;

    public bool Underlined
    {
        get { return underlined; }
        set { underlined = value; }
    }

    public System.Windows.Forms.Cursor Cursor
    {
        get { return cursor; }
        set { cursor = value; }
    }

    /// <summary>
    /// Gets or sets the color used for this block.
    /// </summary>
    public Color Color
    {
        get { return color; }
        set { color = value; }
    }
}
