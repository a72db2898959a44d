/*
 * An empty interface that declares no members.
 */
namespace MailClient.UI.Schedule;

public interface IPersistentIdProviderForUndo
{
}
