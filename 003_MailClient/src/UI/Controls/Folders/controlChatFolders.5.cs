using Application = MailClient.UI.Application;

namespace MailClient.UI.Controls.Folders;

public partial class controlChatFolders : ControlFoldersBase, IUIDispatcher
{
}
