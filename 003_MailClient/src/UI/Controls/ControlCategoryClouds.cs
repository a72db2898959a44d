namespace MailClient.UI.Controls;

public class ControlCategoryClouds : System.Windows.Forms.Control
{
}
