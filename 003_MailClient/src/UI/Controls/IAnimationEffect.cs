using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// One animated property of a control: what an Animation reads at the start and writes on each step.
/// </summary>
public interface IAnimationEffect
{
	int GetValue(Control control);

	void SetValue(Control control, int value);
}
