/*
 * An empty generic interface with two type parameters and no members.
 */
namespace MailClient.UI.Schedule;

public interface IItemCreation<T1, T2>
{
}
