using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI;

/// <summary>
/// A drop-down window that shows one control (a suggestion list, a picker) under another control.
/// </summary>
public class PopupWindowHelper : ToolStripDropDown
{
	public PopupWindowHelper()
	{
		AutoSize = true;
		Padding = Padding.Empty;
		Margin = Padding.Empty;
	}

	/// <summary>
	/// A drop-down disposed with the container (the components of its control).
	/// </summary>
	public PopupWindowHelper(System.ComponentModel.IContainer container)
		: this()
	{
		container?.Add(this);
	}

	/// <summary>
	/// The control the drop-down was last shown for.
	/// </summary>
	public Control SourceControl { get; private set; }

	/// <summary>
	/// Shows the drop-down at the point (client coordinates of the control).
	/// </summary>
	public new void Show(Control control, Point position)
	{
		SourceControl = control;
		base.Show(control, position);
	}

	/// <summary>
	/// Makes the control the content of the drop-down, at its current size.
	/// </summary>
	public void AssignControl(Control control)
	{
		SuspendLayout();
		foreach (ToolStripItem item in Items.Cast<ToolStripItem>().ToList())
		{
			Items.Remove(item);
			if (item is ToolStripControlHost host)
			{
				host.Control.Parent = null;
			}
			item.Dispose();
		}
		if (control != null)
		{
			Items.Add(new ToolStripControlHost(control)
			{
				AutoSize = false,
				Margin = Padding.Empty,
				Padding = Padding.Empty,
				Size = control.Size,
			});
		}
		ResumeLayout(true);
	}
}
