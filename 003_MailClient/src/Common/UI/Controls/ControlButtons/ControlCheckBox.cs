/*
 * A check box subclass that adds no members or behavior.
 */
namespace MailClient.Common.UI.Controls.ControlButtons;

public class ControlCheckBox : System.Windows.Forms.CheckBox
{
}
