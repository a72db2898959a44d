namespace MailClient.Updates;

public class UpdateFileItem
{
}
