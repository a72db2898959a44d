using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlToolStrip;
using ButtonState = MailClient.Common.UI.Controls.ControlToolStrip.ButtonState;

namespace MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers;

/// <summary>
/// A button of the theme preview whose hovered and pressed look is set by the preview (AddState,
/// RemoveState); the mouse does not change it.
/// </summary>
public class ControlToolStripButtonWithState : ControlToolStripButton
{
	private ButtonState forcedStates;

	/// <summary>
	/// Shows the button in the state (hovered, pressed, checked...).
	/// </summary>
	public new void AddState(ButtonState added)
	{
		forcedStates |= added;
		base.AddState(added);
	}

	/// <summary>
	/// No longer shows the button in the state.
	/// </summary>
	public new void RemoveState(ButtonState removed)
	{
		forcedStates &= ~removed;
		base.RemoveState(removed);
	}

	private void RestoreStates()
	{
		base.RemoveState((ButtonState.Hovered | ButtonState.Pressed) & ~forcedStates);
		base.AddState(forcedStates);
	}

	protected override void OnMouseEnter(EventArgs e)
	{
		base.OnMouseEnter(e);
		RestoreStates();
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		base.OnMouseLeave(e);
		RestoreStates();
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		RestoreStates();
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
		RestoreStates();
	}
}
