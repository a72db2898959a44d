namespace MailClient.UI.Controls;

public class ControlItemClouds<T> : System.Windows.Forms.ListView
{
}
