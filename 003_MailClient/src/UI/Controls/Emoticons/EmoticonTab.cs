namespace MailClient.UI.Controls.Emoticons;

public class EmoticonTab : System.Windows.Forms.Form
{
}
