/*
 * Declares a Windows Forms button subclass that adds no members or behavior.
 */
namespace MailClient.Utils;

public class ControlButtonBase : System.Windows.Forms.Button
{
}
