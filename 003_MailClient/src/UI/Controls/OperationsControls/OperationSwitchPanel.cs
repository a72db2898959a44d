/*
 * Stacks the panel's visible, undocked child controls top to bottom, each keeping its own height
 * and spanning the content panel's width inside its padding, then runs the base layout.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using MailClient.Common.UI.Controls;
using ControlPanelSwitcher = MailClient.Common.UI.Controls.ControlPanelSwitcher;

namespace MailClient.UI.Controls.OperationsControls;

public class OperationSwitchPanel : ControlPanelSwitcher.SwitchPanel
{
    protected override void DoContentPanelLayout()
    {
        int y = contentPanel.Padding.Top;
        
        foreach (Control item in Controls)
        {
            // Hidden and docked controls are skipped, so they take no row and do not move y down.
            if (item.Visible && item.Dock == DockStyle.None)
            {
                item.Bounds = new Rectangle(contentPanel.Padding.Left, y, contentPanel.Width - contentPanel.Padding.Horizontal, item.Height);
                y += item.Height;
            }
        }
        
        base.DoContentPanelLayout();
    }
}
