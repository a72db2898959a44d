using MailClient.Storage.Views;

namespace MailClient.UI.Controls.Folders;

public partial class controlChatFolders : ControlFoldersBase, IUIDispatcher
{
}
