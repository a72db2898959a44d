namespace MailClient.Storage.Data;

public class KeyValueStore
{
}
