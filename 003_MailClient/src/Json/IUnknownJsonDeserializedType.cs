namespace MailClient.Json;

public interface IUnknownJsonDeserializedType
{
}
