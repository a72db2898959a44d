/*
 * An empty interface that declares no members.
 */
namespace MailClient.UI.Notifications;

public interface IAllowNotifyIcon
{
}
