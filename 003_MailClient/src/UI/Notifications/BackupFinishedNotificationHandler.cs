/*
 * Text notification handler that only supplies the localized "backup finished" display name,
 * inheriting everything else from TextNotificationHandler.
 */
using MailClient.Common.UI;
using MailClient.Resources.UI;

namespace MailClient.UI.Notifications
{
    class BackupFinishedNotificationHandler : TextNotificationHandler
    {
        public override string DisplayName
        {
            get { return Resources.UI.Notifications.BackupFinished; }
        }
    }
}
