namespace MailClient.UI;

public interface ISignatureInfo
{
}
