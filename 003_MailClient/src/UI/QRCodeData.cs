namespace MailClient.UI;

public class QRCodeData
{
}
