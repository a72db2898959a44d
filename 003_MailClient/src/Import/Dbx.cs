namespace MailClient.Import;

public class Dbx
{
}
