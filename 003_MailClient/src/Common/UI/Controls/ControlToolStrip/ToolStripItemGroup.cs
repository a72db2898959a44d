namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// A named group of a tool strip: the strip orders its items by the order of its groups, each
/// item belonging to the group named by its GroupKey.
/// </summary>
public class ToolStripItemGroup
{
	public string GroupName { get; set; }
}
