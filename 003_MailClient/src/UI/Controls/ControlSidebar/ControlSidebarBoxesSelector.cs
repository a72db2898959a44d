/*
 * An empty class with no members; it holds no state and does nothing.
 */
namespace MailClient.UI.Controls.ControlSidebar;

public class ControlSidebarBoxesSelector
{
}
