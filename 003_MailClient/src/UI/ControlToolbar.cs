using System.Windows.Forms;

namespace MailClient.UI;

/// <summary>
/// The tool bar of a sidebar box: a flat tool strip without grip whose owner paints its frame.
/// </summary>
public class ControlToolbar : ToolStrip
{
	public ControlToolbar()
	{
		GripStyle = ToolStripGripStyle.Hidden;
		RenderMode = ToolStripRenderMode.System;
		CanOverflow = false;
	}
}
