// Stand-in for the VisualEffects animation library's BottomAnchoredHeightEffect: animates the height, the bottom edge staying put.
using System.Windows.Forms;

namespace VisualEffects.Animations.Effects;

public class BottomAnchoredHeightEffect : IEffect
{
	public int GetCurrentValue(Control control) => control.Height;

	public void SetValue(Control control, int originalValue, int valueToReach, int newValue)
	{
		var bottom = control.Bottom;
		control.SetBounds(control.Left, bottom - newValue, control.Width, newValue);
	}
}
