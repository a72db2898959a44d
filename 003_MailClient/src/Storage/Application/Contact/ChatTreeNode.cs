using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI.Controls.ControlTreeView;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// A node of the chat folder tree that belongs to a chat account (a special folder of it, or a base for the other chat nodes).
/// </summary>
public class ChatTreeNode : TreeNodeEx
{
	public ChatTreeNode(Control owner, IIMAccount account, ChatSpecialFolderType type)
	{
		Owner = owner;
		IMAccount = account;
		Type = type;
		Text = TypeCaption(type);
	}

	/// <summary>The tree control that shows the node.</summary>
	public Control Owner { get; }

	public IIMAccount IMAccount { get; }

	public ChatSpecialFolderType Type { get; }

	/// <summary>
	/// Shows the node again as its data is now (after its unread count or its item changed).
	/// </summary>
	public virtual void ResetAppearance()
	{
		Text = TypeCaption(Type);
	}

	/// <summary>
	/// The name of a special folder as shown ("TeamChannels" as "Team Channels").
	/// </summary>
	private static string TypeCaption(ChatSpecialFolderType type)
	{
		return System.Text.RegularExpressions.Regex.Replace(type.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
	}
}
