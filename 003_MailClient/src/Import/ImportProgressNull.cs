namespace MailClient.Import;

public class ImportProgressNull
{
}
