namespace MailClient.Import.TheBat;

public class TheBatImport
{
}
