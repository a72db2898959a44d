/*
 * Gives a tree node an integer priority.
 */
namespace MailClient.UI.Controls.Folders
{
    public interface IPriorityTreeNode
    {
        int Priority { get; }
    }
}
