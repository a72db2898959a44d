/*
 * Lets an item expose its category names as a set, holding each name at most once.
 */
namespace MailClient.Storage.Application;

public interface ICategorizableItem
{
	ISet<string> CategoryNames { get; }
}
