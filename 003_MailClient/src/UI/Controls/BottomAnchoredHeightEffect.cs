using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// Animates a control's height with its bottom edge fixed, so it grows and shrinks upwards.
/// </summary>
public class BottomAnchoredHeightEffect : IAnimationEffect
{
	public int GetValue(Control control) => control.Height;

	public void SetValue(Control control, int value)
	{
		if (value < 0)
			value = 0;
		int bottom = control.Bottom;
		control.SetBounds(control.Left, bottom - value, control.Width, value);
	}
}
