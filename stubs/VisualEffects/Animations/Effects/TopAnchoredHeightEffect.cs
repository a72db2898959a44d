// Stand-in for the VisualEffects animation library's TopAnchoredHeightEffect: animates the height, the top edge staying put.
using System.Windows.Forms;

namespace VisualEffects.Animations.Effects;

public class TopAnchoredHeightEffect : IEffect
{
	public int GetCurrentValue(Control control) => control.Height;

	public void SetValue(Control control, int originalValue, int valueToReach, int newValue) => control.Height = newValue;
}
