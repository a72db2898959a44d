/*
 * Plain GroupBox subclass that adds no members of its own.
 */
namespace MailClient.Common.UI.Controls;

public class GroupBoxEx : System.Windows.Forms.GroupBox
{
}
