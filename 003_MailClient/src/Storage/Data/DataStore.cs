namespace MailClient.Storage.Data;

public class DataStore
{
}
