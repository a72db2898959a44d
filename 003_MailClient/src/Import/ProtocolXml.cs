namespace MailClient.Import;

public class ProtocolXml
{
}
