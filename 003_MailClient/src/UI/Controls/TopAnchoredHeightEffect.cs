using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// Animates a control's height with its top edge fixed, so it grows and shrinks downwards.
/// </summary>
public class TopAnchoredHeightEffect : IAnimationEffect
{
	public int GetValue(Control control) => control.Height;

	public void SetValue(Control control, int value)
	{
		control.Height = value < 0 ? 0 : value;
	}
}
