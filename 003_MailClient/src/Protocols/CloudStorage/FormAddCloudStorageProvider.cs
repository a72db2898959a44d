namespace MailClient.Protocols.CloudStorage;

public class FormAddCloudStorageProvider : System.Windows.Forms.Form
{
}
