namespace MailClient;

public interface IAccountJsonSerializerContext
{
}
