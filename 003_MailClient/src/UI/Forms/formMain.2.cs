/*
 * Main form part holding the right sidebar, flags that can force either sidebar minimized, and a
 * closing event with custom arguments.
 */
namespace MailClient.UI.Forms;

using System;
using System.ComponentModel;
using global::MailClient.Protocols.AI;
using global::MailClient.UI.Controls.LeftSpine;
using global::MailClient.UI.Controls.RightSpine;
using System.Text.Json;

public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
{
    private global::MailClient.UI.Controls.RightSpine.RightSpine rightSpine;

    /// <summary>
    /// SideBar always refers to the right spine, typed as a ControlSidebar.
    /// </summary>
    private global::MailClient.UI.Controls.ControlSidebar.ControlSidebar SideBar => this.rightSpine;

    /// <summary>
    /// DefaultValue matches the false initializer, so the designer writes this flag only when it is
    /// true.
    /// </summary>
    [DefaultValue(false)]
    public bool LeftSidebarForceMinimized { get; set; } = false;

    [DefaultValue(false)]
    public bool RightSidebarForceMinimized { get; set; } = false;

    public event EventHandler<MainFormClosingEventArgs> MainFormClosing;
}
