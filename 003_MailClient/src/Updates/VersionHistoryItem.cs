namespace MailClient.Updates;

public class VersionHistoryItem
{
}
