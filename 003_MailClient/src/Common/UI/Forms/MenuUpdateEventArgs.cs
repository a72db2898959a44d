using System.Windows.Forms;
using AppKit;
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.Common.UI.Forms;

/// <summary>
/// Asks the menu bar to show the menus of a form: the form's toolbar buttons carry the menus,
/// Menu holds the bar built for the form (kept by the form for the next update).
/// </summary>
public class MenuUpdateEventArgs : EventArgs
{
	public Form Form { get; set; }

	/// <summary>
	/// Set when the form goes away and its menu has to be released.
	/// </summary>
	public bool Disposing { get; set; }

	public NSMenu Menu { get; set; }

	public IEnumerable<ControlToolStripButton> ToolStripButtons { get; set; }

	/// <summary>
	/// The form's button for creating a new item (File > New), when it has one.
	/// </summary>
	public ControlToolStripButton FileNewButton { get; set; }
}
