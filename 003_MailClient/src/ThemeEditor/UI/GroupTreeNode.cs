namespace MailClient.ThemeEditor.UI;

public class GroupTreeNode
{
}
