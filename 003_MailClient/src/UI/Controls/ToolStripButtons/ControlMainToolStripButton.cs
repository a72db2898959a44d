using System.ComponentModel;
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.UI.Controls.ToolStripButtons;

/// <summary>
/// A button of the main window's tool bars; a click runs its Command on the active view.
/// </summary>
public class ControlMainToolStripButton : ControlToolStripButton
{
	/// <summary>
	/// The command the button runs on the active view; None for buttons with their own handler.
	/// </summary>
	[DefaultValue(FormMainCommand.None)]
	public FormMainCommand Command { get; set; } = FormMainCommand.None;
}
