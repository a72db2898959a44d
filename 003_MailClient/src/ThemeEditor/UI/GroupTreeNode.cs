using System.Text;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.ThemeEditor.Model;

namespace MailClient.ThemeEditor.UI;

/// <summary>
/// A node of the tree of colour groups; its text is the name of the group ("elementaryControls"
/// shows as "Elementary controls").
/// </summary>
public class GroupTreeNode : TreeNode
{
	public GroupTreeNode(ColorGroup colorGroup) : base(GetDisplayName(colorGroup))
	{
		ColorGroup = colorGroup;
	}

	public ColorGroup ColorGroup { get; }

	private static string GetDisplayName(ColorGroup group)
	{
		string type = group?.Type ?? string.Empty;
		var builder = new StringBuilder(type.Length + 4);
		for (int i = 0; i < type.Length; i++)
		{
			char c = type[i];
			if (i == 0)
				builder.Append(char.ToUpperInvariant(c));
			else if (char.IsUpper(c))
				builder.Append(' ').Append(char.ToLowerInvariant(c));
			else
				builder.Append(c);
		}
		return builder.ToString();
	}
}
