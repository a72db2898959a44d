/*
 * Lets a container expose the folders control it holds.
 */
using MailClient.Common.UI.Controls.ControlTreeView;

namespace MailClient.UI.Controls.Folders
{
    internal interface IControlFoldersContainer
    {
        ControlFoldersBase ControlFolders { get; }
    }
}
