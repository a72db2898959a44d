namespace MailClient.Common.UI.Controls.ControlTreeView;

public class TreeNodeEx
{
}
