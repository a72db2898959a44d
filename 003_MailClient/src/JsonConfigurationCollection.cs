namespace MailClient;

public class JsonConfigurationCollection<T>
{
}
