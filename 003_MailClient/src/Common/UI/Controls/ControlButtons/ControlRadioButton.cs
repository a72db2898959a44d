/*
 * A radio button subclass that adds no members or behavior.
 */
namespace MailClient.Common.UI.Controls.ControlButtons;

public class ControlRadioButton : System.Windows.Forms.RadioButton
{
}
