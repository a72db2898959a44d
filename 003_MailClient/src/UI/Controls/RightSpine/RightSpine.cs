using System.ComponentModel;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.UI.Controls.ControlSidebar;

namespace MailClient.UI.Controls.RightSpine;

/// <summary>
/// The right spine of the main window: the contact details (tabs), the agenda, the chat thread,
/// the invitations and the calendar boxes. It follows the object selected in the application
/// (Sidebar.BoundObject).
/// </summary>
public class RightSpine : ControlSidebar.ControlSidebar
{
	public RightSpine()
	{
		BoxesInfo.Add(new SidebarBoxInfo("Contact", typeof(ControlSidebarBoxTabs)));
		BoxesInfo.Add(new SidebarBoxInfo("Agenda", typeof(ControlSidebarBoxToDo)));
		BoxesInfo.Add(new SidebarBoxInfo("Chat", typeof(ControlSidebarBoxThread)));
		BoxesInfo.Add(new SidebarBoxInfo("Invitations", typeof(ControlSidebarBoxInvitations)));
		BoxesInfo.Add(new SidebarBoxInfo("Calendar", typeof(ControlSidebarBoxCalendar)));
		Sidebar.BoundObjectChanged += Sidebar_BoundObjectChanged;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			Sidebar.BoundObjectChanged -= Sidebar_BoundObjectChanged;
		base.Dispose(disposing);
	}

	private void Sidebar_BoundObjectChanged(object? sender, EventArgs e)
	{
		// A read-only spine (a preview) keeps the object it was given.
		if (!ReadOnly)
			BoundObject = Sidebar.BoundObject;
	}

	/// <summary>
	/// Applies the shared list settings to a grid of a sidebar box, unless the box styles its grid
	/// itself.
	/// </summary>
	public static void ApplySettingsToSidebarDatagrid(ISidebarDatagridContainer container)
	{
		if (container?.DataGrid == null || container.SetDataGridStyle())
			return;
		container.DataGrid.GridStyle = Program.Settings.ShowGridLinesInLists ? ControlDataGrid.GridStyleFormat.ListStyle : ControlDataGrid.GridStyleFormat.None;
	}
}
