using System.ComponentModel;
using System.Windows.Forms;

namespace MailClient.UI.Controls.RightSpine;

/// <summary>
/// The base of the tabs of the contact box of the right spine (communication history, ...): each
/// tab shows something about the bound object.
/// </summary>
public class ControlSidebarTab : UserControl
{
	private object? boundObject;

	/// <summary>
	/// The object the tab shows.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public object? BoundObject
	{
		get => boundObject;
		set
		{
			if (Equals(boundObject, value))
				return;
			boundObject = value;
			OnBoundObjectChanged(EventArgs.Empty);
		}
	}

	/// <summary>
	/// Called when BoundObject changed.
	/// </summary>
	protected virtual void OnBoundObjectChanged(EventArgs e)
	{
	}

	/// <summary>
	/// The tab allows no changes.
	/// </summary>
	[DefaultValue(false)]
	public virtual bool ReadOnly { get; set; }
}
