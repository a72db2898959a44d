using System.Collections.Generic;

namespace Xilium.CefGlue;

/// <summary>
/// The entries of a context menu, editable before the menu is shown. A separator is an entry with
/// command id -1 and no label.
/// </summary>
public sealed class CefMenuModel
{
	private const int SeparatorId = -1;

	internal readonly List<MenuItem> items = new List<MenuItem>();

	public int Count => items.Count;

	public bool Clear()
	{
		items.Clear();
		return true;
	}

	public bool AddItem(int commandId, string label)
	{
		items.Add(new MenuItem(commandId, label));
		return true;
	}

	public bool AddSeparator()
	{
		items.Add(new MenuItem(SeparatorId, string.Empty));
		return true;
	}

	public int GetCommandIdAt(int index) => index >= 0 && index < items.Count ? items[index].commandId : SeparatorId;

	public string GetLabelAt(int index) => index >= 0 && index < items.Count ? items[index].label : null;

	public bool Remove(int commandId) => items.RemoveAll(i => i.commandId == commandId) > 0;
}
