/*
 * An empty Windows Forms control that adds no members of its own.
 */
namespace MailClient.UI.Controls;

public class controlNavigation : System.Windows.Forms.Control
{
}
