namespace MailClient.Common.UI.Controls;

public class ComboBoxWithDataGrid : System.Windows.Forms.ComboBox
{
}
