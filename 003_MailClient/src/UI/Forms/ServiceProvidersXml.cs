namespace MailClient.UI.Forms;

public class ServiceProvidersXml
{
}
