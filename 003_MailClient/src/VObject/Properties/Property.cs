namespace MailClient.VObject.Properties;

public class Property
{
}
