namespace MailClient.VObject.Properties;

public class XProperty
{
}
