/*
 * Notification whose item is an account configuration, with no account attached.
 */
using MailClient.Accounts;

namespace MailClient.UI.Notifications
{
    public class OAuthNotification: Notification
    {
        public OAuthNotification(IAccountConfiguration configuration) : base (configuration, null) { }
    }
}
