namespace MailClient.Import;

public class ImportTargetFolder
{
}
