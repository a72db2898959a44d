namespace MailClient.Security;

public class SigningEncryptionPreset
{
}
