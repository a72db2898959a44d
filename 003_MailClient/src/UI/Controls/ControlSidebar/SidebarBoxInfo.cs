namespace MailClient.UI.Controls.ControlSidebar;

public class SidebarBoxInfo
{
}
