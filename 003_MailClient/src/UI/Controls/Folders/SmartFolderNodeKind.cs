/*
 * Separates global smart folder nodes from favorite ones.
 */
namespace MailClient.UI.Controls.Folders
{
    internal enum SmartFolderNodeKind
    {
        GlobalFolder,
        FavoriteFolder
    }
}
