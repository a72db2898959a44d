namespace MailClient.Storage.Application;

public class AggregatedFolderHelper
{
}
