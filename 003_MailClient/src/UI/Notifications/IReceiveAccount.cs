/*
 * An empty generic interface with one type parameter and no members.
 */
namespace MailClient.UI.Notifications;

public interface IReceiveAccount<T>
{
}
