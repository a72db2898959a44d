/*
 * A left-spine sidebar box that passes null to its base constructor and supplies no folder
 * control, as ControlFolders returns null.
 */
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.IM;
using MailClient.Settings;
using MailClient.UI.Controls.Folders;

namespace MailClient.UI.Controls.LeftSpine
{
    public class ControlSidebarBoxTeamChat : LeftSpineSidebarBox
    {
        public ControlSidebarBoxTeamChat() : base(null)
        {
        }

        public override ControlFoldersBase ControlFolders => null;
    }
}
