namespace MailClient.Interop.AttachmentIndexer;

public class ExternalItemIndexerClientConfig
{
}
