namespace MailClient.IM;

public class IMFileTransferManager
{
}
