namespace MailClient.Common.UI.Controls.ControlTreeView;

/// <summary>
/// Base of the application's own node types (accounts, folders, chat groups) in a
/// <see cref="ControlTreeView"/>.
/// </summary>
public class TreeNodeEx : TreeNode
{
	public TreeNodeEx()
	{
	}

	public TreeNodeEx(string text)
		: base(text)
	{
	}
}
