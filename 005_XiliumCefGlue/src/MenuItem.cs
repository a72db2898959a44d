using Foundation;

namespace Xilium.CefGlue;

/// <summary>
/// One entry of a context menu model: its command, label and the object handed back on choice.
/// </summary>
public sealed class MenuItem
{
	internal int commandId;
	internal string label;
	internal NSObject representedObject;

	internal MenuItem(int commandId, string label)
	{
		this.commandId = commandId;
		this.label = label;
		representedObject = new NSNumber(commandId);
	}
}
