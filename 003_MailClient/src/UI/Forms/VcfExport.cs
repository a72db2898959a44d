namespace MailClient.UI.Forms;

public class VcfExport
{
}
