/*
 * Exposes a tool strip and opens its editor over an owner window.
 */
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.UI;

public interface IToolStripEditable
{
    ControlToolStrip ToolStrip { get; }

    void EditToolbar(System.Windows.Forms.IWin32Window owner);
}
