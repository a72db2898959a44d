namespace MailClient.Json;

public class JsonObjectWithTypeConverter<T>
{
}
