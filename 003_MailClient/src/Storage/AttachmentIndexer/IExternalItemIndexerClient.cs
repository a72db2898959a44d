/*
 * An empty interface: it declares no members, so it only marks the types that implement it.
 */
namespace MailClient.Storage.AttachmentIndexer;

public interface IExternalItemIndexerClient
{
}
