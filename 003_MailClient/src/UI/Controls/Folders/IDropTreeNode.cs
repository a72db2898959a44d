/*
 * Lets a tree node take part in drag and drop by receiving drag-over and drop events.
 */
using System.Windows.Forms;

namespace MailClient.UI.Controls.Folders
{
    public interface IDropTreeNode
    {
        void DragOver(DragEventArgs e);

        void DragDrop(DragEventArgs e);
    }
}
