using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Data;

namespace MailClient;

/// <summary>The user's snippets, kept in the profile's data store.</summary>
public class SnippetList : BaseSnippetList
{
	public SnippetList(DataStore dataStore)
		: base(dataStore)
	{
	}

	/// <summary>
	/// The menu items of the quick texts (in their order); clicking one runs the action with it.
	/// </summary>
	public ToolStripItem[] QuickTextMenuItems(Action<Snippet> action)
	{
		return SortedQuickTexts
			.Select(quickText => (ToolStripItem)new ToolStripMenuItemEx(quickText.Name, null, (s, e) => action(quickText)) { Tag = quickText })
			.ToArray();
	}
}
