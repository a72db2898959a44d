using System.Windows.Forms;

namespace MailClient.UI.Controls.Folders;

/// <summary>
/// The common part of the left-hand folder trees (mail, calendar, contacts, tasks, notes, chat).
/// The tree logic is in ControlFoldersBase.Tree.cs.
/// </summary>
public partial class ControlFoldersBase : UserControl
{
}
