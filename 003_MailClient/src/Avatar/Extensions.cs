/*
 * Lets avatar update events produce their image through the program-wide avatar manager.
 */
using System.Windows.Forms;
using System.Drawing;

namespace MailClient.Avatar
{
    static class Extensions
    {
        public static Image GetImage(this AvatarUpdatedEventArgs e)
        {
            return Program.AvatarManager.GetImage(e);
        }
    }
}
