namespace MailClient.UI.Forms;

public class CsvFile
{
}
