using System.Windows.Forms;
using MailClient.UI.Controls.ControlSidebar;
using MailClient.UI.Controls.Folders;

namespace MailClient.UI.Controls.LeftSpine;

/// <summary>
/// A box of the left spine: it shows a folder tree (or, in derived boxes, other content).
/// </summary>
public class LeftSpineSidebarBox : ControlSidebarBox
{
	private readonly ControlFoldersBase? controlFolders;

	public LeftSpineSidebarBox(ControlFoldersBase? controlFolders)
	{
		this.controlFolders = controlFolders;
		if (controlFolders != null)
		{
			controlFolders.Dock = DockStyle.Fill;
			Controls.Add(controlFolders);
		}
	}

	/// <summary>
	/// The folder tree of the box, or null when the box shows no folders.
	/// </summary>
	public virtual ControlFoldersBase? ControlFolders => controlFolders;

	public override void RefreshData()
	{
		base.RefreshData();
		ControlFolders?.ReloadNodes();
	}
}
