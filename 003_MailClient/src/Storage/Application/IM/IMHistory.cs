namespace MailClient.Storage.Application.IM;

public class IMHistory
{
}
