namespace MailClient.UI.Controls;

public class ComboBoxReminderAdvance : System.Windows.Forms.ComboBox
{
}
