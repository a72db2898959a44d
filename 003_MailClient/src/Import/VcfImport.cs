namespace MailClient.Import;

public class VcfImport
{
}
