using System.Windows.Forms;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

/// <summary>
/// The slider shown in the theme preview (a track bar from 0 to 100).
/// </summary>
public class ControlSlider : TrackBar
{
	public ControlSlider()
	{
		Minimum = 0;
		Maximum = 100;
		TickFrequency = 10;
	}
}
