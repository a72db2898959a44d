namespace MailClient.Import.Thunderbird;

public class ThunderbirdImporter
{
}
