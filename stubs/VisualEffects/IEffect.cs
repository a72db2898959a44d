// Stand-in for the VisualEffects animation library's IEffect: the property of a control an animation changes.
using System.Windows.Forms;

namespace VisualEffects;

public interface IEffect
{
	int GetCurrentValue(Control control);

	void SetValue(Control control, int originalValue, int valueToReach, int newValue);
}
