namespace MailClient.Import;

public class ImportTargetAccount
{
}
